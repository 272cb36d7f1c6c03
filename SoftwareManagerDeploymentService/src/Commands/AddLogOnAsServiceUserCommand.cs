/*
 * Grants the local security policy right SeServiceLogonRight to the account named by the
 * "username" parameter, unless the account already holds it. Execute first calls
 * HasAccountAccountRight and, only on a false result, AddAccountRightToAccount. Each of those
 * resolves the name to a SID with LookupAccountName, opens an LSA policy handle with OpenPolicy,
 * works on that handle and closes it in a finally block. Lookup and LSA failures are raised as
 * Win32Exception and reach the caller of Execute.
 */
using System;
using System.Text;
using SoftwareManagerDeploymentService.Utils;
using System.Runtime.InteropServices;
using System.ComponentModel;
using SoftwareManagerDeploymentService.Log;

namespace SoftwareManagerDeploymentService.Commands
{
    public class AddLogOnAsServiceUserCommand : CommandBase
    {
        public AddLogOnAsServiceUserCommand(Parameter[] parameters, Logger logger) : base(parameters, logger) { }

        /// <summary>
        /// Returns whether the account's enumerated rights include accountRight. The handle starts
        /// at zero and OpenPolicy also zeroes it before opening, so a failed lookup or open leaves
        /// nothing for LsaClose to release.
        /// </summary>
        bool HasAccountAccountRight(string systemName, string accountName, string accountRight)
        {
            byte[] sid;
            IntPtr policyHandle = new IntPtr(0);
            Boolean hasRight = true;

            try
            {
                string domainName;
                LookupAccountName(systemName, accountName, out sid, out domainName);
                OpenPolicy(systemName, out policyHandle);
                hasRight = HasAccountRight(ref policyHandle, ref sid, accountRight);
            }
            catch(Win32Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (policyHandle != IntPtr.Zero)
                {
                    Win32Api.LsaClose(policyHandle);
                }
            }

            return hasRight;
        }

        /// <summary>
        /// Has the same lookup, open and close sequence as HasAccountAccountRight, but adds the
        /// right instead of reading it. Any failure arrives as an exception, so this method returns
        /// true whenever it returns.
        /// </summary>
        bool AddAccountRightToAccount(string systemName, string accountName, string accountRight)
        {
            byte[] sid;
            IntPtr policyHandle = new IntPtr(0);
            Boolean success = true;
            string domainName = string.Empty;

            try
            {
                LookupAccountName(systemName, accountName, out sid, out domainName);
                OpenPolicy(systemName, out policyHandle);
                AddAccountRight(ref policyHandle, ref sid, accountRight);
            }
            catch (Win32Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (policyHandle != IntPtr.Zero)
                {
                    Win32Api.LsaClose(policyHandle);
                }
            }

            return success;
        }

