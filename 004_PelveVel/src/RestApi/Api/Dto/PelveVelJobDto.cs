namespace PelveVel.RestApi.Api.Dto
{
    using Selrifen.ManagedAPI;
    using PelveVel.RestApi.Common;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Pelvevel backup job report.
    /// </summary>
    public class PelveVelJobDto
    {
        /// <summary>
        /// Pelvevel backupinfo. 
        /// </summary>
        [JsonProperty("jobSummary")]
        public BackupJobSummaryDto JobSummary { get; set; }

        /// <summary>
        /// Pelvevel detailinfo.
        /// </summary>
        [JsonProperty("jobDetail")]
        public BackupJobDetailDto JobDetail { get; set; }

        /// <summary>
        /// Pelvevel retentioninfo.
        /// </summary>
        public BackupJobRetentionDto JobRetention { get; set; }

        /// <summary>
        /// Job events
        /// </summary>
        public List<BackupJobEventDto> JobEvents { get; set; }

        /// <summary>
        /// Check if vm status contains infomation
        /// </summary>
        /// <returns></returns>
        private bool ExistVMStatus()
        {
            // Checks that the array exists and has at least one element, since callers index
            // element 0.
            return JobDetail?.ClientStatusInfo?.VMStatus != null && JobDetail.ClientStatusInfo.VMStatus.Any();
        }

        /// <summary>
        /// Get group sesion by the client name
        /// In the case of pelvevel this a workaround to have the job equals as the job detail.
        /// It is the way to override the group job and equals with the subchilds jobs, where the same subchild is defined there
        /// the parent parentjobid, the child client name and the id´s of the job parent and child.
        /// if the client group it is not found the jobId will be returned
        /// </summary>
        /// <returns>The encapsulate groupsession string</returns>
        public string GetGroupSession()
        {
            // Validate if the is virtual server
            if (!JobSummary.IsVirtualServer() || JobDetail?.DetailInfo?.XmlJobInfo?.BkpJobInfo?.ClientGroups == null || !JobDetail.DetailInfo.XmlJobInfo.BkpJobInfo.ClientGroups.Any())
            {
                // The job id is the fallback when the job is not a virtual-server job or has no
                // client groups. JobSummary must not be null here.
                return JobSummary.JobId.ToString();
            }

            // Uses only the first client group. An empty ClientGroups list falls back above. Example
            // result: parent id 1234 with group "VMs" gives "1234_VMs".
            return string.Format("{0}_{1}", JobSummary.ParentJobId(), JobDetail.DetailInfo.XmlJobInfo.BkpJobInfo.ClientGroups[0].ClientGroupName);
        }

        /// <summary>
        /// Get the start time in selrifen format
        /// </summary>
        /// <returns>The starttime within SelrifenFormat</returns>
        public long GetStartTime()
        {
            // Validate if it is a virtual server and if the status vm is present to overwrite the start time
            if (JobSummary.IsVirtualServer() && ExistVMStatus() && JobDetail?.ClientStatusInfo?.VMStatus[0].BackupStartTime != null)
            {
                // The first VM's start time, in epoch seconds, replaces the job start.
                // BackupStartTime is a non-nullable long, so the null check is always true and a 0
                // becomes the epoch.
                return SelrifenUtils.ToSelrifenDate(SelrifenUtils.EpochTimeSecondsToUniversalDateTime(JobDetail.ClientStatusInfo.VMStatus[0].BackupStartTime));
            }

            // force to have a job start time while collecting
            return SelrifenUtils.ToSelrifenDate(SelrifenUtils.EpochTimeSecondsToUniversalDateTime(JobSummary.JobStartTime.Value));
        }

        /// <summary>
        /// Get the end time in selrifen format
        /// If not found the end time it will be returned zero to avoid collect the backup
        /// </summary>
        /// <returns>The endtime within SelrifenFormat</returns>
        public long GetEndTime()
        {
            // Validate if it is a virtual server and if the status vm is present to overwrite the end time
            if (JobSummary.IsVirtualServer() && ExistVMStatus() && JobDetail?.ClientStatusInfo?.VMStatus[0].BackupEndTime != null)
            {
                // The first VM's end time replaces the job end, in the same way as the start time.
                return SelrifenUtils.ToSelrifenDate(SelrifenUtils.EpochTimeSecondsToUniversalDateTime(JobDetail.ClientStatusInfo.VMStatus[0].BackupEndTime));
            }

            // force to have a job end time while collecting
            return JobSummary?.JobEndTime != null && JobSummary.JobEndTime.HasValue ? SelrifenUtils.ToSelrifenDate(SelrifenUtils.EpochTimeSecondsToUniversalDateTime(JobSummary.JobEndTime.Value)) : 0;
        }

        /// <summary>
        /// Get the bytes count from the status vm or dataxferednetwork and both could be unknown
        /// </summary>
        /// <returns>The total bytes count</returns>
        public long? GetBytesCount()
        {
            // Validate if it is a virtual server and if the size vm is present to overwrite the bytes count
            if (JobSummary.IsVirtualServer() && ExistVMStatus() && JobDetail?.ClientStatusInfo?.VMStatus[0].UsedSpace != null)
            {
                return JobDetail.ClientStatusInfo.VMStatus[0].UsedSpace;
            }

            // Bytes moved over the network are preferred. SizeOfMediaOnDisk is used only when that
            // value is null, and the result can still be null.
            return JobDetail?.DetailInfo?.DataXferedNetwork != null ? JobDetail.DetailInfo.DataXferedNetwork.Value : JobSummary.SizeOfMediaOnDisk;
        }

        /// <summary>
        /// Get the bytes count from the status VM or the size of application and both could be unknown
        /// </summary>
        /// <returns>The total bytes count</returns>
        public long? GetBytesBackedup()
        {
            // Validate if it is a virtual server and if the size vm is present to overwrite the bytes count
            if (JobSummary.IsVirtualServer() && ExistVMStatus() && JobDetail?.ClientStatusInfo?.VMStatus[0].UsedSpace != null)
            {
                return JobDetail?.ClientStatusInfo?.VMStatus[0].UsedSpace;
            }

            // Outside the VM case, the backed-up size is the application size, which can be null.
            return JobSummary.SizeOfApplication;
        }

        /// <summary>
        /// Get the bytes count from the status vm or the size of application
        /// </summary>
        /// <returns>The total bytes count</returns>
        public long? GetBytesProtected()
        {
            // Validate if it is a virtual server and if the size vm is present to overwrite the bytes count
            if (JobSummary.IsVirtualServer() && ExistVMStatus() && JobDetail?.ClientStatusInfo?.VMStatus[0].Size != null)
            {
                // For a VM, the full VM Size is reported as protected, while UsedSpace is used for
                // the counts above.
                return JobDetail?.ClientStatusInfo?.VMStatus[0].Size;
            }

            return JobSummary.SizeOfApplication;
        }

        /// <summary>
        /// Checks if Job is running
        /// </summary>
        /// <returns>true if running, false otherwise.</returns>
        public bool IsRunning()
        {
            // A missing summary counts as not running, so no status lookup is needed.
            if (JobSummary == null)
            {
                return false;
            }

            // A substring match, so any status text containing "running" counts. The match is
            // case-sensitive.
            return JobSummary.GetJobStatus().Contains("running");
        }

        /// <summary>
        /// Checks if Job is error
        /// </summary>
        /// <returns>true if Error, false otherwise.</returns>
        public bool IsError()
        {
            if (JobSummary == null)
            {
                // A missing summary is not treated as an error.
                return false;
            }

            return JobSummary.IsError();
        }

        /// <summary>
        /// Get the onedata error set definition
        /// </summary>
        /// <returns>The error set</returns>
        public long GetErrorSet()
        {
            // Validates if The job is committed
            if (JobSummary.IsSuccess())
            {
                // A success result wins over any status text.
                return (long)ErrorSet.BACKUP_NOT_AN_ERROR;
            }

            string jobStatus = GetJobStatus();
            // The comparison uses exact lowercase strings. Any other spelling or status falls
            // through to Unknown.
            switch (jobStatus)
            {
                case "warning":
                    // Warnings and errors both map to Unknown, not Failed, so only "failed" and
                    // "killed" get their own categories.
                    return (long)ErrorSet.BACKUP_UNKNOWN_ERROR;
                case "errors":
                    return (long)ErrorSet.BACKUP_UNKNOWN_ERROR;
                case "killed":
                    return (long)ErrorSet.BACKUP_ABORTED_ERROR;
                case "failed":
                    return (long)ErrorSet.BACKUP_SOFTWARE_ERROR;
                default:
                    return (long)ErrorSet.BACKUP_UNKNOWN_ERROR;
            }
        }

        /// <summary>
        /// Get the Job status
        /// </summary>
        /// <returns>The job status</returns>
        public string GetJobStatus()
        {
            if (JobSummary == null)
            {
                // Returned when JobSummary is null. It matches no case in GetErrorSet, so the
                // result falls to Unknown.
                return "unknow";
            }

            return JobSummary.GetJobStatus();
        }

        /// <summary>
        /// Get the error code
        /// </summary>
        /// <param name="backupStatus">The backup Status</param>
        /// <returns>The error code</returns>
        public string GetErrorCode(BackupStatus backupStatus)
        {
            if (backupStatus == BackupStatus.Error)
            {
                if (string.IsNullOrEmpty(JobSummary?.PendingReasonErrorCode))
                {
                    // An errored backup with no error code gets "1", so the error always has a
                    // code. Other statuses can return an empty string.
                    return "1";
                }
            }

            return JobSummary?.PendingReasonErrorCode ?? string.Empty;
        }

        /// <summary>
        /// Get the client name
        /// </summary>
        /// <returns>The client name</returns>
        public string GetClientName()
        {
            if (JobSummary == null && JobDetail == null)
            {
                return string.Empty;
            }

            // The client from the job detail takes precedence. When the detail has no subclient,
            // the summary's client is used, which may be null.
            return JobDetail?.GeneralInfo?.Subclient == null ? JobSummary?.Subclient?.ClientName : JobDetail?.GeneralInfo?.Subclient.ClientName;
        }

        /// <summary>
        /// Get the display client name. For oracle application the backup client name is required for collect the database service but not for display
        /// </summary>
        /// <returns>The client name</returns>
        public string GetDisplayClientName()
        {
            if (JobSummary == null && JobDetail == null)
            {
                return string.Empty;
            }

            // This uses the same precedence as GetClientName but returns DisplayName. The name
            // used for collection and the displayed name can differ.
            return JobDetail?.GeneralInfo?.Subclient == null ? JobSummary?.Subclient?.DisplayName : JobDetail.GeneralInfo.Subclient.DisplayName;
        }

        /// <summary>
        /// Get target name based on the hierarchy
        /// </summary>
        /// <param name="clientName">The client name</param>
        /// <returns>The target name</returns>
        public string GetTargetName(string clientName)
        {
            // In the case of a copy job the target should be the name of the copy.
            if (JobSummary.IsAuxCopyJob())
            {
                // For an aux copy job, the first copied item's source copy name is used as the
                // target. If there is none, the normal path below is taken.
                if (JobDetail?.ProgressInfo?.DataCopiedInfo != null && JobDetail.ProgressInfo.DataCopiedInfo.Any())
                {
                    if (!string.IsNullOrEmpty(JobDetail?.ProgressInfo?.DataCopiedInfo[0].SrcCopy?.CopyName))
                    {
                        return JobDetail.ProgressInfo.DataCopiedInfo[0].SrcCopy.CopyName;
                    }
                }
            }

            if (JobSummary.IsAdminJob())
            {
                // Admin jobs are keyed by operation name and client, for example "Data
                // Aging\\server1".
                return JobSummary.LocalizedOperationName + "\\" + clientName;
            }

            // Null becomes empty, so a missing subclient name leaves a trailing backslash in the
            // target and never the text "null".
            string subClientName = string.IsNullOrEmpty(JobSummary.SubclientName) ? string.Empty : JobSummary.SubclientName;

            if (string.IsNullOrEmpty(subClientName))
            {
                if (!string.IsNullOrEmpty(JobDetail?.GeneralInfo?.Subclient?.SubclientName))
                {
                    subClientName = JobDetail?.GeneralInfo?.Subclient?.SubclientName;
                }
            }

            // Format: the application prefix for the client, then the backup set, then a backslash
            // and the subclient.
            return JobSummary.AppNameForTarget(clientName) + JobSummary.BackupSetName + @"\" + subClientName;
        }

        /// <summary>
        /// Get schedule if it possible
        /// </summary>
        /// <returns>The schedule if it exists</returns>
        public string GetSchedule()
        {
            string scheduleName = JobDetail?.GeneralInfo?.ScheduleName != null ? JobDetail.GeneralInfo.ScheduleName : string.Empty;

            // A scheduled job with no schedule name falls back to the task name. The match on
            // "Scheduled" is exact and case-sensitive.
            if (string.IsNullOrEmpty(scheduleName) && !string.IsNullOrEmpty(JobDetail?.GeneralInfo?.JobStartedFrom))
            {
                if (JobDetail.GeneralInfo.JobStartedFrom.Equals("Scheduled") && !string.IsNullOrEmpty(JobDetail?.GeneralInfo?.TaskData?.TaskName))
                {
                    scheduleName = JobDetail?.GeneralInfo?.TaskData?.TaskName;
                }
            }

            // Never null. An empty string means no schedule was found.
            return scheduleName;
        }

        /// <summary>
        /// Get storage pool from policy. Cannot be retrieved from job detail or summary.
        /// </summary>
        /// <param name="storagePools">Array of all storage pools.</param>
        /// <param name="storagePolicies">>Array of all storage policies.</param>
        /// <returns>StoragePoolDto</returns>
        public StoragePoolDto GetStoragePool(List<StoragePoolDto> storagePools, List<StoragePolicyDto> storagePolicies)
        {
            if (JobSummary != null)
            {
                if (JobSummary?.StoragePolicy != null && JobSummary?.StoragePolicy?.StoragePolicyId > 0)
                {
                    // storagePolicies must not be null. A policy with a null StoragePolicy throws
                    // inside this lookup.
                    StoragePolicyDto policy = storagePolicies.Where(x => x.StoragePolicy.StoragePolicyId == JobSummary.StoragePolicy.StoragePolicyId).FirstOrDefault();
                    if (policy != null)
                    {
                        // Only the first copy's pool is matched. A policy with no copies makes
                        // FirstOrDefault return null, and reading its pool then throws.
                        return storagePools?.Where(x => x?.storagePoolEntity?.StoragePoolId == policy?.Copies?.FirstOrDefault().StoragePool.StoragePoolId)?.FirstOrDefault();
                    }
                }
            }

            // Null means there is no summary, no positive policy id, or no matching policy or
            // pool.
            return null;
        }

        /// <summary>
        /// Get the host name from the status VM
        /// </summary>
        /// <returns>The hostname</returns>
        public string GetHostName()
        {
            // Unlike the other VM lookups, this one tolerates an empty array and returns an empty
            // string instead of null.
            return JobDetail?.ClientStatusInfo?.VMStatus?.FirstOrDefault()?.HostName ?? string.Empty;
        }
    }
}
