/*
 * Turns job records from the protection API into the fields of a backup job record: processing
 * state, level, plan, policy and group names, byte count, expiry time and event messages. Nearly
 * every method takes the parent job plus an optional child job and prefers the child's value,
 * falling back to the parent's. Plan and policy names come first from the child jobs response or
 * the job details, and only when those are empty from a protection plan matched on resource id and
 * region. GetGroupName chains these lookups, and GetExpirationDate is the one method that calls
 * out, asking the repository for snapshot details.
 */
using static PowerProtectCSM.Common.Constants;
using PowerProtectCSM.Dto;
using System.Linq;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using PowerProtectCSM.IoC.Repositories;
using System.Collections.Generic;
using System;

namespace PowerProtectCSM.Common
{
    public static class BackupJobServiceHelper
    {
        /// <summary>
        /// Returns true if any of the three levels has a status in
        /// HelperConstants.ProcessingStatuses. The job status is checked unconditionally, so job
        /// must not be null, while a null child job or task simply drops out of the test.
        /// </summary>
        public static bool IsJobStillProcessing(JobsResponse job, ChildJob childJob, JobTaskDetail task)
        {
            return HelperConstants.ProcessingStatuses.Contains(job.Status) ||
                   (childJob != null && HelperConstants.ProcessingStatuses.Contains(childJob.Status)) ||
                   (task != null && HelperConstants.ProcessingStatuses.Contains(task.Status));
        }

        public static string GetCanonicalLevel(JobsResponse job, ChildJobsResponse childJobsResp, ChildJob childJob)
        {
            string canonicalLevel;
            // An incremental flag on either the job or the child job wins over the type, so an
            // incremental SNAPSHOT child reports Incremental rather than Full.
            if (job.Details?.IsIncrementalSnapshot == true || childJob?.Details?.IsIncrementalSnapshot == true)
            {
                canonicalLevel = "Incremental";
            }
            else
            {
                // Uses the child job's type when there is a child job with a type, otherwise the
                // parent's; e.g. parent PLAN_RUN with child REPLICATION gives Replication Write.
                // Unlisted or null types fall to Other.
                switch (childJob?.Type ?? job.Type)
                {
                    case "RESTORE":
                    case "GROUP_RESTORE":
                        canonicalLevel = "Restore";
                        break;
                    case "PLAN_RUN":
                    case "SNAPSHOT":
                        canonicalLevel = "Full";
                        break;
                    case "REPLICATION":
                        canonicalLevel = "Replication Write";
                        break;
                    default:
                        canonicalLevel = "Other";
                        break;
                }
            }

            return canonicalLevel;
        }

        /// <summary>
        /// Same incremental precedence as GetCanonicalLevel, but returns the raw type string
        /// instead of a mapped label, so a null child type still falls back to the job type.
        /// </summary>
        public static string GetLevelName(JobsResponse job, ChildJobsResponse childJobsResp, ChildJob childJob)
            => job.Details?.IsIncrementalSnapshot == true || childJob?.Details?.IsIncrementalSnapshot == true ?
                "INCREMENTAL_SNAPSHOT" :
                childJob?.Type ?? job.Type;

        public static string GetPlanName(List<ProtectionPlansResponse> protectionPlans, JobsResponse job, ChildJobsResponse childJobsResp, ChildJob childJob)
        {
            // The child jobs response name wins over the job's own; an empty string counts as
            // missing, so the plan lookup below still runs.
            var planName = childJobsResp?.Details?.PlanName ?? job.Details?.PlanName;
            if (string.IsNullOrEmpty(planName))
            {
                // Stays null when no plan matches the job's resource and region.
                planName = GetPlanByJobResource(protectionPlans, job, childJob)?.Name;
            }

            return planName;
        }

        public static long? GetByteCount(JobsResponse job)
        {
            // Each snapshot's VolumeSize is multiplied by 1073741824 and summed, e.g. sizes 2 and
            // 3 give 5368709120. Missing details or a missing snapshot list yield -1, while an
            // empty list sums to 0, so no data and zero size stay distinguishable.
            var byteCount = job?.Details?.SnapshotDetails?.Sum(snap => snap.VolumeSize * 1073741824L) ?? -1;

            return byteCount;
        }

