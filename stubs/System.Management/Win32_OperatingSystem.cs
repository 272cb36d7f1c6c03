// Part of the System.Management stand-in: WMI's Win32_OperatingSystem class, for a stand-in server
// (see RemoteServer). The server runs on this machine, so it has this machine's system and clock;
// a reboot is recorded in the server's reboot.txt.

using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    /// <summary>
    /// The operating system of a stand-in server: Caption, Version, BuildNumber, CSDVersion,
    /// LocalDateTime and CSName; its Reboot method.
    /// </summary>
    internal class Win32_OperatingSystem : WmiClass
    {
        internal override IEnumerable<ManagementObject> GetInstances(ManagementScope scope)
        {
            RemoteServer.Folder(scope);
            string osRelease = File.Exists("/etc/os-release") ? File.ReadAllLines("/etc/os-release").FirstOrDefault(l => l.StartsWith("PRETTY_NAME=")) : null;
            Version version = Environment.OSVersion.Version;
            yield return new ManagementObject(scope, "Win32_OperatingSystem", new Dictionary<string, object>
            {
                { "Caption", osRelease != null ? osRelease.Substring(12).Trim('"') : Environment.OSVersion.VersionString },
                { "Version", version.ToString() },
                { "BuildNumber", version.Build.ToString() },
                { "CSDVersion", null },
                { "LocalDateTime", ManagementDateTimeConverter.ToDmtfDateTime(DateTime.Now) },
                { "CSName", scope.Server },
            });
        }

        /// <summary>
        /// Reboots the server: the time is added to its reboot.txt.
        /// </summary>
        internal static object Reboot(ManagementScope scope, ManagementObject instance)
        {
            File.AppendAllText(Path.Combine(RemoteServer.Folder(scope), "reboot.txt"), DateTime.Now.ToString("o") + Environment.NewLine);
            return 0u;
        }
    }
}
