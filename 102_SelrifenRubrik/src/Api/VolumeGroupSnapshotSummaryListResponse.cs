namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class VolumeGroupSnapshotSummaryListResponse
    {
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Internal.VolumeGroupSnapshotSummary> Data { get; set; } = new System.Collections.ObjectModel.Collection<Internal.VolumeGroupSnapshotSummary>();
    }
}
