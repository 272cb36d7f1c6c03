// Stand-in for System.Management.ManagementPath (WMI): the path of a class (Win32_Service) or an
// instance (Win32_Service.Name='Spooler').

using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// The path of a WMI class, or of an instance by its key property.
    /// </summary>
    public class ManagementPath
    {
        private readonly string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementPath"/> class.
        /// </summary>
        /// <param name="path">The path: Class, or Class.Key='value'.</param>
        public ManagementPath(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        public string ClassName
        {
            get { return _path.Split('.')[0]; }
        }

        /// <summary>
        /// Gets the key property of an instance path; null for a class path.
        /// </summary>
        internal string KeyName
        {
            get { return Key.Success ? Key.Groups[1].Value : null; }
        }

        /// <summary>
        /// Gets the key value of an instance path.
        /// </summary>
        internal string KeyValue
        {
            get { return Key.Groups[2].Value; }
        }

        private Match Key
        {
            get { return Regex.Match(_path, @"^\w+\.(\w+)\s*=\s*['""](.*)['""]$"); }
        }
    }
}
