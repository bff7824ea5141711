namespace PelveVel.RestApi.Api.Dto
{
    using Newtonsoft.Json;

    /// <summary>
    /// Pelvevel client
    /// </summary>
    public class PelveVelClientDto
    {
        /// <summary>
        /// Pelvevel job client id.
        /// </summary>
        [JsonProperty("clientId")]
        public long? ClientId { get; set; }

        /// <summary>
        /// Pelvevel client name.
        /// </summary>
        [JsonProperty("clientName")]
        public string ClientName { get; set; }

        /// <summary>
        /// Pelvevel client display name
        /// </summary>
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// Pelvevel job subclient id.
        /// </summary>
        [JsonProperty("subclientId")]
        public long? SubclientId { get; set; }
        
        /// <summary>
        /// Pelvevel Sub Client Name
        /// </summary>
        [JsonProperty("subclientName")]
        public string SubclientName { get; set; }
        
        /// <summary>
        /// Instance name
        /// </summary>
        [JsonProperty("instanceName")]
        public string InstanceName { get; set; }

        /// <summary>
        /// Pelvevel job backup set id.
        /// </summary>
        [JsonProperty("backupsetId")]
        public long? BackupsetId { get; set; }

        /// <summary>
        /// Pelvevel cell name
        /// </summary>
        [JsonProperty("commCellName")]
        public string CommCellName { get; set; }

        /// <summary>
        /// Pelvevel AppName
        /// </summary>
        [JsonProperty("appName")]
        public string AppName { get; set; }

        /// <summary>
        /// Pelvevel client applicationid
        /// </summary>
        [JsonProperty("applicationId")]
        public long? ApplicationId { get; set; }

        /// <summary>
        /// Pelvevel backup set name
        /// </summary>
        [JsonProperty("backupsetName")]
        public string BackupsetName { get; set; }
    }
}
