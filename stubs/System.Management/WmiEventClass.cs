// Part of the System.Management stand-in (no counterpart in WMI): the base of the classes that serve WMI events.

using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// Serves the events of the WMI event class of its own name. A watcher creates one, starts it
    /// and polls it.
    /// </summary>
    internal abstract class WmiEventClass
    {
        /// <summary>
        /// Starts watching a scope: events happen from now on.
        /// </summary>
        /// <param name="scope">The scope to watch.</param>
        internal abstract void Start(ManagementScope scope);

        /// <summary>
        /// Returns the events that happened since the last poll or the start.
        /// </summary>
        internal abstract IEnumerable<ManagementBaseObject> Poll();
    }
}
