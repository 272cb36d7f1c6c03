// Part of the System.Management stand-in: the properties of an object, for copying them.

using System.Collections.Generic;

namespace System.Management
{
    public partial class ManagementBaseObject
    {
        /// <summary>
        /// Gets the property values by name.
        /// </summary>
        internal IDictionary<string, object> Properties
        {
            get { return _properties; }
        }
    }
}