        /// <summary>
        /// Qualifies a bare name with the domain found by the lookup. For example, "svc" resolved
        /// in domain "HOST" becomes "HOST\svc". A name that already contains a backslash, or one
        /// whose lookup gives an empty domain, comes back unchanged.
        /// </summary>
        string LookupAccountName(string systemName, string accountName)
        {
            byte[] Sid;
            string DomainName = string.Empty;
            LookupAccountName(systemName, accountName, out Sid, out DomainName);
            if (!accountName.Contains(@"\") && DomainName != string.Empty)
            {
                return DomainName + @"\" + accountName;
            }
            else
            {
                return accountName;
            }
        }

        /// <summary>
        /// Uses the two-call sizing pattern. The first call passes a null SID and zero sizes, so it
        /// is expected to fail with ERROR_INSUFFICIENT_BUFFER and report the sizes needed. Any
        /// other error is thrown. If the first call succeeds instead, sid stays null and domainName
        /// stays empty.
        /// </summary>
        static void LookupAccountName(string systemName, string accountName, out byte[] sid, out string domainName)
        {
            sid = null;
            UInt32 cbSid = 0;
            StringBuilder referencedDomainName = new StringBuilder();
            UInt32 cchReferencedDomainName = (UInt32)referencedDomainName.Capacity;
            domainName = string.Empty;
            Win32Api.SID_NAME_USE peUse;
            Int32 err = 0;
            // Initial call to get cbSid and cchReferencedDomainName values
            if (!Win32Api.LookupAccountName(systemName, accountName, sid, ref cbSid, referencedDomainName, ref cchReferencedDomainName, out peUse))
            {
                err = Marshal.GetLastWin32Error();

                if (err != Win32Api.Win32ErrorCodes.ERROR_INSUFFICIENT_BUFFER)
                {
                    throw new Win32Exception(err);
                }

                // Reallocate memory
                sid = new byte[cbSid];
                // The count reported by the first call is used here to size the builder before the
                // second call fills it.
                referencedDomainName.EnsureCapacity((Int32)cchReferencedDomainName);

                // Get SID and DomainName
                if (!Win32Api.LookupAccountName(systemName, accountName, sid, ref cbSid, referencedDomainName, ref cchReferencedDomainName, out peUse))
                {
                    err = Marshal.GetLastWin32Error();
                    throw new Win32Exception(err, "LookupAccountName() failed");
                }
                else
                    domainName = referencedDomainName.ToString();
            }
        }

        /// <summary>
        /// Opens a policy handle on systemName with the access mask held in LSA_ACCESS. The object
        /// attributes are all zero, and a non-zero status is converted to a Win32 error code and
        /// thrown.
        /// </summary>
        void OpenPolicy(string systemName, out IntPtr policyHandle)
        {
            Win32Api.LSA_UNICODE_STRING lsaSystemName = new Win32Api.LSA_UNICODE_STRING();
            lsaSystemName.SetTo(systemName);

            UInt32 LSA_ACCESS = 0x1FFF;

            policyHandle = IntPtr.Zero;

            Win32Api.LSA_OBJECT_ATTRIBUTES objAttributes = new Win32Api.LSA_OBJECT_ATTRIBUTES();
            objAttributes.Length = 0;
            objAttributes.RootDirectory = IntPtr.Zero;
            objAttributes.Attributes = 0;
            objAttributes.SecurityDescriptor = IntPtr.Zero;
            objAttributes.SecurityQualityOfService = IntPtr.Zero;

            //Open Handle
            UInt32 ret = Win32Api.LsaOpenPolicy(ref lsaSystemName, ref objAttributes, LSA_ACCESS, out policyHandle);

            // The status is converted and the unmanaged name is cleaned before the error check, so
            // Clean also runs when the open fails.
            int winErrorCode = (int)Win32Api.LsaNtStatusToWinError(ret);
            lsaSystemName.Clean();

            if (winErrorCode != 0)
            {
                throw new Win32Exception(winErrorCode, "LsaOpenPolicy() failed");
            }
        }

        /// <summary>
        /// Returns false when the SID has no rights at all. Otherwise it compares each enumerated
        /// right by exact, case-sensitive string equality and stops at the first match.
        /// </summary>
        Boolean HasAccountRight(ref IntPtr policyHandle, ref byte[] sid, string privilegeName)
        {
            IntPtr privileges;
            UInt32 privilegeCount = 0;

            UInt32 ret = Win32Api.LsaEnumerateAccountRights(policyHandle, sid, out privileges, out privilegeCount);
            int winErrorCode = (int)Win32Api.LsaNtStatusToWinError(ret);

            // ERROR_FILE_NOT_FOUND means we successfully queried, but the user had no privileges.
            if (winErrorCode == Win32Api.Win32ErrorCodes.ERROR_FILE_NOT_FOUND)
            {
                return false;
            }

            if (winErrorCode != 0)
            {
                throw new Win32Exception(winErrorCode, "LsaEnumerateAccountRights() failed");
            }

            string privilege = string.Empty;

            try
            {
                for (int i = 0; i < privilegeCount; i++)
                {
                    // Walks the LSA_UNICODE_STRING array returned by LsaEnumerateAccountRights; entry
                    // i starts at privileges + i * sizeof(LSA_UNICODE_STRING).
                    Win32Api.LSA_UNICODE_STRING lusPrivilege =
                        (Win32Api.LSA_UNICODE_STRING)Marshal.PtrToStructure(IntPtr.Add(privileges, i * Marshal.SizeOf(typeof(Win32Api.LSA_UNICODE_STRING))),
                                typeof(Win32Api.LSA_UNICODE_STRING));

                    privilege = (lusPrivilege).ToString();
                    if (privilege == privilegeName)
                        return true;
                }
            }
            finally
            {
                // The array is LSA's memory, released with LsaFreeMemory.
                Win32Api.LsaFreeMemory(privileges);
            }

            return false;
        }

        /// <summary>
        /// Builds a one-element LSA_UNICODE_STRING array. Length counts bytes without a terminator,
        /// and MaximumLength adds room for one. For "SeServiceLogonRight", which has 19 characters
        /// at 2 bytes each, Length is 38 and MaximumLength is 40.
        /// </summary>
        void AddAccountRight(ref IntPtr policyHandle, ref byte[] sid, string privilegeName)
        {
            // size of lsarights.length needs to be 1 (can be expanded)
            Win32Api.LSA_UNICODE_STRING[] lsaPrivileges = new Win32Api.LSA_UNICODE_STRING[1];
            lsaPrivileges[0] = new Win32Api.LSA_UNICODE_STRING();

            lsaPrivileges[0].Buffer = Marshal.StringToHGlobalUni(privilegeName);
            lsaPrivileges[0].Length = (UInt16)(privilegeName.Length * UnicodeEncoding.CharSize);
            lsaPrivileges[0].MaximumLength = (UInt16)((privilegeName.Length + 1) * UnicodeEncoding.CharSize);

            UInt32 ret = Win32Api.LsaAddAccountRights(policyHandle, sid, lsaPrivileges, 1);
            int winErrorCode = (int)Win32Api.LsaNtStatusToWinError(ret);
            // Clean runs before the error check, so the string allocated by StringToHGlobalUni is
            // released on the failure path too.
            lsaPrivileges[0].Clean();

            if (winErrorCode != 0)
            {
                throw new Win32Exception(winErrorCode, "LsaAddAccountRights() failed");
            }
        }

        /// <summary>
        /// Passes string.Empty as the system name to both helpers. A missing username throws a
        /// plain Exception before any lookup happens. The check-then-add order means an account
        /// that already holds the right is only logged, not changed.
        /// </summary>
        public override int Execute()
        {
            Parameter userNameParameter = Parameter("username");

            if (userNameParameter == null)
            {
                throw new Exception("Missing parameter: username");
            }

            if (!HasAccountAccountRight(string.Empty, userNameParameter.Value, "SeServiceLogonRight"))
            {
                Logger.Log($"Adding Log On As Service rights to user {userNameParameter.Value}");
                AddAccountRightToAccount(string.Empty, userNameParameter.Value, "SeServiceLogonRight");
            }
            else
            {
                Logger.Log($"{userNameParameter.Value} allready has Log On As Service rights, skipping");
            }

            // Returns 0 on every path that does not throw.
            return 0;
        }
    }
}
