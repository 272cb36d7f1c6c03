namespace VideoOS.SoftwareManager.Core.Task
{
    /// <summary>
    /// The state of a task. A task goes NotStarted, Started, Running, then Completed, with
    /// Termination before Completed when it is stopped.
    /// </summary>
    public enum TaskStatus
    {
        NotStarted,
        Started,
        Running,
        Paused,
        Termination,
        Completed
    }
}
