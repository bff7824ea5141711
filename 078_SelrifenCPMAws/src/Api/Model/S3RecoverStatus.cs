using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Selrifen.CPMAws.Api.Model
{
    /// <summary>
    /// Status is non-nullable, so a missing key yields the enum's default value.
    /// </summary>
    public class S3RecoverStatus
    {
        /// <summary>
        /// Gets or Sets ProgressPercent
        /// </summary>
        [JsonProperty("progress_percent")]
        public string ProgressPercent { get; set; }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonProperty("status", ItemConverterType = typeof(StringEnumConverter))]
        public S3RecoverStatuses Status { get; set; }
    }
}
