using System;
using System.Configuration;
using System.IO;

namespace VideoOS.SoftwareManager.Core
{
    /// <summary>
    /// The ServersFolder setting (appSettings): a folder of this machine that stands in for the
    /// servers, one subfolder per server. Server NAME is reachable when NAME/ exists, and its drive
    /// C: (the admin share \\NAME\C$) is NAME/C$/. Empty or missing means real Windows servers; a
    /// relative path is relative to the AppDomain's base directory. The WMI and net.exe stand-ins
    /// read the same setting.
    /// </summary>
    internal static class ServersFolder
    {
        /// <summary>
        /// The name of the setting, in appSettings and in the environment of net.exe.
        /// </summary>
        internal const string SettingName = "ServersFolder";

        /// <summary>
        /// Gets the full path of the folder, or null when the setting is not set.
        /// </summary>
        internal static string Folder
        {
            get
            {
                string value = ConfigurationManager.AppSettings[SettingName];
                if (string.IsNullOrEmpty(value))
                    return null;
                return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, value));
            }
        }

        /// <summary>
        /// Returns the path of this machine to open for a path: a UNC path \\NAME\rest is mapped to
        /// the folder's NAME/rest when the setting is set; any other path is returned as it is.
        /// </summary>
        internal static string Local(string path)
        {
            string folder = Folder;
            if (folder == null || path == null || !path.StartsWith(@"\\"))
                return path;
            return Path.Combine(folder, path.Substring(2).Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Returns the admin share path of a path on a host: C:\dir on host NAME is \\NAME\C$\dir.
        /// </summary>
        internal static string AdminShare(Host.Host host, string hostPath)
        {
            return string.Format(@"\\{0}\{1}${2}", host.Info.HostName, hostPath.Substring(0, 1), hostPath.Substring(2));
        }

        /// <summary>
        /// Returns a path on a host as the host's own processes see it: the path itself, or, when
        /// the setting is set, the folder of this machine that stands in for it.
        /// </summary>
        internal static string OnHost(Host.Host host, string hostPath)
        {
            return Folder == null ? hostPath : Local(AdminShare(host, hostPath));
        }
    }
}
