/*
 * A single transfer of a relationship with its byte count, end time and error details; the ISO
 * 8601 total_duration is parsed lazily and subtracted from the end time to derive a start time.
 */
using System;
using System.Xml;
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Snapmirror.Transfers;

public class Transfer
{
    [JsonProperty("uuid")]
    public string Id { get; set; }

    [JsonProperty("relationship")]
    public Relationship Relationship { get; set; }

    [JsonProperty("state")]
    public string State { get; set; }

    [JsonProperty("bytes_transferred")]
    public long BytesTransferred { get; set; }

    [JsonProperty("end_time")]
    public DateTime? EndTime { get; set; }

    [JsonProperty("total_duration")]
    public string _totalDuration { get; set; }
    TimeSpan? _totalDurationCache { get; set; }

    /// <summary>
    /// Parsed on first read via XmlConvert.ToTimeSpan and cached on success; an empty or invalid
    /// string gives null and is parsed again on each later read.
    /// </summary>
    public TimeSpan? TotalDuration
    {
        get
        {
            if (!_totalDurationCache.HasValue && !String.IsNullOrEmpty(_totalDuration))
                try
                {
                    _totalDurationCache = XmlConvert.ToTimeSpan(_totalDuration);
                }
                catch (Exception)
                {
                    //if period is not a valid duration, we can safely ommit it
                }

            return _totalDurationCache;
        }
    }

    /// <summary>
    /// Subtracts the duration from EndTime, so an end of 12:00:30 with "PT30S" gives 12:00:00; a
    /// null EndTime or duration yields null through lifted arithmetic.
    /// </summary>
    public DateTime? StartDate
    {
        get
        {
            DateTime? startDate = null;
            
            if(TotalDuration.HasValue)
                startDate = EndTime - TotalDuration;

            return startDate;
        }
    }

    [JsonProperty("error_info")]
    public TransferErrorInfo ErrorInfo { get; set; }
}
