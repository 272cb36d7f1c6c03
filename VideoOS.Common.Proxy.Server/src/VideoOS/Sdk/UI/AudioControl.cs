using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using VideoOS.RemoteViewer.AudioPlayerActiveXDotNet;
using VideoOS.Sdk.Properties;
using VideoOS.Sdk.SystemInformation;
using VideoOS.Sdk.IsolatedStorageLib;

namespace VideoOS.Sdk.UI
{
    /// <summary>
    /// This component is used to play back audio from XProtect.
    /// </summary>
    /// <remarks>
    /// <para>Note: For use in non-VideoOS applications only.</para>
    /// </remarks>
    [ToolboxBitmap(typeof(AudioControl))]
    [Guid("63253204-A096-48dd-9B64-81E45502F73A")]
    [ComVisible(true)]
    [Description("Providces access to audio from Northwind XProtect")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(VideoOS.Sdk.SystemInformation.ComInterfaces.IConnectionStatesEvents))]
    public class AudioControl : Component, VideoOS.Sdk.UI.ComInterfaces.IAudioControl
    {
        private SystemInfo _systemInfo;
        private AudioDevice _selectedAudioDevice;
        private ConnectStates _deviceConnectionState;
        private bool _mute;
        private double _volume;
        private PlayDirection _playDirection;
        private double _playSpeed;

        /// <summary>
        /// How long, in milliseconds, SelectAudioDevice waits for the player's connection-attempt callback.
        /// </summary>
        private const int ConnectTimeout = 10000;

        /// <summary>
        /// Creates an audio control with its player and a SystemInfo of its own, at full volume.
        /// </summary>
        public AudioControl()
        {
            InitializeComponent();
            _systemInfo = new SystemInfo();
            _volume = 1.0;
        }

        /// <summary>
        /// This callback only records the outcome in DeviceConnectionState. SelectAudioDevice reads
        /// that value in its wait loop.
        /// </summary>
        void _audioPlayerActiveX_OnConnectionAttemptCompleted(bool bConnectionSuccessful)
        {
            if (bConnectionSuccessful)
                DeviceConnectionState = ConnectStates.Connected;
            else
                DeviceConnectionState = ConnectStates.FailedToConnect;
        }

        /// <summary>
        /// Gets the system info associated with this instance.
        /// </summary>
        [Browsable(false)]
        public SystemInfo SystemInfo
        {
            get { return _systemInfo; }
        }

        /// <param name="serverAddress"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="authenticationType"></param>
        /// <returns>true if successful, false if unsuccessful</returns>
        public bool Connect(string serverAddress, string userName, string password, AuthenticationType authenticationType)
        {
            // The previous selection is cleared before signing in again, so a device from the
            // earlier session is never kept.
            SelectAudioDevice((AudioDevice)null);
            if (_systemInfo.Connect(serverAddress, userName, password, authenticationType))
            {
                return true;
            }
            return false;
        }

        public bool Connect(SystemInfo systemInfo)
        {
            AttachSystemInfo(systemInfo);
            return _systemInfo.Connect();
        }

        /// <summary>
        /// Attaches a SystemInfo object to an AudioControl
        /// </summary>
        public void AttachSystemInfo(SystemInfo systemInfo)
        {
            // Null is rejected here, so SystemInfo stays non-null once attached. IsConnected,
            // AudioDevices and the playback methods rely on that.
            if (systemInfo == null)
                throw new NullReferenceException(Resources.SystemInfoNull);

            // The selection is cleared while the old SystemInfo is still attached. A device is
            // then never kept across a change of server.
            SelectAudioDevice((AudioDevice)null);
            _systemInfo = systemInfo;
        }

        /// <summary>
        /// Indicates whether the control is connected to a server.
        /// </summary>
        [Browsable(false)]
        public bool IsConnected
        {
            get { return SystemInfo.IsConnected; }
        }

        ///<summary>
        ///Gets an audio device collection containing all audio devices currently attached to this instance.
        ///</summary>
        [Browsable(false)]
        public AudioDeviceCollection AudioDevices
        {
            get { return SystemInfo.AudioDevices; }
        }

        /// <summary>
        /// Gets or sets the selected audio device.
        /// </summary>
        [Browsable(false)]
        public AudioDevice SelectedAudioDevice
        {
            get { return _selectedAudioDevice; }
            set { SelectAudioDevice(value); }
        }

        /// <summary>
        /// Gets or sets the Mute state. If set to true, the audio component will not playback audio.
        /// </summary>
        public bool Mute
        {
            get { return _mute; }
            set
            {
                // The value is stored here as well as sent to the player, so the getter returns
                // the last value set.
                _mute = value;
                _audioPlayerActiveX.SetMuting(value);
            }
        }

        public bool SelectAudioDevice(AudioDevice audioDevice)
        {
            // The current device is always disconnected first. Any call that does not end in
            // Connected therefore leaves no device selected, including a call with null.
            _audioPlayerActiveX.Disconnect();
            if (audioDevice != null && SystemInfo.IsConnected)
            {
                // The state is set before the connect call so the wait loop below has a value to
                // watch. The callback then replaces it with the result.
                DeviceConnectionState = ConnectStates.TryingToLogOn;
                if (_audioPlayerActiveX.ConnectUsingConfigurationXml(SystemInfo.UserName, SystemInfo.Password, audioDevice.ConnectionXml))
                {
                    // This loop waits for the connection-attempt callback to move the state away
                    // from TryingToLogOn. It checks every 10 ms and exits once the callback has set
                    // Connected or FailedToConnect, or after ConnectTimeout ms without it, which
                    // counts as not connected.
                    DateTime start = DateTime.UtcNow;
                    while (DeviceConnectionState == ConnectStates.TryingToLogOn
                        && (DateTime.UtcNow - start).TotalMilliseconds < ConnectTimeout)
                    {
                        Thread.Sleep(10);
                    }

                    if (DeviceConnectionState == ConnectStates.Connected)
                    {
                        _selectedAudioDevice = audioDevice;
                        return true;
                    }
                }
            }

            // A null device, no server connection, a rejected connect call, FailedToConnect or no
            // callback in time all end here with no selection.
            _selectedAudioDevice = null;
            return false;
        }

        /// <param name="audioDeviceName"></param>
        /// <returns>true if successful, false if unsuccessful</returns>
        public bool SelectAudioDevice(string audioDeviceName)
        {
            // If the name is unknown this returns false before any disconnect, so the current
            // selection stays unchanged. The other overload clears it.
            AudioDevice audioDevice = AudioDevices[audioDeviceName];
            if (audioDevice == null)
                return false;
            
            return SelectAudioDevice(audioDevice);
        }

        /// <summary>
        /// Start playback of live audio from the server.
        /// </summary>
        /// <remarks>
        /// <para>Note: A valid audio device must be selected before playback is initiated
        /// and also a login must be done.</para>
        /// <seealso cref="SelectedAudioDevice"/>
        /// </remarks>
        public void PlayLive()
        {
            if (HasSelectedDevice)
            {
                // Stop ends both live and recorded playback first, so only one stream plays after
                // starting.
                Stop();
                _audioPlayerActiveX.LiveStart();
            }
        }

        /// <summary>
        /// Indicates whether there is a selected device and if we are logged in.
        /// </summary>
        public bool HasSelectedDevice
        {
            get
            {
                // Both conditions are needed: a selection can outlive a lost connection, because
                // only selecting again clears it.
                return SystemInfo.IsConnected && SelectedAudioDevice != null;
            }
        }

        /// <summary>
        /// Start playback of recorded audio from the server.
        /// </summary>
        /// <remarks>
        /// <para>Note: This method starts playback from the specified time.</para>
        /// <para>Note: A valid audio device must be selected before playback is initiated
        /// and also a login must be done.</para>
        /// <seealso cref="SelectedAudioDevice"/>
        /// </remarks>
        /// <param name="time"></param>
        public void Play(DateTime time)
        {
            if (SystemInfo.IsConnected && SelectedAudioDevice != null)
            {
                // Stopping first means a new Play restarts from the given time instead of running
                // alongside the current stream.
                Stop();
                _audioPlayerActiveX.PlaybackStart(TimeConverter.ToDouble(time), (short)((_playDirection == PlayDirection.Forward) ? 0 : 1), _playSpeed);
            }
        }

        /// <summary>
        /// Stop the currently active audio playback.
        /// </summary>
        public void Stop()
        {
            // Without a connection and a selected device this does nothing and the player is not
            // called.
            if (SystemInfo.IsConnected && SelectedAudioDevice != null)
            {
                _audioPlayerActiveX.LiveStop();
                _audioPlayerActiveX.PlaybackStop();
            }
        }

        /// <summary>
        /// Gets or sets the play direction.
        /// </summary>
        public PlayDirection PlayDirection
        {
            get { return _playDirection; }
            set
            {
                // A direction change stops playback and is not applied to the running stream. It
                // takes effect on the next Play.
                Stop();
                _playDirection = value;
            }
        }

        /// <summary>
        /// Gets or sets the playback speed.
        /// </summary>
        public double PlaySpeed
        {
            get { return _playSpeed; }
            set
            {
                // A speed change also stops playback. The new speed is used only by the next Play.
                Stop();
                _playSpeed = value;
            }
        }

        /// <summary>
        /// Gets or sets the volume of the audio component.
        /// </summary>
        /// <remarks>
        /// <para>Throws an System.ArgumentOutOfRangeException if volume is not in range of 0-1 </para>
        /// </remarks>
        [DefaultValue(1.0)]
        public double Volume
        {
            get { return _volume; }
            set
            {
                // The range is inclusive: 0.0 and 1.0 are accepted, 1.01 throws. When it throws,
                // neither the stored volume nor the player changes.
                if (value < 0.0 || value > 1.0)
                    throw new ArgumentOutOfRangeException(Resources.Volume);
                
                _volume = value;
                _audioPlayerActiveX.SetVolume(value);
            }
        }

        ///<summary>
        /// Indicates the current connection state.
        ///</summary>
        /// <value>The state of the device connection.</value>
        public ConnectStates DeviceConnectionState
        {
            get { return _deviceConnectionState; }
            set { _deviceConnectionState = value; }
        }

        [System.Runtime.InteropServices.ComRegisterFunction]
        private static void ComRegister(Type t)
        {
            // COM registration is delegated to Register when the assembly is registered for COM.
            // The unregister function below does the same on removal.
            Register.ComRegister(t);
        }

        [System.Runtime.InteropServices.ComUnregisterFunction]
        private static void ComUnregister(Type t)
        {
            Register.ComUnregister(t);
        }

        #region Component Designer generated code

       
        /// <summary>
        /// Clean up any resources being used. Implement object disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Contained components are disposed only on an explicit Dispose, not from a
                // finalizer. The base class is always disposed through finally.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                // The player is disconnected from its device, so no connection outlives the control.
                if (disposing)
                    SelectAudioDevice((AudioDevice)null);
            }
            finally
            {
                base.Dispose(disposing);
            }
        }


        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _audioPlayerActiveX = new AudioPlayerActiveXImplClass();
            _audioPlayerActiveX.OnConnectionAttemptCompleted += _audioPlayerActiveX_OnConnectionAttemptCompleted;
        }
        private System.ComponentModel.IContainer components;

        private AudioPlayerActiveXImplClass _audioPlayerActiveX;

        #endregion
    }
}
