// Example: plays the stand-in server's audio through 010's AudioControl, printing what the player is told, and
// writes and reads back two of 010's proxy data classes as XML.
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using VideoOS.Common.Proxy.Server;
using VideoOS.Sdk.SystemInformation;
using VideoOS.Sdk.UI;

namespace AudioControlExample
{
    internal static class Program
    {
        /// <summary>
        /// Returns 1 when signing in to localhost fails, and 0 once both XML round trips have
        /// printed, so a calling script can test the exit code.
        /// </summary>
        private static int Main()
        {
            // The stand-in player records each call as a trace line "AudioPlayer: ...".
            Trace.Listeners.Add(new ConsoleTraceListener());
            // The using block disposes the control before the XML part runs, so every audio call
            // below is made inside it.
            using (AudioControl audio = new AudioControl())
            {
                // A false result ends the program here, before any device or playback call is
                // made.
                if (!audio.Connect("localhost", "operator", "op-1234", AuthenticationType.Basic))
                {
                    Console.WriteLine("Could not sign in to localhost.");
                    return 1;
                }
                foreach (AudioDevice device in audio.AudioDevices)
                {
                    Console.WriteLine("Audio device: " + device.Name);
                }
                // The name has to match one of the device names printed just above; the printed
                // result shows whether the selection took.
                Console.WriteLine("Selected Lobby microphone: " + audio.SelectAudioDevice("Lobby microphone"));
                audio.PlayLive();
                audio.PlayDirection = PlayDirection.Backward;
                audio.PlaySpeed = 2.0;
                audio.Play(new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc));
                audio.Stop();
                audio.Mute = true;
                audio.Volume = 0.5;
            }

            // RoundTrip returns the object read back from the XML, so the fields printed below
            // show what survived serialization, not the values set here.
            ViewGroupInfo viewGroup = RoundTrip(new ViewGroupInfo
            {
                Id = new Guid("3f2b8c1e-5d4a-4e7b-9c10-2a6d8e4f1b37"),
                Name = "Entrance",
                ViewGroupType = ViewGroupType.Shared,
                ReadOnly = true,
                LastModifiedTime = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc),
                LastModifiedUser = "operator",
            });
            Console.WriteLine("Read back: " + viewGroup.Name + ", " + viewGroup.ViewGroupType + ", read-only " + viewGroup.ReadOnly);

            SystemEventTypeInfo eventType = RoundTrip(new SystemEventTypeInfo
            {
                EventTypeId = new Guid("8c0e6a52-1f3d-4b9a-a7e2-5d4c3b2a1f09"),
                Name = "Motion",
                Description = "Motion seen by a camera",
                EventSource = EventSource.Camera,
            });
            Console.WriteLine("Read back: " + eventType.Name + ", " + eventType.EventSource);
            return 0;
        }

        /// <summary>
        /// Prints a value as XML and reads it back.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            // XmlSerializer needs a public type with a parameterless constructor and handles only
            // public read/write members; one instance does both the writing and the reading.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, value);
            Console.WriteLine(writer);
            // Reads from the text just printed, so the caller gets a new object rather than the
            // value it passed in.
            return (T)serializer.Deserialize(new StringReader(writer.ToString()));
        }
    }
}
