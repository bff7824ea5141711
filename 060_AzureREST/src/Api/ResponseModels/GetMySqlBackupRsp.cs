/*
 * MySQL backup list; the value array maps onto MySqlBackups, which stays null when the key is
 * absent.
 */
using System.Collections.Generic;
using AzureREST.Api.Dto;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetMySqlBackupRsp
    {
        [JsonProperty("value")]
        public List<MySqlBackupDto> MySqlBackups { get; set; }
    }
}
