// Stand-in for a management server, the server that lists the servers it manages. A management server NAME is a
// folder of the stand-in servers' folder (appSettings key ServersFolder, as the Core's stand-in servers; a relative
// path is relative to the AppDomain's base directory): it answers when <ServersFolder>/NAME/ManagedServers.txt
// exists, and lists the server names of that file, one a line.
using System;
using System.Configuration;
using System.IO;
using System.Linq;

namespace ManagementServer
{
    /// <summary>
    /// Asks a management server for the servers it manages.
    /// </summary>
    public static class ManagementServerClient
    {
        /// <summary>
        /// The file of a management server's folder that lists its servers.
        /// </summary>
        public const string ServersFileName = "ManagedServers.txt";

        /// <summary>
        /// Returns the names of the servers that a management server manages.
        /// </summary>
        /// <param name="address">The management server's name or address.</param>
        /// <exception cref="IOException">The management server cannot be reached.</exception>
        public static string[] GetServers(string address)
        {
            string folder = ConfigurationManager.AppSettings["ServersFolder"];
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(address) || address.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new IOException("The management server " + address + " cannot be reached.");
            }
            string file = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder), address, ServersFileName);
            if (!File.Exists(file))
            {
                throw new IOException("The management server " + address + " cannot be reached.");
            }
            return File.ReadAllLines(file).Select(line => line.Trim()).Where(line => line.Length > 0).ToArray();
        }
    }
}
