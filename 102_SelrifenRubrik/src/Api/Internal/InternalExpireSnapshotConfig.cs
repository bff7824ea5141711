namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class InternalExpireSnapshotConfig
    {
        /// <summary>
        /// Snapshot ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SnapshotId { get; set; }

        /// <summary>
        /// ID of the Cloud location if expiring a cloud snapshot
        /// </summary>
        [Newtonsoft.Json.JsonProperty("locationId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LocationId { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static InternalExpireSnapshotConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<InternalExpireSnapshotConfig>(data);
        }
    }
}
