using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace VideoOS.SoftwareManager.Core.Package
{
    /// <summary>
    /// A package: a folder of a repository with its descriptor, Package.xml:
    /// <code>
    /// &lt;Package&gt;
    ///   &lt;DisplayName&gt;Demo Product 1.0&lt;/DisplayName&gt;
    ///   &lt;Version&gt;1.0&lt;/Version&gt;
    ///   &lt;ProductName&gt;Demo Product&lt;/ProductName&gt;
    ///   &lt;Install Program="msiexec /i" File="Demo.msi" Arguments="/qn"&gt;
    ///     &lt;Parameter Name="TARGETDIR" Value="C:\Demo" /&gt;
    ///   &lt;/Install&gt;
    ///   &lt;Uninstall&gt;
    ///     &lt;Parameter Name="KEEPDATA" Value="1" /&gt;
    ///   &lt;/Uninstall&gt;
    /// &lt;/Package&gt;
    /// </code>
    /// Install names the installer, a file of the package folder (File), run by itself or by the
    /// Program given, with the Arguments given; without it the package can only be uploaded.
    /// ProductName is the name the product is installed under (the DisplayName of its uninstall
    /// entry in the registry); with it the package can be uninstalled, by the uninstall string the
    /// product registered. Each Parameter is added to the command line as Name="Value"; a Parameter
    /// with a FileFilter attribute names a file.
    /// </summary>
    public class Package
    {
        /// <summary>
        /// The file name of the package descriptor in a package folder.
        /// </summary>
        public const string DescriptorFileName = "Package.xml";

        private string _name;
        private string _location;
        private string _displayName;
        private string _version;
        private string _productName;
        private string _installFile;
        private string _installProgram;
        private string _installArguments;
        private List<PackageParameter> _installParameters = new List<PackageParameter>();
        private List<PackageParameter> _uninstallParameters = new List<PackageParameter>();

        /// <summary>
        /// Reads the package in a folder from its descriptor.
        /// </summary>
        /// <param name="folder">The package folder, a path of this machine.</param>
        /// <exception cref="XmlException">The descriptor is not well-formed.</exception>
        internal static Package Load(string folder)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(Path.Combine(folder, DescriptorFileName));
            XmlElement root = document.DocumentElement;

            Package package = new Package();
            package._name = Path.GetFileName(folder);
            package._location = folder;
            package._displayName = Text(root, "DisplayName") ?? package._name;
            package._version = Text(root, "Version") ?? "";
            package._productName = Text(root, "ProductName");

            XmlElement install = root["Install"];
            if (install != null && install.GetAttribute("File").Length > 0)
            {
                package._installFile = install.GetAttribute("File");
                package._installProgram = install.GetAttribute("Program");
                package._installArguments = install.GetAttribute("Arguments");
                ReadParameters(install, package._installParameters);
            }
            XmlElement uninstall = root["Uninstall"];
            if (uninstall != null)
                ReadParameters(uninstall, package._uninstallParameters);
            return package;
        }

        private static string Text(XmlElement root, string name)
        {
            XmlElement element = root[name];
            return element == null ? null : element.InnerText.Trim();
        }

        private static void ReadParameters(XmlElement parent, List<PackageParameter> parameters)
        {
            foreach (XmlElement parameter in parent.GetElementsByTagName("Parameter"))
            {
                string fileFilter = parameter.HasAttribute("FileFilter") ? parameter.GetAttribute("FileFilter") : null;
                parameters.Add(new PackageParameter(parameter.GetAttribute("Name"), parameter.GetAttribute("Value"), fileFilter));
            }
        }

        /// <summary>
        /// Gets the name of the package folder; a host's local repository keeps the package under it.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the package folder, a path of this machine.
        /// </summary>
        public string Location
        {
            get { return _location; }
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        public string Version
        {
            get { return _version; }
        }

        /// <summary>
        /// Gets the name the product is installed under; null when the descriptor gives none.
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
        }

        /// <summary>
        /// Gets a value indicating whether the package has an installer.
        /// </summary>
        public bool IsInstallable
        {
            get { return _installFile != null; }
        }

        /// <summary>
        /// Gets a value indicating whether the package names its product, so that it can be uninstalled.
        /// </summary>
        public bool IsUninstallable
        {
            get { return !string.IsNullOrEmpty(_productName); }
        }

        /// <summary>
        /// Gets the installer's parameters.
        /// </summary>
        public List<PackageParameter> InstallParameters
        {
            get { return _installParameters; }
        }

        /// <summary>
        /// Gets the uninstaller's parameters.
        /// </summary>
        public List<PackageParameter> UninstallParameters
        {
            get { return _uninstallParameters; }
        }

        /// <summary>
        /// Gets the installer file, relative to the package folder; null when there is none.
        /// </summary>
        internal string InstallFile
        {
            get { return _installFile; }
        }

        /// <summary>
        /// Builds the installer's command line.
        /// </summary>
        /// <param name="installer">The path of the installer as the installing host sees it.</param>
        internal string InstallCommandLine(string installer)
        {
            if (installer.Contains(" "))
                installer = "\"" + installer + "\"";
            string program = _installProgram.Length > 0 ? _installProgram + " " : "";
            return AppendParameters(program + installer + " " + _installArguments, _installParameters);
        }

        /// <summary>
        /// Adds the parameters to a command line, each as Name="Value".
        /// </summary>
        internal static string AppendParameters(string commandLine, List<PackageParameter> parameters)
        {
            StringBuilder builder = new StringBuilder(commandLine.Trim());
            foreach (PackageParameter parameter in parameters)
                builder.AppendFormat(" {0}=\"{1}\"", parameter.Name, parameter.Value);
            return builder.ToString();
        }

        /// <summary>
        /// Two packages are equal when they have the same folder name, display name, version and product name.
        /// </summary>
        public override bool Equals(object obj)
        {
            Package other = obj as Package;
            return other != null && other._name == _name && other._displayName == _displayName &&
                other._version == _version && other._productName == _productName;
        }

        /// <summary>
        /// Returns a hash code that agrees with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return (_name + "|" + _displayName + "|" + _version + "|" + _productName).GetHashCode();
        }
    }
}
