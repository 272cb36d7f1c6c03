namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Tests that a host can be managed: it answers over WMI, gives its name and operating system,
    /// has the .NET Framework the deployment service needs, lets its admin share be connected, and
    /// has its local repository folder.
    /// </summary>
    public class WMIHostTestTask : TaskSuite
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WMIHostTestTask"/> class.
        /// </summary>
        public WMIHostTestTask(Host host)
        {
            Add(new WMIPingTask(host));
            Add(new WMIGetHostInfoTask(host));
            Add(new WMIGetOSVersionTask(host));
            Add(new WMIDotNetCheckTask(host));
            Add(new Win32NetUseTask(host, false));
            Add(new Win32FileExistsTask(ServersFolder.AdminShare(host, host.LocalRepository)));
            Add(new Win32NetUseTask(host, true));
        }
    }
}
