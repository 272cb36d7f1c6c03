using System;

namespace VideoOS.SoftwareManager.Core.Observer
{
    /// <summary>
    /// A repository to run an operation on, with the observer that watches that repository's task.
    /// </summary>
    public class ObservableRepository
    {
        private readonly Guid _id;
        private readonly Observer _observer;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObservableRepository"/> class.
        /// </summary>
        /// <param name="repositoryID">The ID of a repository known to the manager.</param>
        /// <param name="observer">The observer of the repository's task; may be null.</param>
        public ObservableRepository(Guid repositoryID, Observer observer)
        {
            _id = repositoryID;
            _observer = observer;
        }

        /// <summary>
        /// Gets the repository ID.
        /// </summary>
        public Guid ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets the observer of the repository's task.
        /// </summary>
        public Observer Observer
        {
            get { return _observer; }
        }
    }
}
