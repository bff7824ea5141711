/*
 * Adds a missed_date timestamp to a backup job's JSON fields.
 */
using System;
using Common;
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DTO
{
    public class MissedTargetDay : BackupJob
    {
        [JsonProperty("missed_date")]
        public DateTime MissedDate { get; set; }
    }
}
