namespace Selrifen.Rubrik.Api
{
    #pragma warning disable // Disable all warnings

    /// <summary>
    /// Minimum version: 4.0. Detail object for Windows cluster.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class WindowsClusterDetail 
    {
        /// <summary>
        /// Format: ^WindowsCluster:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$. Cluster identifier.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>
        /// Cluster name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        /// <summary>
        /// Fully qualified domain name of the cluster.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fqdn", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Fqdn { get; set; }

        /// <summary>
        /// Format: ^WindowsCluster:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$. ID of the Rubrik primary cluster that the Windows cluster is associated with..
        /// </summary>
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        /// <summary>
        /// List of Windows cluster host IDs.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hostIds", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> HostIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        /// <summary>
        /// Indicates if the Windows cluster is agentless.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isAgentless", Required = Newtonsoft.Json.Required.Always)]
        public bool IsAgentless { get; set; }

        /// <summary>
        /// Unique identifier of the Windows cluster object sourced from CDM.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("naturalId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string NaturalId { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static WindowsClusterDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<WindowsClusterDetail>(data);
        }
    }
}

#pragma warning restore
