/*
 * Defines the JSON shapes for host, share and fileset endpoints: host records, share records,
 * share credentials, request bodies for registering a host or creating a share, and list wrappers
 * around them. Each class is a property bag whose Newtonsoft attributes map a JSON object onto it,
 * and each has a ToJson/FromJson pair that calls JsonConvert with default settings. Properties
 * marked Required.Always must be present and non-null, or JsonConvert throws
 * JsonSerializationException. Every other property is optional and is left out of the output while
 * null. The DataAnnotations Required attributes play no part in JSON conversion and only take
 * effect when a validator such as Validator.ValidateObject runs over an instance. List responses
 * hold host or share items, and host and share records hold fileset items, so converting an outer
 * object converts the whole nested tree.
 */
namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// One host record. Only id, hostname and isRelic are mandatory in incoming JSON, and a payload
    /// lacking any of them makes FromJson throw. The other nine properties may be absent and then
    /// stay null.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostDetail
    {
        /// <summary>
        /// Required.Always rejects both a missing key and an explicit null. AllowEmptyStrings =
        /// true lets an empty string pass both JSON conversion and annotation validation, so a
        /// non-null Id is not guaranteed to be non-empty.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("hostname", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Hostname { get; set; }
    
        /// <summary>
        /// Optional here, unlike the share records below, where the same key is Required.Always.
        /// With NullValueHandling.Ignore, ToJson does not write the key at all while the value is
        /// null, rather than writing it as null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("primaryClusterId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PrimaryClusterId { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("operatingSystem", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperatingSystem { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("operatingSystemType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperatingSystemType { get; set; }
    
        /// <summary>
        /// Status is a free-form string rather than an enum, so any value the payload carries is
        /// accepted unchanged and nothing restricts it to a known set.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("status", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Status { get; set; }
    
        /// <summary>
        /// The nested object is converted by its own type's attributes. When the key is absent the
        /// property stays null, so code that reads NAS settings from a host must check for null
        /// first.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("nasBaseConfig", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public NasBaseConfig NasBaseConfig { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("organizationId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrganizationId { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("organizationName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrganizationName { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("agentId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AgentId { get; set; }
    
        /// <summary>
        /// bool? keeps three states: true, false, or null when the key was not sent. A false is
        /// written by ToJson, but an unset value is omitted, so the two are distinguishable on the
        /// wire.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("compressionEnabled", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CompressionEnabled { get; set; }
    
        /// <summary>
        /// This is a non-nullable bool under Required.Always. A new HostDetail holds false and
        /// ToJson writes "isRelic": false. FromJson demands an explicit true or false, and a
        /// missing key or a JSON null makes it throw instead of defaulting to false.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("isRelic", Required = global::Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }
    
    
        /// <summary>
        /// Serializes with JsonConvert's default settings, which give compact single-line JSON and
        /// pick up JsonConvert.DefaultSettings if the program has set them. Required.Always is
        /// enforced on writing too, so calling this while Id or Hostname is null throws
        /// JsonSerializationException rather than emitting a null.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>
        /// A null string throws ArgumentNullException, and malformed JSON throws a reader
        /// exception. The JSON literal null yields a null result. Unknown keys are ignored under
        /// default settings, so extra fields in the payload do not break parsing.
        /// </summary>
        public static HostDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostDetail>(data);
        }
    }
    
    /// <summary>
    /// Wrapper around a list of HostDetail items. All three properties are optional, so an empty
    /// JSON object parses into an instance whose Data is null rather than an empty list. Nothing
    /// checks Total against Data.Count; each holds whatever the payload carried.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostDetailListResponse
    {
        /// <summary>
        /// bool? so that a missing key (null) stays distinct from an explicit false.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        /// <summary>
        /// Each element is converted as a HostDetail. A single element missing id, hostname or
        /// isRelic therefore makes the whole FromJson call fail, not just that element.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<HostDetail> Data { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
    
        /// <summary>
        /// Null properties are skipped, so a freshly constructed instance serializes to {}.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostDetailListResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostDetailListResponse>(data);
        }
    }
    
    /// <summary>
    /// Holds only an optional connectivity list whose items are converted by
    /// HostConnectivitySummary's own attributes. An instance with no list serializes to {}, and
    /// parsing {} gives a null Connectivity rather than an empty one.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostDiagnosisSummary
    {
        [global::Newtonsoft.Json.JsonProperty("connectivity", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<HostConnectivitySummary> Connectivity { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostDiagnosisSummary FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostDiagnosisSummary>(data);
        }
    }
    
    /// <summary>
    /// Host record carrying full fileset details. It repeats part of HostDetail's keys under the
    /// same rules: id and hostname are mandatory and the rest are optional. It has no isRelic, so
    /// JSON for this type does not need that key.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostFilesetDetail
    {
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("hostname", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Hostname { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("primaryClusterId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PrimaryClusterId { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("agentId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AgentId { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("operatingSystem", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperatingSystem { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("operatingSystemType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperatingSystemType { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("status", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Status { get; set; }
    
        /// <summary>
        /// Elements are FilesetDetail, the fuller fileset shape. HostFilesetSummary below holds
        /// FilesetSummary items instead. The list is optional and null when the key is absent.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("filesets", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<FilesetDetail> Filesets { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostFilesetDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostFilesetDetail>(data);
        }
    }
    
    /// <summary>
    /// A share on a host together with its full filesets. Seven keys are mandatory: id, hostname,
    /// shareType, exportPoint, status, primaryClusterId and filesets. hostId, username and domain
    /// are optional. There is no password property, so ToJson never emits one for this type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostFilesetShareDetail
    {
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        /// <summary>
        /// Optional even though Id and Hostname are mandatory. A share record may arrive without
        /// it, so matching shares to hosts by HostId needs a null check.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("hostId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("hostname", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Hostname { get; set; }
    
        /// <summary>
        /// StringEnumConverter writes the enum member's name as a JSON string instead of its
        /// number. On input it accepts a name or an integer, and a string that names no member
        /// makes FromJson throw. The DataAnnotations Required always passes here because an enum
        /// value is never null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("shareType", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public ShareType ShareType { get; set; }
    
        /// <summary>
        /// Mandatory string. Its content is stored as given, with no format check during
        /// conversion.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("exportPoint", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ExportPoint { get; set; }
    
        /// <summary>
        /// Mandatory on shares, unlike hosts, but still a plain string with no fixed set of values.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("status", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Status { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("primaryClusterId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        /// <summary>
        /// Initialised to an empty Collection so a new instance serializes as "filesets": []
        /// instead of failing the Required.Always null check in ToJson. On FromJson, Newtonsoft's
        /// default object creation handling reuses this existing collection and adds the parsed
        /// items to it. Setting the property to null afterwards makes ToJson throw. The bare
        /// [Required] rejects only null, so an empty collection passes validation.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("filesets", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<FilesetDetail> Filesets { get; set; } = new System.Collections.ObjectModel.Collection<FilesetDetail>();
    
        /// <summary>
        /// Username and domain describe the share's account. They are optional here and are omitted
        /// from output while null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("username", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Username { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("domain", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Domain { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostFilesetShareDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostFilesetShareDetail>(data);
        }
    }
    
    /// <summary>
    /// Same key set and rules as HostFilesetShareDetail, except that Filesets holds FilesetSummary
    /// items. The two types share no base class, so converting one to the other means copying each
    /// property by hand.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostFilesetShareSummary
    {
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("hostId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("hostname", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Hostname { get; set; }
    
        /// <summary>
        /// Converted with StringEnumConverter like the other share types. A new instance holds the
        /// enum's default value, and ToJson always writes it because the property can never be
        /// null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("shareType", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public ShareType ShareType { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("exportPoint", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ExportPoint { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("status", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Status { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("primaryClusterId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        /// <summary>
        /// Starts as an empty collection, as on the detail share type. Incoming JSON must still
        /// contain the filesets key, even as an empty array, or FromJson throws.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("filesets", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<FilesetSummary> Filesets { get; set; } = new System.Collections.ObjectModel.Collection<FilesetSummary>();
    
        [global::Newtonsoft.Json.JsonProperty("username", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Username { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("domain", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Domain { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostFilesetShareSummary FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostFilesetShareSummary>(data);
        }
    }
    
    /// <summary>
    /// List wrapper over HostFilesetShareSummary items. Every element must carry all seven
    /// mandatory share keys, including filesets, or the whole list fails to parse.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostFilesetShareSummaryListResponse
    {
        [global::Newtonsoft.Json.JsonProperty("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<HostFilesetShareSummary> Data { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostFilesetShareSummaryListResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostFilesetShareSummaryListResponse>(data);
        }
    }
    
    /// <summary>
    /// Host record with fileset summaries, with the same keys and rules as HostFilesetDetail apart
    /// from the element type. Unlike the share summary, its Filesets is optional and starts as
    /// null, so a host payload without the key parses without error.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostFilesetSummary
    {
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("hostname", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Hostname { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("primaryClusterId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PrimaryClusterId { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("operatingSystem", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperatingSystem { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("operatingSystemType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperatingSystemType { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("status", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Status { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("filesets", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<FilesetSummary> Filesets { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostFilesetSummary FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostFilesetSummary>(data);
        }
    }
    
    /// <summary>
    /// List wrapper over HostFilesetSummary items, with the same optional hasMore, data and total
    /// as the other list responses.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostFilesetSummaryListResponse
    {
        [global::Newtonsoft.Json.JsonProperty("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<HostFilesetSummary> Data { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostFilesetSummaryListResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostFilesetSummaryListResponse>(data);
        }
    }
    
    /// <summary>
    /// A flag name paired with a value. Both are mandatory and held as strings, so interpreting the
    /// value as anything other than text is left to the caller.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostFlag
    {
        [global::Newtonsoft.Json.JsonProperty("flag", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Flag { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("value", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Value { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostFlag FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostFlag>(data);
        }
    }
    
    /// <summary>
    /// Request body for adding a host, where only hostname is mandatory. For example, an instance
    /// with Hostname set to "h1" and nothing else serializes to {"hostname":"h1"}, because the null
    /// HasAgent, OrganizationId and NasConfig are omitted.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostRegister
    {
        [global::Newtonsoft.Json.JsonProperty("hostname", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Hostname { get; set; }
    
        /// <summary>
        /// Nullable so that leaving it unset omits the key entirely, which is different from
        /// sending an explicit false.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("hasAgent", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasAgent { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("organizationId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OrganizationId { get; set; }
    
        /// <summary>
        /// Nested NAS settings. This request uses NasConfig, while HostDetail reports
        /// NasBaseConfig, so the two directions use different types.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("nasConfig", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public NasConfig NasConfig { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostRegister FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostRegister>(data);
        }
    }
    
    /// <summary>
    /// Request body for creating a share. hostId, shareType and exportPoint are mandatory;
    /// username, password and domain are optional and omitted while null. This type and
    /// HostShareCredentialDefinition are the only two here with a Password property.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostShareCreate
    {
        [global::Newtonsoft.Json.JsonProperty("hostId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string HostId { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("shareType", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public ShareType ShareType { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("exportPoint", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ExportPoint { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("username", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Username { get; set; }
    
        /// <summary>
        /// ToJson includes the password whenever it is non-null, so the resulting string contains
        /// the credential.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("password", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Password { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("domain", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Domain { get; set; }
    
    
        /// <summary>
        /// A null HostId or ExportPoint makes this throw JsonSerializationException, because both
        /// are Required.Always. ShareType is always written, as its member name.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostShareCreate FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostShareCreate>(data);
        }
    }
    
    /// <summary>
    /// Credential input for a host's shares. hostId and username are mandatory, password and domain
    /// are optional. An empty string satisfies the mandatory rules, but null does not.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostShareCredentialDefinition
    {
        [global::Newtonsoft.Json.JsonProperty("hostId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string HostId { get; set; }
    
        /// <summary>
        /// Mandatory here, although username is optional on the share records themselves.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("username", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Username { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("password", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Password { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("domain", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Domain { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostShareCredentialDefinition FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostShareCredentialDefinition>(data);
        }
    }
    
    /// <summary>
    /// Credential as read back: the keys of HostShareCredentialDefinition without password. JSON
    /// written by a definition's ToJson can therefore be parsed by this type's FromJson, with the
    /// password key ignored as an unknown member under default settings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostShareCredentialDetail
    {
        [global::Newtonsoft.Json.JsonProperty("hostId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string HostId { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("username", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Username { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("domain", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Domain { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostShareCredentialDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostShareCredentialDetail>(data);
        }
    }
    
    /// <summary>
    /// List wrapper over HostShareCredentialDetail items. Its Data is null, not empty, when the key
    /// is absent.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostShareCredentialDetailListResponse
    {
        [global::Newtonsoft.Json.JsonProperty("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<HostShareCredentialDetail> Data { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static HostShareCredentialDetailListResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostShareCredentialDetailListResponse>(data);
        }
    }
    
    /// <summary>
    /// Share record without filesets: the keys of HostFilesetShareDetail minus filesets, leaving
    /// six mandatory keys. Because unknown keys are ignored, JSON for a HostFilesetShareDetail also
    /// parses as a HostShareDetail and the filesets are dropped. The reverse fails, because
    /// filesets is mandatory there.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostShareDetail
    {
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("hostId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("hostname", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Hostname { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("shareType", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public ShareType ShareType { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("exportPoint", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ExportPoint { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("status", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Status { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("primaryClusterId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("username", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Username { get; set; }
    
        [global::Newtonsoft.Json.JsonProperty("domain", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Domain { get; set; }
    
    
        /// <summary>
        /// Throws if any of the five mandatory string properties is null. ShareType is always
        /// present in the output as a string.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>
        /// Parsing requires all six mandatory keys to be present and non-null. Any extra keys, such
        /// as filesets or password, are skipped.
        /// </summary>
        public static HostShareDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostShareDetail>(data);
        }
    }
}
