namespace Selrifen.Rubrik.Api
{
    #pragma warning disable // Disable all warnings

    /// <summary>
    /// The object to create a new Fileset definition.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetCreate 
    {
        /// <summary>
        /// Format: ^Host:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$. Rubrik cluster identifier of the Linux or Windows host to which the template should be applied. Required if shareId is not specified.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }

        /// <summary>
        /// Format: ^WindowsShare:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$ or ^LinuxShare:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$. Rubrik cluster identifier of the Linux or Windows share to which the template should be applied. Required if hostId is not specified.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shareId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShareId { get; set; }

        /// <summary>
        /// Format: ^FilesetTemplate:::[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}$. Rubrik cluster identifier of the fileset template to be applied to the host.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TemplateId { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static FilesetCreate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetCreate>(data);
        }
    }
}

#pragma warning restore
