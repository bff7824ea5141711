/*
 * One SaaS backup run with epoch start and end times, status and its app type; the times go
 * through TolerantInt64Converter.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System;

namespace Datto.Api.Dto
{
    public class DattoSaasBackupHistory
    {
        [JsonProperty("startTime")]
        [JsonConverter(typeof(TolerantInt64Converter))]
        public long StartTime { get; set; }

        [JsonProperty("endTime")]
        [JsonConverter(typeof(TolerantInt64Converter))]
        public long? EndTime { get; set; }

        /// <summary>
        /// Status is kept as the raw string from JSON.
        /// </summary>
        [JsonProperty("status")]
        public string Status  { get; set; }

        public DattoAppType AppType { get; set; }

        /// <summary>
        /// Converts StartTime with SelrifenUtils and keeps only the calendar date, so a value at
        /// 14:30 on a day becomes 00:00 of that day, marked Utc.
        /// </summary>
        public DateTime StartTimeToUtcDateTime()
        {
            DateTime dTime =  SelrifenUtils.EpochTimeMilliSecondsToUniversalDateTime(StartTime);
            return new DateTime(dTime.Year, dTime.Month, dTime.Day, 0, 0, 0, DateTimeKind.Utc);
        }
    }
}
