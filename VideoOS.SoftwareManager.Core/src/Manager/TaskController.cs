using System;

namespace VideoOS.SoftwareManager.Core.Manager
{
    /// <summary>
    /// Holds the tasks started on hosts and on repositories, and tells whether any still run.
    /// Operations return at once; their tasks run on worker threads.
    /// </summary>
    public abstract class TaskController
    {
        private readonly TaskRunner _hostTasks = new TaskRunner();
        private readonly TaskRunner _repositoryTasks = new TaskRunner();
        private readonly object _sequentialLane = new object();

        internal TaskRunner HostTasks
        {
            get { return _hostTasks; }
        }

        internal TaskRunner RepositoryTasks
        {
            get { return _repositoryTasks; }
        }

        /// <summary>
        /// Gets the key of the lane of tasks that run one after another, across hosts.
        /// </summary>
        internal object SequentialLane
        {
            get { return _sequentialLane; }
        }

        /// <summary>
        /// Returns true while any task is queued or running.
        /// </summary>
        public bool IsTasksRunning()
        {
            return _hostTasks.IsRunning(null) || _repositoryTasks.IsRunning(null);
        }

        /// <summary>
        /// Returns true while a task of one of the hosts or repositories is queued or running.
        /// </summary>
        /// <param name="ids">Host and repository IDs.</param>
        public bool IsTasksRunning(Guid[] ids)
        {
            return _hostTasks.IsRunning(ids) || _repositoryTasks.IsRunning(ids);
        }

        /// <summary>
        /// Stops the tasks of all repositories at once.
        /// </summary>
        public void StopRepositoryTasks()
        {
            _repositoryTasks.Stop(null, StopLevels.STOPALLRUNS);
        }

        /// <summary>
        /// Stops the tasks of the repositories at once.
        /// </summary>
        /// <param name="ids">Repository IDs.</param>
        public void StopRepositoryTasks(Guid[] ids)
        {
            _repositoryTasks.Stop(ids, StopLevels.STOPALLRUNS);
        }
    }
}
