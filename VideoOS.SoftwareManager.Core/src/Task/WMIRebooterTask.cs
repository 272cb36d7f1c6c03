namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Reboots a host (Win32_OperatingSystem.Reboot). It completes once the host has accepted the
    /// reboot, without waiting for the host to come back.
    /// </summary>
    public class WMIRebooterTask : Task
    {
        private readonly Host _host;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIRebooterTask"/> class.
        /// </summary>
        public WMIRebooterTask(Host host)
        {
            _host = host;
        }

        /// <summary>
        /// Asks the host to reboot.
        /// </summary>
        protected override TaskResult Execute()
        {
            Wmi.Check(Wmi.First(Wmi.Connect(_host), "Win32_OperatingSystem").InvokeMethod("Reboot", null), "Reboot");
            return TaskResult.Success;
        }
    }
}
