/*
 * Adds per-job error accounting to BackupJob. OnCreated zeroes ErrorCount and ErrorSet, then hooks
 * CheckMessageCapOnAdding to the OnAdding of the BackupEvent set, so each event offered to that
 * set is counted against its proprietary error code. While a code's tally stays within
 * Repository.MessageCap, the event's error bits and count are merged into the job. Past the cap,
 * the handler clears the add flag instead. MessageCap holds the per-code tallies behind that
 * decision.
 */
using System;
using System.Collections.Generic;
using DbLinq.Data.Linq;

namespace Selrifen.ManagedAPI
{
    public partial class BackupJob
    {
        /// <summary>
        /// Dictionary of media operations of the backup job.
        /// </summary>
        public readonly Dictionary<String, MediaOperation> MediaOps = new Dictionary<string, MediaOperation>();

        public readonly HashSet<string> PartialTargets = new HashSet<string>();
        /// <summary>
        /// Tally of offered events per proprietary error code on this job. In this file an entry is
        /// created on first sight and only ever incremented, never reset.
        /// </summary>
        internal readonly Dictionary<string, int> MessageCap = new Dictionary<string, int>();

        /// <summary>
        /// Counts one more occurrence of errorCode and reports whether the tally now exceeds
        /// Repository.MessageCap. With a cap of 3, the first three calls for a code return false
        /// and the fourth and later return true. Null or empty codes are never counted or capped.
        /// </summary>
        private bool MessageCapReached(string errorCode)
        {
            if (string.IsNullOrEmpty(errorCode))
                return false;
            // Seeds a zero entry so that the increment below has a key to update.
            if (!MessageCap.ContainsKey(errorCode))
                MessageCap[errorCode] = 0;
            MessageCap[errorCode]++;
            return MessageCap[errorCode] > Repository.MessageCap;
        }

        /// <summary>
        /// Handler for the OnAdding of the BackupEvent set, with add passed by reference. An event
        /// already declined is left untouched, a capped one is declined by clearing add, and an
        /// accepted one adds to the job totals.
        /// </summary>
        public void CheckMessageCapOnAdding(BackupEvent ev, ref bool add)
        {
            if (!add)
                return;
            // The tally advances before the decision, so events past the cap still raise their
            // code's count.
            if (MessageCapReached(ev.ProprietaryErrorCode))
            {
                add = false;
                return;
            }

            // Error bits are OR-ed so that the job keeps every flag seen on accepted events. The
            // job's values are nullable, so a null here would make the lifted operators yield
            // null, which is why OnCreated starts both at 0.
            this.ErrorSet |= ev.ErrorSet;
            this.ErrorCount += ev.ErrorCount;
        }

        #region Object Overrides
        /// <summary>
        /// <see cref="object.ToString()"/> 
        /// </summary>
        public override string ToString()
        {
            // Missing values print as "NULL", and missing dates print as DateTime.MinValue rather
            // than "NULL". Stored dates are converted with SelrifenUtils.FromSelrifenDate before
            // printing.
            return string.Format("BackupJob - JobKey: {0}, Description: {1}, ByteCount: {2}, FileCount: {3}', StartDate: {4}', Duration: {5}, " +
                                        "GroupDate: {6}, GroupDuration: {7}, GroupName: {8}, GroupSession: {9}, GroupID: {10}, " +
                                        "ErrorCount: {11}, ErrorSet: {12}, ClientName: {13}, TargetName: {14}, LevelName: {15}, LevelCode: {16}, " +
                                        "CanonicalLevel: {17} ",
                                        Key ?? "NULL", Description ?? "NULL", ByteCount.HasValue ? ByteCount.ToString() : "NULL",
                                        FileCount.HasValue ? FileCount.ToString() : "NULL",
                                        (StartDate == null ? DateTime.MinValue : SelrifenUtils.FromSelrifenDate(StartDate.Value)),
                                        JobDuration.HasValue ? JobDuration.ToString() : "NULL",
                                        (GroupDate == null ? DateTime.MinValue : SelrifenUtils.FromSelrifenDate(GroupDate.Value)),
                                        GroupDuration.HasValue ? GroupDuration.ToString() : "NULL", GroupName ?? "NULL", GroupSession ?? "NULL", GroupID.HasValue ? GroupID.ToString() : "NULL",
                                        ErrorCount.HasValue ? ErrorCount.ToString() : "NULL", ErrorSet.HasValue ? ErrorSet.ToString() : "NULL",
                                        ClientName ?? "NULL", TargetName ?? "NULL", LevelName ?? "NULL", LevelCode.HasValue ? LevelCode.ToString() : "NULL", CanonicalLevel ?? "NULL");
                                        
            #endregion Object Overrides
        }
        /// <summary>
        /// Static default definitions
        /// </summary>

        public enum CanonicalTypes
        {
            /// <summary>
            /// Each member carries its display text in StringValue. For DataDomain, DiskDisk and
            /// DiskTape that text differs from the member name by a space or a hyphen.
            /// </summary>
            [StringValue("Undefined")]
            Undefined,
            [StringValue("Disk")]
            Disk,
            [StringValue("Tape")]
            Tape,
            [StringValue("Data Domain")]
            DataDomain,
            [StringValue("Cloud")]
            Cloud,
            [StringValue("File")]
            File,
            [StringValue("Backup")]
            Backup,
            [StringValue("Filesystem")]
            Filesystem,
            [StringValue("Application")]
            Application,
            [StringValue("Database")]
            Database,
            [StringValue("SLA")]
            SLA,
            [StringValue("Other")]
            Other,
            [StringValue("Disk-Disk")]
            DiskDisk,
            [StringValue("Disk-Tape")]
            DiskTape
        }

        #region Events
        /// <summary>
        /// Runs at the end of the constructor, after both entity sets exist, which the OnAdding
        /// subscription below relies on.
        /// </summary>
        partial void OnCreated()
        {
            ErrorCount = 0;
            ErrorSet = 0;

            this.BackupEvent.OnAdding += this.CheckMessageCapOnAdding;
        }
        #endregion
    }
}
