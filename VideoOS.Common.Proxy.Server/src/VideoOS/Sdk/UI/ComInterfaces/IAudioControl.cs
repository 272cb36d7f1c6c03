using System;
using System.Runtime.InteropServices;
using VideoOS.Sdk.SystemInformation;

namespace VideoOS.Sdk.UI.ComInterfaces
{
    /// <summary>
    /// The COM interface of AudioControl, which exposes no class interface of its own.
    /// </summary>
    [Guid("5F31D6E6-E921-4C63-A2E0-3DA5163F1CD9")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAudioControl
    {
        /// <returns>true if successful, false if unsuccessful</returns>
        bool Connect(string serverAddress, string userName, string password, AuthenticationType authenticationType);

        /// <summary>
        /// Indicates whether the control is connected to a server.
        /// </summary>
        bool IsConnected { get; }

        /// <returns>true if successful, false if unsuccessful</returns>
        bool SelectAudioDevice(string audioDeviceName);

        /// <summary>
        /// Indicates whether there is a selected device and if we are logged in.
        /// </summary>
        bool HasSelectedDevice { get; }

        /// <summary>
        /// Start playback of live audio from the server.
        /// </summary>
        void PlayLive();

        /// <summary>
        /// Start playback of recorded audio from the server from the specified time.
        /// </summary>
        void Play(DateTime time);

        /// <summary>
        /// Stop the currently active audio playback.
        /// </summary>
        void Stop();

        /// <summary>
        /// Gets or sets the Mute state.
        /// </summary>
        bool Mute { get; set; }

        /// <summary>
        /// Gets or sets the volume, 0-1.
        /// </summary>
        double Volume { get; set; }

        /// <summary>
        /// Gets or sets the play direction.
        /// </summary>
        PlayDirection PlayDirection { get; set; }

        /// <summary>
        /// Gets or sets the playback speed.
        /// </summary>
        double PlaySpeed { get; set; }

        /// <summary>
        /// Indicates the current connection state.
        /// </summary>
        ConnectStates DeviceConnectionState { get; set; }
    }
}
