// Stand-in for System.Management.ManagementEventWatcher (WMI): waits for the events of an event class.

using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

namespace System.Management
{
    /// <summary>
    /// Waits for the events that an event query names. The events are found by polling the event
    /// class, from the first WaitForNextEvent call on.
    /// </summary>
    public class ManagementEventWatcher : Component
    {
        /// <summary>
        /// How often the event class is polled, in milliseconds.
        /// </summary>
        private const int POLL_INTERVAL = 100;

        private readonly ManagementScope _scope;
        private readonly EventQuery _query;
        private readonly EventWatcherOptions _options;
        private readonly Queue<ManagementBaseObject> _events = new Queue<ManagementBaseObject>();
        private WmiEventClass _eventClass;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementEventWatcher"/> class.
        /// </summary>
        /// <param name="scope">The scope to watch.</param>
        /// <param name="query">The event query.</param>
        /// <param name="options">The watcher options.</param>
        public ManagementEventWatcher(ManagementScope scope, EventQuery query, EventWatcherOptions options)
        {
            _scope = scope;
            _query = query;
            _options = options;
        }

        /// <summary>
        /// Waits for the next event, starting to watch on the first call.
        /// </summary>
        /// <returns>The event.</returns>
        /// <exception cref="ManagementException">No event came within the options' timeout, or the event class is not known.</exception>
        public ManagementBaseObject WaitForNextEvent()
        {
            if (_eventClass == null)
            {
                _eventClass = WmiClasses.Create<WmiEventClass>(_query.ClassName);
                _eventClass.Start(_scope);
            }

            Stopwatch waited = Stopwatch.StartNew();
            while (_events.Count == 0)
            {
                if (waited.Elapsed >= _options.Timeout)
                    throw new ManagementException("Timed out");
                Thread.Sleep(POLL_INTERVAL);
                foreach (ManagementBaseObject e in _eventClass.Poll())
                    _events.Enqueue(e);
            }
            return _events.Dequeue();
        }

        /// <summary>
        /// Stops watching; events not yet taken are dropped.
        /// </summary>
        public void Stop()
        {
            _eventClass = null;
            _events.Clear();
        }
    }
}
