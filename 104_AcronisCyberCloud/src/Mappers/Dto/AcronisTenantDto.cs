/*
 * Pairs one tenant's details with the ids of its child tenants, serialized as "TenantDetail" and
 * "ChildTenants".
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using AcronisCyberCloud.Api.Dto;

namespace AcronisCyberCloud.Mappers.Dto
{
    public class AcronisTenantDto
    {
        [JsonProperty("TenantDetail")]
        public TenantDto TenantDetail { get; set; }
        [JsonProperty("ChildTenants")]
        public List<string> ChildrenId { get; set; }
    }
}
