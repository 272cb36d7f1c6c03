// Stand-in for the video server SDK's audio device list (VideoOS.Sdk.SystemInformation.AudioDeviceCollection).
using System.Collections.ObjectModel;
using System.Linq;

namespace VideoOS.Sdk.SystemInformation
{
    /// <summary>
    /// The audio devices of a server.
    /// </summary>
    public class AudioDeviceCollection : Collection<AudioDevice>
    {
        /// <summary>
        /// Gets the device of the given name, or null if the server has none of that name.
        /// </summary>
        public AudioDevice this[string name]
        {
            get { return this.FirstOrDefault(d => d.Name == name); }
        }
    }
}
