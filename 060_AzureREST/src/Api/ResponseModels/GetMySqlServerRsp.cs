/*
 * MySQL server list; the value array maps onto Servers, which stays empty when the key is absent.
 */
using System.Collections.Generic;
using AzureREST.Api.Dto;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetMySqlServerRsp
    {
        [JsonProperty("value")]
        public List<MySqlServerDto> Servers { get; set; } = new List<MySqlServerDto>();
    }
}
