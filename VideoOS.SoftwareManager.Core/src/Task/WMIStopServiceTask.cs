using System;
using System.Collections.Generic;
using System.Management;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Stops a service of a host (Win32_Service.StopService) and waits until it has stopped; one
    /// already stopped is left as it is.
    /// </summary>
    public class WMIStopServiceTask : Task
    {
        private readonly Host _host;
        private readonly string _serviceName;
        private readonly List<string> _stoppedServices = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIStopServiceTask"/> class.
        /// </summary>
        public WMIStopServiceTask(Host host, string serviceName)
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
        /// Gets the services this task stopped.
        /// </summary>
        public List<string> StoppedServices
        {
            get { return _stoppedServices; }
        }

        /// <summary>
        /// Stops the service.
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
                _stoppedServices.Add(_serviceName);
            }
            return TaskResult.Success;
        }
    }
}
