/*
 * Two Postgres backup list shapes that read the same value key into different element types.
 * Neither list is initialized, so an absent key leaves null.
 */
using System.Collections.Generic;
using AzureREST.Api.Dto;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetStrPostgresBackupRsp
    {
        [JsonProperty("value")]
        public List<PostgresStrBackupDto> PostgresBackups { get; set; }
    }

    public class GetLtrPostgresBackupRsp
    {
        [JsonProperty("value")]
        public List<PostgresLtrBackupDto> PostgresBackups { get; set; }
    }

}
