// Stand-in for the video server SDK's audio device (VideoOS.Sdk.SystemInformation.AudioDevice): one
// <audioDevice/> of the stand-in server file.
namespace VideoOS.Sdk.SystemInformation
{
    /// <summary>
    /// An audio device of a server.
    /// </summary>
    public class AudioDevice
    {
        internal AudioDevice(string name, string connectionXml)
        {
            Name = name;
            ConnectionXml = connectionXml;
        }

        /// <summary>
        /// Gets the device's name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the configuration that the audio player connects to the device with.
        /// </summary>
        public string ConnectionXml { get; private set; }
    }
}
