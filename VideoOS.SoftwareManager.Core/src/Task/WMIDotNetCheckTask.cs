using System;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Checks that a host has the .NET Framework that the deployment service needs: the Release
    /// value of the registry key of .NET Framework 4 must be that of 4.8 or later.
    /// </summary>
    public class WMIDotNetCheckTask : Task
    {
        private const string DotNetKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";
        private const uint DotNet48Release = 528040;
        private readonly Host _host;
        private string _lastVersionChecked;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIDotNetCheckTask"/> class.
        /// </summary>
        public WMIDotNetCheckTask(Host host)
        {
            _host = host;
        }

        /// <summary>
        /// Gets the version that was checked for.
        /// </summary>
        public string LastVersionChecked
        {
            get { return _lastVersionChecked; }
        }

        /// <summary>
        /// Reads the Release value.
        /// </summary>
        protected override TaskResult Execute()
        {
            _lastVersionChecked = "4.8";
            uint? release = Wmi.GetDWORDValue(Wmi.Connect(_host), DotNetKey, "Release");
            if (release == null || release.Value < DotNet48Release)
                throw new Exception(string.Format(".NET Framework {0} is not installed.", _lastVersionChecked));
            return TaskResult.Success;
        }
    }
}
