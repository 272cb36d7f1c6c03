// Part of the System.Management stand-in: Win32_Process.Create, for a stand-in server (see RemoteServer):
// the command line runs as a process of this machine.

using System.Collections.Generic;

namespace System.Management
{
    internal partial class Win32_Process
    {
        /// <summary>
        /// Starts a process of the server.
        /// </summary>
        /// <returns>ReturnValue 0 and the ProcessId.</returns>
        internal static ManagementBaseObject Create(ManagementScope scope, ManagementBaseObject inParameters)
        {
            int processId = RemoteServer.Start(scope, (string)inParameters["CommandLine"], null).Id;
            return new ManagementBaseObject(new Dictionary<string, object> { { "ReturnValue", 0u }, { "ProcessId", (uint)processId } });
        }
    }
}
