/*
 * One page of activities: the items list, the total size, and paging data whose cursor
 * RestApiClient reads to request the next page.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using AcronisCyberProtect.Api.Dto;

namespace AcronisCyberProtect.Api.Response
{
    internal class ActivityRsp
    {
        [JsonProperty("items")]
        public List<ActivityDto> Activities { get; set; }

        [JsonProperty("size")]
        public int TotalSize { get; set; }

        [JsonProperty("paging")]
        public PagingDto Paging { get; set; }
    }
}
