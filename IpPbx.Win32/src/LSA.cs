/*
 * Grants one named user right to one Windows account through the Local Security Authority policy
 * API in advapi32. SetRight converts the account name to its binary SID and opens the local
 * policy. It adds the right and always closes the policy handle. It reports failures as Windows
 * error codes and does not throw them.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace IpPbx.Win32
{
    /// <summary>
    /// Grants user rights and privileges (e.g. "SeServiceLogonRight") to accounts through the
    /// local security authority of this machine.
    /// </summary>
    public static class LSA
    {
        /// <summary>
        /// The field order and types must match the native structure; Length and MaximumLength
        /// count bytes, not characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_UNICODE_STRING
        {
            public ushort Length;
            public ushort MaximumLength;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Buffer;
        }

        /// <summary>
        /// Only Length is set before the call; the other members stay zero, which LsaOpenPolicy
        /// requires.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_OBJECT_ATTRIBUTES
        {
            public int Length;
            public IntPtr RootDirectory;
            public IntPtr ObjectName;
            public uint Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        /// <summary>
        /// Both access rights are requested when the policy is opened; adding a right needs them.
        /// </summary>
        private const uint POLICY_CREATE_ACCOUNT = 0x00000010;
        private const uint POLICY_LOOKUP_NAMES = 0x00000800;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern uint LsaOpenPolicy(IntPtr SystemName, ref LSA_OBJECT_ATTRIBUTES ObjectAttributes,
            uint DesiredAccess, out IntPtr PolicyHandle);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern uint LsaAddAccountRights(IntPtr PolicyHandle, byte[] AccountSid,
            LSA_UNICODE_STRING[] UserRights, uint CountOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaClose(IntPtr ObjectHandle);

        [DllImport("advapi32.dll")]
        private static extern int LsaNtStatusToWinError(uint Status);

        /// <summary>
        /// Adds the right to the account ("DOMAIN\user"). Returns 0 on success, else the Windows
        /// error code of the failing call.
        /// </summary>
        public static long SetRight(string sAccountName, string sPrivilegeName)
        {
            // Translate throws IdentityNotMappedException for an unknown account, so that failure
            // reaches the caller as an exception, not as a return code.
            SecurityIdentifier cSid = (SecurityIdentifier)new NTAccount(sAccountName).Translate(typeof(SecurityIdentifier));
            byte[] abSid = new byte[cSid.BinaryLength];
            cSid.GetBinaryForm(abSid, 0);

            LSA_OBJECT_ATTRIBUTES cAttributes = new LSA_OBJECT_ATTRIBUTES();
            cAttributes.Length = Marshal.SizeOf(typeof(LSA_OBJECT_ATTRIBUTES));

            IntPtr hPolicy;
            // IntPtr.Zero as the system name opens the policy of the local machine.
            uint uStatus = LsaOpenPolicy(IntPtr.Zero, ref cAttributes, POLICY_CREATE_ACCOUNT | POLICY_LOOKUP_NAMES, out hPolicy);
            // The open failed, so there is no handle to close and the method returns before the
            // try block.
            if (uStatus != 0) return LsaNtStatusToWinError(uStatus);

            try
            {
                LSA_UNICODE_STRING[] aRights = new LSA_UNICODE_STRING[1];
                aRights[0].Buffer = sPrivilegeName;
                // Length excludes the terminator and MaximumLength includes it; for
                // "SeServiceLogonRight" (19 characters) they are 38 and 40.
                aRights[0].Length = (ushort)(sPrivilegeName.Length * UnicodeEncodingSize);
                aRights[0].MaximumLength = (ushort)((sPrivilegeName.Length + 1) * UnicodeEncodingSize);

                uStatus = LsaAddAccountRights(hPolicy, abSid, aRights, 1);
                return uStatus == 0 ? 0 : LsaNtStatusToWinError(uStatus);
            }
            finally
            {
                // Runs whether or not adding the right succeeded, so the handle is released on
                // every path after a successful open.
                LsaClose(hPolicy);
            }
        }

        /// <summary>
        /// Bytes per UTF-16 code unit, used for the byte lengths in LSA_UNICODE_STRING.
        /// </summary>
        private const int UnicodeEncodingSize = 2;
    }
}
