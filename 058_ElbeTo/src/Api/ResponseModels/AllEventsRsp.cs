/*
 * One page of events. Paging here uses a nextPageExists string and a tracker value instead of a
 * page token.
 */
using System.Collections.Generic;
using ElbeTo.Api.Dto;
using Newtonsoft.Json;

namespace ElbeTo.Api.ResponseModels
{
    public class AllEventsRsp
    {
        [JsonProperty("nextPageExists")]
        public string NextPageExists { get; set; }

        [JsonProperty("tracker")]
        public string Tracker { get; set; }

        [JsonProperty("events")]
        public List<EventDto> Events { get; set; }
    }
}
