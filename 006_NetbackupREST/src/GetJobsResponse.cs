using System;
using System.Collections.Generic;

namespace NetbackupREST
{
    /// <summary>
    /// POCO for all API response data Eg: the admin/jobs/ Response
    /// </summary>
    public class JobDetails
    {
        /// <summary>
        /// JobId and ParentJobId are long so that the API's int64 values fit.
        /// </summary>
        public long JobId { get; set; }//    int64   Job ID.

        public long ParentJobId { get; set; }//   int64   Parent job ID.

        public string JobType { get; set; }//    string  Possible values are:     ADMIN DUPLICATE IMG_CLEANUP IMG_IMPORT INDEX LIFECYCLE MAINTENANCE NDMP NDMP_RESTORE OPTIMIZED_BACKUP RESTORE STS_BACKUP STS_CATALOG_BACKUP STS_RESTORE VMWARE_INDEXING

        public string JobSubType { get; set; }//   string  Job subtype
        public string PolicyType { get; set; }//  string
        // policyType describes the type of policy used in a job.
        // Possible values are:
        // STANDARD, ORACLE, FLASHBACK, SHAREPOINT, MS_SQLSERVER, ORACLE_PDB, SYBASE, DB2_BAR,
        // NDMP, TEST, ENTERPRISE_VAULT, VMWARE, HYPERV, SAP, USERTEMPLATE, FLASHBACK_WINDOWS,
        // MS_EXCHANGE_MAILBOX, REFERENCE, STORAGE_ARRAY_SNAPVAULT_POLICY, STORAGE_ARRAY_OPSCENTER_SNAPVAULT_POLICY,
        // USER_SNAPSHOT, HADOOP, EXTENSIBLE, STS_BACKUP, STS_CATALOG_BACKUP, STS_RESTORE,
        // DFSR, STORAGE_SERVER, CLOUD_OBJECT_STORE, NDMP_BACKUP, MS_WINDOWS

        public string PolicyName { get; set; }
        public string ScheduleType { get; set; }//  string  Possible values for the schedule types are:
        // AUTOMATIC_BKP, FULL_BKP, FULL_VACL_BKP, INCR_BKP, PERIODIC_SNAP, STANDARD_BKP, STS_QUERY,
        // UBAK_BKP, USER_BKP, USER_FULL_VACL_BKP, USER_INCR_BKP, USER_TPUT_BKP 

        public string ScheduleName { get; set; }
        public string AssetID { get; set; }//    string  The ID of the file system asset being backed up. This value matches the asset ID that NetBackup assigns after adding the asset to its inventory. This is an optional field.
        public string AssetDisplayableName { get; set; }
        public string WorkloadDisplayName { get; set; }
        public string ClientName { get; set; }
        public string JobGroup { get; set; }//    string  The job group that the job is a part of. For example, a primary job has a job group ID that is the same as its own job ID. A copy job uses the same job group ID of its primary job. An import job based on the images of a primary job also uses the same job group ID as its primary job. Whereas, an import job based on the images of a duplicate job uses a different job group ID than its duplicate job.
        public string BackupId { get; set; }
        public string JobOwner { get; set; }
        public string JobPath { get; set; }//    string  This is the workload-specific path of the asset. 
        public string DestinationStorageUnitName { get; set; }//    string  The storage unit associated with the job.
        public string DestinationMediaServerName { get; set; }//    string  The media server associated with the job.
        public string DestinationMediaId { get; set; }//    string  The media ID of the volume that NetBackup used for the job.
        public string SourceStorageUnitName { get; set; }//    string
        public string SourceMediaServerName { get; set; }//    string
        public string SourceMediaId { get; set; }//    string
        public string DataMovement { get; set; }//    string  Possible values for the ddata movement are:      AUTOMATIC_FULL, AUTOMATIC_INCR, FULL, INCR, USER_COPIED

        public string DteMode { get; set; }//    string  Possible values for dte mode are: CLASSIC, REFERENCE, DIRECT_ACCESS

        public string OffHostType { get; set; }//    string  Possible values for the off-host backup job types are: FOFB (FlashBackup), FIM (Frozen Image), RFIM (Rollback Frozen Image)
        public string TransportType { get; set; }//    string  Possible values for the transport methods are: CIV (Copy-In-VMware), HB (Host-to-Host), NBD (NBD), NBDSSL (NBD with SSL), SAN (VxFS SAN), SAN_HotAdd (SAN with Hot Add), SCSI (SCSI over LAN), WebDav

        /// <summary>
        /// The API describes this as a bool, but it is held as a nullable long, so it reads as a
        /// number or null.
        /// </summary>
        public long? AcceleratorOptimization { get; set; }
        //    bool    Indicates if the job was optimized.
        //Possible values are:
        //    true: The job was optimized.
        //    false: The job was not optimized.

        public string State { get; set; }//    string  Possible values for the job state are:     ACTIVE, DONE, QUEUED

