namespace PelveVel.RestApi.Api.Dto
{
    using Newtonsoft.Json;

    /// <summary>
    /// Pelvevel client group
    /// </summary>
    public class ClientGroupDto
    {
        /// <summary>
        /// Pelvevel client group id.
        /// </summary>
        [JsonProperty("clientGroupId")]
        public long? ClientGroupId { get; set; }

        /// <summary>
        /// Pelvevel client group name
        /// </summary>
        [JsonProperty("clientGroupName")]
        public string ClientGroupName { get; set; }
    }
}
