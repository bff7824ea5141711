/*
 * Models one job record from the API for Newtonsoft.Json deserialization, with each property bound
 * to a snake_case key. It has the same status and timing fields as ChildJobsResponse, but Details
 * is read into a JobDetails object and stays null when the details key is missing.
 */
using Newtonsoft.Json;

namespace PowerProtectCSM.Dto
{
    public class JobsResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("is_scheduled")]
        public bool IsScheduled { get; set; }

        [JsonProperty("has_children")]
        public bool HasChildren { get; set; }

        [JsonProperty("start_time")]
        public long StartTime { get; set; }

        [JsonProperty("update_time")]
        public long UpdateTime { get; set; }

        [JsonProperty("end_time")]
        public long EndTime { get; set; }

        [JsonProperty("progress")]
        public int Progress { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        [JsonProperty("details")]
        public JobDetails Details { get; set; }
    }
}
