namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Waits until a service of a host is in a state, such as "Stopped" (Win32_Service.State).
    /// </summary>
    public class WMIWaitForServiceStatusTask : Task
    {
        private readonly Host _host;
        private readonly string _serviceName;
        private readonly string _state;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIWaitForServiceStatusTask"/> class.
        /// </summary>
        public WMIWaitForServiceStatusTask(Host host, string serviceName, string state)
        {
            _host = host;
            _serviceName = serviceName;
            _state = state;
        }

        /// <summary>
        /// Waits for the state.
        /// </summary>
        protected override TaskResult Execute()
        {
            Wmi.WaitForServiceState(Wmi.Connect(_host), _serviceName, _state, CheckStop);
            return TaskResult.Success;
        }
    }
}
