using System;
using System.Collections.Generic;
using System.Management;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Lists the products installed on a host from the uninstall entries of its registry (StdRegProv),
    /// by their DisplayName and DisplayVersion. With valids, only products whose name starts with one
    /// of them are listed.
    /// </summary>
    public class WMIGetInstalledPackagesTask : GetInstalledPackagesTask
    {
        private readonly Host _host;
        private readonly List<string> _valids;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIGetInstalledPackagesTask"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="valids">The name beginnings of the products to list; null or empty lists all.</param>
        public WMIGetInstalledPackagesTask(Host host, string[] valids)
        {
            _host = host;
            _valids = new List<string>(valids ?? new string[0]);
        }

        /// <summary>
        /// Gets the name beginnings of the products to list.
        /// </summary>
        public List<string> Valids
        {
            get { return _valids; }
        }

        /// <summary>
        /// Gets a value indicating whether only the valid products are listed.
        /// </summary>
        public bool UseValids
        {
            get { return _valids.Count > 0; }
        }

        /// <summary>
        /// Reads the uninstall entries.
        /// </summary>
        protected override TaskResult Execute()
        {
            ManagementScope scope = Wmi.Connect(_host);
            foreach (string uninstallKey in Wmi.UninstallKeys)
            {
                foreach (string product in Wmi.EnumKey(scope, uninstallKey))
                {
                    CheckStop();
                    string key = uninstallKey + "\\" + product;
                    string name = Wmi.GetStringValue(scope, key, "DisplayName");
                    if (!string.IsNullOrEmpty(name) && (!UseValids || _valids.Exists(valid => name.StartsWith(valid, StringComparison.OrdinalIgnoreCase))))
                        Packages.Add(new InstalledPackage(name, Wmi.GetStringValue(scope, key, "DisplayVersion") ?? ""));
                }
            }
            return TaskResult.Success;
        }
    }
}
