// Stand-in for the video server SDK's playback direction (VideoOS.Sdk.SystemInformation.PlayDirection).
namespace VideoOS.Sdk.SystemInformation
{
    /// <summary>
    /// The direction recorded audio is played in.
    /// </summary>
    public enum PlayDirection
    {
        Forward,
        Backward,
    }
}
