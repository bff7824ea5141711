/*
 * Paging metadata attached to list responses, mapped to camelCase JSON names.
 */
using Newtonsoft.Json;

namespace PowerProtectDM.Api.Dto
{
    public class PageDto
    {
        /// <summary>
        /// The JSON "size" value is read into and written from this property.
        /// </summary>
        [JsonProperty("size")]
        public int Id { get; set; }

        [JsonProperty("number")]
        public int Number { get; set; }

        [JsonProperty("totalPages")]
        public int TotalPages { get; set; }

        [JsonProperty("totalElements")]
        public int TotalElements { get; set; }

        [JsonProperty("queryState")]
        public string QueryState { get; set; }
    }
}
