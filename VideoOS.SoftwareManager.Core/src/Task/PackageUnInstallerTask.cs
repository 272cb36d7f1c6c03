namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Package;

    /// <summary>
    /// Uninstalls a package's product from a host.
    /// </summary>
    public abstract class PackageUnInstallerTask : TaskSuite
    {
        private readonly Package _package;

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageUnInstallerTask"/> class.
        /// </summary>
        protected PackageUnInstallerTask(Package package)
        {
            _package = package;
        }

        /// <summary>
        /// Gets the package.
        /// </summary>
        public Package Package
        {
            get { return _package; }
        }
    }
}
