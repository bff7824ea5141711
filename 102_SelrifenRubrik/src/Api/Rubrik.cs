using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api {

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BaseGuestCredentialDetail {
        [JsonProperty("username", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Username { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static BaseGuestCredentialDetail FromJson(string data) {
            return JsonConvert.DeserializeObject<BaseGuestCredentialDetail>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BaseOnDemandSnapshotConfig {
        [JsonProperty("slaId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SlaId { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static BaseOnDemandSnapshotConfig FromJson(string data) {
            return JsonConvert.DeserializeObject<BaseOnDemandSnapshotConfig>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BaseSnapshotDetail {
        [JsonProperty("id", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [JsonProperty("date", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public DateTimeOffset Date { get; set; }

        [JsonProperty("expirationDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? ExpirationDate { get; set; }

        [JsonProperty("sourceObjectType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SourceObjectType { get; set; }

        [JsonProperty("isOnDemandSnapshot", Required = Required.Always)]
        public bool IsOnDemandSnapshot { get; set; }

        [JsonProperty("cloudState", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CloudState { get; set; }

        [JsonProperty("consistencyLevel", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ConsistencyLevel { get; set; }

        [JsonProperty("indexState", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? IndexState { get; set; }

        [JsonProperty("replicationLocationIds", Required = Required.Always)]
        [Required]
        public ICollection<string> ReplicationLocationIds { get; set; } = new Collection<string>();

        [JsonProperty("archivalLocationIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> ArchivalLocationIds { get; set; }

        [JsonProperty("slaId", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; }

        [JsonProperty("slaName", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; }

        [JsonProperty("config", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Config { get; set; }

        [JsonProperty("isCorrupt", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCorrupt { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static BaseSnapshotDetail FromJson(string data) {
            return JsonConvert.DeserializeObject<BaseSnapshotDetail>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BaseSnapshotSummary {
        [JsonProperty("id", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [JsonProperty("date", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public DateTimeOffset Date { get; set; }

        [JsonProperty("expirationDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? ExpirationDate { get; set; }

        [JsonProperty("sourceObjectType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SourceObjectType { get; set; }

        [JsonProperty("isOnDemandSnapshot", Required = Required.Always)]
        public bool IsOnDemandSnapshot { get; set; }

        [JsonProperty("cloudState", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CloudState { get; set; }

        [JsonProperty("consistencyLevel", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ConsistencyLevel { get; set; }

        [JsonProperty("indexState", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? IndexState { get; set; }

        [JsonProperty("replicationLocationIds", Required = Required.Always)]
        [Required]
        public ICollection<string> ReplicationLocationIds { get; set; } = new Collection<string>();

        [JsonProperty("archivalLocationIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> ArchivalLocationIds { get; set; }

        [JsonProperty("slaId", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; }

        [JsonProperty("slaName", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static BaseSnapshotSummary FromJson(string data) {
            return JsonConvert.DeserializeObject<BaseSnapshotSummary>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BlackoutWindow {
        [JsonProperty("startTime", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string StartTime { get; set; }

        [JsonProperty("endTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EndTime { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static BlackoutWindow FromJson(string data) {
            return JsonConvert.DeserializeObject<BlackoutWindow>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BlackoutWindowResponseInfo {
        [JsonProperty("blackoutWindowStatus", Required = Required.Always)]
        [Required]
        public BlackoutWindowStatus BlackoutWindowStatus { get; set; } = new BlackoutWindowStatus();

        [JsonProperty("blackoutWindows", Required = Required.Always)]
        [Required]
        public BlackoutWindows BlackoutWindows { get; set; } = new BlackoutWindows();

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static BlackoutWindowResponseInfo FromJson(string data) {
            return JsonConvert.DeserializeObject<BlackoutWindowResponseInfo>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BlackoutWindowStatus {
        [JsonProperty("isGlobalBlackoutActive", Required = Required.Always)]
        public bool IsGlobalBlackoutActive { get; set; }

        [JsonProperty("isSnappableBlackoutActive", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsSnappableBlackoutActive { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static BlackoutWindowStatus FromJson(string data) {
            return JsonConvert.DeserializeObject<BlackoutWindowStatus>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BlackoutWindows {
        [JsonProperty("globalBlackoutWindows", Required = Required.Always)]
        [Required]
        public ICollection<BlackoutWindow> GlobalBlackoutWindows { get; set; } = new Collection<BlackoutWindow>();

        [JsonProperty("snappableBlackoutWindows", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<BlackoutWindow> SnappableBlackoutWindows { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static BlackoutWindows FromJson(string data) {
            return JsonConvert.DeserializeObject<BlackoutWindows>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BrowseResponse {
        [JsonProperty("filename", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Filename { get; set; }

        [JsonProperty("path", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Path { get; set; }

        [JsonProperty("lastModified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string LastModified { get; set; }

        [JsonProperty("size", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? Size { get; set; }

        [JsonProperty("fileMode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FileMode { get; set; }

        [JsonProperty("statusMessage", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StatusMessage { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static BrowseResponse FromJson(string data) {
            return JsonConvert.DeserializeObject<BrowseResponse>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BrowseResponseListResponse {
        [JsonProperty("hasMore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }

        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<BrowseResponse> Data { get; set; }

        [JsonProperty("total", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static BrowseResponseListResponse FromJson(string data) {
            return JsonConvert.DeserializeObject<BrowseResponseListResponse>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CloudInstantiationSpec {
        [JsonProperty("imageRetentionInSeconds", Required = Required.Always)]
        public long ImageRetentionInSeconds { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static CloudInstantiationSpec FromJson(string data) {
            return JsonConvert.DeserializeObject<CloudInstantiationSpec>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterApiVersion {
        [JsonProperty("apiVersion", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ApiVersion { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static ClusterApiVersion FromJson(string data) {
            return JsonConvert.DeserializeObject<ClusterApiVersion>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterGeolocation {
        [JsonProperty("address", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Address { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static ClusterGeolocation FromJson(string data) {
            return JsonConvert.DeserializeObject<ClusterGeolocation>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterInfo {
        [JsonProperty("id", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [JsonProperty("version", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Version { get; set; }

        [JsonProperty("apiVersion", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ApiVersion { get; set; }

        [JsonProperty("name", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        [JsonProperty("timezone", Required = Required.Always)]
        [Required]
        public ClusterTimezone Timezone { get; set; } = new ClusterTimezone();

        [JsonProperty("geolocation", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ClusterGeolocation Geolocation { get; set; }

        [JsonProperty("acceptedEulaVersion", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string AcceptedEulaVersion { get; set; }

        [JsonProperty("latestEulaVersion", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string LatestEulaVersion { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static ClusterInfo FromJson(string data) {
            return JsonConvert.DeserializeObject<ClusterInfo>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterTimezone {
        [JsonProperty("timezone", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Timezone { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static ClusterTimezone FromJson(string data) {
            return JsonConvert.DeserializeObject<ClusterTimezone>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterUpdate {
        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("timezone", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ClusterTimezone Timezone { get; set; }

        [JsonProperty("geolocation", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ClusterGeolocation Geolocation { get; set; }

        [JsonProperty("acceptedEulaVersion", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AcceptedEulaVersion { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static ClusterUpdate FromJson(string data) {
            return JsonConvert.DeserializeObject<ClusterUpdate>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterVersion {
        [JsonProperty("version", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Version { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static ClusterVersion FromJson(string data) {
            return JsonConvert.DeserializeObject<ClusterVersion>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataCenterSummary {
        [JsonProperty("id", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [JsonProperty("name", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        [JsonProperty("configuredSlaDomainId", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }

        [JsonProperty("configuredSlaDomainName", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }

        [JsonProperty("primaryClusterId", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        [JsonProperty("vcenterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string VcenterId { get; set; }

        [JsonProperty("effectiveSlaDomainId", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }

        [JsonProperty("effectiveSlaDomainName", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }

        [JsonProperty("effectiveSlaSourceObjectId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }

        [JsonProperty("effectiveSlaSourceObjectName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static DataCenterSummary FromJson(string data) {
            return JsonConvert.DeserializeObject<DataCenterSummary>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataStoreSummary {
        [JsonProperty("id", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("capacity", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? Capacity { get; set; }

        [JsonProperty("dataStoreType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DataStoreType { get; set; }

        [JsonProperty("dataCenterName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DataCenterName { get; set; }

        [JsonProperty("isLocal", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsLocal { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static DataStoreSummary FromJson(string data) {
            return JsonConvert.DeserializeObject<DataStoreSummary>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DownloadFileJobConfig {
        [JsonProperty("path", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Path { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }

        public static DownloadFileJobConfig FromJson(string data) {
            return JsonConvert.DeserializeObject<DownloadFileJobConfig>(data);
        }
    }
}
