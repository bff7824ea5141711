/*
 * Models the error and metadata blocks that appear beside results. Nullable ints keep an omitted
 * field as null instead of 0.
 */
using Newtonsoft.Json;

namespace InfiniGuard.Dto
{
    public sealed class ApiError
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("reasons")]
        public System.Collections.Generic.List<string> Reasons { get; set; }

        /// <summary>
        /// JObject holds the details as raw JSON because no fixed shape is declared.
        /// </summary>
        [JsonProperty("details")]
        public Newtonsoft.Json.Linq.JObject Details { get; set; }

        [JsonProperty("status")]
        public int? Status { get; set; }
    }

    public sealed class ApiMetadata
    {
        /// <summary>
        /// Not nullable, so a missing ready field reads as false.
        /// </summary>
        [JsonProperty("ready")]
        public bool Ready { get; set; }

        [JsonProperty("number_of_objects")]
        public int? NumberOfObjects { get; set; }

        [JsonProperty("total")]
        public int? Total { get; set; }

        [JsonProperty("page_size")]
        public int? PageSize { get; set; }

        [JsonProperty("pages_total")]
        public int? PagesTotal { get; set; }

        [JsonProperty("page")]
        public int? Page { get; set; }
    }
}
