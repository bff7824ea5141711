/*
 * Describes a backup specification read from a JSON list reply, and lets callers match it to
 * schedules, media and policies through its name. A schedule match needs the name to end with a
 * space and the schedule name. The policy name comes from PolicyAdapter and is what pairs a
 * specification with media.
 */
using DataProtector.RestPlugin.Adapters;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Models.ApiResponse;
using DataProtector.RestPlugin.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataProtector.Api.ResponseModels
{
    public class Specification
    {
        [JsonProperty("cellManagerName")]
        public string CellManagerName;

        [JsonProperty("clientName")]
        public string ClientName;

        [JsonProperty("specification_name")]
        public string SpecificationName;

        [JsonProperty("last_backup_time")]
        public DateTime? LastBackupTime;

        [JsonProperty("amount_of_backed_up_data")]
        public double? AmountOfBackedUpData;

        [JsonProperty("target")]
        public string Target;

        [JsonProperty("app_type")]
        public string AppType;

        [JsonProperty("session_type")]
        public string SessionType;

        [JsonProperty("status")]
        public string Status;

        [JsonProperty("hostsBackup")]
        public List<string> HostsBackup;

        /// <summary>
        /// Example: "Windows daily" is from schedule "daily", but "Windowsdaily" is not, because
        /// the space before the schedule name is required.
        /// </summary>
        public bool IsFromSchedule(string scheduleName)
        {
            return (this.SpecificationName.EndsWith(" " + scheduleName));
        }

        /// <summary>
        /// A null policy name on this side never matches; a null media policy name becomes an empty
        /// string so CompareTo has a value, and only names that compare equal give true.
        /// </summary>
        internal bool IsFromMedia(ExtendedMedia media)
        {
            var policyName = PolicyName();
            if (policyName == null)
            {
                return false;
            }
            return policyName.CompareTo(media.PolicyName() ?? "") == 0;
        }

        internal string PolicyName() => PolicyAdapter.PolicyName(this.SpecificationName);

        /// <summary>
        /// A null or empty name returns an empty string before StringUtils.FirstWord is called;
        /// otherwise the type is whatever FirstWord returns for the name.
        /// </summary>
        internal string PolicyType()
        {
            var specName = this.SpecificationName;
            if (specName == null || specName.Length == 0)
            {
                return string.Empty;
            }

            return StringUtils.FirstWord(specName);
        }
    }

    public class GetListOfSpecificationsResponse
    {
        [JsonProperty("data")]
        public List<Specification> Specifications { get; set; }
    }

}
