namespace VideoOS.SoftwareManager.Core.Package
{
    /// <summary>
    /// A parameter of a package's installer or uninstaller, passed on its command line as
    /// Name="Value". The value starts as the descriptor's default and may be changed before the run.
    /// </summary>
    public class PackageParameter
    {
        private readonly string _name;
        private readonly string _fileFilter;
        private string _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageParameter"/> class.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="value">The default value.</param>
        /// <param name="fileFilter">For a parameter that names a file, the file dialog filter (such as "License files|*.lic"); otherwise null.</param>
        public PackageParameter(string name, string value, string fileFilter)
        {
            _name = name;
            _value = value;
            _fileFilter = fileFilter;
        }

        /// <summary>
        /// Gets the parameter name.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Gets the file dialog filter of a parameter that names a file; null for a plain value.
        /// </summary>
        public string FileFilter
        {
            get { return _fileFilter; }
        }
    }
}
