#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// Properties of a Managed Object - either VM or Host
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedObjectProperties
    {
        /// <summary>
        /// Estimated hostname for the object.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hostname", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Hostname { get; set; }

        /// <summary>
        /// Name of the cluster the Managed Object is a member of
        /// </summary>
        [Newtonsoft.Json.JsonProperty("clusterName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClusterName { get; set; }

        /// <summary>
        /// Operating System of the Host.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("operatingSystem", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperatingSystem { get; set; }

        /// <summary>
        /// Type of operating system
        /// </summary>
        [Newtonsoft.Json.JsonProperty("operatingSystemType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperatingSystemType { get; set; }
    
        /// <summary>
        /// Writes only the properties that are not null, so an object with no values set writes as
        /// an empty JSON object.
        /// </summary>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>
        /// Every field is optional here, so a partial or empty JSON object still reads without
        /// error and leaves the missing strings null.
        /// </summary>
        public static ManagedObjectProperties FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedObjectProperties>(data);
        }
    }
}
