namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;
    using VideoOS.SoftwareManager.Core.Package;

    /// <summary>
    /// Deletes a package from a host's local repository through the host's admin share.
    /// </summary>
    public class FileShareDeletePackageTask : TaskSuite
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileShareDeletePackageTask"/> class.
        /// </summary>
        public FileShareDeletePackageTask(Host host, Package package)
        {
            Add(new Win32NetUseTask(host, false));
            Add(new Win32FileDeleteTask(ServersFolder.AdminShare(host, host.InLocalRepository(package.Name))));
        }
    }
}
