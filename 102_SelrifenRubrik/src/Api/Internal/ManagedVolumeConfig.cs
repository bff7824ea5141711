#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// Information for configuring a managed volume.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeConfig
    {
        /// <summary>
        /// Gets or sets the name of the managed volume.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the number of channels that the managed volume supports.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numChannels", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Range(0, 2147483647)]
        public int NumChannels { get; set; }

        /// <summary>
        /// Must be present. Its hostPatterns must also be present, even if it is an empty array.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("exportConfig", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ManagedVolumeExportConfig ExportConfig { get; set; } = new ManagedVolumeExportConfig();

        /// <summary>
        /// Gets or sets the subnet of the export.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("subnet", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Subnet { get; set; }

        /// <summary>
        /// Gets or sets the size of the managed volume.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("volumeSize", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Range(0d, 2147483647)]
        public long VolumeSize { get; set; }
    
        /// <summary>
        /// Throws when Name is null. Subnet is left out when it is null.
        /// </summary>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>
        /// The Range attributes are not checked during deserialization; they take effect only when
        /// DataAnnotations validation is run. Any value that fits the property type parses.
        /// </summary>
        public static ManagedVolumeConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeConfig>(data);
        }
    }
}
