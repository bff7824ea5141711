/*
 * Extends a server and client pair with target and level ids from JSON.
 */
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DTO
{
    public class MissedBackupTarget : AIClient
    {
        [JsonProperty("target_id")]
        public int TargetId { get; set; }

        [JsonProperty("level_id")]
        public int LevelId { get; set; }
    }

}
