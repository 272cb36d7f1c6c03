// Stand-in for System.Management.ConnectionOptions (WMI): the settings of a connection to a WMI service.

namespace System.Management
{
    /// <summary>
    /// The settings of a connection to a WMI service.
    /// </summary>
    public partial class ConnectionOptions
    {
    }
}
