
namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable 108 // Member hides inherited member (no 'new' specified)

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VmwareVmMountSummary 
    {

        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("snapshotDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? SnapshotDate { get; set; }

        [Newtonsoft.Json.JsonProperty("vmId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VmId { get; set; }

        [Newtonsoft.Json.JsonProperty("vmName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VmName { get; set; }

        [Newtonsoft.Json.JsonProperty("virtualMachine", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VirtualMachineSummary VirtualMachine { get; set; }

        [Newtonsoft.Json.JsonProperty("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }

        [Newtonsoft.Json.JsonProperty("hostName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostName { get; set; }

        [Newtonsoft.Json.JsonProperty("isReady", Required = Newtonsoft.Json.Required.Always)]
        public bool IsReady { get; set; }

        [Newtonsoft.Json.JsonProperty("isPreserveMoid", Required = Newtonsoft.Json.Required.Always)]
        public bool IsPreserveMoid { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldRollback", Required = Newtonsoft.Json.Required.Always)]
        public bool ShouldRollback { get; set; }

        [Newtonsoft.Json.JsonProperty("mountRequestId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MountRequestId { get; set; }

        [Newtonsoft.Json.JsonProperty("unmountRequestId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UnmountRequestId { get; set; }

        [Newtonsoft.Json.JsonProperty("datastoreName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DatastoreName { get; set; }

        [Newtonsoft.Json.JsonProperty("datastoreReady", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DatastoreReady { get; set; }

        [Newtonsoft.Json.JsonProperty("createDatastoreOnlyMount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CreateDatastoreOnlyMount { get; set; }

        public string ToJson()
        {
            return global::Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static VmwareVmMountSummary FromJson(string data)
        {
            return global::Newtonsoft.Json.JsonConvert.DeserializeObject<VmwareVmMountSummary>(data);
        }
    
    }

    #pragma warning restore 108
}
