// Stand-in for System.Management.ManagementClass (WMI): a WMI class, whose methods can be called.

using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// A WMI class of a scope.
    /// </summary>
    public class ManagementClass : ManagementObject
    {
        private readonly string _className;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementClass"/> class.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="path">The class path, such as Win32_Process.</param>
        /// <param name="options">The read options.</param>
        public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
            : base(scope, path, options)
        {
            _className = path.ClassName;
        }

        /// <summary>
        /// Returns an empty set of in parameters of a method, to fill in.
        /// </summary>
        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            Method(_className, methodName);
            return new ManagementBaseObject(new Dictionary<string, object>());
        }

        /// <summary>
        /// Calls a method of the class.
        /// </summary>
        /// <returns>The out parameters, with ReturnValue.</returns>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            return (ManagementBaseObject)Call(Method(_className, methodName), Scope, inParameters);
        }
    }
}
