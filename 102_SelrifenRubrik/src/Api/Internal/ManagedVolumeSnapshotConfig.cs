/*
 * Wraps an optional BaseOnDemandSnapshotConfig under the retentionConfig key for a snapshot
 * request and converts it to and from JSON.
 */
#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// Parameters for Managed Volume snapshot
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeSnapshotConfig
    {
        /// <summary>
        /// Left null unless set, and a null value is omitted. A fresh instance therefore serializes
        /// to {}, and input without retentionConfig deserializes with this still null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("retentionConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public BaseOnDemandSnapshotConfig RetentionConfig { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static ManagedVolumeSnapshotConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeSnapshotConfig>(data);
        }
    }
}
