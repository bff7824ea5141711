/*
 * One app type in a suite: name, backup history entries, last fully protected time and used bytes,
 * with the last two read through TolerantInt64Converter so a bad or null value becomes 0.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Datto.Api.Dto
{
    public class DattoAppType
    {
        [JsonProperty("appType")]
        public string AppTypeName { get; set; }
        [JsonProperty("backupHistory")]
        public List<DattoSaasBackupHistory> backupHistories { get; set; }
        [JsonProperty("lastFullyProtectedTime")]
        [JsonConverter(typeof(TolerantInt64Converter))]
        public long LastFullyProtectedTime { get; set; }
        [JsonProperty("usedBytes")]
        [JsonConverter(typeof(TolerantInt64Converter))]
        public long UsedBytes { get; set; }
        /// <summary>
        /// Has no JSON attribute; typed as the DattoSuite whose AppTypes list holds DattoAppType
        /// entries.
        /// </summary>
        public DattoSuite Suite { get; set; }
    }
}
