namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    ///<summary>
    ///Request to verify availability of a SQL MSSQL Host Snappable.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlSnappableId 
    {
        /// <summary>
        /// Id of the MSSQL Host Snappable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snappableId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SnappableId { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static MssqlSnappableId FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlSnappableId>(data);
        }
    
    }

    ///<summary>
    ///Generic information about the NAS configuration.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NasBaseConfig 
    {
        /// <summary>
        /// NAS vendor type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vendorType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VendorType { get; set; }
    
        /// <summary>
        /// NAS management API username.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiUsername", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ApiUsername { get; set; }
    
        /// <summary>
        /// User certificate used to connect to NAS management API.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiCertificate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ApiCertificate { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NasBaseConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NasBaseConfig>(data);
        }
    
    }

    ///<summary>
    ///NAS configuration.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NasConfig 
    {
        /// <summary>
        /// NAS vendor type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vendorType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VendorType { get; set; }
    
        /// <summary>
        /// NAS management API username.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiUsername", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ApiUsername { get; set; }
    
        /// <summary>
        /// NAS management API password.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiPassword", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ApiPassword { get; set; }
    
        /// <summary>
        /// User certificate used to connect to NAS management API.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiCertificate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ApiCertificate { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NasConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NasConfig>(data);
        }
    
    }

    ///<summary>
    ///Network interface information of a Cloud Cluster node.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NetworkInterface 
    {
        [Newtonsoft.Json.JsonProperty("interfaceName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InterfaceName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("node", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Node { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ipAddresses", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> IpAddresses { get; set; } = new System.Collections.ObjectModel.Collection<string>();
    
        [Newtonsoft.Json.JsonProperty("netmask", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Netmask { get; set; }
    
        [Newtonsoft.Json.JsonProperty("interfaceType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public NetworkInterfaceType InterfaceType { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NetworkInterface FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NetworkInterface>(data);
        }
    
    }

    ///<summary>
    ///Network statistics.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NetworkStat 
    {
        [Newtonsoft.Json.JsonProperty("bytesReceived", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<TimeStat> BytesReceived { get; set; } = new System.Collections.ObjectModel.Collection<TimeStat>();
    
        [Newtonsoft.Json.JsonProperty("bytesTransmitted", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<TimeStat> BytesTransmitted { get; set; } = new System.Collections.ObjectModel.Collection<TimeStat>();
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NetworkStat FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NetworkStat>(data);
        }
    
    }

    ///<summary>
    ///Summary of scheduled throttle for a resource.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NetworkThrottleScheduleSummary 
    {
        [Newtonsoft.Json.JsonProperty("throttleLimit", Required = Newtonsoft.Json.Required.Always)]
        public double ThrottleLimit { get; set; }
    
        [Newtonsoft.Json.JsonProperty("startTime", Required = Newtonsoft.Json.Required.Always)]
        public long StartTime { get; set; }
    
        [Newtonsoft.Json.JsonProperty("endTime", Required = Newtonsoft.Json.Required.Always)]
        public long EndTime { get; set; }
    
        [Newtonsoft.Json.JsonProperty("daysOfWeek", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<int> DaysOfWeek { get; set; } = new System.Collections.ObjectModel.Collection<int>();
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NetworkThrottleScheduleSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NetworkThrottleScheduleSummary>(data);
        }
    
    }

    ///<summary>
    ///Summary of network throttling for a resource.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NetworkThrottleSummary 
    {
        [Newtonsoft.Json.JsonProperty("resourceId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public NetworkThrottleResourceId ResourceId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("defaultThrottleLimit", Required = Newtonsoft.Json.Required.Always)]
        public double DefaultThrottleLimit { get; set; }
    
        [Newtonsoft.Json.JsonProperty("scheduledThrottles", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<NetworkThrottleScheduleSummary> ScheduledThrottles { get; set; } = new System.Collections.ObjectModel.Collection<NetworkThrottleScheduleSummary>();
    
        [Newtonsoft.Json.JsonProperty("isEnabled", Required = Newtonsoft.Json.Required.Always)]
        public bool IsEnabled { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NetworkThrottleSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NetworkThrottleSummary>(data);
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NetworkThrottleSummaryListResponse 
    {
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<NetworkThrottleSummary> Data { get; set; }
    
        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NetworkThrottleSummaryListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NetworkThrottleSummaryListResponse>(data);
        }
    
    }

    ///<summary>
    ///Network throttling parameters to update.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NetworkThrottleUpdate 
    {
        [Newtonsoft.Json.JsonProperty("defaultThrottleLimit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? DefaultThrottleLimit { get; set; }
    
        [Newtonsoft.Json.JsonProperty("scheduledThrottles", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<NetworkThrottleScheduleSummary> ScheduledThrottles { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsEnabled { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NetworkThrottleUpdate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NetworkThrottleUpdate>(data);
        }
    
    }

    ///<summary>
    ///A definition for an NFS export.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NfsLocationCreationDefinition 
    {
        /// <summary>
        /// A host or IP address where the NFS export is hosted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Host { get; set; }
    
        /// <summary>
        /// The path to the NFS export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("exportDir", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ExportDir { get; set; }
    
        /// <summary>
        /// The NFS version: 3 or 4.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("nfsVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NfsVersion { get; set; }
    
        /// <summary>
        /// NFS 4 authentication type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("authType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AuthType { get; set; }
    
        /// <summary>
        /// A comma separated list of additional NFS Options.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("otherNfsOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OtherNfsOptions { get; set; }
    
        /// <summary>
        /// File Lock period in seconds.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fileLockPeriodInSeconds", Required = Newtonsoft.Json.Required.Always)]
        public long FileLockPeriodInSeconds { get; set; }
    
        /// <summary>
        /// A bucket to map this export to.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bucket", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bucket { get; set; }
    
        /// <summary>
        /// The name of the NFS export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// true, if consolidation is enabled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isConsolidationEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsConsolidationEnabled { get; set; }
    
        /// <summary>
        /// Password for encrypting data
        /// </summary>
        [Newtonsoft.Json.JsonProperty("encryptionPassword", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EncryptionPassword { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NfsLocationCreationDefinition FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NfsLocationCreationDefinition>(data);
        }
    
    }

    ///<summary>
    ///A definition for an NFS export.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NfsLocationDefinition 
    {
        /// <summary>
        /// A host or IP address where the NFS export is hosted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Host { get; set; }
    
        /// <summary>
        /// The path to the NFS export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("exportDir", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ExportDir { get; set; }
    
        /// <summary>
        /// The NFS version: 3 or 4.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("nfsVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NfsVersion { get; set; }
    
        /// <summary>
        /// NFS 4 authentication type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("authType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AuthType { get; set; }
    
        /// <summary>
        /// A comma separated list of additional NFS Options.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("otherNfsOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OtherNfsOptions { get; set; }
    
        /// <summary>
        /// File Lock period in seconds.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fileLockPeriodInSeconds", Required = Newtonsoft.Json.Required.Always)]
        public long FileLockPeriodInSeconds { get; set; }
    
        /// <summary>
        /// A bucket to map this export to.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bucket", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bucket { get; set; }
    
        /// <summary>
        /// The name of the NFS export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// true, if consolidation is enabled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isConsolidationEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsConsolidationEnabled { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NfsLocationDefinition FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NfsLocationDefinition>(data);
        }
    
    }

    ///<summary>
    ///NFS Location detail.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NfsLocationDetail 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        /// <summary>
        /// The space available on the external storage location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("availableSpace", Required = Newtonsoft.Json.Required.Always)]
        public long AvailableSpace { get; set; }
    
        [Newtonsoft.Json.JsonProperty("definition", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public NfsLocationDefinition Definition { get; set; } = new NfsLocationDefinition();
    
        [Newtonsoft.Json.JsonProperty("readerLocationSummary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ReaderLocationSummary ReaderLocationSummary { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NfsLocationDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NfsLocationDetail>(data);
        }
    
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NfsLocationDetailListResponse 
    {
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<NfsLocationDetail> Data { get; set; }
    
        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NfsLocationDetailListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NfsLocationDetailListResponse>(data);
        }
    
    }

    ///<summary>
    ///A specification containing reconnection parameters for an NFS exports.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NfsLocationReconnectSpec 
    {
        /// <summary>
        /// A host or IP address where the NFS export is hosted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Host { get; set; }
    
        /// <summary>
        /// The path to the NFS export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("exportDir", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ExportDir { get; set; }
    
        /// <summary>
        /// The NFS version: 3 or 4.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("nfsVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NfsVersion { get; set; }
    
        /// <summary>
        /// NFS 4 authentication type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("authType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AuthType { get; set; }
    
        /// <summary>
        /// A comma separated list of additional NFS Options.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("otherNfsOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OtherNfsOptions { get; set; }
    
        /// <summary>
        /// A bucket on the NFS export to map this export to.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bucket", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bucket { get; set; }
    
        /// <summary>
        /// File Lock period in seconds.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fileLockPeriodInSeconds", Required = Newtonsoft.Json.Required.Always)]
        public long FileLockPeriodInSeconds { get; set; }
    
        /// <summary>
        /// New name for NFS location.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// Password to decrypt the data to be ingested.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("encryptionPassword", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EncryptionPassword { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NfsLocationReconnectSpec FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NfsLocationReconnectSpec>(data);
        }
    
    }

    ///<summary>
    ///Update information for a NFS export.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NfsLocationUpdate 
    {
        /// <summary>
        /// A host or IP address where the NFS export is hosted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Host { get; set; }
    
        /// <summary>
        /// The path to the NFS export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("exportDir", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExportDir { get; set; }
    
        /// <summary>
        /// The NFS version: 3 or 4.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("nfsVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NfsVersion { get; set; }
    
        /// <summary>
        /// NFS 4 authentication type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("authType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AuthType { get; set; }
    
        /// <summary>
        /// File Lock period in seconds.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fileLockPeriodInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? FileLockPeriodInSeconds { get; set; }
    
        /// <summary>
        /// The name of the NFS export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        /// <summary>
        /// true, if consolidation is enabled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isConsolidationEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsConsolidationEnabled { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NfsLocationUpdate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NfsLocationUpdate>(data);
        }
    
    }

    ///<summary>
    ///Request to connect an NFS export to a cluster.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NfsReaderConnectDefinition 
    {
        /// <summary>
        /// The host where the export is hosted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Host { get; set; }
    
        /// <summary>
        /// The export path.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("exportDir", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ExportDir { get; set; }
    
        /// <summary>
        /// The NFS version of the export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("nfsVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NfsVersion { get; set; }
    
        /// <summary>
        /// The auth type of the export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("authType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AuthType { get; set; }
    
        /// <summary>
        /// A comma separated list of NFS mount options.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("otherNfsOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OtherNfsOptions { get; set; }
    
        /// <summary>
        /// The bucket on the export to connect to.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bucket", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bucket { get; set; }
    
        /// <summary>
        /// The file lock period in seconds.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fileLockPeriodInSeconds", Required = Newtonsoft.Json.Required.Always)]
        public long FileLockPeriodInSeconds { get; set; }
    
        /// <summary>
        /// The name of the export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// The encryption password for the data on the export bucket.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("encryptionPassword", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EncryptionPassword { get; set; }
    
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static NfsReaderConnectDefinition FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NfsReaderConnectDefinition>(data);
        }
    
    }
}
