/*
 * Wraps one virtual disks page: paging metadata plus the DiskDto items read from entities.
 */
using Selrifen.ManagedAPI;
using Nutanix.Api.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Nutanix.Api.ResponseModels
{
    public class DiskRsp
    {
        [JsonProperty("metadata")]
        public MetadataDto Metadata { get; set; }
        [JsonProperty("entities")]
        public List<DiskDto> Entities { get; set; }
    }
}
