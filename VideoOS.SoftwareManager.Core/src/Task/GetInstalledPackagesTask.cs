using System.Collections.Generic;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Lists the products installed on a host.
    /// </summary>
    public abstract class GetInstalledPackagesTask : Task
    {
        private readonly List<InstalledPackage> _packages = new List<InstalledPackage>();

        /// <summary>
        /// Gets the installed products found.
        /// </summary>
        public List<InstalledPackage> Packages
        {
            get { return _packages; }
        }
    }
}
