// Part of the System.Management stand-in: WMI's Win32_Service class, for a stand-in server (see
// RemoteServer). The server's services are kept in its services.txt, one a line: name, path name and
// the process ID of its last start, separated by tabs. A service runs under mono-service as a process
// of this machine; it is Running while that process runs.

using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    /// <summary>
    /// The services of a stand-in server: Name, DisplayName, PathName, State and ProcessId; the
    /// class method Create and the instance methods StartService, StopService and Delete, with
    /// WMI's return values (0 success, 5 cannot accept control, 10 already running, 23 exists).
    /// </summary>
    internal class Win32_Service : WmiClass
    {
        private static readonly object _lock = new object();

        internal override IEnumerable<ManagementObject> GetInstances(ManagementScope scope)
        {
            return Read(scope).Select(s => new ManagementObject(scope, "Win32_Service", new Dictionary<string, object>
            {
                { "Name", s[0] },
                { "DisplayName", s[0] },
                { "PathName", s[1] },
                { "ProcessId", uint.Parse(s[2]) },
                { "State", RemoteServer.IsRunning(int.Parse(s[2])) ? "Running" : "Stopped" },
            })).ToList();
        }

        /// <summary>
        /// Creates a service.
        /// </summary>
        internal static ManagementBaseObject Create(ManagementScope scope, ManagementBaseObject inParameters)
        {
            uint result = 0;
            lock (_lock)
            {
                List<string[]> services = Read(scope);
                if (services.Any(s => string.Equals(s[0], (string)inParameters["Name"], StringComparison.OrdinalIgnoreCase)))
                    result = 23;
                else
                {
                    services.Add(new[] { (string)inParameters["Name"], (string)inParameters["PathName"], "0" });
                    Write(scope, services);
                }
            }
            return new ManagementBaseObject(new Dictionary<string, object> { { "ReturnValue", result } });
        }

        /// <summary>
        /// Starts a service: its path name runs under mono-service.
        /// </summary>
        internal static object StartService(ManagementScope scope, ManagementObject instance)
        {
            lock (_lock)
            {
                if ((string)instance["State"] == "Running")
                    return 10u;
                List<string[]> services = Read(scope);
                string[] service = services.First(s => string.Equals(s[0], (string)instance["Name"], StringComparison.OrdinalIgnoreCase));
                service[2] = RemoteServer.Start(scope, service[1], service[0]).Id.ToString();
                Write(scope, services);
            }
            return 0u;
        }

        /// <summary>
        /// Stops a service: its process is asked to end (SIGTERM, which mono-service passes to the service as a stop).
        /// </summary>
        internal static object StopService(ManagementScope scope, ManagementObject instance)
        {
            if ((string)instance["State"] != "Running")
                return 5u;
            System.Diagnostics.Process.Start("kill", instance["ProcessId"].ToString()).WaitForExit();
            return 0u;
        }

        /// <summary>
        /// Deletes a service.
        /// </summary>
        internal static object Delete(ManagementScope scope, ManagementObject instance)
        {
            lock (_lock)
            {
                Write(scope, Read(scope).Where(s => !string.Equals(s[0], (string)instance["Name"], StringComparison.OrdinalIgnoreCase)).ToList());
            }
            return 0u;
        }

        private static List<string[]> Read(ManagementScope scope)
        {
            string file = Path.Combine(RemoteServer.Folder(scope), "services.txt");
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).Where(s => s.Length == 3).ToList() : new List<string[]>();
        }

        private static void Write(ManagementScope scope, List<string[]> services)
        {
            File.WriteAllLines(Path.Combine(RemoteServer.Folder(scope), "services.txt"), services.Select(s => string.Join("\t", s)));
        }
    }
}
