/*
 * Models the session-flow JSON reply, a list of SessionFlow records, and gives each flow the same
 * kinds of keys and error matching that the session models use. Its SessionObjectKey reduces the
 * specification name with StringUtils.GetLastWord, like SessionAdv and SessionObject, and
 * IsRelatedToError pairs it with a SessionError by session name and a reduced specification name.
 */
using DataProtector.RestPlugin.Adapters;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Models.ApiResponse;
using DataProtector.RestPlugin.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataProtector.Api.ResponseModels
{
    public class GetSessionFlowResponse
    {
        public string Status { get; set; }
        public long Start { get; set; }
        public long Count { get; set; }

        [JsonProperty("data")]
        public List<SessionFlow> SessionFlows { get; set; }
    }

    public class SessionFlow
    {
        [JsonProperty("cellManagerName")]
        public string CellManagerName { get; set; }

        [JsonProperty("session_name")]
        public string SessionName { get; set; }

        [JsonProperty("specification_name")]
        public string SpecificationName { get; set; }

        [JsonProperty("sub_status")]
        public string SubStatus { get; set; }

        [JsonProperty("backup_type")]
        public string BackupType { get; set; }

        [JsonProperty("backup_object")]
        public string BackupObject { get; set; }

        [JsonProperty("objects_backed_up")]
        public string ObjectsBackedUp { get; set; }

        [JsonProperty("end_time")]
        public DateTime? EndTime { get; set; }

        [JsonProperty("duration")]
        public double? Duration { get; set; }

        internal string SessionKey() => new SessionKey { SessionId = SessionName, ObjectName = BackupObject }.Id();

        internal bool HasFailed()
        {
            // Unlike SessionAdv.HasFailed, a sub-status containing "errors" anywhere, such as
            // "completed/errors", also counts as failed, besides an exact "failed".
            var status = SubStatus.ToLower();
            return status.CompareTo("failed") == 0 || status.Contains("errors");
        }

        internal bool IsRestore()
        {
            return this.BackupType.ToLower().CompareTo("restore") == 0;
        }

        internal string SpecificationNameLikeSession() => StringUtils.GetLastWord(SpecificationName);

        /// <summary>
        /// Same underscore shape that SessionError.ClientId builds, but with the backup object in
        /// place of the client name.
        /// </summary>
        internal string IdLikeSession() => SessionName + "_" + BackupObject;

        /// <summary>
        /// A flow has no client name of its own, so the caller supplies it for the key.
        /// </summary>
        internal string TargetId(string clientName) => new TargetKey { SessionName = SessionName, ObjectName = BackupObject, ClientName = clientName }.Id();

        /// <summary>
        /// The two sides are cut down by different code: this flow uses StringUtils.GetLastWord,
        /// while the error keeps what follows its first space, so a match depends on both giving
        /// the same text. Both compares ignore case, and a null on this side gives false.
        /// </summary>
        internal bool IsRelatedToError(SessionError sessionError)
        {
            var sessionName = sessionError.SessionName != null ? sessionError.SessionName : "";
            var specName = sessionError.SpecificationNameLikeSession() != null ? sessionError.SpecificationNameLikeSession() : "";

            return
                SessionName?.ToLower().CompareTo(sessionName.ToLower()) == 0
                && SpecificationNameLikeSession()?.ToLower().CompareTo(specName.ToLower()) == 0;
        }

        internal string SimplifiedSpecificationName() => StringUtils.GetLastWord(SpecificationName);

        internal string SessionObjectKey() => new SessionObjectKey { SimplifiedSpecificationName = SimplifiedSpecificationName(), ObjectName = BackupObject }.Id();

        internal string PolicyName() => PolicyAdapter.PolicyName(SpecificationName);
    }
}
