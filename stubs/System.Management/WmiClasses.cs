// Part of the System.Management stand-in (no counterpart in WMI): finds the class that serves a WMI class name.

using System.Linq;

namespace System.Management
{
    /// <summary>
    /// Finds the stand-in's class for a WMI class: the class of the same name (Win32_Process, ...)
    /// that derives from <see cref="WmiClass"/> or <see cref="WmiEventClass"/>. A new WMI class is
    /// served by adding such a class.
    /// </summary>
    internal static class WmiClasses
    {
        /// <summary>
        /// Creates the stand-in's class for a WMI class name.
        /// </summary>
        /// <typeparam name="T">WmiClass for instances, WmiEventClass for events.</typeparam>
        /// <param name="className">The WMI class name.</param>
        /// <exception cref="ManagementException">No such class.</exception>
        internal static T Create<T>(string className) where T : class
        {
            Type type = typeof(T).Assembly.GetTypes().FirstOrDefault(t => !t.IsAbstract &&
                typeof(T).IsAssignableFrom(t) && string.Equals(t.Name, className, StringComparison.OrdinalIgnoreCase));
            if (type == null)
                throw new ManagementException(string.Format("Invalid class: {0}", className));
            return (T)Activator.CreateInstance(type, true);
        }
    }
}
