using System;

namespace VideoOS.SoftwareManager.Core.Repository
{
    /// <summary>
    /// A place that packages are read from. Each instance has its own ID.
    /// </summary>
    public abstract class Repository
    {
        private readonly Guid _id = Guid.NewGuid();

        /// <summary>
        /// Gets the ID of the repository.
        /// </summary>
        public Guid ID
        {
            get { return _id; }
        }
    }
}
