namespace VideoOS.SoftwareManager.Core.Manager
{
    /// <summary>
    /// How far a stop of host tasks goes. Each level ends the queued tasks (as TerminatedByUser)
    /// and does what the level before it does.
    /// </summary>
    public enum StopLevels
    {
        /// <summary>
        /// Queued tasks are dropped; running tasks finish.
        /// </summary>
        Cancel,

        /// <summary>
        /// Running task suites also stop once their current step has finished.
        /// </summary>
        STOPCONTAINERRUNS,

        /// <summary>
        /// Running tasks, and the current steps of suites, also stop at once.
        /// </summary>
        STOPALLRUNS
    }
}
