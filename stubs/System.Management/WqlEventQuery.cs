// Stand-in for System.Management.WqlEventQuery (WMI): an event query written in WQL.

namespace System.Management
{
    /// <summary>
    /// A WQL event query, such as SELECT * FROM Win32_ProcessStopTrace.
    /// </summary>
    public class WqlEventQuery : EventQuery
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WqlEventQuery"/> class.
        /// </summary>
        /// <param name="query">The WQL query text.</param>
        public WqlEventQuery(string query)
            : base(query)
        {
        }
    }
}
