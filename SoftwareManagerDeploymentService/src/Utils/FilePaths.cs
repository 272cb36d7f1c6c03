using System.IO;
using System.Reflection;

namespace SoftwareManagerDeploymentService.Utils
{
    /// <summary>
    /// File Paths
    /// </summary>
    public static class FilePaths
    {
        /// <summary>
        /// Gets the assembly location.
        /// </summary>
        /// <value>
        /// The assembly location.
        /// </value>
        private static string AssemblyLocation
        {
            // Files are resolved beside the service binary, not the working directory, which for a
            // service is usually the system folder.
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// Gets the log file.
        /// </summary>
        /// <value>
        /// The log file.
        /// </value>
        public static string LogFile
        {
            // Log, command and exit code files all share the service name as a prefix and sit in
            // the same folder.
            get { return Path.Combine(AssemblyLocation, string.Format(@"{0}.log", Consts.SOFTWARE_MANAGER_DEPLOYMENT_SERVICE)); }
        }

        /// <summary>
        /// Gets the command file.
        /// </summary>
        /// <value>
        /// The command file.
        /// </value>
        public static string CommandFile
        {
            get { return Path.Combine(AssemblyLocation, string.Format(@"{0}_Command.xml", Consts.SOFTWARE_MANAGER_DEPLOYMENT_SERVICE)); }
        }

        /// <summary>
        /// Gets the exit code file.
        /// </summary>
        /// <value>
        /// The exit code file.
        /// </value>
        public static string ExitCodeFile
        {
            get { return Path.Combine(AssemblyLocation, string.Format(@"{0}_ExitCode.txt", Consts.SOFTWARE_MANAGER_DEPLOYMENT_SERVICE)); }
        }
    }
}
