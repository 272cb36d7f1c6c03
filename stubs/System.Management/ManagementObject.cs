// Stand-in for System.Management.ManagementObject (WMI): an instance of a WMI class.

using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// An instance of a WMI class, as a query returns it.
    /// </summary>
    public partial class ManagementObject : ManagementBaseObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementObject"/> class.
        /// </summary>
        /// <param name="properties">The property values by name.</param>
        internal ManagementObject(IDictionary<string, object> properties)
            : base(properties)
        {
        }
    }
}
