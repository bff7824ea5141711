/*
 * Maps the data payloads of GraphQL replies into typed nodes. Connection wrappers carry one page
 * of nodes plus page info, and node types describe clusters, cloud vaults, jobs, activity series
 * and SLA domains with their snapshot schedules. Flat Row types with no JSON attributes sit beside
 * the node types. StringOrArrayToListConverter lets a field that arrives either as one string or
 * as an array of strings land in one List<string>, with blank entries dropped.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace RubrikSecurityCloud.Dto
{
    /// <summary>
    /// One page of a cursor connection: Nodes holds this page's items, and PageInfo tells whether
    /// another page follows and from which cursor.
    /// </summary>
    public sealed class Connection<T>
    {
        [JsonProperty("nodes")]
        public List<T> Nodes { get; set; }

        [JsonProperty("pageInfo")]
        public PageInfo PageInfo { get; set; }
    }

    /// <summary>
    /// Edge form of a connection item, pairing a node with its own cursor; Connection&lt;T&gt;
    /// reads nodes directly and has no edges property.
    /// </summary>
    public sealed class Edge<TNode>
    {
        [JsonProperty("node")]
        public TNode Node { get; set; }
        [JsonProperty("cursor")]
        public string Cursor { get; set; }
    }

    public sealed class PageInfo
    {
        /// <summary>
        /// Defaults to false when the key is missing, so a pageInfo object without hasNextPage
        /// reads as the last page.
        /// </summary>
        [JsonProperty("hasNextPage")]
        public bool HasNextPage { get; set; }

        [JsonProperty("endCursor")]
        public string EndCursor { get; set; }
    }

    public sealed class DurationUnit
    {
        /// <summary>
        /// Nullable so that a missing or null duration stays null instead of reading as 0; Unit is
        /// kept as the raw string.
        /// </summary>
        [JsonProperty("duration")]
        public int? Duration { get; set; }

        [JsonProperty("unit")]
        public string Unit { get; set; }
    }

    /// <summary>
    /// Applied to WeeklyScheduleTier.DayOfWeek; a null result leaves the property null rather than
    /// holding an empty list.
    /// </summary>
    public sealed class StringOrArrayToListConverter : Newtonsoft.Json.JsonConverter<List<string>>
    {
        public override List<string> ReadJson(
            JsonReader reader,
            Type objectType,
            List<string> existingValue,
            bool hasExistingValue,
            JsonSerializer serializer)
        {
            // JSON null maps straight to null, and the reader already sits on that single token,
            // so nothing else needs to be consumed.
            if (reader.TokenType == JsonToken.Null)
                return null;

            // A lone string becomes a one-item list, e.g. "Monday" gives ["Monday"], while an
            // empty or whitespace-only string gives null.
            if (reader.TokenType == JsonToken.String)
            {
                var value = (string)reader.Value;

                if (string.IsNullOrWhiteSpace(value))
                    return null;

                return new List<string> { value };
            }

            if (reader.TokenType == JsonToken.StartArray)
            {
                // JArray.Load reads through the closing bracket, leaving the reader where the
                // serializer expects it after this value.
                var arr = JArray.Load(reader);
                var list = new List<string>();

                foreach (var item in arr)
                {
                    // Only non-blank string items are kept: ["Mon", "", 3, null, "Fri"] yields
                    // ["Mon", "Fri"].
                    if (item.Type == JTokenType.String)
                    {
                        var value = item.Value<string>();
                        if (!string.IsNullOrWhiteSpace(value))
                            list.Add(value);
                    }
                }

                // An array with nothing kept, such as [] or ["", 5], returns null rather than an
                // empty list.
                return list.Count == 0 ? null : list;
            }

            // Any other token, such as an object, a number or a boolean, is loaded whole so the
            // reader moves past all of its nested content.
            var token = JToken.Load(reader);

            if (token.Type == JTokenType.String)
            {
                var value = token.Value<string>();
                return string.IsNullOrWhiteSpace(value)
                    ? null
                    : new List<string> { value };
            }

            // Objects, numbers and booleans all end here as null, so such a value is read as
            // absent instead of failing deserialization.
            return null;
        }

        public override void WriteJson(
            JsonWriter writer,
            List<string> value,
            JsonSerializer serializer)
        {
            // Hands the list to the serializer, so it is written as a JSON array or null; a value
            // read from a single string therefore goes back out as a one-item array.
            serializer.Serialize(writer, value);
        }
    }

    public sealed class RscData
    {
        /// <summary>
        /// The clusterConnection key of the reply fills this property under a different name.
        /// </summary>
        [JsonProperty("clusterConnection")]
        public Connection<ClusterNode> RubrikClusters { get; set; }
    }

    public sealed class ClusterNode
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }
    }

    public sealed class CloudVaultNode
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("region")]
        public string Region { get; set; }

        /// <summary>
        /// Nullable longs, so missing sizes stay null and byte counts beyond int range still fit.
        /// </summary>
        [JsonProperty("capacityBytes")]
        public long? CapacityBytes { get; set; }

        [JsonProperty("usedBytes")]
        public long? UsedBytes { get; set; }
    }

    /// <summary>
    /// Has no JsonProperty attributes, so Newtonsoft uses the property names as written; it carries
    /// status and capacity fields that ClusterNode does not have.
    /// </summary>
    public sealed class ClusterRow
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string SoftwareVersion { get; set; }
        public long? TotalCapacityBytes { get; set; }
        public long? UsedCapacityBytes { get; set; }
    }

    public sealed class CloudVaultRow
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string Region { get; set; }
        public long? CapacityBytes { get; set; }
        public long? UsedBytes { get; set; }
    }

    public sealed class JobNode
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Start and end times stay raw strings with no date parsing, unlike the DateTime fields of
        /// ActivitySeriesNode.
        /// </summary>
        [JsonProperty("startedAt")]
        public string StartedAt { get; set; }

        [JsonProperty("endedAt")]
        public string EndedAt { get; set; }

        [JsonProperty("objectName")]
        public string ObjectName { get; set; }

        [JsonProperty("objectType")]
        public string ObjectType { get; set; }
    }

    public sealed class JobRow
    {
        public string Id { get; set; }
        public string Status { get; set; }
        public string StartedAt { get; set; }
        public string EndedAt { get; set; }
        public string ObjectName { get; set; }
        public string ObjectType { get; set; }
    }

    public sealed class ActivitySeriesDataRoot
    {
        [JsonProperty("activitySeriesConnection")]
        public Connection<ActivitySeriesNode> ActivitySeriesConnection { get; set; }
    }

    /// <summary>
    /// One activity series as the reply returns it; Fid is a string while Id is a nullable number,
    /// and most value-type fields are nullable so absent keys stay null rather than taking default
    /// values.
    /// </summary>
    public sealed class ActivitySeriesNode
    {
        [JsonProperty("fid")]
        public string Fid { get; set; }

        [JsonProperty("id")]
        public long? Id { get; set; }

        [JsonProperty("activitySeriesId")]
        public string ActivitySeriesId { get; set; }

        [JsonProperty("objectId")]
        public string ObjectId { get; set; }

        [JsonProperty("objectName")]
        public string ObjectName { get; set; }

        [JsonProperty("objectType")]
        public string ObjectType { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }

        [JsonProperty("lastActivityType")]
        public string LastActivityType { get; set; }

        [JsonProperty("lastActivityStatus")]
        public string LastActivityStatus { get; set; }

        [JsonProperty("lastActivityMessage")]
        public string LastActivityMessage { get; set; }

        [JsonProperty("severity")]
        public string Severity { get; set; }

        [JsonProperty("progress")]
        public string Progress { get; set; }

        /// <summary>
        /// Newtonsoft parses date strings in these fields into DateTime values, and a missing or
        /// null key leaves them null.
        /// </summary>
        [JsonProperty("startTime")]
        public DateTime? StartTime { get; set; }

        [JsonProperty("lastUpdated")]
        public DateTime? LastUpdated { get; set; }

        [JsonProperty("lastEventAddedAt")]
        public DateTime? LastEventAddedAt { get; set; }

        [JsonProperty("lastVerifiedAt")]
        public DateTime? LastVerifiedAt { get; set; }

        [JsonProperty("slaDomainName")]
        public string SlaDomainName { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("logicalSize")]
        public long? LogicalSize { get; set; }

        [JsonProperty("dataTransferred")]
        public long? DataTransferred { get; set; }

        [JsonProperty("effectiveThroughput")]
        public double? EffectiveThroughput { get; set; }

        [JsonProperty("isCancelable")]
        public bool? IsCancelable { get; set; }

        [JsonProperty("isOnDemand")]
        public bool? IsOnDemand { get; set; }

        [JsonProperty("isPolarisEventSeries")]
        public bool? IsPolarisEventSeries { get; set; }

        [JsonProperty("isTransactionLogEventSeries")]
        public bool? IsTransactionLogEventSeries { get; set; }

        [JsonProperty("attemptNumber")]
        public int? AttemptNumber { get; set; }

        [JsonProperty("urlMetadata")]
        public string UrlMetadata { get; set; }

        [JsonProperty("failureReason")]
        public string FailureReason { get; set; }

        [JsonProperty("causeErrorCode")]
        public string CauseErrorCode { get; set; }

        [JsonProperty("causeErrorMessage")]
        public string CauseErrorMessage { get; set; }

        [JsonProperty("causeErrorReason")]
        public string CauseErrorReason { get; set; }

        [JsonProperty("causeErrorRemedy")]
        public string CauseErrorRemedy { get; set; }

        /// <summary>
        /// Only an id and name reference, not a full ClusterNode.
        /// </summary>
        [JsonProperty("cluster")]
        public ClusterRef Cluster { get; set; }

        /// <summary>
        /// A nested connection: the activities inside one series come back as their own page with a
        /// separate PageInfo.
        /// </summary>
        [JsonProperty("activityConnection")]
        public Connection<ActivityItem> ActivityConnection { get; set; }
    }

    public sealed class ClusterRef
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public sealed class ActivityItem
    {
        [JsonProperty("objectId")]
        public string ObjectId { get; set; }

        [JsonProperty("objectType")]
        public string ObjectType { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("errorInfo")]
        public string ErrorInfo { get; set; }

        /// <summary>
        /// Kept as a raw string, like the JobNode timestamps.
        /// </summary>
        [JsonProperty("time")]
        public string Time { get; set; }
    }

    public sealed class SlaDomainsDataRoot
    {
        /// <summary>
        /// The slaDomains key of the reply data, holding one page of SLA domain nodes.
        /// </summary>
        [JsonProperty("slaDomains")]
        public Connection<SlaDomainNode> SlaDomains { get; set; }
    }

    public sealed class SlaDomainNode
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("snapshotSchedule")]
        public SnapshotSchedule SnapshotSchedule { get; set; }

        /// <summary>
        /// Both window lists stay null when their keys are absent from the reply.
        /// </summary>
        [JsonProperty("backupWindows")]
        public List<BackupWindow> BackupWindows { get; set; }

        [JsonProperty("firstFullBackupWindows")]
        public List<FirstFullBackupWindow> FirstFullBackupWindows { get; set; }

        [JsonProperty("localRetentionLimit")]
        public DurationUnit LocalRetentionLimit { get; set; }
    }

    /// <summary>
    /// Each tier is its own object and stays null when the reply omits it; the weekly and monthly
    /// tiers add day fields on top of the shared basic schedule.
    /// </summary>
    public sealed class SnapshotSchedule
    {
        [JsonProperty("minute")]
        public ScheduleTier Minute { get; set; }

        [JsonProperty("hourly")]
        public ScheduleTier Hourly { get; set; }

        [JsonProperty("daily")]
        public ScheduleTier Daily { get; set; }

        [JsonProperty("weekly")]
        public WeeklyScheduleTier Weekly { get; set; }

        [JsonProperty("monthly")]
        public MonthlyScheduleTier Monthly { get; set; }

        [JsonProperty("quarterly")]
        public QuarterlyScheduleTier Quarterly { get; set; }

        [JsonProperty("yearly")]
        public YearlyScheduleTier Yearly { get; set; }
    }

    /// <summary>
    /// Not sealed, so that WeeklyScheduleTier and MonthlyScheduleTier inherit BasicSchedule and add
    /// their own day selectors.
    /// </summary>
    public class ScheduleTier
    {
        [JsonProperty("basicSchedule")]
        public BasicSchedule BasicSchedule { get; set; }
    }

    public sealed class WeeklyScheduleTier : ScheduleTier
    {
        [JsonProperty("dayOfWeek")]
        [JsonConverter(typeof(StringOrArrayToListConverter))]
        public List<string> DayOfWeek { get; set; }
    }

    public sealed class MonthlyScheduleTier : ScheduleTier
    {
        /// <summary>
        /// Kept as a single raw string, with no converter applied.
        /// </summary>
        [JsonProperty("dayOfMonth")]
        public string DayOfMonth { get; set; }
    }
}
