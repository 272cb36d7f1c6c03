using System;
using System.Management;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Deletes a service of a host (Win32_Service.Delete).
    /// </summary>
    public class WMIDeleteServiceTask : Task
    {
        private readonly Host _host;
        private readonly string _serviceName;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIDeleteServiceTask"/> class.
        /// </summary>
        public WMIDeleteServiceTask(Host host, string serviceName)
        {
            _host = host;
            _serviceName = serviceName;
        }

        /// <summary>
        /// Deletes the service.
        /// </summary>
        protected override TaskResult Execute()
        {
            ManagementObject service = Wmi.Service(Wmi.Connect(_host), _serviceName);
            if (service == null)
                throw new Exception(string.Format("The service {0} does not exist.", _serviceName));
            Wmi.Check(service.InvokeMethod("Delete", null), "Delete service");
            return TaskResult.Success;
        }
    }
}
