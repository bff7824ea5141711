/*
 * Envelopes for paged list responses: each pairs one PageDto with a Content list of items of a
 * single kind. Three are internal to this assembly, while StorageSystemsRsp is public.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using PowerProtectDM.Api.Dto;

namespace PowerProtectDM.Api.ResponseModels
{
    internal class ProtectionPolicyRsp
    {
        public PageDto Page { get; set; }
        public List<ProtectionPolicyDto> Content { get; set; }
    }

    internal class AssetsRsp
    {
        public PageDto Page { get; set; }
        public List<AssetDto> Content { get; set; }
    }

    internal class JobActivitiesRsp
    {
        [JsonProperty("page")]
        public PageDto Page { get; set; }

        /// <summary>
        /// Newtonsoft matches this name case-insensitively when reading, so a lowercase "content"
        /// key also fills it.
        /// </summary>
        [JsonProperty("Content")]
        public List<JobActivityDto> Content { get; set; }
    }

    public class StorageSystemsRsp
    {
        public PageDto Page { get; set; }
        public List<StorageSystemsDto> Content { get; set; }
    }
}
