/*
 * Holds one resource container row keyed by ResourceContainerID. BexJob copies only
 * UserDefinedName and InternalName from it, and expects the container it is given to be non-null.
 */
using System;
using System.Data.SQLite;

namespace BackupExec
{
    public class ResourceContainer
    {
        public String BevErsionInfo { get; set; }
        public String ConnectionName { get; set; }
        public String Description { get; set; }
        public long Flags { get; set; }
        public String InternalName { get; set; }
        public String NetBIOSName { get; set; }
        public String OsvErsionInfo { get; set; }
        public long ProtectionStatus { get; set; }
        public String ResourceContainerID { get; set; }
        public long ResourceType { get; set; }
        public String UserDefinedName { get; set; }
    }
}