        /// <summary>
        /// Job status codes are numeric and may change while the job is still being processed.
        /// </summary>
        public long Status { get; set; }
        //    int64   Status of the job. The status may change if there are errors during job processing.
        //ID for the status codes can be
        //- https://www.veritas.com/support/en_US/article.100003754
        //- https://sort.veritas.com/public/documents/hcl/10.0/general/generallinuxreqs.html?locale=en_US

        public long Done { get; set; }//    int64   Possible values are:     0: The job is still active, not done.     1: The job is finished. 

        /// <summary>
        /// Nullable, and -1 when the job is not in progress or the file count is unknown, so -1
        /// must not be read as a real percentage.
        /// </summary>
        public long? PercentComplete { get; set; }//    int64   The percentage of the job table that is complete. This column is only shown if the job is in progress and the number of files is known. If either a job is not in progress or the number of files is unknown, a value of -1 is returned. The value 100 is reported for file systems if the job is at the done state (not ACTIVE).
        public long? Priority { get; set; }//    int64   The job's priority. Use the PATCH request to modify the priority value of a job.
        public long? ActiveProcessId { get; set; }//    uint64  The process ID of the main job process.
        public long? MainProcessId { get; set; }//    uint64  Process ID of a job's main process.
        public long? SessionId { get; set; }//    int64   Session ID of a job that should appear in the output only once.
        public long? StreamNumber { get; set; }
        //    int64
        //If stream-based multiplexing is enabled on the storage unit and multiple data streams are written - starts at zero on the primary job - additional jobs increase by one - on duplicate and import jobs, the number is the same as the number of the job on which they are based.

        public long KilobytesTransferred { get; set; }//    uint64  Kilobytes that have been transferred from the data source to the storage destination.
        public long? KilobytesToTransfer { get; set; }//    uint64  Kilobytes that still need to be transferred from the data source to the storage destination. This is usually initialized to the size of the filesystem before the backup begins.
        public long? KilobytesDataTransferred { get; set; }//    int64   Kilobytes in data buffers that have been transferred over the network to the server or backup device. Most of this should have been transferred to the backup device.
        public long NumberOfFiles { get; set; }//    int64   This is the count of files processed after filtering. This means that if you apply a block level filter, this count only represents the included blocks.
        public long? EstimatedFiles { get; set; }//    int64   Estimated number of files to be processed.
        public long? TransferRate { get; set; }//    uint64  The transfer rate in KB per second.
        public string ActiveTryStartTime { get; set; }//    time    The time the active job process started. If the job is queued, the time is the time from which this job try is queued.
        public string StartTime { get; set; }//    time    The initial start time of a job.
        public string EndTime { get; set; }/*The end time of the dispatched job. This time stamp is the time at which NetBackup may act on the data if retention expires. */
        public string LastUpdateTime { get; set; }//    time    The job was last updated in the process table.
        public string ActiveElapsedTime { get; set; }//    time    Elapsed time (DD.HHMMSS) starting from when the active job began. If the job is queued, the time is the time from which this job try is queued.
        /// <summary>
        /// Despite the uint64 note, this is kept as text in the DD.HHMMSS form.
        /// </summary>
        public string ElapsedTime { get; set; }//    uint64  Elapsed time (DD.HHMMSS) since the initial start time of the job.
        public long Try { get; set; }//    int64   Backup attempt, starts at 1 and increments for each try.
        public long RetentionLevel { get; set; }//    int64   Retention level value that tells NetBackup how long to keep the backup.
        public long? CopyNumber { get; set; }//    int64
        public long? ChildCount { get; set; }//    int64   Number of child and import jobs.
        /// <summary>
        /// The savings value is split across two fields: this one holds the whole-number part of
        /// the percentage, and DedupSpaceRatio holds the fractional part.
        /// </summary>
        public double? DedupRatio { get; set; }//    double  Deduplication savings in a percent format, part before decimal place.
        public double? DedupSpaceRatio { get; set; }//    double  Deduplication savings in a percent format, part after the decimal place.
        public long? Compression { get; set; }//    uint64  Amount of storage space saved through compression.
        public double? CompressionSpaceRatio { get; set; }//    double  Compression savings in a percent format, part after the decimal place.
        public long? JobQueueReason { get; set; }//    int64   The ID of the reason that the job is waiting.
        public string JobQueueResource { get; set; }//    string  The tape drive or tape volume, or disk volume name, or disk pool that the queued job is waiting for. If the job is in progress, this is the device that the job is using.
        /// <summary>
        /// These four flags are bools in the API but are held as nullable longs here.
        /// </summary>
        public long? Cancellable { get; set; }//    bool    Indicates whether the job can be cancelled.     This field is deprecated. Use the state field of a job to see if a job can be cancelled.
        public long? Restartable { get; set; }//    bool    Indicates whether a job can be restarted.     This field is deprecated. Use the state field of a job to see if a job can be restarted.
        public long? Resumable { get; set; }//    bool    Indicates whether the job can be resumed.     This field is deprecated. Use the state field of a job to see if a job can be resumed.
        public long? Suspendable { get; set; }//    bool    Indicates whether the job can be suspended.     This field is deprecated. Use the state field of a job to see if a job can be suspended.
        public long? SubmissionType { get; set; }//    int64   Indicates the type of job submission that started the job.
        public string AuditDomainName { get; set; }//    string  User login domain name of the accessing user.
        public long? AuditDomainType { get; set; }//    int64   Possible domain type of the accessing user are:     1 for WINDOWS     2 for VX  3 for UNIX     4 for NIS     5 for NIS+     60 for LDAP     61 for AZURE_AD     120 for OCC     200 for Managed LDAP     220 for Managed OCC

