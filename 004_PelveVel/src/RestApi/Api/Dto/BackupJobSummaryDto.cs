/*
 * Holds one backup job summary read from JSON and classifies it. GetJobStatus lowercases the
 * status, and IsSuccess, IsError and the private IsWarning match on that text; GetJobBackupStatus
 * then reduces the result to Success or Error. Other helpers sort jobs by operation name or app
 * type, choose between the job's own id and its parent id, and build a backslash-separated target
 * folder path.
 */
using PelveVel.RestApi.Common;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelveVel.RestApi.Api.Dto {
    public class BackupJobSummaryDto {
        [JsonProperty( "jobId" )]
        public long? JobId {
            get;
            set;
        }
        /// <summary>
        /// Private, yet still filled from vsaParentJobID because Newtonsoft binds non-public
        /// members marked with JsonProperty; other code reaches it through IsVirtualServer and
        /// ParentJobId.
        /// </summary>
        [JsonProperty( "vsaParentJobID" )]
        private long? ParentJobID {
            get;
            set;
        }
        [JsonProperty( "sizeOfApplication" )]
        public long? SizeOfApplication {
            get;
            set;
        }
        [JsonProperty( "sizeOfMediaOnDisk" )]
        public long? SizeOfMediaOnDisk {
            get;
            set;
        }
        [JsonProperty( "backupSetName" )]
        public string BackupSetName {
            get;
            set;
        }
        [JsonProperty( "status" )]
        public string Status {
            get;
            set;
        }
        [JsonProperty( "errorType" )]
        public long? ErrorType {
            get;
            set;
        }
        [JsonProperty( "backupLevelName" )]
        public string BackupLevelName {
            get;
            set;
        }
        [JsonProperty( "localizedBackupLevelName" )]
        public string LocalizedBackupLevelName {
            get;
            set;
        }

        [JsonProperty( "jobStartTime" )]
        public long? JobStartTime {
            get;
            set;
        }
        [JsonProperty( "jobEndTime" )]
        public long? JobEndTime {
            get;
            set;
        }
        [JsonProperty( "subclient" )]
        public PelveVelClientDto Subclient {
            get;
            set;
        }
        [JsonProperty( "destinationClient" )]
        public PelveVelClientDto DestinationClient {
            get;
            set;
        }
        [JsonProperty( "appTypeName" )]
        public string AppTypeName {
            get;
            set;
        }
        [JsonProperty( "backupLevel" )]
        public int? BackupLevel {
            get;
            set;
        }
        [JsonProperty( "subclientName" )]
        public string SubclientName {
            get;
            set;
        }
        [JsonProperty( "destClientName" )]
        public string DestClientName {
            get;
            set;
        }
        [JsonProperty( "clientGroups" )]
        public List<ClientGroupDto> ClientGroups {
            get;
            set;
        }

        [JsonProperty( "userName" )]
        public UserNameDto UserName {
            get;
            set;
        }

        [JsonProperty( "jobElapsedTime" )]
        public long? JobElapsedTime {
            get;
            set;
        }

        [JsonProperty( "storagePolicy" )]
        public StoragePolicyEntityDto StoragePolicy {
            get;
            set;
        }

        [JsonProperty( "pendingReason" )]
        public string PendingReason {
            get;
            set;
        }

        [JsonProperty( "pendingReasonErrorCode" )]
        public string PendingReasonErrorCode {
            get;
            set;
        }
        [JsonProperty( "plan" )]
        public PlanEntityDto Plan {
            get;
            set;
        }

        [JsonProperty( "jobType" )]
        public string JobType {
            get;
            set;
        }

        [JsonProperty( "localizedOperationName" )]
        public string LocalizedOperationName {
            get;
            set;
        }

        [JsonProperty( "totalNumOfFiles" )]
        public int TotalNumOfFiles {
            get;
            set;
        }

        /// <summary>
        /// Needs an exact lowercased status of "completed" or "running" and no warning; e.g.
        /// "Completed" with a PendingReasonErrorCode set fails here because IsWarning turns true.
        /// </summary>
        public bool IsSuccess() {
            string jobStatus = GetJobStatus();

            return ( jobStatus.Equals( "completed" ) || jobStatus.Equals( "running" ) ) && !IsWarning();
        }

        /// <summary>
        /// Not the inverse of IsSuccess: "pending", "queued" or a missing status match neither.
        /// "failed" must start the text, while "killed", "warning" or "errors" may appear anywhere,
        /// e.g. "Completed w/ one or more errors".
        /// </summary>
        public bool IsError() {
            string jobStatus = GetJobStatus();

            return jobStatus.StartsWith( "failed" ) || jobStatus.Contains( "killed" ) ||
                jobStatus.Contains( "warning" ) || jobStatus.Contains( "errors" ) || IsWarning();
        }

        /// <summary>
        /// A completed job that still reports errors or warnings in its status, or carries any
        /// pending reason error code.
        /// </summary>
        private bool IsWarning() {
            string jobStatus = GetJobStatus();

            return jobStatus.Contains( "completed" ) && ( jobStatus.Contains( "errors" ) || jobStatus.Contains( "warning" ) ||
                !string.IsNullOrEmpty( PendingReasonErrorCode ) );
        }

        /// <summary>
        /// Fixed text replaces the reason only for Error with an empty PendingReason; otherwise
        /// PendingReason is returned as is, possibly null.
        /// </summary>
        public string GetErrorMessage( BackupStatus backupStatus ) {
            if ( backupStatus == BackupStatus.Error && string.IsNullOrEmpty( PendingReason ) ) {
                return "No error sent from Pelvevel";
            }
            return PendingReason;
        }

        /// <summary>
        /// Case-sensitive substring checks; e.g. "Auxiliary Copy" matches but "aux copy" does not.
        /// </summary>
        public bool IsAuxCopyJob() {
            return !string.IsNullOrEmpty( LocalizedOperationName ) && ( LocalizedOperationName.Contains( "Auxiliary Copy (Dash)" ) ||
                LocalizedOperationName.Contains( "Auxiliary Copy" ) ||
                LocalizedOperationName.Contains( "Aux Copy" ) );
        }

        public bool IsAdminJob() {
            return !string.IsNullOrEmpty( LocalizedOperationName ) && ( LocalizedOperationName.Contains( "DDB Verification" ) ||
                LocalizedOperationName.Contains( "Data Aging" ) ||
                LocalizedOperationName.Contains( "Data Verification" ) );
        }

        /// <summary>
        /// Anything not IsSuccess becomes Error, including pending, queued and unknown statuses; no
        /// other BackupStatus member is returned.
        /// </summary>
        public BackupStatus GetJobBackupStatus() {

            if ( IsSuccess() ) {
                return BackupStatus.Success;
            }

            return BackupStatus.Error;
        }

        /// <summary>
        /// Every status check above goes through here, so comparisons run on lowercase text; a null
        /// or empty status becomes "unknow", which none of those checks match.
        /// </summary>
        public string GetJobStatus() {
            if ( string.IsNullOrEmpty( Status ) ) {
                return "unknow";
            }
            return Status.ToLower();
        }

        /// <summary>
        /// True only for a child job: a nonzero parent id that differs from JobId, with AppTypeName
        /// exactly "Virtual Server".
        /// </summary>
        public bool IsVirtualServer() {
            return ParentJobID != null && ParentJobID != 0 && ParentJobID != JobId && AppTypeName.Equals( "Virtual Server" );
        }

        /// <summary>
        /// E.g. JobId 500 with ParentJobID 480 on a "Virtual Server" job gives 480; otherwise
        /// JobId, which must then be non-null.
        /// </summary>
        public long ParentJobId() {
            return IsVirtualServer() ? ParentJobID.Value : JobId.Value;
        }

        /// <summary>
        /// Exact, case-sensitive match of AppTypeName against any entry of
        /// PelveVelConstants.DataBaseJobs.
        /// </summary>
        public bool IsDataBaseJob() {
            return PelveVelConstants.DataBaseJobs.Exists( x => x.Equals( AppTypeName ) );
        }

        /// <summary>
        /// Empty for jobs that are neither database jobs nor "Windows File System". E.g. "Windows
        /// File System" with client "host1" gives "Windows File System\host1"; a database job with
        /// instance "inst1" gives "AppType\host1\inst1\", the trailing backslash appearing only in
        /// the instance form.
        /// </summary>
        public string AppNameForTarget( string clientName ) {
            string targetFolderName = string.Empty;

            if ( IsDataBaseJob() || AppTypeName == "Windows File System" ) {
                targetFolderName = AppTypeName;

                string instanceName = InstanceName();
                targetFolderName = !string.IsNullOrEmpty( instanceName ) ? $"{targetFolderName}\\{clientName}\\{instanceName}\\" : $"{targetFolderName}\\{clientName}";
            }

            return targetFolderName;
        }

        /// <summary>
        /// Only database jobs with a non-empty subclient instance name yield one; an empty result
        /// drops the instance segment in AppNameForTarget.
        /// </summary>
        private string InstanceName() {
            if ( !IsDataBaseJob() || string.IsNullOrEmpty( Subclient?.InstanceName ) ) {
                return string.Empty;
            }
            return Subclient?.InstanceName;
        }
    }
}
