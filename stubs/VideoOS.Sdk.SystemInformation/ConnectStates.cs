// Stand-in for the video server SDK's connection states (VideoOS.Sdk.SystemInformation.ConnectStates).
namespace VideoOS.Sdk.SystemInformation
{
    /// <summary>
    /// The state of a connection to a device.
    /// </summary>
    public enum ConnectStates
    {
        NotConnected,
        TryingToLogOn,
        Connected,
        FailedToConnect,
    }
}
