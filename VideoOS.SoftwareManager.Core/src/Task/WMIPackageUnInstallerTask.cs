namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;
    using VideoOS.SoftwareManager.Core.Package;

    /// <summary>
    /// Uninstalls a package's product from a host: finds the product's uninstall string in the
    /// host's registry over WMI and runs it, with the package's uninstall parameters, through the
    /// deployment service.
    /// </summary>
    public class WMIPackageUnInstallerTask : PackageUnInstallerTask
    {
        private readonly Win32FileReadExitCodeTask _readExitCode;
        private readonly string _remoteLogDirectoryFullName;
        private bool _rebootRequired;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIPackageUnInstallerTask"/> class.
        /// </summary>
        public WMIPackageUnInstallerTask(Host host, Package package)
            : base(package)
        {
            Add(new Win32NetUseTask(host, false));
            WMIGetProductInfoTask productInfo = new WMIGetProductInfoTask(host, package.ProductName);
            Add(productInfo);
            _readExitCode = DeploymentService.AddSteps(host, Add, () => Package.AppendParameters(productInfo.UninstallString, package.UninstallParameters));
            _remoteLogDirectoryFullName = ServersFolder.AdminShare(host, DeploymentService.Folder(host));
        }

        /// <summary>
        /// Gets the folder, on the host's admin share, of the log of the run.
        /// </summary>
        public string RemoteLogDirectoryFullName
        {
            get { return _remoteLogDirectoryFullName; }
        }

        /// <summary>
        /// Gets the file name of the log of the run.
        /// </summary>
        public string LogFileName
        {
            get { return DeploymentService.LogFileName; }
        }

        /// <summary>
        /// Gets a value indicating whether the uninstaller asked for a reboot.
        /// </summary>
        public bool RebootRequired
        {
            get { return _rebootRequired; }
        }

        /// <summary>
        /// Runs the steps and takes the reboot request from the exit code.
        /// </summary>
        protected override TaskResult Execute()
        {
            TaskResult result = base.Execute();
            _rebootRequired = _readExitCode.RebootRequired;
            return result;
        }
    }
}