        public string AuditUserName { get; set; }//    string  User login name.
        public string ApplicationType { get; set; }//     Client application type for VMware backups.
        public string InstanceDatabaseName { get; set; }//     Database instance name for application client backups other than Exchange backup. Not applicable for file system backups.
        public string VaultName { get; set; }//     Vault for Duplication or Vault Reports job.
        public string RobotName { get; set; }//     Robot.
        public long? NumberOfTapeToEject { get; set; }//     Number of tapes to eject in a robot.
        public string ControlHost { get; set; }//     NDMP host name for NDMP jobs.
        public string DumpHost { get; set; }//     FDMP host name for NDMP jobs.

        public string CurrentFile { get; set; }//     NDMP job?s current backup file number being processed.
        public long? CurrentOperation { get; set; }/*NDMP job?s current operation being processed.

            Possible values are:
            0: BACKUP
            1: DATA BACKUP
            2: RECOVER
            3: NDMP DATA RECOVER*/
        public string ProfileName { get; set; }//     Smart Policy profile name.
        public long? FrozenImage { get; set; }/*Frozen image method

            Possible values are:
            0: UFSSnapshot
            1: FrozenImage_ShadowCopy
            2: FrozenImage_VSP
            3: FrozenImage_EMCCLARiiON
            4: FrozenImage_EMCSymmetrix
            5: FrozenImage_PPSnap*/
        public string RestoreBackupIDs { get; set; }

    }
    /// <summary>
    /// FileList, Log and Image are not filled from the job listing itself and stay null until they
    /// are set separately.
    /// </summary>
    public class BackupData//List per Job
    {
        /// <summary>
        /// Data about the job. 
        /// </summary>
        public long Id { get; set; }
        public string Type { get; set; }//Always job.
        /// <summary>
        /// Job details populated here
        /// </summary>
        public JobDetails Attributes { get; set; }
        /// <summary>
        /// Truncated file lists end with the entry "&lt;&lt;NB_FILE_LIST_TRUNCATED&gt;&gt;".
        /// </summary>
        public List<string> FileList { get; set; }
        public List<string> Log { get; set; }
        public ImageData Image { get; set; }
    }
    public class JobRequestParams
    {
        /// <summary>
        /// Validated as this UTC format 2019-03-16T02:01:00.000Z
        /// </summary>
        public DateTime StartTimeUtc { get; set; }
        /// <summary>
        /// Together with StartTimeUtc, this bounds the job query window in UTC.
        /// </summary>
        public DateTime EndTimeUtc { get; set; }

    }

    /// <summary>
    /// Pagination elements to support next page
    /// </summary>
    public class Pagination
    {
        /// <summary> ///
        /// Number of next page. If absent, then this is the last page.
        /// </summary>
        public long Next { get; set; }
        /// <summary> ///
        /// total number of pages available in the query
        /// </summary>
        public long Pages { get; set; }
        /// <summary> ///
        /// Element count of the last page.
        /// </summary>
        public long Last { get; set; }

        /// <summary> ///
        /// Number of elements a page should skip.
        /// </summary>
        public long Offset { get; set; }
        /// <summary> ///
        /// The size of each page. (Maps to 'page[limit]')
        /// </summary>
        public long Limit { get; set; }
        /// <summary> ///
        /// The number of elements found by the query.
        /// </summary>
        public long Count { get; set; }
        /// <summary> ///
        /// Number of current page of data returned in the response.
        /// </summary>
        public long Page { get; set; }
        /// <summary>
        /// Number of first page. Minimum page value is 0.
        /// </summary>
        public long First { get; set; }
    }
    /// <summary>
    /// Metadata里有来分页信息，下一页，上一页，等等
    /// </summary>
    public class Meta
    {
        public Pagination Pagination { get; set; }
    }
    public class GetJobsResponse
    {
        /// <summary>
        /// Next in Pagination is a non-nullable long, so a missing next page reads as 0.
        /// </summary>
        public List<BackupData> Data { get; set; }
        public Meta Meta { get; set; }
    }
    public class GetJobResponse
    {
        public BackupData Data { get; set; }
    }
}
