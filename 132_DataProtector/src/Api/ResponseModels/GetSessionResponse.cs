/*
 * Models the session-list JSON reply, where each Session has one object and a list of backed-up
 * hosts. A Session pairs with a SessionError by session id and by the error's client being in that
 * host list, and builds TargetKey and SessionKey values from its id and object.
 */
using DataProtector.RestPlugin.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataProtector.Api.ResponseModels
{
    public class GetSessionResponse
    {
        public string Status { get; set; }
        public long Start { get; set; }
        public long Count { get; set; }

        [JsonProperty("data")]
        public List<Session> Sessions { get; set; }
    }

    public class Session
    {
        [JsonProperty("cellManagerName")]
        public string CellManagerName { get; set; }

        [JsonProperty("sessionId")]
        public string SessionId { get; set; }

        [JsonProperty("sessionType")]
        public string SessionType { get; set; }

        [JsonProperty("object")]
        public string Object { get; set; }

        [JsonProperty("hostsBackedUp")]
        public List<string> HostsBackedUp { get; set; }

        [JsonProperty("mode")]
        public string Mode { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("startTime")]
        public DateTime? StartTime { get; set; }

        internal bool HasFailed()
        {
            return Status.ToLower().CompareTo("failed") == 0;
        }

        internal string TargetId() => new TargetKey { SessionName = SessionId, ObjectName = Object }.Id();

        internal bool IsRelatedToError(SessionError sessionError)
        {
            var sessionName = sessionError.SessionName != null ? sessionError.SessionName : "";

            // The id compare ignores case, but List.Contains matches the client name exactly, case
            // included; a null host list or null SessionId gives false.
            return this.SessionId?.ToLower().CompareTo(sessionName.ToLower()) == 0
                && this.HostsBackedUp?.Contains(sessionError.ClientName) == true;
        }

        internal string SessionKey() => new SessionKey { SessionId = SessionId, ObjectName = Object }.Id();
    }
}
