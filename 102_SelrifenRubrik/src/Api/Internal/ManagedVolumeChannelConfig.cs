#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// Information for configuring a managed volume channel.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeChannelConfig
    {
        /// <summary>
        /// Gets or sets the IP address assigned to this channel.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ipAddress", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string IpAddress { get; set; }

        /// <summary>
        /// Gets or sets the mount point for this channel.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mountPoint", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string MountPoint { get; set; }
    
        /// <summary>
        /// Both strings are Required.Always, so serialization throws if either is null. An empty
        /// string is allowed.
        /// </summary>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>
        /// Throws if ipAddress or mountPoint is missing or null.
        /// </summary>
        public static ManagedVolumeChannelConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeChannelConfig>(data);
        }
    }
}
