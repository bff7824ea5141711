/*
 * Holds a command request sent by name with options and a wait value, and the reply that carries
 * the command's output lines and status.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataProtector.Api.ResponseModels
{
    public class CommandRequest
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("options")]
        public string Options { get; set; }

        [JsonProperty("wait")]
        public string Wait { get; set; }
    }

    public class CommandResponse
    {
        [JsonProperty("result")]
        public CommandResult CommandResult { get; set; }

        /// <summary>
        /// The status is lowercased and trimmed first, so " Complete " counts as done but
        /// "completed" does not; a null result or status leaves the chain null, which is not equal
        /// to 0, so the answer is false.
        /// </summary>
        public bool IsCompleted()
        {
            return CommandResult?.Status?.ToLower()?.Trim()?.CompareTo("complete") == 0;
        }

        public string Status()
        {
            return CommandResult?.Status ?? "(empty status)";
        }
    }

    public class CommandResult
    {
        [JsonProperty("cli_output")]
        public List<string> Output { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
