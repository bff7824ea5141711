/*
 * Wraps one alerts page: paging metadata plus the AlertDto items read from entities.
 */
using Selrifen.ManagedAPI;
using Nutanix.Api.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Nutanix.Api.ResponseModels
{
    public class AlertRsp
    {
        [JsonProperty("metadata")]
        public MetadataDto Metadata { get; set; }
        [JsonProperty("entities")]
        public List<AlertDto> Entities { get; set; }
    }
}
