namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Reads the name a host gives itself (Win32_ComputerSystem.Name).
    /// </summary>
    public class WMIGetHostInfoTask : Task
    {
        private readonly Host _host;
        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIGetHostInfoTask"/> class.
        /// </summary>
        public WMIGetHostInfoTask(Host host)
        {
            _host = host;
        }

        /// <summary>
        /// Gets the host's computer name.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Reads the computer name.
        /// </summary>
        protected override TaskResult Execute()
        {
            _name = (string)Wmi.First(Wmi.Connect(_host), "Win32_ComputerSystem")["Name"];
            return TaskResult.Success;
        }
    }
}
