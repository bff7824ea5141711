#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// Information for configuring the managed volume export.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeExportConfig
    {
        /// <summary>
        /// Gets or sets the host patterns of the managed volume export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hostPatterns", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> HostPatterns { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        /// <summary>
        /// Gets or sets the node hint.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("nodeHint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> NodeHint { get; set; }
    
        /// <summary>
        /// Writes NodeHint only when it is not null.
        /// </summary>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>
        /// Throws if hostPatterns is missing. A missing nodeHint leaves NodeHint null.
        /// </summary>
        public static ManagedVolumeExportConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeExportConfig>(data);
        }
    }
}
