using System;
using System.Management;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Finds a product among the uninstall entries of a host's registry by its DisplayName and reads
    /// its uninstall string. A product that is not installed is an error.
    /// </summary>
    public class WMIGetProductInfoTask : Task
    {
        private readonly Host _host;
        private readonly string _productName;
        private bool _productInstalled;
        private string _uninstallString;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIGetProductInfoTask"/> class.
        /// </summary>
        public WMIGetProductInfoTask(Host host, string productName)
        {
            _host = host;
            _productName = productName;
        }

        /// <summary>
        /// Gets a value indicating whether the product is installed.
        /// </summary>
        public bool ProductInstalled
        {
            get { return _productInstalled; }
        }

        /// <summary>
        /// Gets the product's uninstall string; null when it is not installed.
        /// </summary>
        public string UninstallString
        {
            get { return _uninstallString; }
        }

        /// <summary>
        /// Looks the product up.
        /// </summary>
        protected override TaskResult Execute()
        {
            ManagementScope scope = Wmi.Connect(_host);
            foreach (string uninstallKey in Wmi.UninstallKeys)
            {
                foreach (string product in Wmi.EnumKey(scope, uninstallKey))
                {
                    string key = uninstallKey + "\\" + product;
                    if (string.Equals(Wmi.GetStringValue(scope, key, "DisplayName"), _productName, StringComparison.OrdinalIgnoreCase))
                    {
                        _productInstalled = true;
                        _uninstallString = Wmi.GetStringValue(scope, key, "UninstallString");
                        if (string.IsNullOrEmpty(_uninstallString))
                            throw new Exception(string.Format("{0} has no uninstall string.", _productName));
                        return TaskResult.Success;
                    }
                }
            }
            throw new Exception(string.Format("{0} is not installed.", _productName));
        }
    }
}
