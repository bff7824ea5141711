/*
 * Holds one backup resource row, keyed by ResourceID and tied to its container by
 * ResourceContainerID and to a parent by ParentResourceID. BexJob copies only ResourceName and
 * DisplayName from it and accepts a null resource. The availability, scheduling, protection and OS
 * fields are not read there.
 */
using System;
using System.Data.SQLite;
using DbLinq;
using DbLinq.Data.Linq;
using DbLinq.Linq;
using DbLinq.Vendor;
using System.Security.Cryptography;

namespace BackupExec
{
    public class Resource
    {
        #region Fields
        public DateTime AvailabilityTimeBegin { get; set; }
        public DateTime AvailabilityTimeEnd { get; set; }
        public String DisplayName { get; set; }
        public bool Enabled { get; set; }
        public DateTime EndJobAbsoluteTime { get; set; }
        public long EndJobRelativeTimeMiNutes { get; set; }
        public long EndJobTimingMethod { get; set; }
        public long IsProtected { get; set; }
        public String Notes { get; set; }
        public long OSID { get; set; }
        public long OsvErsion { get; set; }
        public String ParentResourceID { get; set; }
        public long Priority { get; set; }
        public String ResourceContainerID { get; set; }
        public long ResourceFlags { get; set; }
        public String ResourceID { get; set; }
        public String ResourceName { get; set; }
        public long ResourceStatus { get; set; }
        public long ResourceSubType { get; set; }
        public long ResourceTypeID { get; set; }
        #endregion
    }
}
