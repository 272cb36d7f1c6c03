// Part of the System.Management stand-in (no counterpart in WMI): the base of the classes that serve WMI instances.

using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// Serves the instances of the WMI class of its own name.
    /// </summary>
    internal abstract class WmiClass
    {
        /// <summary>
        /// Reads the instances in a scope.
        /// </summary>
        /// <param name="scope">The scope that was queried.</param>
        /// <returns>The instances.</returns>
        internal abstract IEnumerable<ManagementObject> GetInstances(ManagementScope scope);
    }
}
