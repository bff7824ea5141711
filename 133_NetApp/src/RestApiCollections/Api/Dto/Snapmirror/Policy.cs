/*
 * Maps the transfer schedule and retention period of SnapMirror policies from JSON.
 */
using Newtonsoft.Json;
using System;
using System.Xml;

namespace NetApp.RestApiCollections.Api.Dto.Snapmirror
{
    public class PolicyTransferSchedule
    {
        /// <summary>
        /// Describes the transfer schedule
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    #region Policy

    public class PolicyRetention
    {
        [JsonProperty("period")]
        public string _Period { get; set; }
        private TimeSpan? _periodCache { get; set; }
        /// <summary>
        /// Parses the raw period string as an xs:duration on first read, so "P1D" yields one day,
        /// and caches it. An empty or unparsable value yields null, and because the cache stays
        /// null it is parsed again on every read.
        /// </summary>
        public TimeSpan? Period
        {
            get
            {
                if (_periodCache == null && !string.IsNullOrEmpty(_Period))
                {
                    try
                    {
                        _periodCache = XmlConvert.ToTimeSpan(_Period);
                    }
                    catch (Exception)
                    {
                        // _Period may not always contain valid values
                    }
                }
                return _periodCache;
            }
        }
    }
    #endregion
}
