using System;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Observer;

    /// <summary>
    /// A unit of work on a host or repository. Observers are notified on each change of Status
    /// (and by some tasks on progress while Running). Result stays Running until the task has
    /// completed; the task keeps its data afterwards.
    /// </summary>
    public abstract class Task : Observable
    {
        private volatile TaskStatus _status = TaskStatus.NotStarted;
        private volatile TaskResult _result = TaskResult.Running;
        private volatile bool _stopRequested;
        private Exception _lastError;
        private Exception _lastWarning;
        private bool _showErrorWithWarningColor;

        /// <summary>
        /// Gets the status.
        /// </summary>
        public TaskStatus Status
        {
            get { return _status; }
        }

        /// <summary>
        /// Gets the result; Running until the task has completed.
        /// </summary>
        public TaskResult Result
        {
            get { return _result; }
        }

        /// <summary>
        /// Gets the error that ended the task, or that it passed over; null when there was none.
        /// </summary>
        public Exception LastError
        {
            get { return _lastError; }
            protected set { _lastError = value; }
        }

        /// <summary>
        /// Gets the last warning; null when there was none.
        /// </summary>
        public Exception LastWarning
        {
            get { return _lastWarning; }
        }

        /// <summary>
        /// Gets a value indicating whether LastError was passed over, so that it is shown as a warning.
        /// </summary>
        public bool ShowErrorWithWarningColor
        {
            get { return _showErrorWithWarningColor; }
        }

        /// <summary>
        /// Asks the task to stop: it ends as TerminatedByUser at its next check, or, if it has not
        /// started, as soon as it would start.
        /// </summary>
        public virtual void Stop()
        {
            _stopRequested = true;
        }

        /// <summary>
        /// Runs the task on the calling thread.
        /// </summary>
        internal void Run()
        {
            TaskResult result;
            if (_stopRequested)
            {
                SetStatus(TaskStatus.Termination);
                result = TaskResult.TerminatedByUser;
            }
            else
            {
                SetStatus(TaskStatus.Started);
                SetStatus(TaskStatus.Running);
                try
                {
                    result = Execute();
                }
                catch (TaskStoppedException)
                {
                    SetStatus(TaskStatus.Termination);
                    result = TaskResult.TerminatedByUser;
                }
                catch (Exception ex)
                {
                    _lastError = ex;
                    result = TaskResult.Error;
                }
            }
            _result = result;
            SetStatus(TaskStatus.Completed);
        }

        /// <summary>
        /// Does the work of the task.
        /// </summary>
        /// <returns>The result; an exception ends the task as Error.</returns>
        protected abstract TaskResult Execute();

        /// <summary>
        /// Ends the task as TerminatedByUser if it was asked to stop.
        /// </summary>
        protected void CheckStop()
        {
            if (_stopRequested)
                throw new TaskStoppedException();
        }

        /// <summary>
        /// Records a warning.
        /// </summary>
        protected void Warn(string message)
        {
            _lastWarning = new Exception(message);
        }

        /// <summary>
        /// Records an error that the task passes over.
        /// </summary>
        protected void PassOver(Exception error)
        {
            _lastError = error;
            _showErrorWithWarningColor = true;
        }

        /// <summary>
        /// Sets the status and notifies the observers.
        /// </summary>
        private void SetStatus(TaskStatus status)
        {
            _status = status;
            Notify();
        }

        /// <summary>
        /// Thrown by CheckStop to end a task that was asked to stop.
        /// </summary>
        private class TaskStoppedException : Exception
        {
        }
    }
}
