using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>Details of a mount</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MountDetail
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("snapshotDate", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset SnapshotDate { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("vmId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VmId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("vmName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VmName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("virtualMachine", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public VirtualMachineSummary VirtualMachine { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("powerStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PowerStatus { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("host", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public VmwareHostSummary Host { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isReady", Required = Newtonsoft.Json.Required.Always)]
        public bool IsReady { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("mountRequestId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MountRequestId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("unmountRequestId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UnmountRequestId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("datastoreName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DatastoreName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("datastoreReady", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? DatastoreReady { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("createDatastoreOnlyMount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? CreateDatastoreOnlyMount { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MountDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MountDetail>(data);
        }
    }
}
