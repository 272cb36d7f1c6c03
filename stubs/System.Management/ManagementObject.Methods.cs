// Part of the System.Management stand-in: reading an instance by its path, and the methods of
// WMI classes and instances. A WMI method is served by the internal static method of the same name
// of the stand-in's class: (ManagementScope, ManagementBaseObject inParameters) for a class method,
// (ManagementScope, ManagementObject instance) for an instance method.

using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace System.Management
{
    public partial class ManagementObject
    {
        private ManagementScope _scope;
        private ManagementPath _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementObject"/> class for the instance
        /// of a path, such as Win32_Service.Name='Spooler'; Get reads its properties.
        /// </summary>
        public ManagementObject(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
            : base(new Dictionary<string, object>())
        {
            _scope = scope;
            _path = path;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementObject"/> class for an instance
        /// that a class of the stand-in serves, so that its methods can be called.
        /// </summary>
        internal ManagementObject(ManagementScope scope, string className, IDictionary<string, object> properties)
            : base(properties)
        {
            _scope = scope;
            _path = new ManagementPath(className);
        }

        /// <summary>
        /// Reads the instance's properties anew.
        /// </summary>
        /// <exception cref="ManagementException">Not found: there is no instance of that key.</exception>
        public void Get()
        {
            ManagementObject instance = WmiClasses.Create<WmiClass>(_path.ClassName).GetInstances(_scope)
                .FirstOrDefault(i => string.Equals(Convert.ToString(i[_path.KeyName]), _path.KeyValue, StringComparison.OrdinalIgnoreCase));
            if (instance == null)
                throw new ManagementException("Not found");
            foreach (KeyValuePair<string, object> property in instance.Properties)
                this[property.Key] = property.Value;
        }

        /// <summary>
        /// Calls a method of the instance.
        /// </summary>
        /// <returns>The method's return value.</returns>
        public object InvokeMethod(string methodName, object[] args)
        {
            return Call(Method(_path.ClassName, methodName), _scope, this);
        }

        /// <summary>
        /// Gets the scope the object was read from.
        /// </summary>
        internal ManagementScope Scope
        {
            get { return _scope; }
        }

        /// <summary>
        /// Calls a static method that serves a WMI method; its exceptions are thrown as they are.
        /// </summary>
        internal static object Call(MethodInfo method, params object[] arguments)
        {
            try
            {
                return method.Invoke(null, arguments);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Finds the static method that serves a WMI method.
        /// </summary>
        /// <exception cref="ManagementException">The class has no such method.</exception>
        internal static MethodInfo Method(string className, string methodName)
        {
            MethodInfo method = WmiClasses.Create<WmiClass>(className).GetType().GetMethod(methodName,
                BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
            if (method == null)
                throw new ManagementException(string.Format("Invalid method: {0}.{1}", className, methodName));
            return method;
        }
    }
}
