/*
 * Wraps one events page: paging metadata plus the EventDto items read from entities.
 */
using Selrifen.ManagedAPI;
using Nutanix.Api.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Nutanix.Api.ResponseModels
{
    internal class EventRsp
    {
        [JsonProperty("metadata")]
        public MetadataDto Metadata { get; set; }
        [JsonProperty("entities")]
        public List<EventDto> Entities { get; set; }
    }
}
