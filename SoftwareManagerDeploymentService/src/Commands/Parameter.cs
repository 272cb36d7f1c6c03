namespace SoftwareManagerDeploymentService.Commands
{
    /// <summary>
    /// A parameter of a command: a key and its value, as given in the command file.
    /// </summary>
    public class Parameter
    {
        string _key;
        string _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public Parameter(string key, string value)
        {
            _key = key;
            _value = value;
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        public string Key
        {
            get { return _key; }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value
        {
            get { return _value; }
        }
    }
}
