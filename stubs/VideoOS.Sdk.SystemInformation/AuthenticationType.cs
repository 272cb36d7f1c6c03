// Stand-in for the video server SDK's sign-in kinds (VideoOS.Sdk.SystemInformation.AuthenticationType); the
// stand-in server file gives each user one of them.
namespace VideoOS.Sdk.SystemInformation
{
    /// <summary>
    /// How a user signs in: as a user of the server itself, or with a Windows account.
    /// </summary>
    public enum AuthenticationType
    {
        Basic,
        Windows,
    }
}
