// Stand-in for the video server SDK's server connection (VideoOS.Sdk.SystemInformation.SystemInfo). The server
// is an XML file on this machine, named by the appSettings key VideoServerFile (a relative path is relative to
// the AppDomain's base directory): <server address="..."> with <user name password authentication/> and
// <audioDevice name/> elements. Connecting signs in against its users and lists its audio devices.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace VideoOS.Sdk.SystemInformation
{
    /// <summary>
    /// A connection to a video server: signs a user in and lists the server's audio devices.
    /// </summary>
    public class SystemInfo
    {
        private readonly AudioDeviceCollection _audioDevices = new AudioDeviceCollection();
        private bool _isConnected;

        /// <summary>
        /// Gets or sets the address of the server that Connect signs in to.
        /// </summary>
        public string ServerAddress { get; set; }

        /// <summary>
        /// Gets or sets the user name that Connect signs in with.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password that Connect signs in with.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets how the user is authenticated.
        /// </summary>
        public AuthenticationType AuthenticationType { get; set; }

        /// <summary>
        /// Indicates whether the last Connect signed in.
        /// </summary>
        public bool IsConnected
        {
            get { return _isConnected; }
        }

        /// <summary>
        /// Gets the audio devices of the server; empty while not connected.
        /// </summary>
        public AudioDeviceCollection AudioDevices
        {
            get { return _audioDevices; }
        }

        /// <summary>
        /// Signs in to a server with the given credentials, which are kept for the next Connect().
        /// </summary>
        /// <returns>true if signed in, false if the server is unknown or the credentials are wrong</returns>
        public bool Connect(string serverAddress, string userName, string password, AuthenticationType authenticationType)
        {
            ServerAddress = serverAddress;
            UserName = userName;
            Password = password;
            AuthenticationType = authenticationType;
            return Connect();
        }

        /// <summary>
        /// Signs in with the address and credentials held by this instance.
        /// </summary>
        /// <returns>true if signed in, false if the server is unknown or the credentials are wrong</returns>
        public bool Connect()
        {
            _isConnected = false;
            _audioDevices.Clear();
            XElement server = LoadServer(ServerAddress);
            if (server == null)
                return false;

            string authentication = AuthenticationType.ToString();
            if (!server.Elements("user").Any(u => (string)u.Attribute("name") == UserName
                && (string)u.Attribute("password") == Password && (string)u.Attribute("authentication") == authentication))
                return false;

            foreach (XElement device in server.Elements("audioDevice"))
            {
                string name = (string)device.Attribute("name");
                XElement connection = new XElement("connection", new XAttribute("server", ServerAddress), new XAttribute("device", name));
                _audioDevices.Add(new AudioDevice(name, connection.ToString(SaveOptions.DisableFormatting)));
            }
            _isConnected = true;
            return true;
        }

        /// <summary>
        /// Reads the server file that the VideoServerFile setting names.
        /// </summary>
        /// <returns>the server element, or null when no file is set or it serves another address</returns>
        private static XElement LoadServer(string serverAddress)
        {
            string path = ConfigurationManager.AppSettings["VideoServerFile"];
            if (string.IsNullOrEmpty(path))
                return null;

            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (!File.Exists(path))
                return null;

            XElement server = XElement.Load(path);
            return string.Equals((string)server.Attribute("address"), serverAddress, StringComparison.OrdinalIgnoreCase) ? server : null;
        }
    }
}
