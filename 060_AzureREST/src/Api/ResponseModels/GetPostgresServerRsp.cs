/*
 * Postgres server list; the JSON value array maps onto Servers, which stays empty when the key is
 * absent.
 */
using System.Collections.Generic;
using AzureREST.Api.Dto;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetPostgresServerRsp
    {
        [JsonProperty("value")]
        public List<PostgresServerDto> Servers { get; set; } = new List<PostgresServerDto>();
    }
}
