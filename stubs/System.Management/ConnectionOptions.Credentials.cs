// Part of the System.Management stand-in: the account and privileges of System.Management.ConnectionOptions.
// The stand-in servers take any account.

namespace System.Management
{
    public partial class ConnectionOptions
    {
        /// <summary>
        /// Gets or sets the user to connect as, DOMAIN\USER; null for the caller's own account.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the user's password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether privileges (such as that of rebooting) are enabled.
        /// </summary>
        public bool EnablePrivileges { get; set; }
    }
}
