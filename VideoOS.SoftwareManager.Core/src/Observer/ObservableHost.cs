using System;

namespace VideoOS.SoftwareManager.Core.Observer
{
    /// <summary>
    /// A host to run an operation on, with the observer that watches that host's task.
    /// </summary>
    public class ObservableHost
    {
        private readonly Guid _id;
        private readonly Observer _observer;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObservableHost"/> class.
        /// </summary>
        /// <param name="hostID">The ID of a host known to the manager.</param>
        /// <param name="observer">The observer of the host's task; may be null.</param>
        public ObservableHost(Guid hostID, Observer observer)
        {
            _id = hostID;
            _observer = observer;
        }

        /// <summary>
        /// Gets the host ID.
        /// </summary>
        public Guid ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets the observer of the host's task.
        /// </summary>
        public Observer Observer
        {
            get { return _observer; }
        }
    }
}
