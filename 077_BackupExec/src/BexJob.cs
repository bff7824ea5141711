/*
 * Flattens one backup job, gathered from several joined rows, into a single object of scalar
 * properties. Each row type has a write-only property whose setter copies the needed columns into
 * flat fields and keeps no reference to the row. ErrorCategory is the only value drawn from two
 * sources: the detail's category wins, and the summary's final category is used when the detail
 * gives zero or null. Resource and log may be null, while the other sources are read without a
 * null check.
 */
using System;
using System.Linq;
using DbLinq;
using DbLinq.Data.Linq;
using DbLinq.Linq;
using DbLinq.Vendor;


namespace BackupExec
{
    public class BexJob
    {
        #region Fields
        public DateTime? GroupStartTime { get; set; }
        public DateTime? GroupEndTime { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public long DataSizeBytes { get; set; }                                       //from JobHistoryDetail
        public long TotalDataSizeBytes { get; set; }
        public long DDupScannedByte { get; set; }
        public long DDupStoredByte { get; set; }
        public long RateMBMin { get; set; }                                           //from JobHistoryDetail
        public long NumberOfCorruptFiles { get; set; }                                //from JobHistoryDetail
        public long NumberOfDirectories { get; set; }                                 //from JobHistoryDetail
        public long NumberOfFiles { get; set; }                                       //from JobHistoryDetail
        public long NumberOfInUseFiles { get; set; }                                  //from JobHistoryDetail
        public long NumberOfSkippedFiles { get; set; }                                //from JobHistoryDetail
        public String JobHistoryID { get; set; }
        public String JobHistoryDetailID { get; set; }                                //from JobHistoryDetail
        public String JobName { get; set; }
        public String JobLogFileName { get; set; }                                    
        public String JobLogText { get; set; }                    
        public Nullable<long> JobStatus { get; set; }
        public long JobType { get; set; }                                             //from JobHistoryDetail
        public long TaskTypeID { get; set; }
        public long FinalJobStatus { get; set; }
        public String FinalErrorDescription { get; set; }
        public long ErrorCode { get; set; }
        /// <summary>
        /// Resolved on read, so summary and detail may be set in either order. With a detail
        /// category of null (stored as 0) and a summary FinalErrorCategory of 5, the getter returns
        /// 5. With a detail category of 3, it returns 3.
        /// </summary>
        public long ErrorCategory
        {
            get
            {
                if (jobErrorCategory == 0)
                    return FinalErrorCategory;
                return jobErrorCategory;
            }
            set
            {
                jobErrorCategory = value;
            }
        }
        /// <summary>
        /// Readable only inside the class, so outside code sees the combined ErrorCategory and not
        /// the summary's raw value.
        /// </summary>
        public long FinalErrorCategory { private get; set; }
        public String ResourceName { get; set; }                                      //from Resources
        public String DisplayName { get; set; }                                       //from Resources
        public String InternalName { get; set; }
        public long ResourceTypeID { get; set; }
        public long ResourceSubType { get; set; }
        public String ResourceID { get; set; }
        public long ResourceBackupMethod { get; set; }
        public String UserDefinedName { get; set; }
        public long DataRetentionHours { get; set; }
        public String DefinitionName { get; set; }
        public String PolicyName { get; set; }
        public String ScheduleName { get; set; }
        public String ProprietaryType { get; set; }
        public String CanonicalType { get; set;  }
        /// <summary>
        /// Holds the detail's category. A value of 0 doubles as "not given" and switches the getter
        /// to the fallback.
        /// </summary>
        private long jobErrorCategory = 0;
        #endregion

        #region Sources
        // GetBackupData builds a job from the rows it joins; each row fills the fields it holds.
        public JobHistorySummary summary
        {
            set
            {
                JobHistoryID = value.JobHistoryID;
                JobName = value.JobName;
                JobLogFileName = value.JobLogFileName;
                TaskTypeID = value.TaskTypeID;
                FinalJobStatus = value.FinalJobStatus;
                FinalErrorCategory = value.FinalErrorCategory;
                // The summary's times are not nullable, so the group times always hold a value
                // once a summary is set. StartTime and EndTime from the detail may stay null.
                GroupStartTime = value.ActualStartTime;
                GroupEndTime = value.EndTime;
                TotalDataSizeBytes = value.TotalDataSizeBytes;
                DDupScannedByte = value.DDupScannedByte;
                DDupStoredByte = value.DDupStoredByte;
                DataRetentionHours = value.DataRetentionHours;
                DefinitionName = value.DefinitionName;
            }
        }

        public JobHistoryDetail detail
        {
            set
            {
                JobHistoryDetailID = value.JobHistoryDetailID;
                StartTime = value.StartTime;
                EndTime = value.EndTime;
                DataSizeBytes = value.DataSizeBytes;
                RateMBMin = value.RateMBMin;
                NumberOfCorruptFiles = value.NumberOfCorruptFiles;
                NumberOfDirectories = value.NumberOfDirectories;
                NumberOfFiles = value.NumberOfFiles;
                NumberOfInUseFiles = value.NumberOfInUseFiles;
                NumberOfSkippedFiles = value.NumberOfSkippedFiles;
                // JobStatus keeps a null from the detail as null rather than turning it into 0.
                JobStatus = value.JobStatus;
                JobType = value.JobType;
                FinalErrorDescription = value.FinalErrorDescription;
                // A null error code or category becomes 0. For the category, that 0 makes the
                // ErrorCategory getter fall back to the summary.
                ErrorCode = value.ErrorCode ?? 0;
                ErrorCategory = value.ErrorCategory ?? 0;
                ResourceID = value.ResourceID;
                ResourceTypeID = value.ResourceTypeID;
                ResourceSubType = value.ResourceSubType;
                ResourceBackupMethod = value.ResourceBackupMethod;
            }
        }

        /// <summary>Null when the detail's resource is gone.</summary>
        public Resource resource
        {
            set
            {
                // The null-conditional reads leave both names null when no resource is given,
                // instead of throwing.
                ResourceName = value?.ResourceName;
                DisplayName = value?.DisplayName;
            }
        }

        /// <summary>Null when the job's log was not read.</summary>
        public JobLog log
        {
            set { JobLogText = value?.JobLogText; }
        }

        public ResourceContainer container
        {
            // Reads value directly, so callers pass a non-null container; policy and mediaType
            // below expect the same.
            set
            {
                UserDefinedName = value.UserDefinedName;
                InternalName = value.InternalName;
            }
        }

        public JobPolicy policy
        {
            set { PolicyName = value.PolicyName; }
        }

        /// <summary>The media type names map to the proprietary and canonical types as the media pools' do.</summary>
        public JobMediaType mediaType
        {
            set
            {
                // The proprietary type is derived first, and the canonical type then uses it
                // together with the raw MediaType, so these two lines must stay in this order.
                ProprietaryType = Utility.GetProprietaryType(value.MediaTypeName);
                CanonicalType = Utility.GetCanonicalType(value.MediaType, ProprietaryType);
            }
        }
        #endregion
    }
}
