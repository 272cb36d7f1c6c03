// Stand-in for System.Management.InvokeMethodOptions (WMI): the settings of a method call (none are used).

namespace System.Management
{
    /// <summary>
    /// The settings of a WMI method call.
    /// </summary>
    public class InvokeMethodOptions
    {
    }
}
