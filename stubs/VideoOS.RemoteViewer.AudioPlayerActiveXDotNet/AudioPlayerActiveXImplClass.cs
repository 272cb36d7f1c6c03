// Stand-in for the ActiveX audio player (VideoOS.RemoteViewer.AudioPlayerActiveXDotNet). It plays no sound: it
// records each call it is given as a trace line in the category "AudioPlayer", and it connects to a device by
// checking the user and the device against the stand-in server file that the appSettings key VideoServerFile names.
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace VideoOS.RemoteViewer.AudioPlayerActiveXDotNet
{
    /// <summary>
    /// Handles the end of a connection attempt.
    /// </summary>
    public delegate void ConnectionAttemptCompletedEventHandler(bool bConnectionSuccessful);

    /// <summary>
    /// The audio player: connects to one audio device of a server and plays it live or from a time.
    /// </summary>
    public class AudioPlayerActiveXImplClass
    {
        /// <summary>
        /// Raised on another thread when a connection attempt that ConnectUsingConfigurationXml started has ended.
        /// </summary>
        public event ConnectionAttemptCompletedEventHandler OnConnectionAttemptCompleted;

        /// <summary>
        /// Starts connecting to the device that a connection configuration names.
        /// </summary>
        /// <returns>true if the attempt started (its outcome comes by OnConnectionAttemptCompleted), false if the configuration is not XML</returns>
        public bool ConnectUsingConfigurationXml(string userName, string password, string configurationXml)
        {
            Record("ConnectUsingConfigurationXml(" + userName + ", " + configurationXml + ")");
            XElement configuration;
            try
            {
                configuration = XElement.Parse(configurationXml);
            }
            catch (XmlException)
            {
                return false;
            }

            ThreadPool.QueueUserWorkItem(delegate
            {
                bool connected = CanConnect(userName, password, configuration);
                Record("connection attempt completed: " + (connected ? "connected" : "failed"));
                ConnectionAttemptCompletedEventHandler handler = OnConnectionAttemptCompleted;
                if (handler != null)
                    handler(connected);
            });
            return true;
        }

        public void Disconnect()
        {
            Record("Disconnect()");
        }

        public void LiveStart()
        {
            Record("LiveStart()");
        }

        public void LiveStop()
        {
            Record("LiveStop()");
        }

        /// <param name="time">milliseconds since 1970-01-01 UTC</param>
        /// <param name="direction">0 forward, 1 backward</param>
        /// <param name="speed">the playback speed</param>
        public void PlaybackStart(double time, short direction, double speed)
        {
            Record(string.Format(CultureInfo.InvariantCulture, "PlaybackStart({0:yyyy-MM-dd HH:mm:ss}Z, {1}, {2})",
                new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(time), direction, speed));
        }

        public void PlaybackStop()
        {
            Record("PlaybackStop()");
        }

        public void SetMuting(bool mute)
        {
            Record("SetMuting(" + mute + ")");
        }

        public void SetVolume(double volume)
        {
            Record("SetVolume(" + volume.ToString(CultureInfo.InvariantCulture) + ")");
        }

        /// <summary>
        /// Checks the configuration's server, the user and the device against the stand-in server file.
        /// </summary>
        private static bool CanConnect(string userName, string password, XElement configuration)
        {
            string path = ConfigurationManager.AppSettings["VideoServerFile"];
            if (string.IsNullOrEmpty(path))
                return false;

            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (!File.Exists(path))
                return false;

            XElement server = XElement.Load(path);
            return string.Equals((string)server.Attribute("address"), (string)configuration.Attribute("server"), StringComparison.OrdinalIgnoreCase)
                && server.Elements("user").Any(u => (string)u.Attribute("name") == userName && (string)u.Attribute("password") == password)
                && server.Elements("audioDevice").Any(d => (string)d.Attribute("name") == (string)configuration.Attribute("device"));
        }

        private static void Record(string call)
        {
            Trace.WriteLine(call, "AudioPlayer");
        }
    }
}
