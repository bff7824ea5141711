/*
 * Holds the "totalPages" count of a paged listing.
 */
using Newtonsoft.Json;

namespace Datto.Api.Dto
{
    public class DattoPagination
    {
        [JsonProperty("totalPages")]
        public int TotalPages { get; set; }
    }
}
