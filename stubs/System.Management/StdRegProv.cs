// Part of the System.Management stand-in: WMI's registry provider StdRegProv, for a stand-in server
// (see RemoteServer). The server's registry is its registry.txt, one value a line:
// key path, value name and value, separated by tabs, such as
// HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full<TAB>Release<TAB>528040

using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    /// <summary>
    /// The registry of a stand-in server: EnumKey, GetStringValue and GetDWORDValue under
    /// HKEY_LOCAL_MACHINE. Names are not case-sensitive. Return values: 0, or 2 when the key or
    /// value is not found.
    /// </summary>
    internal class StdRegProv : WmiClass
    {
        private const uint NotFound = 2;

        internal override IEnumerable<ManagementObject> GetInstances(ManagementScope scope)
        {
            return new ManagementObject[0];
        }

        /// <summary>
        /// Lists the subkeys of a key.
        /// </summary>
        internal static ManagementBaseObject EnumKey(ManagementScope scope, ManagementBaseObject inParameters)
        {
            string key = Key(inParameters) + "\\";
            string[] names = Values(scope).Select(v => v[0]).Where(k => k.StartsWith(key, StringComparison.OrdinalIgnoreCase))
                .Select(k => k.Substring(key.Length).Split('\\')[0]).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            return Result(names.Length > 0 ? 0 : NotFound, "sNames", names);
        }

        /// <summary>
        /// Reads a string value.
        /// </summary>
        internal static ManagementBaseObject GetStringValue(ManagementScope scope, ManagementBaseObject inParameters)
        {
            string value = Value(scope, inParameters);
            return Result(value != null ? 0 : NotFound, "sValue", value);
        }

        /// <summary>
        /// Reads a DWORD value.
        /// </summary>
        internal static ManagementBaseObject GetDWORDValue(ManagementScope scope, ManagementBaseObject inParameters)
        {
            string value = Value(scope, inParameters);
            return Result(value != null ? 0 : NotFound, "uValue", value != null ? uint.Parse(value) : 0u);
        }

        private static string Key(ManagementBaseObject inParameters)
        {
            if (Convert.ToUInt32(inParameters["hDefKey"]) != 0x80000002)
                throw new ManagementException("Only HKEY_LOCAL_MACHINE is kept.");
            return @"HKEY_LOCAL_MACHINE\" + ((string)inParameters["sSubKeyName"]).Trim('\\');
        }

        private static string Value(ManagementScope scope, ManagementBaseObject inParameters)
        {
            string key = Key(inParameters);
            string name = (string)inParameters["sValueName"];
            return Values(scope).Where(v => string.Equals(v[0], key, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(v[1], name, StringComparison.OrdinalIgnoreCase)).Select(v => v[2]).LastOrDefault();
        }

        /// <summary>
        /// Reads the server's registry file: key, name and value of each value.
        /// </summary>
        private static IEnumerable<string[]> Values(ManagementScope scope)
        {
            string file = Path.Combine(RemoteServer.Folder(scope), "registry.txt");
            if (!File.Exists(file))
                return new string[0][];
            return File.ReadAllLines(file).Select(l => l.Split('\t')).Where(v => v.Length == 3).ToList();
        }

        private static ManagementBaseObject Result(uint returnValue, string name, object value)
        {
            return new ManagementBaseObject(new Dictionary<string, object> { { "ReturnValue", returnValue }, { name, value } });
        }
    }
}
