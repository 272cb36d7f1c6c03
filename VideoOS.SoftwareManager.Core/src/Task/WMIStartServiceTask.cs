using System;
using System.Collections.Generic;
using System.Management;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Starts a service of a host (Win32_Service.StartService); one already running is left running.
    /// </summary>
    public class WMIStartServiceTask : Task
    {
        private const uint AlreadyRunning = 10;
        private readonly Host _host;
        private readonly string _serviceName;
        private readonly List<string> _startedServices = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIStartServiceTask"/> class.
        /// </summary>
        public WMIStartServiceTask(Host host, string serviceName)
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
        /// Gets the services this task started.
        /// </summary>
        public List<string> StartedServices
        {
            get { return _startedServices; }
        }

        /// <summary>
        /// Starts the service.
        /// </summary>
        protected override TaskResult Execute()
        {
            ManagementObject service = Wmi.Service(Wmi.Connect(_host), _serviceName);
            if (service == null)
                throw new Exception(string.Format("The service {0} does not exist.", _serviceName));
            object result = service.InvokeMethod("StartService", null);
            if (Convert.ToUInt32(result) != AlreadyRunning)
            {
                Wmi.Check(result, "Start service");
                _startedServices.Add(_serviceName);
            }
            return TaskResult.Success;
        }
    }
}
