/*
 * JSON shape of a job list reply: a count and the jobs, mapped by Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Networker.RestApi.Models
{
    public class GetJobs
    {
        [JsonProperty("count")]
        public long Count { get; set; }

        [JsonProperty("jobs")]
        public List<Job> Jobs { get; set; }

        /// <summary>
        /// False both when Jobs is null and when it is empty.
        /// </summary>
        public bool IsNotEmpty()
        {
            return Jobs?.Count > 0;
        }
    }
}
