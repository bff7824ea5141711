using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>Common options applicable to any mount or export snapshot job.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MountExportSnapshotJobCommonOptions
    {
        [Newtonsoft.Json.JsonPropertyAttribute("vmName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string VmName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("disableNetwork", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? DisableNetwork { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("removeNetworkDevices", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? RemoveNetworkDevices { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("powerOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? PowerOn { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("keepMacAddresses", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? KeepMacAddresses { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MountExportSnapshotJobCommonOptions FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MountExportSnapshotJobCommonOptions>(data);
        }
    }
}
