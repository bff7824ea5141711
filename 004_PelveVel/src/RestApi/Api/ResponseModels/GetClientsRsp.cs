namespace PelveVel.RestApi.Api.ResponseModels
{
    using PelveVel.RestApi.Api.Dto;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    // <summary>
    /// The response with clients
    /// </summary>
    public class ClientsRsp
    {
        /// <summary>
        /// The list of clients
        /// </summary>
        [JsonProperty("clientProperties")]
        public List<ClientDto> Clients { get; set; }
    }

    /// <summary>
    /// The entity to stored the client
    /// </summary>
    public class ClientDto
    {
        /// <summary>
        /// The client entity
        /// </summary>
        [JsonProperty("client")]
        public ClientEntityDto ClientEntity { get; set; }

        /// <summary>
        /// List of plans
        /// </summary>
        public List<PlanEntityDto> Plans { get; set; }

        /// <summary>
        /// List of sub clients
        /// </summary>
        public List<SubClientDto> SubClients { get; set; }
    }

    /// <summary>
    /// The root entity to get the client
    /// </summary>
    public class ClientEntityDto
    {
        /// <summary>
        /// The client object
        /// </summary>
        [JsonProperty("clientEntity")]
        public ClientRsp Client { get; set; }
    }

    /// <summary>
    /// The client model
    /// </summary>
    public class ClientRsp
    {
        /// <summary>
        /// The server hostname 
        /// </summary>
        [JsonProperty("hostName")]
        public string HostName { get; set; }

        /// <summary>
        /// Cliend Id
        /// </summary>
        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        /// <summary>
        /// Client Name
        /// </summary>
        [JsonProperty("clientName")]
        public string ClientName { get; set; }
        
        /// <summary>
        /// Display Name
        /// </summary>
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// List of subclients
        /// </summary>
        public List<SubClientDto> SubClients { get; set; }
    }

    /// <summary>
    /// The root model for sub clients
    /// </summary>
    public class SubClientPropertiesRsp
    {
        /// <summary>
        /// The list of sub clients
        /// </summary>
        [JsonProperty("subClientProperties")]
        public List<SubClientDto> SubClients { get; set; }
    }

    /// <summary>
    /// The sub client model
    /// </summary>
    public class SubClientDto
    {
        /// <summary>
        /// The subclient entity
        /// </summary>
        [JsonProperty("subClientEntity")]
        public SubClientEntityRsp SubClientRsp { get; set; }

        /// <summary>
        /// The plan entity
        /// </summary>
        [JsonProperty("planEntity")]
        public PlanEntityDto PlanEntity { get; set; }
    }

    /// <summary>
    /// THe sub client model
    /// </summary>
    public class SubClientEntityRsp
    {
        /// <summary>
        /// Sub client id
        /// </summary>
        [JsonProperty("subclientId")]
        public int SubclientId { get; set; }

        /// <summary>
        /// The parent client id
        /// </summary>
        [JsonProperty("clientId")]
        public int ClientId { get; set; }

        /// <summary>
        /// The sub client name
        /// </summary>
        [JsonProperty("subclientName")]
        public string SubclientName { get; set; }
    }
}
