using System;
using System.Management;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// Creates a service on a host (Win32_Service.Create) that runs as LocalSystem and is started
    /// on demand. A stopped service of that name, left from an earlier run, is deleted first; a
    /// running one is an error.
    /// </summary>
    public class WMICreateServiceTask : Task
    {
        private readonly Host _host;
        private readonly string _serviceName;
        private readonly string _pathName;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMICreateServiceTask"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="serviceName">The service name.</param>
        /// <param name="pathName">The service's command line as the host sees it.</param>
        public WMICreateServiceTask(Host host, string serviceName, string pathName)
        {
            _host = host;
            _serviceName = serviceName;
            _pathName = pathName;
        }

        /// <summary>
        /// Creates the service.
        /// </summary>
        protected override TaskResult Execute()
        {
            ManagementScope scope = Wmi.Connect(_host);
            ManagementObject existing = Wmi.Service(scope, _serviceName);
            if (existing != null)
            {
                if ((string)existing["State"] != "Stopped")
                    throw new Exception(string.Format("The service {0} is still running.", _serviceName));
                Wmi.Check(existing.InvokeMethod("Delete", null), "Delete of the earlier service");
            }
            ManagementBaseObject result = Wmi.Invoke(scope, "Win32_Service", "Create",
                "Name", _serviceName, "DisplayName", _serviceName, "PathName", _pathName,
                "ServiceType", (byte)16, "ErrorControl", (byte)1, "StartMode", "Manual", "DesktopInteract", false);
            Wmi.Check(result["ReturnValue"], "Create service");
            return TaskResult.Success;
        }
    }
}
