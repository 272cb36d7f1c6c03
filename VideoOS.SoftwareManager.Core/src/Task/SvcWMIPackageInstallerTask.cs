namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;
    using VideoOS.SoftwareManager.Core.Package;

    /// <summary>
    /// Installs a package that has been uploaded to a host's local repository through the
    /// deployment service, which runs the installer on the host and hands back its exit code.
    /// </summary>
    public class SvcWMIPackageInstallerTask : WMIPackageInstallerTask
    {
        private readonly Win32FileReadExitCodeTask _readExitCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="SvcWMIPackageInstallerTask"/> class.
        /// </summary>
        public SvcWMIPackageInstallerTask(Host host, Package package)
            : base(package)
        {
            string installer = ServersFolder.OnHost(host, host.InLocalRepository(package.Name) + "\\" + package.InstallFile);
            Add(new Win32NetUseTask(host, false));
            _readExitCode = DeploymentService.AddSteps(host, Add, () => package.InstallCommandLine(installer));
            RemoteLogDirectoryFullName = ServersFolder.AdminShare(host, DeploymentService.Folder(host));
            LogFileName = DeploymentService.LogFileName;
        }

        /// <summary>
        /// Runs the steps and takes the reboot request from the exit code.
        /// </summary>
        protected override TaskResult Execute()
        {
            TaskResult result = base.Execute();
            RebootRequired = _readExitCode.RebootRequired;
            return result;
        }
    }
}
