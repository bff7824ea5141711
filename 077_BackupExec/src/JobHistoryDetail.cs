/*
 * Holds one job history detail row, keyed by JobHistoryDetailID and tied to a summary by
 * JobHistoryID and to a resource by ResourceID. BexJob copies its times, counters, status, error
 * and resource fields from it. The nullable members mark columns that may be empty. BexJob turns a
 * null ErrorCode or ErrorCategory into 0 but keeps a null JobStatus. BexJob does not read the
 * barcode, media label, set, slot, VM count and encryption key fields.
 */
using System;
using DbLinq;
using DbLinq.Data.Linq;
using DbLinq.Linq;
using DbLinq.Vendor;


namespace BackupExec
{
    public class JobHistoryDetail
    {
        public String BackupSelectionScriptID { get; set; }
        public String Barcode { get; set; }
        public String DataEncryptionKeyID { get; set; }
        public long DataSizeBytes { get; set; }
        public DateTime? EndTime { get; set; }
        public long? ErrorCategory { get; set; }
        public long? ErrorCode { get; set; }
        public long? ErrorStatus { get; set; }
        public String FinalErrorDescription { get; set; }
        public String JobHistoryDetailID { get; set; }
        public String JobHistoryID { get; set; }
        public long? JobStatus { get; set; }
        public long JobType { get; set; }
        public String MediaLabel { get; set; }
        public long NumberOfCorruptFiles { get; set; }
        public long NumberOfDirectories { get; set; }
        public long NumberOfFiles { get; set; }
        public long NumberOfInUseFiles { get; set; }
        public long NumberOfSkippedFiles { get; set; }
        public String OriginalJobHistoryID { get; set; }
        public long RateMBMin { get; set; }
        public long ResourceBackupMethod { get; set; }
        public String ResourceDisplayName { get; set; }
        public String ResourceID { get; set; }
        public long ResourceSubType { get; set; }
        public long ResourceTypeID { get; set; }
        public String SetDescription { get; set; }
        public String SetName { get; set; }
        public long? SetNumber { get; set; }
        public long SlotCount { get; set; }
        public long SlotNumber { get; set; }
        /// <summary>
        /// Start and end times are nullable here, unlike the summary's.
        /// </summary>
        public DateTime? StartTime { get; set; }
        public long VMDiskCount { get; set; }
        public long VMMachineCount { get; set; }
    }    
}
