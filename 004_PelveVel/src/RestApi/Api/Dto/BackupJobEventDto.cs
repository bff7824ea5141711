namespace PelveVel.RestApi.Api.Dto
{
    using Selrifen.ManagedAPI;
    using Newtonsoft.Json;
    using System;

    /// <summary>
    /// event
    /// </summary>
    public class BackupJobEventDto
    {
        /// <summary>
        /// jobId
        /// </summary>
        [JsonProperty("jobId")]
        public long JobId { get; set; }

        /// <summary>
        /// severity
        /// Priority 
        /// thier values are: 1 - Red Event, 2 - Orange Event, 3 - Yellow Event, 4 - Blue Event
        /// please take a look on the documentation:
        /// https://documentation.pelvevel.com/pelvevel/v11_sp7/books/online_1/english_us/features/work_orders/viewing_work_orders.htm
        /// </summary>
        [JsonProperty("severity")]
        public int Severity { get; set; }

        /// <summary>
        /// eventCode
        /// </summary>
        [JsonProperty("eventCode")]
        public string EventCode { get; set; }

        /// <summary>
        /// eventCodeString
        /// </summary>
        [JsonProperty("eventCodeString")]
        public string EventCodeString { get; set; }

        /// <summary>
        /// subsystem
        /// </summary>
        [JsonProperty("subsystem")]
        public string Subsystem { get; set; }

        /// <summary>
        /// description
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// timeSource
        /// </summary>
        [JsonProperty("timeSource")]
        public long TimeSource { get; set; }

        /// <summary>
        /// Get Work Order Event date transformed to Selrifen format
        /// </summary>
        /// <returns>NET Selrifen format</returns>
        public long EventDate()
        {
            // TimeSource is read as seconds since the Unix epoch in UTC, so a value of 0 becomes
            // 1970-01-01 UTC, not a missing date.
            DateTime sourceDateTime = SelrifenUtils.EpochTimeSecondsToUniversalDateTime(TimeSource);
            // The UTC time is converted into the long date form used elsewhere in Selrifen
            // reporting, so event dates compare directly with job start and end times.
            return SelrifenUtils.ToSelrifenDate(sourceDateTime);
        }
    }
}
