namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;
    using VideoOS.SoftwareManager.Core.Package;

    /// <summary>
    /// Uploads a package folder to a host's local repository through the host's admin share: the
    /// folder is walked, then each file copied (observers follow the bytes copied).
    /// </summary>
    public class FileSharePackageUploaderTask : PackageUploaderTask
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileSharePackageUploaderTask"/> class.
        /// </summary>
        public FileSharePackageUploaderTask(Host host, Package package)
            : base(package)
        {
            Add(new Win32NetUseTask(host, false));
            Add(new Win32FileCopyDiscoveryTask(package.Location, ServersFolder.AdminShare(host, host.InLocalRepository(package.Name)), Add));
        }
    }
}
