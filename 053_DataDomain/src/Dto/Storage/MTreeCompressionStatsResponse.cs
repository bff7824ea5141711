/*
 * Maps mtree compression statistics, a list stored under the JSON key mtree_compression_info_3_0
 * with one entry per tier and epoch window.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataDomain.Dto.Storage
{
    public class MTreeCompressionStatsResponse
    {
        [JsonProperty("mtree_compression_info_3_0")]
        public List<MtreeCompressionInfo30> MtreeCompressionInfo { get; set; }
    }

    public class MtreeCompressionInfo30
    {
        [JsonProperty("tier")]
        public string Tier { get; set; }

        /// <summary>
        /// Epochs are doubles here, unlike the int epochs in CleaningDates, so fractional values
        /// deserialize.
        /// </summary>
        [JsonProperty("start_epoch")]
        public double StartEpoch { get; set; }

        [JsonProperty("end_epoch")]
        public double EndEpoch { get; set; }

        /// <summary>
        /// The byte totals are nullable, so a missing or null value stays null. The factor and
        /// percentage members below default to 0 in that case instead.
        /// </summary>
        [JsonProperty("pre_compression_in_bytes")]
        public double? PreCompressionInBytes { get; set; }

        [JsonProperty("post_compression_in_bytes")]
        public double? PostCompressionInBytes { get; set; }

        [JsonProperty("local_compression_factor")]
        public double LocalCompressionFactor { get; set; }

        [JsonProperty("global_compression_factor")]
        public double GlobalCompressionFactor { get; set; }

        [JsonProperty("total_compression_factor")]
        public double TotalCompressionFactor { get; set; }

        [JsonProperty("reduction_in_percentage")]
        public double ReductionInPercentage { get; set; }
    }
}
