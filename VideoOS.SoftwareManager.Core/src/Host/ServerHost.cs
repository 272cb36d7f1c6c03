namespace VideoOS.SoftwareManager.Core.Host
{
    /// <summary>
    /// A Windows server managed through WMI and its admin share.
    /// </summary>
    public class ServerHost : Host
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServerHost"/> class.
        /// </summary>
        internal ServerHost(HostInfo info, string localRepository)
            : base(info, localRepository)
        {
        }
    }
}
