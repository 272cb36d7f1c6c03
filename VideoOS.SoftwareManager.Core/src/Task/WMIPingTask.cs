using System;
using System.Management;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Checks that a host answers over WMI by reading its clock (Win32_OperatingSystem.LocalDateTime).
    /// </summary>
    public class WMIPingTask : Task
    {
        private readonly Host _host;
        private DateTime _hostTime;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIPingTask"/> class.
        /// </summary>
        public WMIPingTask(Host host)
        {
            _host = host;
        }

        /// <summary>
        /// Gets the host's local time as it answered.
        /// </summary>
        public DateTime HostTime
        {
            get { return _hostTime; }
        }

        /// <summary>
        /// Reads the host's clock.
        /// </summary>
        protected override TaskResult Execute()
        {
            ManagementObject os = Wmi.First(Wmi.Connect(_host), "Win32_OperatingSystem");
            _hostTime = ManagementDateTimeConverter.ToDateTime((string)os["LocalDateTime"]);
            return TaskResult.Success;
        }
    }
}
