using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Models
{
    /// <summary>
    /// Holds date ranges as a plain list of start and end pairs, so they serialize to JSON in a
    /// simple form for capture and playback.
    /// </summary>
    internal class DateRangeCapture {
        [JsonProperty("DateRanges")]
        public List<DateRange> DateRanges = new List<DateRange>();

        /// <summary>
        /// 
        /// I will not be serializing things like KVP<DateTime,DateTime>.
        /// Due I do not develope an end to end capture on DataProtector.RestPlugin.Factories.DateRangeFactory,
        /// The approach is not follow a DatRangeFactory structure what lead en-to-end testing to fail.
        /// Instead of developing en-to-end capture comparation on DateRangeFactory I'm conducting with just DateRange serialization/deserialization.
        /// 
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void AddRange(DateTime start, DateTime end)
        {
            // Ranges are stored in the order they are added; no sorting or duplicate check is
            // done.
            DateRanges.Add(new DateRange { Start = start, End = end });
        }
    }
  
    /// <summary>
    /// 
    /// I will not be serializing things like KVP<DateTime,DateTime>.
    /// Due I do not develope an end to end capture on DateRangeFactory,
    /// The approach is not follow a DatRangeFactory structure what lead en-to-end testing to fail.
    /// Instead of developing en-to-end capture comparation on DateRangeFactory I'm conducting with just DateRange serialization/deserialization.
    /// 
    /// </summary>
    internal class DateRange
    {
        /// <summary>
        /// Start and End are written under these exact names, so captured files depend on them.
        /// </summary>
        [JsonProperty("Start")]
        public DateTime Start { get; set; }

        [JsonProperty("End")]
        public DateTime End { get; set; }
    }
}
