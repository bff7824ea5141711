/*
 * Describes an export through its channel list, its ManagedVolumeExportConfig and an active flag,
 * all three required in JSON. Both reference properties start non-null, so a fresh instance
 * serializes as channels [], config {"hostPatterns":[]} and isActive false, with the null nodeHint
 * dropped.
 */
#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// Managed Volume Export info.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeExport
    {
        /// <summary>
        /// Each channel is read with ManagedVolumeChannelConfig's rules, which require ipAddress
        /// and mountPoint.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("channels", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<ManagedVolumeChannelConfig> Channels { get; set; } = new System.Collections.ObjectModel.Collection<ManagedVolumeChannelConfig>();

        [Newtonsoft.Json.JsonProperty("config", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ManagedVolumeExportConfig Config { get; set; } = new ManagedVolumeExportConfig();

        /// <summary>
        /// A missing isActive key fails FromJson, even though the C# default would be false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isActive", Required = Newtonsoft.Json.Required.Always)]
        public bool IsActive { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static ManagedVolumeExport FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeExport>(data);
        }
    }
}
