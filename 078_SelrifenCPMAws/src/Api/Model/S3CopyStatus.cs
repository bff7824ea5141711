using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Selrifen.CPMAws.Api.Model
{
    /// <summary>
    /// Status is nullable, so a missing "status" key deserializes to null rather than the first
    /// enum value.
    /// </summary>
    public class S3CopyStatus
    {
        /// <summary>
        ///     Gets or Sets Status
        /// </summary>
        [JsonProperty("status", ItemConverterType = typeof(StringEnumConverter))]
        public CopyStatuses? Status { get; set; }

        /// <summary>
        ///     Gets or Sets ProgressPercent
        /// </summary>
        [JsonProperty("progress_percent")]
        public string ProgressPercent { get; set; }
    }
}
