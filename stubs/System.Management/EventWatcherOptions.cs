// Stand-in for System.Management.EventWatcherOptions (WMI): the settings of an event watcher.

namespace System.Management
{
    /// <summary>
    /// The settings of an event watcher.
    /// </summary>
    public class EventWatcherOptions
    {
        private TimeSpan _timeout = TimeSpan.MaxValue;

        /// <summary>
        /// Gets or sets how long WaitForNextEvent waits for an event; the default waits without end.
        /// </summary>
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }
    }
}
