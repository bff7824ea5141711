/*
 * Response shapes that Newtonsoft.Json fills from the REST API's JSON: an auth token reply, jobs
 * with their properties, schedule specifications and overviews, clients with installed components,
 * and two paged session lists. Each type is plain data, and JsonProperty names bind JSON keys to
 * the C# properties, whether the keys are snake_case, camelCase or prefixed dp_.
 * DataProtectorService pulls the list out of each wrapper it requests.
 */
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataProtector.Api.ResponseModels
{
    /// <summary>
    /// Token reply with access and refresh tokens and their lifetimes; an absent expires_in or
    /// refresh_expires_in deserializes as 0 because the fields are plain int.
    /// </summary>
    public class GetAuthTokenRsp
    {
        [JsonProperty(PropertyName = "access_token")]
        public string AccessToken { get; set; }

        [JsonProperty(PropertyName = "expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty(PropertyName = "refresh_expires_in")]
        public int RefreshExpiresIn { get; set; }

        [JsonProperty(PropertyName = "refresh_token")]
        public string RefreshToken { get; set; }
    }

    public class Job
    {
        // ID of the Job
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        // Type of the Job
        [JsonProperty(PropertyName = "jobType")]
        public string JobType { get; set; }

        // List of schedule Ids relevant to this Job
        [JsonProperty(PropertyName = "scheduleIds")]
        public List<string> ScheduleIds { get; set; }

        // Job properties
        [JsonProperty(PropertyName = "properties")]
        public JobProperty Properties { get; set; }
    }

    /// <summary>
    /// Read from dp_-prefixed keys inside the job's "properties" object; this JobType is separate
    /// from Job.JobType, which comes from "jobType".
    /// </summary>
    public class JobProperty
    {
        [JsonProperty(PropertyName = "dp_specName")]
        public string SpecificationName { get; set; }

        [JsonProperty(PropertyName = "dp_specType")]
        public string SpecificationType { get; set; }

        [JsonProperty(PropertyName = "dp_jobType")]
        public string JobType { get; set; }
    }

    public class GetJobsResponse
    {
        /// <summary>
        /// Wrapper for the "jobs" array; GetJobsFromTypes appends it only when it holds at least
        /// one job.
        /// </summary>
        [JsonProperty(PropertyName = "jobs")]
        public List<Job> Jobs { get; set; }
    }


    // schedule specifications
    public class ScheduleSpecification
    {
        [JsonProperty(PropertyName = "specName")]
        public string SpecificationName { get; set; }

        [JsonProperty(PropertyName = "jobType")]
        public string JobType { get; set; }

        [JsonProperty(PropertyName = "appType")]
        public string AppType { get; set; }

        /// <summary>
        /// Passes SpecificationName through StringUtils.JumpFirstWord and returns the result; the
        /// stored name is not changed.
        /// </summary>
        internal string SpecificationNameFormatted()
        {
            return StringUtils.JumpFirstWord(this.SpecificationName);
        }
    }

    public class ScheduleSpecificationsResponse
    {
        [JsonProperty(PropertyName = "specifications")]
        public List<ScheduleSpecification> Specifications { get; set; }
    }

    public class ScheduleOverviewResponse
    {
        [JsonProperty(PropertyName = "data")]
        public List<ScheduleOverview> Data { get; set; }
    }

    /// <summary>
    /// The start date and conflict count are nullable, so a JSON null or a missing key leaves them
    /// null instead of a default value.
    /// </summary>
    public class ScheduleOverview
    {
        [JsonProperty(PropertyName = "cellManagerName")]
        public string CellManagerName { get; set; }

        [JsonProperty(PropertyName = "specification_name")]
        public string SpecificationName { get; set; }

        [JsonProperty(PropertyName = "job_type")]
        public string JobType { get; set; }

        [JsonProperty(PropertyName = "schedule_name")]
        public string ScheduleName { get; set; }

        [JsonProperty(PropertyName = "scheduled_start_date")]
        public DateTime? ScheduledStartDate { get; set; }

        [JsonProperty(PropertyName = "noOfConflict")]
        public int? NoOfConflict { get; set; }
    }

    public class InstalledComponent
    {
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "label")]
        public string Label { get; set; }

        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }

        [JsonProperty(PropertyName = "patched")]
        public bool? Patched { get; set; }

        [JsonProperty(PropertyName = "patchVersion")]
        public string PatchVersion { get; set; }
    }

    public class Client
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "os")]
        public string OS { get; set; }

        /// <summary>
        /// Plain bool, so a missing isClustered key reads as false, the same as an explicit false.
        /// </summary>
        [JsonProperty(PropertyName = "isClustered")]
        public bool IsClustered { get; set; }

        [JsonProperty(PropertyName = "installedComponent")]
        public List<InstalledComponent> InstalledComponents { get; set; }

        /// <summary>
        /// Kept as the string the API sends; nothing here converts it to a number.
        /// </summary>
        [JsonProperty(PropertyName = "totalDataProtected")]
        public string TotalDataProtected { get; set; }
    }

    public class ClientsResponse
    {
        [JsonProperty(PropertyName = "client")]
        public List<Client> Clients { get; set; }
    }

    /// <summary>
    /// Status, Start and Count have no JsonProperty, so Newtonsoft.Json binds them by name,
    /// matching keys such as "status" case-insensitively; the sessions come from "items".
    /// </summary>
    public class GetAllSessionsRsp
    {
        public string Status { get; set; }
        public long Start { get; set; }
        public long Count { get; set; }

        [JsonProperty(PropertyName = "items")]
        public List<RestPlugin.Models.BackupSession> Sessions { get; set; }
    }


    /// <summary>
    /// Same paging fields as GetAllSessionsRsp, but the session list is read from "data";
    /// GetSessionsAdv replaces a null list with an empty one.
    /// </summary>
    public class GetSessionAdvResponse
    {
        public string Status { get; set; }
        public long Start { get; set; }
        public long Count { get; set; }

        [JsonProperty(PropertyName = "data")]
        public List<SessionAdv> Sessions { get; set; } 
    }
}
