/*
 * Deserialisation target for one page of activities, holding the items, the size field and the
 * paging cursor.
 */
using AcronisCyberCloud.Api.Dto;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace AcronisCyberCloud.Api.Response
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
