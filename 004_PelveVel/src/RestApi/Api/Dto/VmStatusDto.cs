namespace PelveVel.RestApi.Api.Dto
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// VM figures for a job. Sizes are nullable, but the times default to 0 when missing, so a
    /// missing time and the epoch cannot be told apart. The JSON keys start with a capital letter,
    /// unlike the others.
    /// </summary>
    public class VmStatusDto
    {
        /// <summary>
        /// VM size
        /// </summary>
        [JsonProperty("Size")]
        public long? Size { get; set; }

        /// <summary>
        /// VM used space
        /// </summary>
        [JsonProperty("UsedSpace")]
        public long? UsedSpace { get; set; }

        /// <summary>
        /// VM backup start time
        /// </summary>
        [JsonProperty("BackupStartTime")]
        public long BackupStartTime { get; set; }

        /// <summary>
        /// VM backup end time
        /// </summary>
        [JsonProperty("BackupEndTime")]
        public long BackupEndTime { get; set; }

        /// <summary>
        /// VM HostName
        /// </summary>
        [JsonProperty("Host")]
        public string HostName { get; set; }
    }
}
