/*
 * Four SQL list responses, for databases, restore points, retention policies and backups, each
 * mapping the value array onto its list. None is initialized, so a missing value key leaves null.
 */
using System.Collections.Generic;
using AzureREST.Api.Dto;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetSQLDatabasesRsp
    {
        [JsonProperty("value")]
        public List<DatabaseDto> Databases { get; set; }
    }

    public class GetSQLRestorePointsRsp
    {
        [JsonProperty("value")]
        public List<RestorePointDto> RestorePoints { get; set; }
    }

    public class GetSQLRetentionPoliciesRsp
    {
        [JsonProperty("value")]
        public List<RetentionPolicyDto> RetentionPolicies { get; set; }
    }

    public class GetSQLBackupRsp
    {
        [JsonProperty("value")]
        public List<SqlBackupDto> SqlBackups { get; set; }
    }
}
