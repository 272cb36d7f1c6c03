namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Package;

    /// <summary>
    /// Uploads a package to a host's local repository.
    /// </summary>
    public abstract class PackageUploaderTask : TaskSuite
    {
        private readonly Package _package;

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageUploaderTask"/> class.
        /// </summary>
        protected PackageUploaderTask(Package package)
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
