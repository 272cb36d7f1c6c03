using System;
using VideoOS.SoftwareManager.Core.Host;

namespace VideoOS.Administrator.SoftwareManagerPlugin
{
    /// <summary>
    /// HostInfo is extended with DefaultCredentials.
    /// </summary>
    public class ExtendedHostInfo : HostInfo
    {
        /// <summary>
        /// Set only by the constructors and exposed read-only, so a host's credential mode cannot
        /// change after creation.
        /// </summary>
        private bool _defaultCredentials;
        private Guid _immutableHostId;

        /// <summary>
        /// This constructor is not allowed to be used.
        /// </summary>
        /// <param name="hostName">Network name of the host server</param>
        public ExtendedHostInfo(string hostName) : base(hostName)
        {
            // Throwing here blocks the credential-less base constructor; the base call still runs
            // first, so any exception from it surfaces before this one.
            throw new Exception("This constuctor is not allowed to be used, hostInfo need a set of credentials for the underlying core dll to work!");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="hostName">Network name of the host server</param>
        /// <param name="user">Username for server authentication</param>
        /// <param name="password">Password for server authentication</param>
        /// <param name="domain">Domain for server authentication</param>
        /// <param name="defaultCredentials">Settings which credentials are to be used when connecting to host</param>
        /// <param name="immutableHostId">The unique and never changing identifier of the host</param>
        public ExtendedHostInfo(string hostName, string user, string password, string domain, bool defaultCredentials, Guid immutableHostId) :
            base(hostName, user, password, domain)
        {
            // Both fields are stored after the base constructor has taken the explicit
            // credentials, so the explicit credentials are kept even when defaultCredentials is
            // true.
            _defaultCredentials = defaultCredentials;
            _immutableHostId = immutableHostId;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="hostName">Network name of the host server</param>
        /// <param name="credentials">Credentials for server authentication</param>
        /// <param name="defaultCredentials">Settings which credentials are to be used when connecting to host</param>
        /// <param name="immutableHostId">The unique and never changing identifier of the host</param>
        public ExtendedHostInfo(string hostName, Credentials credentials, bool defaultCredentials, Guid immutableHostId) :
            base(hostName, credentials.User, credentials.Password, credentials.Domain)
        {
            // A null credentials object throws while the base arguments are being read, before
            // this body runs.
            _defaultCredentials = defaultCredentials;
            _immutableHostId = immutableHostId;
        }

        /// <summary>
        /// Should the hosts deafault credentials be used as authentication
        /// </summary>
        public bool DefaultCredentials
        {
            get
            {
                return _defaultCredentials;
            }
        }
        /*The immutable host ID get property returns a value.*/
        public Guid ImmutableHostId
        {
            // The identifier is fixed at construction, unlike the host name passed to the base
            // class.
            get
            {
                return _immutableHostId;
            }

        }
    }
}
