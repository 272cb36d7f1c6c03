namespace VideoOS.SoftwareManager.Core.Task
{
    /// <summary>
    /// The result of a task: Running until the task has completed. Ordered by severity, Unknown
    /// lowest and Error highest, as results are rolled up by their values.
    /// </summary>
    public enum TaskResult
    {
        Unknown,
        Success,
        NotUpdated,
        Running,
        Warning,
        TerminatedByUser,
        Error
    }
}
