/*
 * One page of snapshot summaries for paged listing: Data holds the items, and HasMore and Total
 * describe the rest of the result as sent. All three are optional, so FromJson leaves an absent
 * key null and ToJson omits any property still null.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AwsEc2InstanceSnapshotSummaryListResponse
    {
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }

        /// <summary>
        /// A missing or null data key leaves this null, while an empty array gives an empty
        /// collection.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<AwsEc2InstanceSnapshotSummary>? Data { get; set; }

        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static AwsEc2InstanceSnapshotSummaryListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AwsEc2InstanceSnapshotSummaryListResponse>(data)!;
        }
    }
}
