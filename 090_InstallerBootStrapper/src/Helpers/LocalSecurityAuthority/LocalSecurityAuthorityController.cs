using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace InstallerBootStrapper.Helpers.LocalSecurityAuthority
{
    /// <summary>
    /// Reads and changes an account's rights in the local security policy (advapi32 LSA calls).
    /// </summary>
    public class LocalSecurityAuthorityController
    {
        private const uint POLICY_LOOKUP_NAMES = 0x00000800;
        private const uint POLICY_CREATE_ACCOUNT = 0x00000010;
        private const uint POLICY_VIEW_LOCAL_INFORMATION = 0x00000001;
        private const uint STATUS_OBJECT_NAME_NOT_FOUND = 0xC0000034;

        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_UNICODE_STRING
        {
            public ushort Length;
            public ushort MaximumLength;
            public IntPtr Buffer;
        }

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

        [DllImport("advapi32.dll", PreserveSig = true)]
        private static extern uint LsaOpenPolicy(IntPtr systemName, ref LSA_OBJECT_ATTRIBUTES objectAttributes, uint desiredAccess, out IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern uint LsaEnumerateAccountRights(IntPtr policyHandle, byte[] accountSid, out IntPtr userRights, out uint countOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaAddAccountRights(IntPtr policyHandle, byte[] accountSid, LSA_UNICODE_STRING[] userRights, uint countOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaRemoveAccountRights(IntPtr policyHandle, byte[] accountSid, bool allRights, LSA_UNICODE_STRING[] userRights, uint countOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaClose(IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern uint LsaFreeMemory(IntPtr buffer);

        [DllImport("advapi32.dll")]
        private static extern int LsaNtStatusToWinError(uint status);

        public IList<string> GetRights(string accountName)
        {
            var rights = new List<string>();
            var policy = OpenPolicy(POLICY_LOOKUP_NAMES | POLICY_VIEW_LOCAL_INFORMATION);
            try
            {
                uint status = LsaEnumerateAccountRights(policy, GetSid(accountName), out IntPtr rightsPointer, out uint count);
                if (status == STATUS_OBJECT_NAME_NOT_FOUND)
                {
                    return rights; // the account holds no rights
                }
                Check(status);
                try
                {
                    int size = Marshal.SizeOf(typeof(LSA_UNICODE_STRING));
                    for (int i = 0; i < count; i++)
                    {
                        var right = (LSA_UNICODE_STRING)Marshal.PtrToStructure(new IntPtr(rightsPointer.ToInt64() + i * size), typeof(LSA_UNICODE_STRING));
                        rights.Add(Marshal.PtrToStringUni(right.Buffer, right.Length / 2));
                    }
                }
                finally
                {
                    LsaFreeMemory(rightsPointer);
                }
            }
            finally
            {
                LsaClose(policy);
            }
            return rights;
        }

        public void SetRight(string accountName, string privilegeName)
        {
            var policy = OpenPolicy(POLICY_LOOKUP_NAMES | POLICY_CREATE_ACCOUNT);
            try
            {
                Check(LsaAddAccountRights(policy, GetSid(accountName), new[] { ToLsaString(privilegeName) }, 1));
            }
            finally
            {
                LsaClose(policy);
            }
        }

        public void RemoveRight(string accountName, string privilegeName)
        {
            var policy = OpenPolicy(POLICY_LOOKUP_NAMES);
            try
            {
                Check(LsaRemoveAccountRights(policy, GetSid(accountName), false, new[] { ToLsaString(privilegeName) }, 1));
            }
            finally
            {
                LsaClose(policy);
            }
        }

        private static IntPtr OpenPolicy(uint access)
        {
            var attributes = new LSA_OBJECT_ATTRIBUTES { Length = Marshal.SizeOf(typeof(LSA_OBJECT_ATTRIBUTES)) };
            Check(LsaOpenPolicy(IntPtr.Zero, ref attributes, access, out IntPtr policy));
            return policy;
        }

        private static byte[] GetSid(string accountName)
        {
            var sid = (SecurityIdentifier)new NTAccount(accountName).Translate(typeof(SecurityIdentifier));
            var bytes = new byte[sid.BinaryLength];
            sid.GetBinaryForm(bytes, 0);
            return bytes;
        }

        private static LSA_UNICODE_STRING ToLsaString(string value)
        {
            return new LSA_UNICODE_STRING
            {
                Buffer = Marshal.StringToHGlobalUni(value),
                Length = (ushort)(value.Length * 2),
                MaximumLength = (ushort)((value.Length + 1) * 2)
            };
        }

        private static void Check(uint status)
        {
            if (status != 0)
            {
                throw new Win32Exception(LsaNtStatusToWinError(status));
            }
        }
    }
}
