namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Package;

    /// <summary>
    /// Installs a package on a host.
    /// </summary>
    public abstract class PackageInstallerTask : TaskSuite
    {
        private readonly Package _package;

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageInstallerTask"/> class.
        /// </summary>
        protected PackageInstallerTask(Package package)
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
