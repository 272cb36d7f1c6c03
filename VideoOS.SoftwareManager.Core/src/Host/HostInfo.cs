namespace VideoOS.SoftwareManager.Core.Host
{
    /// <summary>
    /// How to reach a host: its network name and the account to connect with.
    /// </summary>
    public class HostInfo : Credentials
    {
        private readonly string _hostName;

        /// <summary>
        /// Initializes a new instance of the <see cref="HostInfo"/> class that connects with the
        /// caller's own account.
        /// </summary>
        /// <param name="hostName">Network name of the host.</param>
        public HostInfo(string hostName)
            : this(hostName, "", "", "")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HostInfo"/> class.
        /// </summary>
        /// <param name="hostName">Network name of the host.</param>
        /// <param name="user">User name.</param>
        /// <param name="password">Password; when empty the caller's own account is used.</param>
        /// <param name="domain">Domain of the user.</param>
        public HostInfo(string hostName, string user, string password, string domain)
            : base(user, password, domain)
        {
            _hostName = hostName;
        }

        /// <summary>
        /// Gets the network name of the host.
        /// </summary>
        public string HostName
        {
            get { return _hostName; }
        }

        /// <summary>
        /// Gets the user as WMI and net use take it: DOMAIN\USER, or USER without a domain.
        /// </summary>
        internal string QualifiedUser
        {
            get { return string.IsNullOrEmpty(Domain) ? User : Domain + "\\" + User; }
        }

        /// <summary>
        /// Gets a value indicating whether an account is given: only with a password, as the
        /// caller's own account needs none.
        /// </summary>
        internal bool HasCredentials
        {
            get { return !string.IsNullOrEmpty(User) && !string.IsNullOrEmpty(Password); }
        }
    }
}
