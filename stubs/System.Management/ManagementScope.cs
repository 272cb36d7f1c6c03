// Stand-in for System.Management.ManagementScope (WMI): the server and namespace that a query or event watcher talks to.

namespace System.Management
{
    /// <summary>
    /// The WMI namespace of a server, given as a path such as \\localhost\root\cimv2.
    /// </summary>
    public partial class ManagementScope
    {
        private readonly string _path;
        private readonly ConnectionOptions _options;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementScope"/> class.
        /// </summary>
        /// <param name="path">The path of the namespace, \\SERVER\namespace.</param>
        /// <param name="options">The connection options.</param>
        public ManagementScope(string path, ConnectionOptions options)
        {
            _path = path;
            _options = options;
        }

        /// <summary>
        /// Gets the server name of the path: the text between the leading \\ and the next \, or
        /// "." when the path names no server.
        /// </summary>
        internal string Server
        {
            get
            {
                if (_path == null || !_path.StartsWith(@"\\"))
                    return ".";
                int end = _path.IndexOf('\\', 2);
                return end < 0 ? _path.Substring(2) : _path.Substring(2, end - 2);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the path names this machine (".", "localhost" or its own name).
        /// </summary>
        internal bool IsLocal
        {
            get
            {
                string server = Server;
                return server == "." ||
                    string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
