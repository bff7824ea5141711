/*
 * JSON model of one job returned by the REST API. Helpers pull a save-set ID and a pool name out
 * of the job's free-text message and command, and parse its start and end times.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using Networker.RestApi.Adapters;
using Networker.RestApi.Utils;
using System;
using System.Collections.Generic;

namespace Networker.RestApi.Models
{
    public class Job
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("exitCode")]
        public long ExitCode { get; set; }

        [JsonProperty("completionStatus")]
        public string CompletionStatus { get; set; }

        [JsonProperty("dataSize")]
        public DataSize DataSize { get; set; }

        [JsonProperty("dependentJobIds")]
        public List<long> DependentJobIds { get; set; }

        [JsonProperty("endTime")]
        public string EndTime { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty ("name")]
        public string Name { get; set; }

        [JsonProperty("parentJobId")]
        public long?  ParentJobId { get; set; }

        [JsonProperty("rootParentJobId")]
        public long? RootParentJobId { get; set; }

        [JsonProperty("runOnHost")]
        public string RunOnHost { get; set; }

        [JsonProperty("siblingJobIds")]
        public List<long> SiblingJobIds { get; set; }

        /// <summary>
        /// StartTime is a public field rather than a property; Newtonsoft.Json fills fields marked
        /// with JsonProperty the same way.
        /// </summary>
        [JsonProperty("startTime")]
        public string StartTime;

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("command")]
        public string Command { get; set; }

        [JsonProperty("logFile")]
        public string LogFile { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("itemCount")]
        public long? ItemCount { get; internal set; }

        /// <summary>
        /// Returns a suffix for descriptions: a message containing "save-set ID '123'" gives ",
        /// SSID: (123)", while no match or an empty ID gives "".
        /// </summary>
        public string GetSSID()
        {
            string result = StringUtils.GetBetween(Message, "save-set ID '", "'");
            if (result == null || result.Length == 0)
            {
                return "";
            }
            return ", SSID: (" + result + ")";
        }

        /// <summary>
        /// Takes the text after " -b " up to the next space, from Command first and from Message
        /// only when Command has no match.
        /// </summary>
        public object PoolName()
        {
            return StringUtils.GetBetween(Command, " -b ", " ") ?? StringUtils.GetBetween(Message, " -b ", " ");
        }

        /// <summary>
        /// Parses with DateTime.TryParse under the current culture; null or unparsable text gives
        /// null instead of throwing.
        /// </summary>
        public DateTime? StartTimeAsDateTime()
        {
            if (DateTime.TryParse(StartTime, out DateTime Stime))
            {
                return Stime;
            }
            return null;
        }

        public DateTime? EndTimeAsDateTime()
        {
            if (DateTime.TryParse(EndTime, out DateTime Etime))
            {
                return Etime;
            }
            return null;
        }
    }
}
