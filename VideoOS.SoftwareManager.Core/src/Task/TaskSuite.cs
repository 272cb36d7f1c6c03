using System.Collections.Generic;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Observer;

    /// <summary>
    /// A task made of steps that run one after another. It stops at a step that ends as Error
    /// (with that step's error) or TerminatedByUser, ends as Warning if a step did, and else as
    /// Success. Its observers are notified on its own status changes and on every notification of
    /// its steps.
    /// </summary>
    public class TaskSuite : Task
    {
        private readonly List<Task> _tasks = new List<Task>();
        private readonly StepObserver _stepObserver;
        private volatile Task _currentTask;
        private volatile bool _stopAfterCurrentStep;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskSuite"/> class.
        /// </summary>
        public TaskSuite()
        {
            _stepObserver = new StepObserver(this);
        }

        /// <summary>
        /// Gets the steps.
        /// </summary>
        public List<Task> Tasks
        {
            get { return _tasks; }
        }

        /// <summary>
        /// Gets the step that runs, or the step the suite ended at; before the start, the first step.
        /// </summary>
        public Task CurrentTask
        {
            get { return _currentTask ?? (_tasks.Count > 0 ? _tasks[0] : null); }
        }

        /// <summary>
        /// Adds a step at the end.
        /// </summary>
        protected void Add(Task task)
        {
            _tasks.Add(task);
        }

        /// <summary>
        /// Stops the suite and its current step.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            Task current = _currentTask;
            if (current != null)
                current.Stop();
        }

        /// <summary>
        /// Lets the current step finish, then stops the suite.
        /// </summary>
        internal void StopAfterCurrentStep()
        {
            _stopAfterCurrentStep = true;
        }

        /// <summary>
        /// Runs the steps, including those that steps add while the suite runs.
        /// </summary>
        protected override TaskResult Execute()
        {
            TaskResult result = TaskResult.Success;
            for (int i = 0; i < _tasks.Count; i++)
            {
                if (_stopAfterCurrentStep)
                    base.Stop();
                CheckStop();
                Task step = _tasks[i];
                _currentTask = step;
                step.Attach(_stepObserver);
                step.Run();
                if (step.Result == TaskResult.TerminatedByUser)
                {
                    base.Stop();
                    CheckStop();
                }
                if (step.Result == TaskResult.Error)
                {
                    LastError = step.LastError;
                    return TaskResult.Error;
                }
                if (step.Result == TaskResult.Warning)
                    result = TaskResult.Warning;
            }
            return result;
        }

        /// <summary>
        /// Passes the notifications of a step on to the suite's observers.
        /// </summary>
        private class StepObserver : Observer
        {
            private readonly TaskSuite _suite;

            public StepObserver(TaskSuite suite)
            {
                _suite = suite;
            }

            public override void Update(Observable subject)
            {
                _suite.Notify();
            }
        }
    }
}
