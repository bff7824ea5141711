/*
 * Base for listing responses that carry a "pagination" object with totalPages.
 */
using Datto.Api.Dto;
using Newtonsoft.Json;

namespace Datto.Api.ResponseModels
{
    public class GeneralRsp
    {
        [JsonProperty("pagination")]
        public DattoPagination Pagination { get; set; }
    }
}
