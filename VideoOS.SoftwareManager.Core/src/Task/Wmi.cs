using System;
using System.Management;
using System.Threading;

namespace VideoOS.SoftwareManager.Core.Task
{
    using VideoOS.SoftwareManager.Core.Host;

    /// <summary>
    /// The WMI calls that the tasks make on a host: queries, class methods, the registry
    /// (StdRegProv) and services (Win32_Service).
    /// </summary>
    internal static class Wmi
    {
        /// <summary>
        /// The registry root HKEY_LOCAL_MACHINE, as StdRegProv takes it.
        /// </summary>
        internal const uint HKEY_LOCAL_MACHINE = 0x80000002;

        /// <summary>
        /// The registry keys that list the installed products (64-bit and 32-bit).
        /// </summary>
        internal static readonly string[] UninstallKeys =
        {
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
            @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
        };

        /// <summary>
        /// Connects to the host's root\cimv2 namespace, with the host's account when one is given.
        /// </summary>
        internal static ManagementScope Connect(Host host)
        {
            ConnectionOptions options = new ConnectionOptions();
            options.EnablePrivileges = true;
            if (host.Info.HasCredentials)
            {
                options.Username = host.Info.QualifiedUser;
                options.Password = host.Info.Password;
            }
            ManagementScope scope = new ManagementScope(string.Format(@"\\{0}\root\cimv2", host.Info.HostName), options);
            scope.Connect();
            return scope;
        }

        /// <summary>
        /// Returns the first instance of a class, such as the single Win32_OperatingSystem.
        /// </summary>
        internal static ManagementObject First(ManagementScope scope, string className)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM " + className)))
            {
                foreach (ManagementObject instance in searcher.Get())
                    return instance;
            }
            throw new Exception(string.Format("No instance of {0}.", className));
        }

        /// <summary>
        /// Calls a static method of a class with its parameters as name, value pairs.
        /// </summary>
        internal static ManagementBaseObject Invoke(ManagementScope scope, string className, string method, params object[] parameters)
        {
            ManagementClass managementClass = new ManagementClass(scope, new ManagementPath(className), null);
            ManagementBaseObject inParameters = managementClass.GetMethodParameters(method);
            for (int i = 0; i < parameters.Length; i += 2)
                inParameters[(string)parameters[i]] = parameters[i + 1];
            return managementClass.InvokeMethod(method, inParameters, null);
        }

        /// <summary>
        /// Throws when a WMI method's return value is not 0.
        /// </summary>
        internal static void Check(object returnValue, string what)
        {
            uint value = Convert.ToUInt32(returnValue);
            if (value != 0)
                throw new Exception(string.Format("{0} failed with return value {1}.", what, value));
        }

        /// <summary>
        /// Returns the names of the subkeys of a key of HKEY_LOCAL_MACHINE; empty when the key does not exist.
        /// </summary>
        internal static string[] EnumKey(ManagementScope scope, string key)
        {
            ManagementBaseObject result = Invoke(scope, "StdRegProv", "EnumKey", "hDefKey", HKEY_LOCAL_MACHINE, "sSubKeyName", key);
            return Convert.ToUInt32(result["ReturnValue"]) == 0 && result["sNames"] != null ? (string[])result["sNames"] : new string[0];
        }

        /// <summary>
        /// Returns a string value of HKEY_LOCAL_MACHINE; null when it does not exist.
        /// </summary>
        internal static string GetStringValue(ManagementScope scope, string key, string valueName)
        {
            ManagementBaseObject result = Invoke(scope, "StdRegProv", "GetStringValue", "hDefKey", HKEY_LOCAL_MACHINE, "sSubKeyName", key, "sValueName", valueName);
            return Convert.ToUInt32(result["ReturnValue"]) == 0 ? (string)result["sValue"] : null;
        }

        /// <summary>
        /// Returns a DWORD value of HKEY_LOCAL_MACHINE; null when it does not exist.
        /// </summary>
        internal static uint? GetDWORDValue(ManagementScope scope, string key, string valueName)
        {
            ManagementBaseObject result = Invoke(scope, "StdRegProv", "GetDWORDValue", "hDefKey", HKEY_LOCAL_MACHINE, "sSubKeyName", key, "sValueName", valueName);
            return Convert.ToUInt32(result["ReturnValue"]) == 0 ? Convert.ToUInt32(result["uValue"]) : (uint?)null;
        }

        /// <summary>
        /// Returns a service of the host with its current properties; null when there is none of that name.
        /// </summary>
        internal static ManagementObject Service(ManagementScope scope, string name)
        {
            ManagementObject service = new ManagementObject(scope, new ManagementPath(string.Format("Win32_Service.Name='{0}'", name)), null);
            try
            {
                service.Get();
            }
            catch (ManagementException)
            {
                return null;
            }
            return service;
        }

        /// <summary>
        /// Returns the state of a service ("Running", "Stopped", ...); null when there is none of that name.
        /// </summary>
        internal static string ServiceState(ManagementScope scope, string name)
        {
            ManagementObject service = Service(scope, name);
            return service == null ? null : (string)service["State"];
        }

        /// <summary>
        /// Waits until a service is in a state, checking every half second; a service that is gone
        /// is an error.
        /// </summary>
        /// <param name="scope">The host's scope.</param>
        /// <param name="name">The service name.</param>
        /// <param name="state">The state to wait for, such as "Stopped".</param>
        /// <param name="checkStop">Called between checks, to end the wait when the task is stopped.</param>
        internal static void WaitForServiceState(ManagementScope scope, string name, string state, Action checkStop)
        {
            string current;
            while ((current = ServiceState(scope, name)) != state)
            {
                if (current == null)
                    throw new Exception(string.Format("The service {0} does not exist.", name));
                checkStop();
                Thread.Sleep(500);
            }
        }
    }
}
