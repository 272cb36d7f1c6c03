// Part of the System.Management stand-in (no counterpart in WMI): the stand-in servers. The ServersFolder
// setting (appSettings) names a folder of this machine with one subfolder per server: server NAME is
// reachable when NAME/ exists, its drive C: is NAME/C$/, and its registry, services and reboots are
// kept in files of NAME/. Its processes and services run as processes of this machine.

using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// The stand-in server that a scope names.
    /// </summary>
    internal static class RemoteServer
    {
        /// <summary>
        /// Returns the folder of the scope's server.
        /// </summary>
        /// <exception cref="COMException">The server is not reachable: the setting is not set or the server has no folder.</exception>
        internal static string Folder(ManagementScope scope)
        {
            string servers = ConfigurationManager.AppSettings["ServersFolder"];
            string folder = string.IsNullOrEmpty(servers) ? null :
                Path.Combine(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, servers)), scope.Server);
            if (folder == null || !Directory.Exists(folder))
                throw new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", unchecked((int)0x800706BA));
            return folder;
        }

        /// <summary>
        /// Maps a path of the server, X:\dir\file, to the folder that stands in for it (NAME/X$/dir/file);
        /// any other path is returned as it is.
        /// </summary>
        internal static string MapPath(ManagementScope scope, string path)
        {
            if (!Regex.IsMatch(path, @"^[A-Za-z]:\\"))
                return path;
            return Path.Combine(Folder(scope), path.Substring(0, 1) + "$", path.Substring(3).Replace('\\', '/'));
        }

        /// <summary>
        /// Starts a command line as a process of the server: a .NET exe under mono (a service under
        /// mono-service, with its lock file in the server's folder), others through /bin/sh. The
        /// executable's path is mapped; SystemDrive names the server's C: folder, which is also the
        /// working directory.
        /// </summary>
        /// <param name="scope">The server's scope.</param>
        /// <param name="commandLine">The command line: a path, quoted if it holds spaces, and the arguments.</param>
        /// <param name="serviceName">The name of the service to run; null for a plain process.</param>
        internal static Process Start(ManagementScope scope, string commandLine, string serviceName)
        {
            Match match = Regex.Match(commandLine.Trim(), @"^(?:""(?<exe>[^""]*)""|(?<exe>\S+))\s*(?<args>.*)$");
            string exe = MapPath(scope, match.Groups["exe"].Value);
            string arguments = match.Groups["args"].Value;
            ProcessStartInfo startInfo;
            if (serviceName != null)
                startInfo = new ProcessStartInfo("mono-service", string.Format("--no-daemon -l:\"{0}\" \"{1}\" {2}", Path.Combine(Folder(scope), serviceName + ".lock"), exe, arguments));
            else if (exe.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                startInfo = new ProcessStartInfo("mono", string.Format("\"{0}\" {1}", exe, arguments));
            else
                startInfo = new ProcessStartInfo("/bin/sh", string.Format("\"{0}\" {1}", exe, arguments));
            string systemDrive = Path.Combine(Folder(scope), "C$");
            Directory.CreateDirectory(systemDrive);
            startInfo.UseShellExecute = false;
            startInfo.WorkingDirectory = systemDrive;
            startInfo.EnvironmentVariables["SystemDrive"] = systemDrive;
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Returns true while a process runs (it has not ended, and is no zombie).
        /// </summary>
        internal static bool IsRunning(int processId)
        {
            try
            {
                string stat = File.ReadAllText(string.Format("/proc/{0}/stat", processId));
                char state = stat[stat.LastIndexOf(')') + 2];
                return state != 'Z' && state != 'X';
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
