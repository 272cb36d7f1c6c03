// Stand-in for System.Management.ObjectQuery (WMI): a query for the instances of a class.

namespace System.Management
{
    /// <summary>
    /// A WQL query for the instances of a WMI class.
    /// </summary>
    public class ObjectQuery : ManagementQuery
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectQuery"/> class.
        /// </summary>
        /// <param name="query">The WQL query text.</param>
        public ObjectQuery(string query)
            : base(query)
        {
        }
    }
}
