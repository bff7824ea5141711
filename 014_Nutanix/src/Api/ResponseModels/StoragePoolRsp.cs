/*
 * Wraps one storage pools page: paging metadata plus the StoragePoolDto items read from entities.
 */
using Selrifen.ManagedAPI;
using Nutanix.Api.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Nutanix.Api.ResponseModels
{
    public class StoragePoolRsp
    {
        [JsonProperty("metadata")]
        public MetadataDto Metadata { get; set; }
        [JsonProperty("entities")]
        public List<StoragePoolDto> Entities { get; set; }
    }
}
