using System;

namespace VideoOS.Administrator.Framework.Plugins
{
    /// <summary>
    /// Basic information about a plugin.
    /// </summary>
    [Serializable]
    public class PluginInfo
    {
        /// <summary>
        /// These fields are set only in the constructor and have no setters, so the values stay
        /// fixed for the life of the instance, including after serialization.
        /// </summary>
        private string assemblyName_;
        private string className_;
        private Version assemblyVersion_;


        /// <summary>
        /// Creates a new instance of the <see cref="PluginInfo"/> class.
        /// </summary>
        /// <param name="assemblyName">Assembly name</param>
        /// <param name="className">Class name</param>
        /// <param name="assemblyVersion">Assembly version</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="assemblyName"/> or <paramref name="className"/> or <paramref name="assemblyVersion"/> is <see langword="null"/>.</exception>
        public PluginInfo(string assemblyName, string className, Version assemblyVersion)
        {
            // Null checks run before the empty-string checks so a null argument reports
            // ArgumentNullException rather than ArgumentException.
            if (assemblyName == null)
            {
                throw new ArgumentNullException("assemblyName");
            }
            if (className == null)
            {
                throw new ArgumentNullException("className");
            }
            if (null == assemblyVersion)
            {
                throw new ArgumentNullException("assemblyVersion");
            }
            // Only the exact empty string is rejected; whitespace-only names pass and are stored
            // as given.
            if (string.Empty == assemblyName)
            {
                throw new ArgumentException("assemblyName cannot be empty");
            }
            if (string.Empty == className)
            {
                throw new ArgumentException("className cannot be empty");
            }
            // Fields are assigned only after every check passes, so a constructed instance never
            // holds a null or empty name or a null version.
            assemblyName_ = assemblyName;
            className_ = className;
            assemblyVersion_ = assemblyVersion;
        }

        /// <summary>
        /// Gets the assembly name.
        /// </summary>
        /// <value>Assembly name</value>
        public string AssemblyName
        {
            get
            {
                return assemblyName_;
            }
        }

        /// <summary>
        /// Gets the assembly version.
        /// </summary>
        /// <value>Assembly version</value>
        public Version AssemblyVersion
        {
            get
            {
                return assemblyVersion_;
            }
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <value>class name</value>
        public string ClassName
        {
            get
            {
                return className_;
            }
        }
    }
}
