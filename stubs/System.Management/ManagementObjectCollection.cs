// Stand-in for System.Management.ManagementObjectCollection (WMI): the instances that a query returned.

using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// The instances that a query returned.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> _objects;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementObjectCollection"/> class.
        /// </summary>
        /// <param name="objects">The instances.</param>
        internal ManagementObjectCollection(IEnumerable<ManagementObject> objects)
        {
            _objects = new List<ManagementObject>(objects);
        }

        /// <summary>
        /// Returns an enumerator over the instances.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }
    }
}
