/*
 * Defines JSON shapes for data stores, Dca locations, node lists, compute network ids, object
 * storage updates, replication source deletion and ransomware detection, each with its own ToJson
 * and FromJson pair built on Newtonsoft.Json. The JsonProperty attributes fix the wire names and
 * split the properties into two kinds. Required ones must be present and non-null when reading or
 * writing, and optional ones are dropped from the output when null. Some types nest others, such
 * as DcaLocationDetail holding a DcaLocationSummary, so one FromJson call builds the whole object
 * tree. The three list response types share the same optional hasMore, data and total fields.
 */
#pragma warning disable // Disable all warnings

namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    /// <summary>
    /// Fuller view of one data store than DataStoreSummary: it nests a DataCenterSummary object and
    /// a VirtualDiskSummary list, where the summary carries only a data center name. Only Id is
    /// required, so a JSON object with just an id deserializes and every other property stays null.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataStoreDetail 
    {
        /// <summary>
        /// Required.Always rejects a missing or null id during FromJson and also when ToJson writes
        /// it, while AllowEmptyStrings = true lets an empty string pass DataAnnotations validation.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("moid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Moid { get; set; }

        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("dataStoreType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DataStoreType { get; set; }

        /// <summary>
        /// Nullable, so an absent capacity stays null instead of turning into 0 and is left out
        /// again on output.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("capacity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Capacity { get; set; }

        [Newtonsoft.Json.JsonProperty("path", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Path { get; set; }

        [Newtonsoft.Json.JsonProperty("dataCenter", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DataCenterSummary DataCenter { get; set; }

        /// <summary>
        /// Null when the key is absent rather than an empty collection, so callers must check
        /// before iterating; an empty JSON array gives an empty collection.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("virtualDisks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<VirtualDiskSummary> VirtualDisks { get; set; }

        /// <summary>
        /// Has three states: null means the key was absent, which is different from false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isLocal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsLocal { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DataStoreDetail FromJson(string data)
        {
            // Builds the nested DataCenterSummary and VirtualDiskSummary objects in the same pass;
            // throws ArgumentNullException when data itself is null.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DataStoreDetail>(data);
        }
    }
    
    /// <summary>
    /// Flat view of a data store and the element type of DataStoreSummaryListResponse.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataStoreSummary 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("capacity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Capacity { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dataStoreType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DataStoreType { get; set; }
    
        /// <summary>
        /// Only the data center's name as a string, not the DataCenterSummary object that
        /// DataStoreDetail uses.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dataCenterName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DataCenterName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isLocal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsLocal { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DataStoreSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DataStoreSummary>(data);
        }
    }
    
    /// <summary>
    /// All three properties are optional, so an empty JSON object deserializes with HasMore, Data
    /// and Total all null. Total is read as sent and not derived from Data, so the two can differ,
    /// for example a total of 50 next to 10 items in Data.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataStoreSummaryListResponse 
    {
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<DataStoreSummary> Data { get; set; }

        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        /// <summary>
        /// Uses default serializer settings; properties that are null are omitted, so a fresh
        /// instance serializes to an empty JSON object.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DataStoreSummaryListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DataStoreSummaryListResponse>(data);
        }
    }
    
    /// <summary>
    /// Date range filter whose Period is required while both bounds are optional; nothing here
    /// checks that AfterDate comes before BeforeDate.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DateFilter 
    {
        [Newtonsoft.Json.JsonProperty("beforeDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? BeforeDate { get; set; }

        [Newtonsoft.Json.JsonProperty("afterDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? AfterDate { get; set; }
    
        /// <summary>
        /// Period is a non-nullable enum, so a new DateFilter writes default(Period) unless it is
        /// set. On reading, a missing or null period, or a name that matches no Period member,
        /// throws.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("period", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Period Period { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DateFilter FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DateFilter>(data);
        }
    }
    
    /// <summary>
    /// Full definition of a Dca location. Unlike DcaLocationSummary it also carries
    /// certificateContent and pemFileContent, and every property except TokenDurationMinutes is
    /// required.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DcaLocationDefinition 
    {
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("bucket", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bucket { get; set; }

        /// <summary>
        /// Endpoint and CapEndpoint are separate required strings, and nothing here checks their
        /// format.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("endpoint", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Endpoint { get; set; }

        [Newtonsoft.Json.JsonProperty("role", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Role { get; set; }

        [Newtonsoft.Json.JsonProperty("agency", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Agency { get; set; }

        [Newtonsoft.Json.JsonProperty("mission", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Mission { get; set; }

        /// <summary>
        /// The only optional field in this definition: null drops it from the JSON, and with no
        /// range check, 0 or negative values pass through unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tokenDurationMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TokenDurationMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("capEndpoint", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string CapEndpoint { get; set; }

        [Newtonsoft.Json.JsonProperty("storageClass", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string StorageClass { get; set; }

        /// <summary>
        /// CertificateContent and PemFileContent are sent as plain strings exactly as given; this
        /// type does not parse or check their contents.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("certificateContent", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string CertificateContent { get; set; }

        [Newtonsoft.Json.JsonProperty("pemFileContent", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PemFileContent { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DcaLocationDefinition FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DcaLocationDefinition>(data);
        }
    }
    
    /// <summary>
    /// Stored Dca location as returned in reads: an Id plus a Definition typed as
    /// DcaLocationSummary, so the certificate and PEM content of DcaLocationDefinition cannot
    /// appear here.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DcaLocationDetail 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>
        /// Starts as an empty DcaLocationSummary so a new detail is never null, but that summary's
        /// required strings start null, so ToJson throws until they are filled. FromJson replaces
        /// the instance and throws if definition is missing or null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("definition", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public DcaLocationSummary Definition { get; set; } = new DcaLocationSummary();

        [Newtonsoft.Json.JsonProperty("readerLocationSummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ReaderLocationSummary ReaderLocationSummary { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DcaLocationDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DcaLocationDetail>(data);
        }
    
    }
    
    /// <summary>
    /// Same hasMore, data and total shape as DataStoreSummaryListResponse with DcaLocationDetail
    /// items; each item's required id and definition are checked as the list is read, so one bad
    /// item fails the whole FromJson call.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DcaLocationDetailListResponse 
    {
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<DcaLocationDetail> Data { get; set; }

        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DcaLocationDetailListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DcaLocationDetailListResponse>(data);
        }
    }
    
    /// <summary>
    /// Same fields as DcaLocationDefinition without the certificate and PEM content, with the same
    /// required and optional split.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DcaLocationSummary 
    {
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("bucket", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bucket { get; set; }

        [Newtonsoft.Json.JsonProperty("endpoint", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Endpoint { get; set; }

        [Newtonsoft.Json.JsonProperty("role", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Role { get; set; }

        [Newtonsoft.Json.JsonProperty("agency", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Agency { get; set; }

        [Newtonsoft.Json.JsonProperty("mission", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Mission { get; set; }

        [Newtonsoft.Json.JsonProperty("tokenDurationMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TokenDurationMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("capEndpoint", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string CapEndpoint { get; set; }

        [Newtonsoft.Json.JsonProperty("storageClass", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string StorageClass { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DcaLocationSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DcaLocationSummary>(data);
        }
    }
    
    /// <summary>
    /// Every property is optional. With NullValueHandling.Ignore, only the properties set to
    /// non-null values reach the ToJson output, so setting just Name gives a JSON object holding
    /// only the name key. Bucket, endpoint and pemFileContent have no field here, so they cannot be
    /// sent through this type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DcaUpdateDefinition 
    {
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("role", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Role { get; set; }

        [Newtonsoft.Json.JsonProperty("agency", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Agency { get; set; }

        [Newtonsoft.Json.JsonProperty("mission", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Mission { get; set; }

        /// <summary>
        /// Nullable, so an unset duration is left out instead of being sent as 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tokenDurationMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TokenDurationMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("capEndpoint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CapEndpoint { get; set; }

        [Newtonsoft.Json.JsonProperty("certificateContent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CertificateContent { get; set; }

        [Newtonsoft.Json.JsonProperty("storageClass", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StorageClass { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DcaUpdateDefinition FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DcaUpdateDefinition>(data);
        }
    }
    
    /// <summary>
    /// A required list of node ids with an optional MinTolerableNodeFailures count.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DecommissionNodesConfig 
    {
        /// <summary>
        /// Starts as an empty Collection so callers can Add ids directly. An empty list still
        /// passes both Required checks, which reject only null, and serializes as an empty array;
        /// duplicate ids are kept as they are.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("nodeIds", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> NodeIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        /// <summary>
        /// No bounds check is applied here; null omits the key and any int, including negatives, is
        /// written unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("minTolerableNodeFailures", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinTolerableNodeFailures { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DecommissionNodesConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DecommissionNodesConfig>(data);
        }
    }
    
    /// <summary>
    /// Three required network identifiers plus an optional ResourceGroupId, all treated as opaque
    /// strings with no format check.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DefaultComputeNetworkConfig 
    {
        [Newtonsoft.Json.JsonProperty("subnetId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SubnetId { get; set; }

        [Newtonsoft.Json.JsonProperty("vNetId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VNetId { get; set; }

        [Newtonsoft.Json.JsonProperty("securityGroupId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SecurityGroupId { get; set; }

        /// <summary>
        /// Optional, unlike the three ids above; null drops resourceGroupId from the output.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("resourceGroupId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ResourceGroupId { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DefaultComputeNetworkConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DefaultComputeNetworkConfig>(data);
        }
    }
    
    /// <summary>
    /// Wraps a single required ObjectStorageConfig.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DefaultObjectStorageUpdate 
    {
        /// <summary>
        /// Starts as a new instance, so it is non-null unless a caller sets it to null, which makes
        /// ToJson throw because the property is Required.Always.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("objectStorageConfig", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ObjectStorageConfig ObjectStorageConfig { get; set; } = new ObjectStorageConfig();
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DefaultObjectStorageUpdate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DefaultObjectStorageUpdate>(data);
        }
    }
    
    /// <summary>
    /// Pairs a job id with a location id, both required. DeleteReplicationSourceJobConfig carries
    /// only the location id.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DeleteReplicationSourceJob 
    {
        [Newtonsoft.Json.JsonProperty("jobId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string JobId { get; set; }

        [Newtonsoft.Json.JsonProperty("locationId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string LocationId { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DeleteReplicationSourceJob FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DeleteReplicationSourceJob>(data);
        }
    }
    
    /// <summary>
    /// Holds only the required location id; it has no JobId, unlike DeleteReplicationSourceJob.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DeleteReplicationSourceJobConfig 
    {
        [Newtonsoft.Json.JsonProperty("locationId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string LocationId { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DeleteReplicationSourceJobConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DeleteReplicationSourceJobConfig>(data);
        }
    }
    
    /// <summary>
    /// List of DeleteReplicationSourceJob items with the same optional hasMore, data and total
    /// fields as the other list responses.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DeleteReplicationSourceJobListResponse 
    {
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<DeleteReplicationSourceJob> Data { get; set; }

        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DeleteReplicationSourceJobListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DeleteReplicationSourceJobListResponse>(data);
        }
    }
    
    /// <summary>
    /// Status, message and jobInstanceId are all required.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DeleteReplicationSourceSummary 
    {
        /// <summary>
        /// Status has no DataAnnotations attribute because an int cannot be null; FromJson throws
        /// when status is missing or null, and a new instance writes 0 unless it is set.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always)]
        public int Status { get; set; }

        [Newtonsoft.Json.JsonProperty("message", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Message { get; set; }

        [Newtonsoft.Json.JsonProperty("jobInstanceId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string JobInstanceId { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DeleteReplicationSourceSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DeleteReplicationSourceSummary>(data);
        }
    }
    
    /// <summary>
    /// SnapshotId and UploadPrefix are required. ObjectStorage is optional here, unlike in
    /// DefaultObjectStorageUpdate, so leaving it null leaves the key out.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DetectRansomwareConfig 
    {
        [Newtonsoft.Json.JsonProperty("snapshotId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SnapshotId { get; set; }

        /// <summary>
        /// An empty prefix passes both the JSON and DataAnnotations checks, because only null is
        /// rejected.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("uploadPrefix", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string UploadPrefix { get; set; }

        [Newtonsoft.Json.JsonProperty("objectStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ObjectStorageConfig ObjectStorage { get; set; }

        /// <summary>
        /// Nullable with no range check: null omits the key, and 0 or negative values are sent
        /// unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("timeLimitInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TimeLimitInSeconds { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>
        /// Returns null for the JSON literal null and throws JsonSerializationException when
        /// snapshotId or uploadPrefix is missing or null; under default settings, keys that match
        /// no property are ignored.
        /// </summary>
        public static DetectRansomwareConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DetectRansomwareConfig>(data);
        }
    }
}

#pragma warning restore  // Enable all warnings
