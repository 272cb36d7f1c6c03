using System;
using System.Collections.Generic;
using System.Management;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Restarts a service of a host: stops it if it runs, waits until it has stopped, and starts it.
    /// </summary>
    public class WMIRestartServiceTask : Task
    {
        private readonly Host _host;
        private readonly string _serviceName;
        private readonly List<string> _restartedServices = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIRestartServiceTask"/> class.
        /// </summary>
        public WMIRestartServiceTask(Host host, string serviceName)
        {
            _host = host;
            _serviceName = serviceName;
        }

        /// <summary>
        /// Gets the service name.
        /// </summary>
        public string ServiceName
        {
            get { return _serviceName; }
        }

        /// <summary>
        /// Gets the services this task restarted.
        /// </summary>
        public List<string> RestartedServices
        {
            get { return _restartedServices; }
        }

        /// <summary>
        /// Restarts the service.
        /// </summary>
        protected override TaskResult Execute()
        {
            ManagementScope scope = Wmi.Connect(_host);
            ManagementObject service = Wmi.Service(scope, _serviceName);
            if (service == null)
                throw new Exception(string.Format("The service {0} does not exist.", _serviceName));
            if ((string)service["State"] != "Stopped")
            {
                Wmi.Check(service.InvokeMethod("StopService", null), "Stop service");
                Wmi.WaitForServiceState(scope, _serviceName, "Stopped", CheckStop);
            }
            Wmi.Check(service.InvokeMethod("StartService", null), "Start service");
            _restartedServices.Add(_serviceName);
            return TaskResult.Success;
        }
    }
}
