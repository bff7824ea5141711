/*
 * Models a JSON reply with one status record per session. Unlike Session in GetSessionResponse,
 * HostsBackedUp here is one string, which SessionAdv.TargetId passes as the client name of its
 * key.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataProtector.Api.ResponseModels
{
    public class GetSessionsStatusResponse
    {
        [JsonProperty("data")]
        public List<SessionStatus> SessionsStatus { get; set; }
    }

    public class SessionStatus
    {
        [JsonProperty("cellManagerName")]
        public string CellManagerName { get; set; }

        [JsonProperty("sessionId")]
        public string SessionId { get; set; }

        [JsonProperty("sessionType")]
        public string SessionType { get; set; }

        [JsonProperty("mode")]
        public string Mode { get; set; }

        [JsonProperty("hostsBackedUp")]
        public string HostsBackedUp { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("startTime")]
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// The lowercase property is bound through its JsonProperty attribute, and the duration is
        /// kept as text rather than a number.
        /// </summary>
        [JsonProperty("duration")]
        public string duration { get; set; }

    }
}
