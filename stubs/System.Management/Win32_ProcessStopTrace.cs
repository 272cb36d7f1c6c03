// Part of the System.Management stand-in: WMI's Win32_ProcessStopTrace event class, for this machine's processes.

using System.Collections.Generic;
using System.Linq;

namespace System.Management
{
    /// <summary>
    /// An event for each process that ended, with WMI's property names ProcessName and ProcessID.
    /// Ends are found by comparing the process list of each poll with that of the one before.
    /// </summary>
    internal class Win32_ProcessStopTrace : WmiEventClass
    {
        private Dictionary<int, string> _processes;

        internal override void Start(ManagementScope scope)
        {
            _processes = Win32_Process.Names();
        }

        internal override IEnumerable<ManagementBaseObject> Poll()
        {
            Dictionary<int, string> before = _processes;
            _processes = Win32_Process.Names();
            return before.Where(p => !_processes.ContainsKey(p.Key)).Select(p => new ManagementBaseObject(new Dictionary<string, object>
            {
                { "ProcessName", p.Value },
                { "ProcessID", (uint)p.Key },
            })).ToList();
        }
    }
}
