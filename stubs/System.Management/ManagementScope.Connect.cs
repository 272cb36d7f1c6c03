// Part of the System.Management stand-in: System.Management.ManagementScope.Connect, for this machine
// and the stand-in servers (see RemoteServer).

namespace System.Management
{
    public partial class ManagementScope
    {
        /// <summary>
        /// Connects to the scope's server: this machine always answers; another server answers
        /// when it is a stand-in server with a folder.
        /// </summary>
        /// <exception cref="Runtime.InteropServices.COMException">The server is not reachable.</exception>
        public void Connect()
        {
            if (!IsLocal)
                RemoteServer.Folder(this);
        }
    }
}
