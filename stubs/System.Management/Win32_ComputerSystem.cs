// Part of the System.Management stand-in: WMI's Win32_ComputerSystem class, for a stand-in server
// (see RemoteServer), which is named by its folder.

using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// The computer of a stand-in server: its Name.
    /// </summary>
    internal class Win32_ComputerSystem : WmiClass
    {
        internal override IEnumerable<ManagementObject> GetInstances(ManagementScope scope)
        {
            RemoteServer.Folder(scope);
            yield return new ManagementObject(scope, "Win32_ComputerSystem", new Dictionary<string, object>
            {
                { "Name", scope.Server.ToUpperInvariant() },
            });
        }
    }
}
