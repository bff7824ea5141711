namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class InternalSnapshotArchiveGarbageCollectStatusConfig
    {
        [Newtonsoft.Json.JsonProperty("snapshotDateTuples", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Collections.Generic.ICollection<string> SnapshotDateTuples { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        /// <summary>
        /// ID of the snappable
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snappableId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SnappableId { get; set; }

        /// <summary>
        /// ID of the Cloud location
        /// </summary>
        [Newtonsoft.Json.JsonProperty("locationId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string LocationId { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static InternalSnapshotArchiveGarbageCollectStatusConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<InternalSnapshotArchiveGarbageCollectStatusConfig>(data);
        }
    }
}
