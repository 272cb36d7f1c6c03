// Stand-in for System.Management.ManagementException (WMI): an error of a WMI call.

namespace System.Management
{
    /// <summary>
    /// An error of a WMI call: an unknown class or property, or a wait that timed out.
    /// </summary>
    public class ManagementException : SystemException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ManagementException(string message)
            : base(message)
        {
        }
    }
}
