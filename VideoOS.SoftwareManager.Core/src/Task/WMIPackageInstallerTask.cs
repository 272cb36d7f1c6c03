namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Package;

    /// <summary>
    /// Installs a package that has been uploaded to a host's local repository by running its
    /// installer on the host over WMI.
    /// </summary>
    public abstract class WMIPackageInstallerTask : PackageInstallerTask
    {
        private string _remoteLogDirectoryFullName;
        private string _logFileName;
        private bool _rebootRequired;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIPackageInstallerTask"/> class.
        /// </summary>
        protected WMIPackageInstallerTask(Package package)
            : base(package)
        {
        }

        /// <summary>
        /// Gets the folder, on the host's admin share, of the log of the run.
        /// </summary>
        public string RemoteLogDirectoryFullName
        {
            get { return _remoteLogDirectoryFullName; }
            protected set { _remoteLogDirectoryFullName = value; }
        }

        /// <summary>
        /// Gets the file name of the log of the run.
        /// </summary>
        public string LogFileName
        {
            get { return _logFileName; }
            protected set { _logFileName = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the installer asked for a reboot.
        /// </summary>
        public bool RebootRequired
        {
            get { return _rebootRequired; }
            protected set { _rebootRequired = value; }
        }
    }
}
