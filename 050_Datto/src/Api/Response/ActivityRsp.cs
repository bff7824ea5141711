/*
 * One page of activities: the "items" list, the "size" count and the paging cursors used to ask
 * for the next page.
 */
using Datto.Api.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Datto.Api.Response
{
    class ActivityRsp
    {
        [JsonProperty("items")]
        public List<ActivityDto> Activities { get; set; }

        [JsonProperty("size")]
        public int TotalSize { get; set; }

        [JsonProperty("paging")]
        public PagingDto Paging { get; set; }
    }
}
