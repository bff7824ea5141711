/*
 * Holds one media operation record, tied to a job detail by JobHistoryDetailID, with the device,
 * library, target, cartridge and image names involved. Sizes and times are nullable, so a record
 * can lack them. BexJob does not read this type.
 */
using System;
using System.Data.SQLite;

namespace BackupExec
{
    public class JobMediaOperations
    {
        #region Fields
        public String CartridgeLabel {get; set; }
        public Nullable<long> DataSizeBytes { get; set; }
        public String DeviceName { get; set; }
        public Nullable<DateTime> EndTime { get; set; }
        public String EngineName { get; set; }
        public Nullable<long> FragDataSize { get; set; }
        public String ImageName { get; set; }
        public String ImageNumber { get; set; }
        public String JobHistoryDetailID { get; set; }
        public String ResourceName { get; set; }
        public Nullable<DateTime> StartTime{ get; set; }
        public String TargetName { get; set; }         
        public String LibraryName { get; set; }
        #endregion
    }
}
