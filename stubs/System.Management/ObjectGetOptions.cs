// Stand-in for System.Management.ObjectGetOptions (WMI): the settings of reading an object (none are used).

namespace System.Management
{
    /// <summary>
    /// The settings of reading a WMI object.
    /// </summary>
    public class ObjectGetOptions
    {
    }
}
