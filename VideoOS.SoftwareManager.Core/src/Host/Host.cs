using System;

namespace VideoOS.SoftwareManager.Core.Host
{
    /// <summary>
    /// A managed host: its connection info and its local repository, the folder on the host that
    /// packages are uploaded to. Each instance has its own ID.
    /// </summary>
    public abstract class Host
    {
        private readonly Guid _id = Guid.NewGuid();
        private readonly HostInfo _info;
        private readonly string _localRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="Host"/> class.
        /// </summary>
        /// <param name="info">How to reach the host.</param>
        /// <param name="localRepository">The host's local repository, a path on the host such as C:\SMRepository.</param>
        protected Host(HostInfo info, string localRepository)
        {
            _info = info;
            _localRepository = localRepository;
        }

        /// <summary>
        /// Gets the ID of the host.
        /// </summary>
        public Guid ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets how to reach the host.
        /// </summary>
        public HostInfo Info
        {
            get { return _info; }
        }

        /// <summary>
        /// Gets the host's local repository, a path on the host.
        /// </summary>
        public string LocalRepository
        {
            get { return _localRepository; }
        }

        /// <summary>
        /// Returns the path on the host of an entry of the local repository.
        /// </summary>
        internal string InLocalRepository(string name)
        {
            return _localRepository.TrimEnd('\\') + "\\" + name;
        }
    }
}
