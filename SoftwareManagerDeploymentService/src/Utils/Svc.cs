using System;
using System.Runtime.InteropServices;

namespace SoftwareManagerDeploymentService.Utils
{
    /// <summary>
    /// Service control manager calls of advapi32, used to wait for the service to stop and delete it.
    /// </summary>
    public static class Svc
    {
        /// <summary>
        /// Access rights to the service control manager.
        /// </summary>
        [Flags]
        public enum ScmAccessRights : uint
        {
            /// <summary>
            /// All access rights (SC_MANAGER_ALL_ACCESS).
            /// </summary>
            AllAccess = 0xF003F
        }

        /// <summary>
        /// Access rights to a service.
        /// </summary>
        [Flags]
        public enum ServiceAccessRights : uint
        {
            /// <summary>
            /// All access rights (SERVICE_ALL_ACCESS).
            /// </summary>
            AllAccess = 0xF01FF
        }

        /// <summary>
        /// The current state of a service.
        /// </summary>
        public enum ServiceState : int
        {
            Stopped = 1,
            StartPending = 2,
            StopPending = 3,
            Running = 4,
            ContinuePending = 5,
            PausePending = 6,
            Paused = 7
        }

        /// <summary>
        /// The status of a service, as QueryServiceStatus fills it in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SERVICE_STATUS
        {
            public int dwServiceType;
            public ServiceState dwCurrentState;
            public int dwControlsAccepted;
            public int dwWin32ExitCode;
            public int dwServiceSpecificExitCode;
            public int dwCheckPoint;
            public int dwWaitHint;
        }

        /// <summary>
        /// Opens the service control manager of a machine; an empty machine name is this machine.
        /// </summary>
        /// <returns>The manager's handle, or IntPtr.Zero when it fails.</returns>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr OpenSCManager(string machineName, string databaseName, ScmAccessRights dwDesiredAccess);

        /// <summary>
        /// Opens a service by name.
        /// </summary>
        /// <returns>The service's handle, or IntPtr.Zero when it fails.</returns>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, ServiceAccessRights dwDesiredAccess);

        /// <summary>
        /// Reads the status of a service.
        /// </summary>
        /// <returns>Nonzero on success.</returns>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int QueryServiceStatus(IntPtr hService, [In, Out] SERVICE_STATUS lpServiceStatus);

        /// <summary>
        /// Deletes a service.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteService(IntPtr hService);

        /// <summary>
        /// Closes a handle of the service control manager or of a service.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseServiceHandle(IntPtr hSCObject);
    }
}
