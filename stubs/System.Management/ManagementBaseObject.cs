// Stand-in for System.Management.ManagementBaseObject (WMI): an instance or event with its named properties.

using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// A WMI object: the values of its properties by name (names are not case-sensitive, as in WMI).
    /// </summary>
    public partial class ManagementBaseObject
    {
        private readonly Dictionary<string, object> _properties;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementBaseObject"/> class.
        /// </summary>
        /// <param name="properties">The property values by name.</param>
        internal ManagementBaseObject(IDictionary<string, object> properties)
        {
            _properties = new Dictionary<string, object>(properties, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets or sets the value of the named property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <exception cref="ManagementException">The object has no such property.</exception>
        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!_properties.TryGetValue(propertyName, out value))
                    throw new ManagementException(string.Format("Not found: {0}", propertyName));
                return value;
            }
            set { _properties[propertyName] = value; }
        }
    }
}
