using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SoftwareManagerDeploymentService.Utils
{
    /// <summary>
    /// Win32API wrapper. Contains struct, enum and inner classes within files
    /// </summary>
    public static class Win32Api
    {
        #region Win32 Declerations

        /// <summary>
        /// Retrieves the Config info
        /// </summary>
        internal const int HttpServiceConfigUrlAclInfo = 2;
        /// <summary>
        /// Used for http initialization
        /// </summary>
        internal const int HTTP_INITIALIZE_CONFIG = 2;
        /// <summary>
        /// Represents the OSVERSIONINFOEX structure
        /// </summary>

        public struct OSVERSIONINFOEX
        {
            /// <summary>
            /// Must be set to the marshalled size of this struct before calling GetVersionEx, or
            /// the call fails.
            /// </summary>
            public UInt32 dwOSVersionInfoSize;
            public UInt32 dwMajorVersion;
            public UInt32 dwMinorVersion;
            public UInt32 dwBuildNumber;
            public UInt32 dwPlatformId;

            /// <summary>
            /// The buffer is fixed at 128 characters to match the native inline array, so the field
            /// layout stays aligned with the native structure.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public UInt16 wServicePackMajor;
            public UInt16 wServicePackMinor;
            public UInt16 wSuiteMask;
            /// <summary>
            /// ProductType is a byte enum so the field takes one byte, as the native structure
            /// expects.
            /// </summary>
            public ProductType wProductType;
            public byte wReserved;

            /// <summary>
            /// Represents the Product Type
            /// </summary>
            public enum ProductType : byte
            {
                /// <summary>
                /// Holds the VER_NT_WORKSTATION value
                /// </summary>
                VER_NT_WORKSTATION = 1,
                /// <summary>
                /// Holds the VER_NT_DOMAIN_CONTROLLER value
                /// </summary>
                VER_NT_DOMAIN_CONTROLLER = 2,
                /// <summary>
                /// Holds the VER_NT_SERVER value
                /// </summary>
                VER_NT_SERVER = 3,
            }
        }

        /// <summary>
        /// Identifies the type of user account
        /// </summary>
        public enum SID_NAME_USE
        {
            /// <summary>
            /// Refers to the security enum SidTypeUser
            /// </summary>
            SidTypeUser = 1,
            /// <summary>
            /// Refers to the security enum SidTypeGroup
            /// </summary>
            SidTypeGroup,
            /// <summary>
            /// Refers to the security enum SidTypeDomain
            /// </summary>
            SidTypeDomain,
            /// <summary>
            /// Refers to the security enum SidTypeAlias
            /// </summary>
            SidTypeAlias,
            /// <summary>
            /// Refers to the security enum SidTypeWellKnownGroup
            /// </summary>
            SidTypeWellKnownGroup,
            /// <summary>
            /// Refers to the security enum SidTypeDeletedAccount
            /// </summary>
            SidTypeDeletedAccount,
            /// <summary>
            /// Refers to the security enum SidTypeInvalid
            /// </summary>
            SidTypeInvalid,
            /// <summary>
            /// Refers to the security enum SidTypeUnknown
            /// </summary>
            SidTypeUnknown,
            /// <summary>
            /// Refers to the security enum SidTypeComputer
            /// </summary>
            SidTypeComputer
        }

        /// <summary>
        /// Struct LSA_UNICODE_STRING 
        /// </summary>
        internal struct LSA_UNICODE_STRING
        {
            /// <summary>
            /// integer type specifying the length, in bytes, of the string pointed to by the Buffer member,
            /// not including the terminating null character, if any.
            /// </summary>
            public UInt16 Length;
            /// <summary>
            /// Long integer type specifying the maximum size, in bytes, of the memory allocated for the Buffer member.
            /// </summary>
            public UInt16 MaximumLength;
            /// <summary>
            /// Pointer to a wide character string.
            /// </summary>
            public IntPtr Buffer;

            /// <summary>
            /// Sets the lsa unicode string to the specified value.
            /// </summary>
            /// <param name="str">The string.</param>
            public void SetTo(string str)
            {
                // The buffer is unmanaged memory owned by this struct; Clean must be called to
                // free it, and calling SetTo twice without Clean leaks the first buffer.
                Buffer = Marshal.StringToHGlobalUni(str);
                // Lengths are in bytes, two per UTF-16 character: Length leaves out the terminating
                // null and MaximumLength counts it; "abc" gives 6 and 8. Strings over 32766
                // characters overflow the ushort.
                Length = (ushort)(str.Length * 2);
                MaximumLength = (ushort)((str.Length + 1) * 2);
            }
            /// <summary>
            /// Returns a <see cref="T:System.String"/> that represents this instance.
            /// </summary>
            /// <returns>
            /// A <see cref="T:System.String"/> that represents this instance.
            /// </returns>
            public override string ToString()
            {
                // Reads up to the first null character, so a Buffer of IntPtr.Zero yields null
                // rather than a string.
                return Marshal.PtrToStringUni(this.Buffer);
            }

            /// <summary>
            /// Cleans this instance.
            /// </summary>
            public void Clean()
            {
                // Resetting to zero after freeing makes a second Clean call harmless instead of a
                // double free.
                if (Buffer != IntPtr.Zero) Marshal.FreeHGlobal(this.Buffer);
                Buffer = IntPtr.Zero;
                Length = 0;
                MaximumLength = 0;
            }
        }

        /// <summary>
        /// Struct LSA_OBJECT_ATTRIBUTES
        /// </summary>
        internal struct LSA_OBJECT_ATTRIBUTES
        {
            /// <summary>
            /// Size, in bytes, of the structure.
            /// </summary>
            public int Length;
            /// <summary>
            /// Optional handle to a root object directory for the object.
            /// </summary>
            public IntPtr RootDirectory;

            /// <summary>
            /// Optional Unicode string that specifies the object's name.
            /// </summary>
            public LSA_UNICODE_STRING ObjectName;

            /// <summary>
            /// Optional attribute flags
            /// </summary>
            public UInt32 Attributes;

            /// <summary>
            /// Optional security descriptor for the new object.
            /// </summary>
            public IntPtr SecurityDescriptor;

            /// <summary>
            /// Optional SQOS information about a directory object
            /// </summary>
            public IntPtr SecurityQualityOfService;
        }

        #region HTTP Structures taken from MSDN. Used to call HTTP methods with correct arguments.

        /// <summary>
        /// Struct HTTPAPI_VERSION
        /// </summary>
        internal struct HTTPAPI_VERSION
        {
            /// <summary>
            /// The major
            /// </summary>
            private Int16 Major;
            /// <summary>
            /// The minor
            /// </summary>
            private Int16 Minor;
            /// <summary>
            /// Initializes a new instance of the <see cref="HTTPAPI_VERSION"/> struct.
            /// </summary>
            /// <param name="maj">The maj.</param>
            /// <param name="min">The min.</param>
            public HTTPAPI_VERSION(Int16 maj, Int16 min)
            {
                // Both fields are private and only set here, so the version is fixed when the
                // struct is built.
                this.Major = maj;
                this.Minor = min;
            }
        }

        /// <summary>
        /// Struct HTTP_SERVICE_CONFIG_URLACL_KEY
        /// </summary>
        internal struct HTTP_SERVICE_CONFIG_URLACL_KEY
        {
            /// <summary>
            /// The URL prefix
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string UrlPrefix;
        }

        /// <summary>
        /// Struct HTTP_SERVICE_CONFIG_URLACL_PARAM
        /// </summary>
        internal struct HTTP_SERVICE_CONFIG_URLACL_PARAM
        {
            /// <summary>
            /// The SDDL
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Sddl;
        }

        /// <summary>
        /// Struct HTTP_SERVICE_CONFIG_URLACL_SET
        /// </summary>
        internal struct HTTP_SERVICE_CONFIG_URLACL_SET
        {
            /// <summary>
            /// The key
            /// </summary>
            public HTTP_SERVICE_CONFIG_URLACL_KEY Key;
            /// <summary>
            /// The param
            /// </summary>
            public HTTP_SERVICE_CONFIG_URLACL_PARAM Param;
        }
        #endregion

        /// <summary>
        /// Represent the structure LOCALGROUP_MEMBERS_INFO_2
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct LOCALGROUP_MEMBERS_INFO_2
        {
            /// <summary>
            /// The SID
            /// </summary>
            public IntPtr lgrmi2_sid;
            /// <summary>
            /// The SID usage
            /// </summary>
            public IntPtr lgrmi2_sidusage;
            /// <summary>
            /// the domain and group name
            /// </summary>
            public IntPtr lgrmi2_domainandname;
        }

        /// <summary>
        /// Access rights to an LSA policy object (LsaOpenPolicy).
        /// </summary>
        public enum LSA_AccessPolicy : long
        {
            /// <summary>
            /// These are bit flags; combine them with bitwise OR to request several access rights
            /// in one call.
            /// </summary>
            POLICY_VIEW_LOCAL_INFORMATION = 0x00000001L,
            POLICY_VIEW_AUDIT_INFORMATION = 0x00000002L,
            POLICY_GET_PRIVATE_INFORMATION = 0x00000004L,
            POLICY_TRUST_ADMIN = 0x00000008L,
            POLICY_CREATE_ACCOUNT = 0x00000010L,
            POLICY_CREATE_SECRET = 0x00000020L,
            POLICY_CREATE_PRIVILEGE = 0x00000040L,
            POLICY_SET_DEFAULT_QUOTA_LIMITS = 0x00000080L,
            POLICY_SET_AUDIT_REQUIREMENTS = 0x00000100L,
            POLICY_AUDIT_LOG_ADMIN = 0x00000200L,
            POLICY_SERVER_ADMIN = 0x00000400L,
            POLICY_LOOKUP_NAMES = 0x00000800L,
            POLICY_NOTIFICATION = 0x00001000L
        }

        /// <summary>
        /// Enum which defines logon types
        /// </summary>
        public enum LogonTypes : int
        {
            /// <summary>
            /// use the standard logon provider for the system.
            /// </summary>
            LOGON32_PROVIDER_DEFAULT = 0,
            /// <summary>
            /// logon sessions intended for users who will be interactively using the computer.
            /// </summary>
            LOGON32_LOGON_INTERACTIVE = 2,
            /// <summary>
            /// provides better performance for server applications that have no interactive users
            /// but still need to authenticate clients.
            /// </summary>
            LOGON32_LOGON_NETWORK = 3,
            /// <summary>
            /// logon sessions intended for server applications, particularly those that execute
            /// in the context of a batch job.
            /// </summary>
            LOGON32_LOGON_BATCH = 4,
            /// <summary>
            /// logon sessions intended for server applications that are run in the context of
            /// a Windows service process, such as SQL Server or Exchange Server.
            /// </summary>
            LOGON32_LOGON_SERVICE = 5,
            /// <summary>
            /// intended for users for whom the password is always valid, even when the desktop is locked.
            /// </summary>
            LOGON32_LOGON_UNLOCK = 7,
            /// <summary>
            /// use to sign in to a remote computer and have the password exchanged in plaintext
            /// rather than being protected by some encryption algorithm
            /// </summary>
            LOGON32_LOGON_NETWORK_CLEARTEXT = 8,
            /// <summary>
            /// allows the caller to clone its current token and specify new credentials for outbound connections
            /// </summary>
            LOGON32_LOGON_NEW_CREDENTIALS = 9,
        }

        /// <summary>
        /// Represents the NetJoin Status
        /// </summary>
        public enum NetJoinStatus : int
        {
            /// <summary>
            /// If the status is not known.
            /// </summary>
            NetSetupUnknownStatus,
            /// <summary>
            /// if the machine account is not joined in a worksgroup or a domain.
            /// </summary>
            NetSetupUnjoined,
            /// <summary>
            /// if the machine account is joined in a workgroup.
            /// </summary>
            NetSetupWorkgroupName,
            /// <summary>
            /// if the machine account is joined in a domain.
            /// </summary>
            NetSetupDomainName
        }

        /// <summary>
        /// Win32ErrorCodes wrapper class
        /// </summary>
        public static class Win32ErrorCodes
        {
            /// <summary>
            /// ERROR_SUCCESS
            /// </summary>
            public const int NO_ERROR = 0;
            /// <summary>
            /// Error ERROR_FILE_NOT_FOUND 
            /// </summary>
            public const int ERROR_FILE_NOT_FOUND = 0x2;
            /// <summary>
            /// Error ERROR_ACCESS_DENIED
            /// </summary>
            public const int ERROR_ACCESS_DENIED = 0x5;
            /// <summary>
            /// Error ERROR_INSUFFICIENT_BUFFER
            /// </summary>
            public const int ERROR_INSUFFICIENT_BUFFER = 0x7a;
            /// <summary>
            /// Error ERROR_NONE_MAPPED
            /// </summary>
            public const int ERROR_NONE_MAPPED = 0x534;
        }
        #endregion

        #region Win32 API methods

        /// <summary>
        /// Retrieves version information about the operating system.
        /// </summary>
        /// <param name="osvi">A reference to an OSVERSIONINFOEX structure.
        /// This structure contains operating system version information. </param>
        /// <returns> If the function succeeds, the return value is nonzero.</returns>
        [DllImport("kernel32", SetLastError = true)]
        public static extern bool GetVersionEx(ref OSVERSIONINFOEX osvi);

        /// <summary>
        /// Accepts the name of a system and an account, as input parameters and retrieves a SID structure for the
        /// specified account and the name of the domain where the account was found, as output parameters
        /// </summary>
        /// <param name="lpSystemName">A string that specifies the target system where the account name is to be looked up. </param>
        /// <param name="lpAccountName">A string that specifies the account name whose security descriptor is to be looked up.</param>
        /// <param name="Sid">An array pointer that receives a SID structure for the account specified by lpAccountName.</param>
        /// <param name="cbSid">A value that, on input, specifies the size of the Sid buffer in bytes.</param>
        /// <param name="ReferencedDomainName">A pointer to a buffer that receives the name of the domain where
        /// the account name was found. If this parameter is set to NULL and the cchReferencedDomainName
        /// parameter is set to zero, the function will not return the domain name, and will instead return
        /// an error value from the GetLastError function, which will indicate that the parameter values
        /// are not sufficient to complete the operation.
        /// 
        /// If this parameter is set to NULL while the cchReferencedDomainName parameter is nonzero,
        /// the function will fail, returning ERROR_INVALID_PARAMETER.</param>
        /// <param name="cchReferencedDomainName">A pointer to a variable that specifies the size of the ReferencedDomainName buffer in TCHARs.
        /// If the buffer is too small, the function fails and the variable receives the required buffer size including the terminating null character.</param>
        /// <param name="peUse">A pointer to a value that indicates the type of the account (for example, user, group, domain, alias, or well-known).</param>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool LookupAccountName(string lpSystemName, string lpAccountName,
                [MarshalAs(UnmanagedType.LPArray)] byte[] Sid, ref uint cbSid,
            StringBuilder ReferencedDomainName, ref uint cchReferencedDomainName, out SID_NAME_USE peUse);

        /// <summary>
        /// Converts a security identifier (SID) to a string format suitable for display, storage, or transmission.
        /// </summary>
        /// <param name="pSID">A pointer to the SID structure to be converted.</param>
        /// <param name="ptrSid">A pointer to a null-terminated Unicode string or ANSI string mapped to a string.</param>
        /// <returns>If the function succeeds, the function returns nonzero and a pointer to a null-terminated 
        /// Unicode string or ANSI string mapped to a string. </returns>
        [DllImport("advapi32", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool ConvertSidToStringSid([MarshalAs(UnmanagedType.LPArray)] byte[] pSID, out IntPtr ptrSid);

        /// <summary>
        /// Open LSA Policy
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, PreserveSig = true)]
        internal static extern uint LsaOpenPolicy(ref LSA_UNICODE_STRING SystemName, ref LSA_OBJECT_ATTRIBUTES ObjectAttributes,
            uint DesiredAccess, out IntPtr PolicyHandle);

        /// <summary>
        /// LSA add account rights
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, PreserveSig = true)]
        internal static extern uint LsaAddAccountRights(IntPtr PolicyHandle, [MarshalAs(UnmanagedType.LPArray)] byte[] AccountSid, LSA_UNICODE_STRING[] UserRights,
                                UInt32 CountOfRights);

        /// <summary>
        /// LSA enumerate account rights
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, PreserveSig = true)]
        internal static extern uint LsaEnumerateAccountRights(IntPtr PolicyHandle,
    [MarshalAs(UnmanagedType.LPArray)] byte[] AccountSid, out IntPtr UserRights, out UInt32 CountOfRights);

        /// <summary>
        /// Retrieves the members of the specified local group.
        /// </summary>
        [DllImport("netapi32.dll", PreserveSig = true)]
        internal static extern uint NetLocalGroupGetMembers(
            IntPtr ServerName,
            [MarshalAs(UnmanagedType.LPWStr)] string GrouprName,
            UInt32 level,
            ref IntPtr siPtr,
            UInt32 prefmaxlen,
            ref UInt32 entriesread,
            ref UInt32 totalentries,
            IntPtr resumeHandle);

        /// <summary>
        /// LSA net status tp win error
        /// </summary>
        [DllImport("advapi32.dll", PreserveSig = true)]
        internal static extern uint LsaNtStatusToWinError(uint status);

        /// <summary>
        /// LSA close
        /// </summary>
        [DllImport("advapi32.dll", PreserveSig = true)]
        internal static extern uint LsaClose(IntPtr ObjectHandle);

        /// <summary>
        /// LSA free memory
        /// </summary>
        [DllImport("advapi32.dll", PreserveSig = true)]
        internal static extern uint LsaFreeMemory(IntPtr Buffer);

        /// <summary>
        /// Calls LocalFree WIN32 API
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr LocalFree(IntPtr hMem);

        /// <summary>
        /// Calls NetApiBufferFree WIN32 API
        /// </summary>
        [DllImport("netapi32.dll")]
        internal static extern Int32 NetApiBufferFree(IntPtr bufptr);

        /// <summary>
        /// The NetGetJoinInformation function retrieves the computer's namd and the join status of the domain. 
        /// </summary>
        /// <param name="server">A string that specifies the remote server on which the function is to execute. 
        /// If this parameter is NULL, the local computer is used.</param>
        /// <param name="domain">A pointer to a buffer that receives the name of the domain controller to 
        /// which the computer belongs to..</param>
        /// <param name="status">A pointer to a value that indicates the join status of the computer..</param>
        /// <returns>If the function succeeds, the return value is NERR_Success.
        /// If the function fails, the return value is a system error code. For a list of error codes, see System Error Codes.</returns>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int NetGetJoinInformation(
            [In, MarshalAs(UnmanagedType.LPWStr)] String server,
            out IntPtr domain,
            out NetJoinStatus status);

        /// <summary>
        /// The LogonUser function attempts to log a user on to the local computer.
        /// </summary>
        /// <param name="lpszUsername"> A pointer to a null-terminated string that specifies the name of the user.
        /// This is the name of the user account to log on to. If you use the UPN format, user@DNS_domain_name
        /// the lpszDomain parameter must be NULL.</param>
        /// <param name="lpszDomain">The name of the log on domain.
        /// Since networks can be heterogeneous, and therefore, the use of
        /// the domain or computer name can differ, it is recommended that
        /// .\Username be specified for local accounts and Domain\Username
        /// be specified for domain accounts to specify the domain.
        /// If you do not know the domain name, use ".".</param>
        /// <param name="lpszPassword">The clear text password for the user. This is the password.</param>
        /// <param name="dwLogonType">Specifies the type of logon operation to perform.</param>
        /// <param name="dwLogonProvider">Specifies the logon provider. 
        /// The function specifies which logon provider to use and whether a login
        /// alias should be mapped.</param>
        /// <param name="phToken">A pointer to a handle variable that receives a handle to a 
        /// token that represents the specified user.</param>
        [DllImport("advapi32.dll")]
        internal static extern bool LogonUser(
            string lpszUsername,
            string lpszDomain,
            string lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            ref IntPtr phToken);

        /// <summary>
        /// The HTTP server API enables applications to communicate over HTTP without using Microsoft's
        /// Internet Information Server (IIS) or other WebServer. The API was added in the Windows Server 2003
        /// family and is available on Windows XP Service Pack 2.
        /// 
        /// The HttpSetServiceConfiguration function configures a specified namespace.
        /// For example, you can use this function to set and delete SSL or ACL information.
        /// </summary>
        /// <param name="mustBeZero">This member must be zero.</param>
        /// <param name="configID">The ID that specifies the type of configuration information to set.</param>
        /// <param name="configInfo">A pointer to an HTTP_SERVICE_CONFIG_URLACL_SET structure that contains configuration information.</param>
        /// <param name="configInfoLength">The length, in bytes, of the structure that pConfigInformation points to.</param>
        /// <param name="mustBeZero2">This parameter must be NULL.</param>
        /// <returns>If the function succeeds, the return value is zero.</returns>
        [DllImport("httpapi.dll", EntryPoint = "HttpSetServiceConfiguration", ExactSpelling = true)]
        internal static extern int HttpSetServiceConfigurationAcl(IntPtr mustBeZero, int configID,
            [In] ref HTTP_SERVICE_CONFIG_URLACL_SET configInfo, int configInfoLength, IntPtr mustBeZero2);

        /// <summary>
        /// The HttpDeleteServiceConfiguration function deletes (deregisters) configuration information.
        /// For example, you can use this function to delete instances of URLs used for HTTP communications.
        /// </summary>
        [DllImport("httpapi.dll", EntryPoint = "HttpDeleteServiceConfiguration", ExactSpelling = true)]
        internal static extern int HttpDeleteServiceConfigurationAcl( IntPtr mustBeZero, int configID,
            [In] ref HTTP_SERVICE_CONFIG_URLACL_SET configInfo, int configInfoLength, IntPtr mustBeZero2);

        /// <summary>
        /// The HttpInitialize function initializes the HTTP Server API driver by 
        /// specifying the version of HTTP that is to be used by an application.
        /// </summary>
        /// <param name="version">Constant that indicates the version of HTTP to be used by an application.</param>
        /// <param name="flags">Value that indicates whether a process intends to use the HTTP Server API driver
        /// for server-side access.</param>
        /// <param name="mustBeZero">This member must be zero (NULL).</param>
        /// <returns>If the function succeeds, the return value is NO_ERROR.
        /// If the function fails, the return value is a system error code for a list of error codes.</returns>
        [DllImport("httpapi.dll")]
        internal static extern int HttpInitialize(HTTPAPI_VERSION version, int flags, IntPtr mustBeZero);

        /// <summary>
        /// The HttpTerminate function frees HTTP Server API driver resources that have been allocated for a process.
        /// </summary>
        /// <param name="flags"> This is a flag that is reserved for future use. To handle new flags
        /// in the future without breaking compatibility with applications that call
        /// and return this function, an application must explicitly set this flag to HTTP_INITIALIZE_CONFIG.</param>
        /// <param name="mustBeZero">This is not used. It must be NULL.</param>
        /// <returns>If the function succeeds, the return value is NO_ERROR.</returns>
        [DllImport("httpapi.dll")]
        internal static extern int HttpTerminate(int flags, IntPtr mustBeZero);
        #endregion

        #region Internal Methods
        /// <summary>
        /// Gets Win32 Error Details
        /// </summary>
        /// <param name="errorCode"> Win32 Error Code </param>
        /// <returns>The Win32 error message of the errorCode.</returns>
        internal static string getWin32ErrorMessage(
            int errorCode)
        {
            // Get a .net exception for the error
            Exception win32Exception = Marshal.GetExceptionForHR(Win32Api.HRESULT_FROM_WIN32(errorCode));

            // Get the message property from the exception and return it.
            return win32Exception.Message;
        }
        /// <summary>
        /// Converts the Win32 Error Code to .net hresult
        /// </summary>
        /// <param name="errorCode">Win32 Error Code</param>
        /// <returns>Hresult of the Error Code</returns>
        private static int HRESULT_FROM_WIN32(int errorCode)
        {
            // Zero and negative values are returned unchanged, since zero means success and
            // negative values are taken to be HRESULTs already.
            if (errorCode <= 0)
                return errorCode;
            else
                return (unchecked(0x0000FFFF & errorCode | 0x00070000) | unchecked((int)0x80000000));
        }
        #endregion
    }
}
