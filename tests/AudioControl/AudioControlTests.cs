/*
 * Drives the AudioControl through connecting, selecting a device, playback, volume and XML round
 * trips, and checks both its return values and the player calls it makes. Each test instance
 * writes a server description file with the devices Lobby and Gate, then hooks a trace listener
 * that keeps the player's trace lines. Dispose unhooks the listener and disposes the control.
 * Tests that need a working device call ConnectAndSelectLobby first. That call also clears the
 * captured lines, so later assertions see only the calls made after it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Serialization;
using VideoOS.Common.Proxy.Server;
using VideoOS.Sdk.SystemInformation;
using Xunit;

namespace Tests.AudioControl
{
    /// <summary>
    /// 010's AudioControl against the stand-in server (the file that VideoServerFile names, written here) and the
    /// stand-in player, whose calls are caught from its "AudioPlayer" trace lines.
    /// </summary>
    public class AudioControlTests : IDisposable
    {
        /// <summary>
        /// Keeps each trace line written with the AudioPlayer prefix, minus that prefix's 13
        /// characters, so "AudioPlayer: SetVolume(0)" is stored as "SetVolume(0)"; Write without a
        /// line end is dropped.
        /// </summary>
        class Calls : TraceListener
        {
            public readonly List<string> Lines = new List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message)
            {
                // The lock is taken because selection runs on a pool thread through Task.Run, so
                // lines may arrive from more than one thread.
                lock (Lines)
                    if (message.StartsWith("AudioPlayer: "))
                        Lines.Add(message.Substring(13));
            }
        }

        /// <summary>
        /// Resolved against the base directory from the VideoServerFile app setting; WriteServer
        /// overwrites it, so the control sees whatever devices a test wrote there last.
        /// </summary>
        readonly string _serverFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["VideoServerFile"]);
        readonly Calls _calls = new Calls();
        readonly VideoOS.Sdk.UI.AudioControl _audio = new VideoOS.Sdk.UI.AudioControl();

        /// <summary>
        /// xUnit builds a new instance for each test, so each one starts with both devices in the
        /// file and with its own listener on the process-wide Trace.Listeners, which Dispose must
        /// take off again.
        /// </summary>
        public AudioControlTests()
        {
            WriteServer("<audioDevice name='Lobby' /><audioDevice name='Gate' />");
            Trace.Listeners.Add(_calls);
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(_calls);
            _audio.Dispose();
        }

        void WriteServer(string devices)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_serverFile));
            // The user element sets what Connect accepts: address localhost, user operator, this
            // password and Basic authentication; the wrong-credentials test changes one of these
            // at a time.
            File.WriteAllText(_serverFile, "<server address='localhost'><user name='operator' password='secret' authentication='Basic' />" + devices + "</server>");
        }

        void ConnectAndSelectLobby()
        {
            Assert.True(_audio.Connect("localhost", "operator", "secret", AuthenticationType.Basic));
            // Devices come back in file order, Lobby before Gate.
            Assert.Equal(new[] { "Lobby", "Gate" }, _audio.AudioDevices.Select(d => d.Name));
            // Selecting waits for the player's connection-attempt event: a lost event would hang here.
            var select = Task.Run(() => _audio.SelectAudioDevice("Lobby"));
            // Ten seconds bounds the wait, so a lost event fails the test instead of hanging it.
            Assert.True(select.Wait(10000) && select.Result);
            _calls.Lines.Clear();
        }

        [Fact]
        public void PlayFromATimeUsesTheDirectionAndSpeedSetBeforeAndTheirChangeStopsPlayback()
        {
            ConnectAndSelectLobby();
            // Direction and speed set before Play are carried into PlaybackStart: its second
            // argument is 1 for Backward here and 0 for Forward below, and its third is the speed
            // 4.
            _audio.PlayDirection = PlayDirection.Backward;
            _audio.PlaySpeed = 4.0;
            _calls.Lines.Clear();
            _audio.Play(new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc));
            Assert.Equal(new[] { "LiveStop()", "PlaybackStop()", "PlaybackStart(2024-05-01 12:00:00Z, 1, 4)" }, _calls.Lines);

            _calls.Lines.Clear();
            _audio.PlayDirection = PlayDirection.Forward;
            // Changing the direction alone stops live and playback without starting again; a new
            // Play is needed to resume.
            Assert.Equal(new[] { "LiveStop()", "PlaybackStop()" }, _calls.Lines);
            _audio.Play(new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc));
            Assert.Equal("PlaybackStart(2024-05-01 12:00:00Z, 0, 4)", _calls.Lines.Last());
        }

        [Fact]
        public void WrongCredentialsConnectNotAndDropTheSelectedDevice()
        {
            // A wrong password, authentication type or address each makes Connect fail on its own,
            // and selecting without a connection fails too.
            Assert.False(_audio.Connect("localhost", "operator", "wrong", AuthenticationType.Basic));
            Assert.False(_audio.Connect("localhost", "operator", "secret", AuthenticationType.Windows));
            Assert.False(_audio.Connect("elsewhere", "operator", "secret", AuthenticationType.Basic));
            Assert.False(_audio.SelectAudioDevice("Lobby"));

            ConnectAndSelectLobby();
            // A failed Connect after a good one also drops the connection and the selected device,
            // so PlayLive and Stop then make no player calls.
            Assert.False(_audio.Connect("localhost", "operator", "wrong", AuthenticationType.Basic));
            Assert.False(_audio.IsConnected);
            Assert.Null(_audio.SelectedAudioDevice);
            _calls.Lines.Clear();
            _audio.PlayLive();
            _audio.Stop();
            Assert.Empty(_calls.Lines);
        }

        [Fact]
        public void AnUnknownDeviceIsNotSelected()
        {
            ConnectAndSelectLobby();
            // An unknown name is refused before reaching the player: Lobby stays selected and no
            // call is traced.
            Assert.False(_audio.SelectAudioDevice("Nowhere"));
            Assert.Equal("Lobby", _audio.SelectedAudioDevice.Name);
            Assert.Empty(_calls.Lines);

            // A device that the server no longer has: the player fails to connect to it.
            AudioDevice gate = _audio.AudioDevices["Gate"];
            // Gate was fetched before the file dropped it, so the control still holds that object,
            // but the player cannot connect to it; this leaves FailedToConnect and no selection.
            WriteServer("<audioDevice name='Lobby' />");
            Assert.False(_audio.SelectAudioDevice(gate));
            Assert.Equal(ConnectStates.FailedToConnect, _audio.DeviceConnectionState);
            Assert.Null(_audio.SelectedAudioDevice);
            Assert.False(_audio.HasSelectedDevice);
        }

        [Fact]
        public void SelectingGivesUpWhenThePlayerNeverReportsTheAttempt()
        {
            Assert.True(_audio.Connect("localhost", "operator", "secret", AuthenticationType.Basic));
            // The player's connection-attempt event gets lost: the control's handler is taken off it.
            object player = typeof(VideoOS.Sdk.UI.AudioControl).GetField("_audioPlayerActiveX", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_audio);
            player.GetType().GetField("OnConnectionAttemptCompleted", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player, null);
            var select = Task.Run(() => _audio.SelectAudioDevice("Lobby"));
            Assert.True(select.Wait(20000));
            Assert.False(select.Result);
            Assert.Null(_audio.SelectedAudioDevice);
        }

        [Fact]
        public void VolumeOutsideZeroToOneAndANullSystemInfoAreRefused()
        {
            // Volume starts at 1.0; 0.0 is accepted, while 1.01 throws and leaves 0.0 in place.
            // Only the accepted value reaches the player, as SetVolume(0).
            Assert.Equal(1.0, _audio.Volume);
            _audio.Volume = 0.0;
            var e = Assert.Throws<ArgumentOutOfRangeException>(() => _audio.Volume = 1.01);
            Assert.Contains("Volume must be between 0.0 and 1.0.", e.Message);
            Assert.Equal(0.0, _audio.Volume);
            Assert.Equal(new[] { "SetVolume(0)" }, _calls.Lines);

            // A null SystemInfo throws NullReferenceException carrying this message, not
            // ArgumentNullException.
            var n = Assert.Throws<NullReferenceException>(() => _audio.AttachSystemInfo(null));
            Assert.Equal("SystemInfo cannot be null.", n.Message);
        }

        [Fact]
        public void DataClassesWithDefaultEnumValuesGoThroughXml()
        {
            // Each default-constructed object must serialize to XML and read back as the same
            // type, with its enum fields at their default values.
            foreach (object value in new object[] { new ViewGroupInfo(), new SystemEventTypeInfo() })
            {
                var serializer = new XmlSerializer(value.GetType());
                var writer = new StringWriter();
                serializer.Serialize(writer, value);
                Assert.IsType(value.GetType(), serializer.Deserialize(new StringReader(writer.ToString())));
            }
        }
    }
}
