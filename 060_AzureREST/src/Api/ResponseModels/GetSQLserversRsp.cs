/*
 * SQL server list; the value array maps onto Servers, which stays empty when the key is absent.
 */
using System.Collections.Generic;
using AzureREST.Api.Dto;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetSQLserversRsp
    {
        [JsonProperty("value")]
        public List<ServerDto> Servers { get; set; } = new List<ServerDto>();
    }
}
