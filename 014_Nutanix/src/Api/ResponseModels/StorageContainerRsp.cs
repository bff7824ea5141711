/*
 * Wraps one storage containers page: paging metadata plus StorageContainerDto items, held in a
 * public field rather than a property.
 */
using Selrifen.ManagedAPI;
using Nutanix.Api.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Nutanix.Api.ResponseModels
{
    public class StorageContainerRsp
    {
        [JsonProperty("entities")]
        public List<StorageContainerDto> Entities;
        [JsonProperty("metadata")]
        public MetadataDto Metadata { get; set; }
    }
}
