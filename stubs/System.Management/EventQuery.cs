// Stand-in for System.Management.EventQuery (WMI): a query for the events of an event class.

namespace System.Management
{
    /// <summary>
    /// A query for the events of a WMI event class.
    /// </summary>
    public class EventQuery : ManagementQuery
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventQuery"/> class.
        /// </summary>
        /// <param name="query">The query text.</param>
        public EventQuery(string query)
            : base(query)
        {
        }
    }
}
