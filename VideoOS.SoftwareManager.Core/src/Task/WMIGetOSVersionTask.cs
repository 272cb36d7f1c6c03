using System.Management;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Reads a host's operating system name, version, build and service pack (Win32_OperatingSystem).
    /// </summary>
    public class WMIGetOSVersionTask : Task
    {
        private readonly Host _host;
        private string _osName;
        private string _osVersion;
        private string _osBuildNumber;
        private string _osSPVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIGetOSVersionTask"/> class.
        /// </summary>
        public WMIGetOSVersionTask(Host host)
        {
            _host = host;
        }

        /// <summary>
        /// Gets the operating system's name (Caption).
        /// </summary>
        public string OSName
        {
            get { return _osName; }
        }

        /// <summary>
        /// Gets the operating system's version.
        /// </summary>
        public string OSVersion
        {
            get { return _osVersion; }
        }

        /// <summary>
        /// Gets the build number.
        /// </summary>
        public string OSBuildNumber
        {
            get { return _osBuildNumber; }
        }

        /// <summary>
        /// Gets the service pack (CSDVersion); null when none is installed.
        /// </summary>
        public string OSSPVersion
        {
            get { return _osSPVersion; }
        }

        /// <summary>
        /// Reads the operating system's properties.
        /// </summary>
        protected override TaskResult Execute()
        {
            ManagementObject os = Wmi.First(Wmi.Connect(_host), "Win32_OperatingSystem");
            _osName = (string)os["Caption"];
            _osVersion = (string)os["Version"];
            _osBuildNumber = (string)os["BuildNumber"];
            _osSPVersion = (string)os["CSDVersion"];
            return TaskResult.Success;
        }
    }
}
