/*
 * Models a backup or restore job list read from JSON and derives report fields from it. A Job
 * pairs a summary with optional detail and retention replies held in JobDetails and JobRetention.
 * For client name, client type, policy and schedule, its methods take the first non-empty value
 * from an ordered chain of sources. GetExpirationDate uses the retained-until time first, then the
 * largest retention days added to the start time, and finally the start time for failed jobs. Most
 * lookups use null-conditional access, so a missing nested object gives null instead of an
 * exception.
 */
using Selrifen.ManagedAPI;
using PelveVelMetallic.Dto.Retention;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PelveVelMetallic.Dto
{
    public class Job
    {
        [JsonProperty("jobSummary")]
        public JobSummary JobSummary { get; set; }

        /// <summary>
        /// The methods in Job read JobSummary.Plan, not this top-level Plan.
        /// </summary>
        [JsonProperty("plan")]
        public Plan Plan { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, so Newtonsoft maps it by its own property name;
        /// GetPolicyName, GetScheduleName and GetExpirationDate treat it as optional.
        /// </summary>
        public JobDetailsResponse JobDetails { get; set; }

        /// <summary>
        /// Read only by GetExpirationDate; may be null.
        /// </summary>
        public JobRetentionResponse JobRetention { get; set; }

        /// <summary>
        /// Gets the client name
        /// </summary>
        public string GetClientName()
        {
            // Prefer friendly display name; fall back to subclient/endpoint name.
            var name = JobSummary?.DestinationClient?.DisplayName;
            // IsNullOrEmpty makes an empty display name fall through like a missing one; if
            // SubClientName is also absent, null is returned.
            if (string.IsNullOrEmpty(name))
            {
                name = JobSummary?.SubClientName;
            }
            return name;
        }
        /// <summary>
        /// Gets the proprietary client type
        /// </summary>
        public string GetProprietaryClientType()
        {
            // Matching is exact and case-sensitive, so "onedrive account" falls to the default
            // branch. A listed name is returned as itself; anything else, including a null
            // summary, returns AppTypeName, which is null when JobSummary is null.
            switch (JobSummary?.SubClientName)
            {
                case "OneDrive Account":
                    return "OneDrive Account";

                case "Exchange Mailbox":
                    return "Exchange Mailbox";

                case "Sharepoint Site":
                    return "Sharepoint Site";

                default:
                    return JobSummary?.AppTypeName;
            }
        }
        /// <summary>
        /// Collapses the three endpoint subclient names into "Endpoint". Every other job keeps its
        /// proprietary type, which here is always AppTypeName because the three special names are
        /// handled first. Example: SubClientName "Sharepoint Site" gives "Endpoint", while any
        /// other subclient name gives AppTypeName.
        /// </summary>
        public string GetCanonicalClientType()
        {
            var subclient = JobSummary?.SubClientName;
            // Keep this list in step with the cases in GetProprietaryClientType: a name added only
            // there would be reported as itself rather than as Endpoint.
            if (subclient == "OneDrive Account" || subclient == "Exchange Mailbox" || subclient == "Sharepoint Site")
            {
                return "Endpoint";
            }

            return GetProprietaryClientType();
        }

        /// <summary>
        /// Returns the first non-empty value among the storage policy name, the summary's plan name
        /// and the subtask name from the job details, or null when all three are missing or empty.
        /// Example: an empty StoragePolicyName with PlanName "Gold" yields "Gold".
        /// </summary>
        public string GetPolicyName()
        {
            var policy = JobSummary?.StoragePolicy?.StoragePolicyName;
            if (string.IsNullOrEmpty(policy))
            {
                policy = JobSummary?.Plan?.PlanName;
            }

            if (string.IsNullOrEmpty(policy))
            {
                policy = JobDetails?.Job?.JobDetail?.GeneralInfo?.TaskData?.SubtaskName;
            }
            
            return policy;
        }

        /// <summary>
        /// Uses a different order from GetPolicyName: the task name from the job details wins, then
        /// the summary's plan name, then GeneralInfo.ScheduleName. A job with both a task name and
        /// a plan therefore reports the task name here but the plan or policy in GetPolicyName.
        /// </summary>
        public string GetScheduleName()
        {
            var schedule = JobDetails?.Job?.JobDetail?.GeneralInfo?.TaskData?.TaskName;
            if (string.IsNullOrEmpty(schedule))
            {
                schedule = JobSummary?.Plan?.PlanName;
            }
            if (string.IsNullOrEmpty(schedule))
            {
                schedule = JobDetails?.Job?.JobDetail?.GeneralInfo?.ScheduleName;
            }
            
            return schedule;
        }

        /// <summary>
        /// Result is returned in the form produced by SelrifenUtils.ToSelrifenDate, except the
        /// failed-job fallback, which returns JobStartTime as it was received.
        /// </summary>
        public long? GetExpirationDate()
        {
            // Holds different quantities in turn: an epoch-seconds timestamp when RetainedUntil is
            // set, otherwise a retention day count, and after conversion the ToSelrifenDate value.
            long? result = null;

            //the default location is GeneralInfo\RetainedUntil
            var tempExpirationDateLong = this.JobDetails?.Job?.JobDetail?.GeneralInfo?.RetainedUntil;
            if (tempExpirationDateLong != null)
            {
                result = tempExpirationDateLong.GetValueOrDefault();
            }

            //In some cases RetainedUntil doesn't populate, so we look at the policy list in metallic
            if (result == null)
            {
                // Only consulted when RetainedUntil is absent; the retention days found here are
                // added to the job start time below.
                if (JobRetention?.StoragePolicyRetentionInfoList != null)
                {
                    foreach (var storagePolicy in JobRetention.StoragePolicyRetentionInfoList)
                    {
                        if (storagePolicy.CopyRetentionInfoList != null)
                        {
                            foreach (var copy in storagePolicy.CopyRetentionInfoList)
                            {
                                // Keeps the largest non-null RetentionDays across all policies and
                                // copies. A null first value leaves result null, so the next copy
                                // is taken by the branch below; for example, copies of null, 30
                                // and 90 days give null, then 30, then 90.
                                if (result != null && copy.RetentionDays > result.Value && copy.RetentionDays != null)
                                {
                                     result = copy.RetentionDays;
                                     continue;
                                 }

                                if (result == null)
                                {
                                    result = copy.RetentionDays;
                                }
                            }
                        }
                    }
                }
            }

            // The choice between the two conversions rests on tempExpirationDateLong, so a
            // RetainedUntil value is never treated as a day count. With no summary, the start time
            // counts as 0. Example: no RetainedUntil, a largest retention of 30 days and a start
            // time S give S converted, plus 30 days.
            if (result != null)
            {
                // RetainedUntil is read as seconds since the Unix epoch; retention days are added to
                // the job start time before being converted.
                var expiry = tempExpirationDateLong != null
                    ? SelrifenUtils.EpochTimeSecondsToUniversalDateTime(result.Value)
                    : SelrifenUtils.EpochTimeSecondsToUniversalDateTime(this.JobSummary?.JobStartTime ?? 0).AddDays(result.Value);
                result = SelrifenUtils.ToSelrifenDate(expiry);
            }

            //If the result is still null, and the job is failed...we can return the JobStart as the expiration date
            if (result == null)
            {
                // Reached only when neither RetainedUntil nor any retention day count was found;
                // statuses other than exactly "Failed" or "FailedIP" return null.
                if(this.JobSummary.Status == "Failed" || this.JobSummary.Status == "FailedIP")
                {
                    // JobStartTime is a non-nullable long, so this path always yields a value,
                    // which is 0 if the start time was absent from the JSON.
                    result = this.JobSummary.JobStartTime;
                }
            }

            return result;
        }
    }

    public class JobDetailsResponse
    {
        [JsonProperty("job")]
        public JobDetailResponseJob Job { get; set; }
    }

    public class JobDetailResponseJob
    {
        [JsonProperty("jobDetail")]
        public JobDetailResponseJobDetail JobDetail { get; set; }
    }

    public class JobDetailResponseJobDetail
    {
        [JsonProperty("generalInfo")]
        public JobDetailsResponseGeneralInfo GeneralInfo { get; set; }
    }

    public class JobDetailsResponseGeneralInfo
    {
        [JsonProperty("scheduleName")]
        public string ScheduleName { get; set; }

        [JsonProperty("jobStartedFrom")]
        public string JobStartedFrom { get; set; }

        /// <summary>
        /// Null when absent, which sends GetExpirationDate to the retention-days fallback; any
        /// value, including 0, is used directly as the expiry time.
        /// </summary>
        [JsonProperty("retainedUntil")]
        public long? RetainedUntil { get; set; }

        [JsonProperty("taskData")]
        public JobDetailsResponseGeneralInfoTaskData TaskData { get; set; }

        [JsonProperty("subclient")]
        public JobDetailsResponseGeneralInfoSubClient Subclient { get; set; }
    }

    public class JobDetailsResponseGeneralInfoTaskData
    {
        [JsonProperty("taskName")]
        public string TaskName { get; set; }

        [JsonProperty("subtaskName")]
        public string SubtaskName { get; set; }
    }

    public class JobDetailsResponseGeneralInfoSubClient
    {
        [JsonProperty("clientName")]
        public string ClientName { get; set; }

        [JsonProperty("instanceName")]
        public string InstanceName { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("backupsetId")]
        public int BackupsetId { get; set; }

        [JsonProperty("instanceId")]
        public int InstanceId { get; set; }

        [JsonProperty("workloadId")]
        public int WorkloadId { get; set; }

        [JsonProperty("subclientId")]
        public int SubclientId { get; set; }

        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("appName")]
        public string AppName { get; set; }

        [JsonProperty("backupsetName")]
        public string BackupsetName { get; set; }

        [JsonProperty("applicationId")]
        public int ApplicationId { get; set; }

        [JsonProperty("subclientName")]
        public string SubclientName { get; set; }
    }


    public class Plan
    {
        [JsonProperty("planName")]
        public string PlanName { get; set; }

        [JsonProperty("planId")]
        public long PlanId { get; set; }
    }

    public class StoragePolicy
    {
        [JsonProperty("storagePolicyName")]
        public string StoragePolicyName { get; set; }

        [JsonProperty("storagePolicyId")]
        public long StoragePolicyId { get; set; }
    }

    public class JobSummary
    {
        [JsonProperty("sizeOfApplication")]
        public long SizeOfApplication { get; set; }

        [JsonProperty("appTypeName")]
        public string AppTypeName { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("jobStartTime")]
        public long JobStartTime { get; set; }

        [JsonProperty("jobEndTime")]
        public long JobEndTime { get; set; }

        [JsonProperty("subclientName")]
        public string SubClientName { get; set; }

        /// <summary>
        /// GetClientName reads DestinationClient.DisplayName rather than this field.
        /// </summary>
        [Obsolete("Use DestinationClient.DisplayName (see ADO d11619)")]
        [JsonProperty("destClientName")]
        public string DestClientName { get; set; }

        [JsonProperty("totalNumOfFiles")]
        public long TotalNumOfFiles { get; set; }

        [JsonProperty("jobId")]
        public long JobId { get; set; }

        [JsonProperty("pendingReason")]
        public string PendingReason { get; set; }

        [JsonProperty("backupLevelName")]
        public string BackupLevelName { get; set; }

        [JsonProperty("localizedBackupLevelName")]
        public string LocalizedBackupLevelName { get; set; }

        [JsonProperty("localizedOperationName")]
        public string LocalizedOperationName { get; set; }

        [JsonProperty("jobType")]
        public string JobType { get; set; }

        [JsonProperty("pendingReasonErrorCode")]
        public string PendingReasonErrorCode { get; set; }

        [JsonProperty("storagePolicy")]
        public StoragePolicy StoragePolicy { get; set; }

        [JsonProperty("plan")]
        public Plan Plan { get; set; }

        [JsonProperty("destinationClient")]
        public JobClient DestinationClient { get; set; }

        [JsonProperty("company")]
        public JobCompany Company { get; set; }

        /// <summary>
        /// The whitespace check keeps Equals from running on a null JobType. A restore reports
        /// "Restore" whatever the casing of its type, and any other job reports BackupLevelName,
        /// which may be null.
        /// </summary>
        public string GetLevelName()
        {
            // Job type
            if (!string.IsNullOrWhiteSpace(this.JobType) &&
                this.JobType.Equals("Restore", System.StringComparison.OrdinalIgnoreCase))
            {
                // Get the job type
                return "Restore";
            }

            // Normal
            return this.BackupLevelName;

        }
    }

    public class JobClient
    {
        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        [JsonProperty("clientName")]
        public string ClientName { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
    }

    public class JobsResponse
    {
        /// <summary>
        /// The total arrives as a string, is not parsed here and may differ from Jobs.Count.
        /// </summary>
        [JsonProperty("totalRecordsWithoutPaging")]
        public string TotalRecordsWithoutPaging { get; set; }

        [JsonProperty("jobs")]
        public List<Job> Jobs { get; set; }
    }

    public class JobCompany
    {
        [JsonProperty("companyId")]
        public int CompanyId { get; set; }

        [JsonProperty("companyName")]
        public string CompanyName { get; set; }
    }
}
