/*
 * File access methods with display texts; Local, Default and SMB are obsolete aliases that all
 * equal 1, so each compares equal to WindowsShare.
 */
using System;
using Selrifen.ManagedAPI;

namespace DataProtector
{
    public enum FileAccessMethod : uint
    {
        [StringValue("Windows Share")]
        WindowsShare = 1,
        [StringValue("SFTP")]
        SFTP = 2,
        [Obsolete("Use option 'WindowsShare' instead.")]
        [StringValue("local")]
        Local = 1,
        [Obsolete("Use option 'WindowsShare' instead.")]
        [StringValue("auto detect")]
        Default = 1,
        [Obsolete("Use option 'WindowsShare' instead.")]
        [StringValue("SMB")]
        SMB = 1,
    }
}
