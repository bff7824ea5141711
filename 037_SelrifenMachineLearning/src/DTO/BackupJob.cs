/*
 * Binds a backup job's server, client, target, level, policy, model type and local job time from
 * JSON. The time uses the key JobDatetimeLocal, unlike the snake_case keys, and MissedBackupJob
 * and MissedTargetDay build on this class.
 */
using System;
using Common;
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DTO
{
    public class BackupJob
    {
        [JsonProperty("server_id")]
        public int ServerId { get; set; }

        [JsonProperty("client_id")]
        public int ClientId { get; set; }

        [JsonProperty("target_id")]
        public int TargetId { get; set; }

        [JsonProperty("level_id")]
        public int LevelId { get; set; }

        [JsonProperty("backuppolicy_id")]
        public int BackupPolicyId { get; set; }

        [JsonProperty("model_type")]
        public string ModelType { get; set; }

        [JsonProperty("JobDatetimeLocal")]
        public DateTime JobDatetimelocal { get; set; }
    }
}
