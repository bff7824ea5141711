/*
 * Two deserialisation targets that read an items array, either as child tenant ID strings or as
 * TenantDto objects.
 */
using System.Collections.Generic;
using AcronisCyberCloud.Api.Dto;
using Newtonsoft.Json;

namespace AcronisCyberCloud.Api.Response
{
    internal class ChildTenantsRsp
    {
        [JsonProperty("items")]
        public List<string> ChildrenId { get; set; }
    }

    internal class TenantRsp
    {
        [JsonProperty("items")]
        public List<TenantDto> Tenants { get; set; }
    }
}
