namespace VideoOS.SoftwareManager.Core.Host
{
    /// <summary>
    /// A user account: user name, password and domain.
    /// </summary>
    public class Credentials
    {
        private readonly string _user;
        private readonly string _password;
        private readonly string _domain;

        /// <summary>
        /// Initializes a new instance of the <see cref="Credentials"/> class.
        /// </summary>
        public Credentials(string user, string password, string domain)
        {
            _user = user;
            _password = password;
            _domain = domain;
        }

        /// <summary>
        /// Gets the user name.
        /// </summary>
        public string User
        {
            get { return _user; }
        }

        /// <summary>
        /// Gets the password.
        /// </summary>
        public string Password
        {
            get { return _password; }
        }

        /// <summary>
        /// Gets the domain; empty for a local account.
        /// </summary>
        public string Domain
        {
            get { return _domain; }
        }
    }
}
