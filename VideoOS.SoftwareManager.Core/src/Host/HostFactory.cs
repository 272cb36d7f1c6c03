namespace VideoOS.SoftwareManager.Core.Host
{
    /// <summary>
    /// Creates hosts.
    /// </summary>
    public static class HostFactory
    {
        /// <summary>
        /// Creates a server host managed through WMI.
        /// </summary>
        /// <param name="info">How to reach the server.</param>
        /// <param name="localRepository">The server's local repository, a path on the server.</param>
        public static ServerHost WMIServerHost(HostInfo info, string localRepository)
        {
            return new ServerHost(info, localRepository);
        }
    }
}