        public static async Task<long?> GetExpirationDate(IApiRepository apiRepository, JobsResponse job, ChildJob childJob)
        {
            // Defaults to the job end time, which is kept for non-snapshot jobs and whenever the
            // snapshot lookup gives no expiry.
            long? expirationTime = job.EndTime;
            if (job.Type == "SNAPSHOT" || (childJob != null && childJob.Type == "SNAPSHOT"))
            {
                // The child job's snapshot id is preferred over the parent's.
                var snapshotId = childJob?.Details?.SnapshotId ?? job.Details.SnapshotId;
                if (!string.IsNullOrEmpty(snapshotId))
                {
                    try
                    {
                        var snapshotResp = await apiRepository.GetSnapshotDetails(snapshotId);
                        if (snapshotResp != null)
                        {
                            if (snapshotResp.ExpiryTime.HasValue)
                            {
                                expirationTime = snapshotResp.ExpiryTime.Value;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // A failed lookup is logged as a warning and swallowed, leaving the end
                        // time as the result, so one unavailable snapshot does not fail the whole
                        // job conversion.
                        Logger.LogWarn($"Snapshot details unavailable. Job Id:{job.Id} - Snapshot Id:{snapshotId}. Ex: {ex.Message}");
                    }
                }
            }

            return expirationTime;
        }

        public static string GetCanonicalType(List<CloudAccountResponse> cloudAccounts, JobsResponse job, ChildJob childJob)
        {
            var resourceType = childJob?.Details?.ResourceType ?? job?.Details?.ResourceType;

            var selrifenCanonicalType = "Cloud";
            // Database resource types are reported as AWS Cloud directly; any other type is
            // resolved from the cloud provider of the job's cloud account.
            switch (resourceType)
            {
                case "AURORA":
                case "DYNAMODB":
                case "REDSHIFT":
                case "RDS":
                    selrifenCanonicalType = "AWS Cloud";
                    break;
                default:
                    var cloudAccount = childJob?.Details?.CloudAccountId ?? job.Details?.CloudAccountId;
                    // The first account with a matching id gives the provider; no match or a null
                    // account list yields null, which is passed on as an empty string and maps to
                    // the generic Cloud label.
                    var cloudAccountType = cloudAccounts?.Where(acc => acc.Id == cloudAccount).FirstOrDefault()?.CloudProvider;
                    selrifenCanonicalType = CommonServiceHelper.GetCloudProviderType(cloudAccountType ?? string.Empty);
                    break;
            };

            return selrifenCanonicalType;
        }

        public static string GetGroupName(List<ProtectionPlansResponse> protectionPlans, JobsResponse job, ChildJobsResponse childJobsResp, ChildJob childJob)
        {
            // Falls back in order: policy name, plan name, the first snapshot's id, then the
            // restored resource group, so restore jobs without a plan still get a group.
            var groupName = GetPolicyName(protectionPlans, job, childJobsResp, childJob);
            if (string.IsNullOrEmpty(groupName))
            {
                groupName = GetPlanName(protectionPlans, job, childJobsResp, childJob);
            }
            if (string.IsNullOrEmpty(groupName))
            {
                groupName = job.Details?.SnapshotDetails?.FirstOrDefault()?.SnapshotId ?? job.Details?.RestoredResourceGroup;
            }

            return groupName;
        }

        public static string GetPolicyName(List<ProtectionPlansResponse> protectionPlans, JobsResponse job, ChildJobsResponse childJobsResp, ChildJob childJob)
        {
            // Same precedence as GetPlanName, applied to the policy name and the matched plan's
            // BackupPolicyName.
            var policyName = childJobsResp?.Details?.PolicyName ?? job.Details?.PolicyName;
            if (string.IsNullOrEmpty(policyName))
            {
                policyName = GetPlanByJobResource(protectionPlans, job, childJob)?.BackupPolicyName;
            }

            return policyName;
        }

        /// <summary>
        /// Finds the protection plan whose resources include the job's resource in the same region.
        /// The resource id is taken from the child job, then the job's resource, original, restored
        /// and target ids; the region from the child, then the job's resource, job and snapshot
        /// region. Returns null for an empty plan list or when either key is missing.
        /// </summary>
        private static ProtectionPlansResponse GetPlanByJobResource(List<ProtectionPlansResponse> protectionPlans, JobsResponse job, ChildJob childJob)
        {
            if (protectionPlans == null || protectionPlans.Count == 0)
                return null;

            ProtectionPlansResponse protectionPlan = null;
            var resourceId = childJob?.Details?.ResourceId ?? job.Details?.ResourceId ?? job.Details?.OriginalResourceId ?? job.Details?.RestoredResourceId ?? job.Details?.TargetResourceId;
            var region = childJob?.Details?.Region ?? job.Details?.ResourceRegion ?? job.Details?.Region ?? job.Details?.SnapshotRegion;
            if (resourceId == null || region == null)
                return null;

            // The plan resource id only has to contain the job's resource id, so a longer id that
            // embeds it also matches, while the region must be equal.
            var tempPlans = protectionPlans.Where(plan => plan.Resources != null && plan.Resources.Exists(res => res.Id.Contains(resourceId) && res.Region == region)).ToList();
            if (tempPlans.Any())
            {
                // With several matches the first in list order is used and a warning is logged,
                // since the originating policy cannot be told apart.
                if (tempPlans.Count > 1)
                {
                    Logger.LogWarn("More than one Plan found for the same Resource Id. Unable to identify the correct policy that originated this Job");
                }
                protectionPlan = tempPlans[0];
            }

            return protectionPlan;
        }

        /// <summary>
        /// Appends event messages to the backup job in a fixed order: job start, child start if
        /// there is a child job, outcome, failure reason when not successful, then job finish.
        /// </summary>
        public static void AddJobMessages(BackupJob backupJob, JobsResponse job, ChildJob childJob, string taskName, JobTaskDetail task)
        {
            // Status comes from the most specific level present: task, then child job, then job.
            var status = task?.Status ?? childJob?.Status ?? job.Status;
            var startTime = childJob?.StartTime ?? job.StartTime;
            var endTime = childJob?.EndTime ?? job.EndTime;

            // The text shows the parent job's own start time, while the message timestamp is the
            // child's start time when there is a child job.
            EventMessageHelper.AddMessage(backupJob, $"{job.Type} - {job.Description} - Started at {SelrifenUtils.FromSelrifenDate(job.StartTime)} ", startTime, false);
            if (childJob != null)
            {
                EventMessageHelper.AddMessage(backupJob, $"{childJob.Type} - {childJob.Description} - Child job started at {SelrifenUtils.FromSelrifenDate(childJob.StartTime)} ", startTime, false);
            }

            var successfulStatus = false;
            // Only SUCCESSFUL counts as success; partial, failed and aborted outcomes become error
            // messages with their ErrorSet codes, and any other status is written verbatim without
            // an explicit ErrorSet code.
            switch (status)
            {
                case "SUCCESSFUL":
                    EventMessageHelper.AddMessage(backupJob, $"The requested operation completed Successfully", startTime, true);
                    successfulStatus = true;
                    break;
                case "PARTIALLY_SUCCESSFUL":
                    EventMessageHelper.AddErrorMessage(backupJob, $"The requested operation completed Partially", startTime, ErrorSet.BACKUP_NOT_AN_ERROR);
                    break;
                case "FAILED":
                    EventMessageHelper.AddErrorMessage(backupJob, $"The requested operation has Failed", startTime, ErrorSet.BACKUP_NOT_AN_ERROR);
                    break;
                case "ABORTED":
                    EventMessageHelper.AddErrorMessage(backupJob, $"The requested operation was Aborted", startTime, ErrorSet.BACKUP_ABORTED_ERROR);
                    break;
                default:
                    EventMessageHelper.AddErrorMessage(backupJob, $"The requested operation was {status}", startTime);
                    break;
            }
            if (!successfulStatus)
            {
                // The reason uses the same task, child, job precedence; for a task, region and
                // task name are appended, e.g. reason X for a task in region R named N becomes "X
                // (R - N)", and just " (R - N)" when no reason is set.
                var reason = task?.Reason ?? childJob?.Reason?? job?.Reason;
                if (task != null)
                {
                    reason += $" ({task.Region} - {taskName})";
                }
                // Timestamped with the end time so it sorts after the outcome message.
                EventMessageHelper.AddErrorMessage(backupJob, reason, endTime);
            }

            EventMessageHelper.AddMessage(backupJob, $"{job.Type}: Finished at {SelrifenUtils.FromSelrifenDate(job.EndTime)} ", endTime, false);
        }
    }
}
