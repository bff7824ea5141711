namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>
    /// A copy of the ClusterCompute object from the Datacenter, does not include hierarchy
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ComputeClusterDetail 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("datacenterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string DatacenterId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("hosts", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<VmwareHostSummary> Hosts { get; set; } = new System.Collections.ObjectModel.Collection<VmwareHostSummary>();
    
        [Newtonsoft.Json.JsonProperty("virtualMachines", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<VirtualMachineSummary> VirtualMachines { get; set; } = new System.Collections.ObjectModel.Collection<VirtualMachineSummary>();
    
        [Newtonsoft.Json.JsonProperty("moid", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Moid { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ComputeClusterDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ComputeClusterDetail>(data);
        }
    }

    /// <summary>
    /// A copy of the ClusterCompute object from the Datacenter, does not include hierarchy
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ComputeClusterSummary 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("datacenterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string DatacenterId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ComputeClusterSummary FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ComputeClusterSummary>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ComputeClusterSummaryListResponse 
    {
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ComputeClusterSummary> Data { get; set; }
    
        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ComputeClusterSummaryListResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ComputeClusterSummaryListResponse>(data);
        }
    }

    /// <summary>
    /// The configuration including the Snappable ID of the Snappable associated with the corrupt Snapshot and the corrupt Snapshot chain's ID.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CorruptSnapshotChainConfig 
    {
        [Newtonsoft.Json.JsonProperty("snappableId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SnappableId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("corruptSnapshotId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string CorruptSnapshotId { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static CorruptSnapshotChainConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CorruptSnapshotChainConfig>(data);
        }
    }

    /// <summary>
    /// The table row count.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CountResponse 
    {
        [Newtonsoft.Json.JsonProperty("count", Required = Newtonsoft.Json.Required.Always)]
        public long Count { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static CountResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CountResponse>(data);
        }
    }

    /// <summary>
    /// Instantiate a cloud instance request.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CreateCloudInstanceRequest 
    {
        [Newtonsoft.Json.JsonProperty("source", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))] 
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public CloudInstanceSource Source { get; set; }
    
        [Newtonsoft.Json.JsonProperty("snappableId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SnappableId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("snapshotId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SnapshotId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("imageId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ImageId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("instantiateLocationId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstantiateLocationId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("instanceType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstanceType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("securityGroup", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SecurityGroup { get; set; }
    
        [Newtonsoft.Json.JsonProperty("subnet", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Subnet { get; set; }
    
        [Newtonsoft.Json.JsonProperty("virtualNetwork", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VirtualNetwork { get; set; }
    
        [Newtonsoft.Json.JsonProperty("resourceGroup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ResourceGroup { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static CreateCloudInstanceRequest FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CreateCloudInstanceRequest>(data);
        }
    }

    /// <summary>
    /// Parameter for vApp creation.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CreateNewVappParams 
    {
        /// <summary>
        /// Name of the new vApp.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// Org VDC ID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orgVdcId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string OrgVdcId { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static CreateNewVappParams FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CreateNewVappParams>(data);
        }
    }

    /// <summary>
    /// Params for creating a vApp network.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CreateVappNetworkParams 
    {
        /// <summary>
        /// Name of the new vApp network.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// Rubrik ID of the network to nest the new vApp network.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("parentNetworkId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParentNetworkId { get; set; }
    
        /// <summary>
        /// True if the created network is connected to a router.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isDeployed", Required = Newtonsoft.Json.Required.Always)]
        public bool IsDeployed { get; set; }
    
        /// <summary>
        /// New name for the vApp snapshot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("newName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NewName { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static CreateVappNetworkParams FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CreateVappNetworkParams>(data);
        }
    }

    /// <summary>
    /// A detailed returns the object of a datacenter
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataCenterDetail 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("vcenterId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VcenterId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("objectType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ObjectType { get; set; }
    
        /// <summary>
        /// Managed Object Reference
        /// </summary>
        [Newtonsoft.Json.JsonProperty("moid", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Moid { get; set; }
    
        [Newtonsoft.Json.JsonProperty("hosts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<VmwareHostSummary> Hosts { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dataStores", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<DataStoreSummary> DataStores { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static DataCenterDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DataCenterDetail>(data);
        }
    }

    /// <summary>
    /// A copy of the DataCenter object
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataCenterSummary 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("vcenterId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VcenterId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static DataCenterSummary FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DataCenterSummary>(data);
        }
    }

    /// <summary>
    /// Connection status of each RVM or cluster to a data location.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataLocationEndpointStatus 
    {
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always)]
        public int Status { get; set; }
    
        [Newtonsoft.Json.JsonProperty("message", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Message { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static DataLocationEndpointStatus FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DataLocationEndpointStatus>(data);
        }
    }

    /// <summary>
    /// A data location teardown operation request.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataLocationTeardownRequest 
    {
        [Newtonsoft.Json.JsonProperty("dataLocationId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string DataLocationId { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static DataLocationTeardownRequest FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DataLocationTeardownRequest>(data);
        }
    }

    /// <summary>
    /// Represents the Archive/Replication location usage in terms of number of bytes archived/downloaded for a given location
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataLocationUsage 
    {
        /// <summary>
        /// Id of the location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("locationId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string LocationId { get; set; }
    
        /// <summary>
        /// Number of bytes downloaded to the location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dataDownloaded", Required = Newtonsoft.Json.Required.Always)]
        public long DataDownloaded { get; set; }
    
        /// <summary>
        /// Number of bytes archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dataArchived", Required = Newtonsoft.Json.Required.Always)]
        public long DataArchived { get; set; }
    
        /// <summary>
        /// Number of Worklload VMs archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numVMsArchived", Required = Newtonsoft.Json.Required.Always)]
        public int NumVMsArchived { get; set; }
    
        /// <summary>
        /// Number of Worklload Filesets archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numFilesetsArchived", Required = Newtonsoft.Json.Required.Always)]
        public int NumFilesetsArchived { get; set; }
    
        /// <summary>
        /// Number of Linux Filesets archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numLinuxFilesetsArchived", Required = Newtonsoft.Json.Required.Always)]
        public int NumLinuxFilesetsArchived { get; set; }
    
        /// <summary>
        /// Number of Windows Filesets archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numWindowsFilesetsArchived", Required = Newtonsoft.Json.Required.Always)]
        public int NumWindowsFilesetsArchived { get; set; }
    
        /// <summary>
        /// Number of Share Filesets archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numShareFilesetsArchived", Required = Newtonsoft.Json.Required.Always)]
        public int NumShareFilesetsArchived { get; set; }
    
        /// <summary>
        /// Number of MSSQL Database archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numMssqlDbsArchived", Required = Newtonsoft.Json.Required.Always)]
        public int NumMssqlDbsArchived { get; set; }
    
        /// <summary>
        /// Number of Hyper-V VMs archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numHypervVmsArchived", Required = Newtonsoft.Json.Required.Always)]
        public int NumHypervVmsArchived { get; set; }
    
        /// <summary>
        /// Number of Nutanix VMs archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numNutanixVmsArchived", Required = Newtonsoft.Json.Required.Always)]
        public int NumNutanixVmsArchived { get; set; }
    
        /// <summary>
        /// Number of Managed Volumes archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numManagedVolumesArchived", Required = Newtonsoft.Json.Required.Always)]
        public int NumManagedVolumesArchived { get; set; }
    
        /// <summary>
        /// Number of Storage Array VolumeGroups archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numStorageArrayVolumeGroupsArchived", Required = Newtonsoft.Json.Required.Always)]
        public int NumStorageArrayVolumeGroupsArchived { get; set; }
    
        /// <summary>
        /// Number of Windows VolumeGroups archived to this location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numWindowsVolumeGroupsArchived", Required = Newtonsoft.Json.Required.Always)]
        public int NumWindowsVolumeGroupsArchived { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static DataLocationUsage FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DataLocationUsage>(data);
        }
    }

    /// <summary>
    /// Details of the response to a Data Location usage query.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataLocationUsageListResponse 
    {
        /// <summary>
        /// Does response have more records
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<DataLocationUsage> Data { get; set; }
    
        /// <summary>
        /// Total number of Data Locations
        /// </summary>
        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static DataLocationUsageListResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DataLocationUsageListResponse>(data);
        }
    }
}
