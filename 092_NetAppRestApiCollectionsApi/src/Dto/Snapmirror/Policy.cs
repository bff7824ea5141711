/*
 * Relationship policy with its transfer schedule and a list of retention rules, whose ISO 8601
 * period strings are parsed lazily into TimeSpan values.
 */
using System;
using System.Xml;
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Snapmirror;

public class Policy
{
    [JsonProperty("uuid")]
    public string Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("type")]
    public string Type { get; set; }

    [JsonProperty("sync_type")]
    public string SyncType { get; set; }

    [JsonProperty("transfer_schedule")]
    public PolicyTransferSchedule TransferSchedule { get; set; }

    [JsonProperty("retention")]
    public PolicyRetention[] Retentions { get; set; }
}

public class PolicyRetention
{
    /// <summary>
    /// Raw period text exactly as received, such as "P1D".
    /// </summary>
    [JsonProperty("period")]
    public string _Period { get; set; }
    TimeSpan? _periodCache { get; set; }

    /// <summary>
    /// Parses _Period with XmlConvert.ToTimeSpan on first read, so "P1D" yields one day; a
    /// successful result is cached, while an empty or unparseable value returns null and is parsed
    /// again on every later read.
    /// </summary>
    public TimeSpan? Period
    {
        get
        {
            if (!_periodCache.HasValue && !String.IsNullOrEmpty(_Period))
                try
                {
                    _periodCache = XmlConvert.ToTimeSpan(_Period);
                }
                catch (Exception)
                {
                    //if period is not a valid duration, we can safely ommit it
                }

            return _periodCache;
        }
    }
}
