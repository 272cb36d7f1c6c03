// Stand-in for System.Management.ManagementObjectSearcher (WMI): runs a query for the instances of a class.

using System.ComponentModel;

namespace System.Management
{
    /// <summary>
    /// Runs a query in a scope and returns the instances of the class that the query names.
    /// </summary>
    public class ManagementObjectSearcher : Component
    {
        private readonly ManagementScope _scope;
        private readonly ObjectQuery _query;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementObjectSearcher"/> class.
        /// </summary>
        /// <param name="scope">The scope to query.</param>
        /// <param name="query">The query.</param>
        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            _scope = scope;
            _query = query;
        }

        /// <summary>
        /// Runs the query. Each call reads the instances anew.
        /// </summary>
        /// <returns>The instances of the queried class.</returns>
        /// <exception cref="ManagementException">The class is not known.</exception>
        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(WmiClasses.Create<WmiClass>(_query.ClassName).GetInstances(_scope));
        }
    }
}
