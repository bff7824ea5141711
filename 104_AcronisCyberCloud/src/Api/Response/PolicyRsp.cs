/*
 * Deserialisation target whose policy array becomes a list of PolicyDto.
 */
using AcronisCyberCloud.Api.Dto;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace AcronisCyberCloud.Api.Response
{
   internal class PolicyRsp
    {
        [JsonProperty("policy")]
        public List<PolicyDto> Policy { get; set; }
    }
}
