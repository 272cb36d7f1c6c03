namespace VideoOS.SoftwareManager.Core.Host
{
    /// <summary>
    /// A product installed on a host, as its uninstall entry in the registry names it.
    /// </summary>
    public class InstalledPackage
    {
        private readonly string _name;
        private readonly string _version;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstalledPackage"/> class.
        /// </summary>
        public InstalledPackage(string name, string version)
        {
            _name = name;
            _version = version;
        }

        /// <summary>
        /// Gets the product's display name.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the product's version; empty when the entry has none.
        /// </summary>
        public string Version
        {
            get { return _version; }
        }
    }
}
