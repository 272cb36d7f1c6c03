namespace VideoOS.SoftwareManager.Core.Observer
{
    /// <summary>
    /// Watches an <see cref="Observable"/>: Update is called on each change of the subject, on the
    /// thread that made the change.
    /// </summary>
    public abstract class Observer
    {
        /// <summary>
        /// Called when the subject has changed.
        /// </summary>
        /// <param name="subject">The subject that changed.</param>
        public abstract void Update(Observable subject);
    }
}
