using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>Request to update a managed volume.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeUpdate
    {
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("volumeSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.Range(0d, 2147483647d)]
        public long? VolumeSize { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("config", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ManagedVolumeExportConfig Config { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static ManagedVolumeUpdate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeUpdate>(data);
        }
    }
}
