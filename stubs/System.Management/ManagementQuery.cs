// Stand-in for System.Management.ManagementQuery (WMI): the base of WQL queries.

using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// A WQL query text, such as SELECT * FROM Win32_Process.
    /// </summary>
    public abstract class ManagementQuery
    {
        private readonly string _queryString;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementQuery"/> class.
        /// </summary>
        /// <param name="queryString">The WQL query text.</param>
        protected ManagementQuery(string queryString)
        {
            _queryString = queryString;
        }

        /// <summary>
        /// Gets the WQL query text.
        /// </summary>
        public string QueryString
        {
            get { return _queryString; }
        }

        /// <summary>
        /// Gets the WMI class that the query reads: the name after FROM.
        /// </summary>
        internal string ClassName
        {
            get { return Regex.Match(_queryString ?? string.Empty, @"\bFROM\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value; }
        }
    }
}
