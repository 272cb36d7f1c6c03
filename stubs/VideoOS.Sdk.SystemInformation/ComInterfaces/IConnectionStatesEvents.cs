// Stand-in for the video server SDK's COM event interface (VideoOS.Sdk.SystemInformation.ComInterfaces.IConnectionStatesEvents).
using System.Runtime.InteropServices;

namespace VideoOS.Sdk.SystemInformation.ComInterfaces
{
    /// <summary>
    /// The COM event interface of the connection-state events; AudioControl names it as its event source and raises none.
    /// </summary>
    [Guid("A51FC1B6-2483-4C0D-948A-14E1F2F57F33")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IConnectionStatesEvents
    {
    }
}
