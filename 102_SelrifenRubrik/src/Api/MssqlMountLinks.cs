/*
 * Groups the links attached to a mount. The source database and target instance links are
 * required; the mounted database, mount request and unmount request links are optional. Conversion
 * to and from JSON uses Newtonsoft.Json defaults.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlMountLinks
    {
        /// <summary>
        /// Both required links start as new Link instances, so serializing a fresh object passes
        /// Required.Always's null check. The optional links start null and are left out of the
        /// output.
        /// </summary>
        [JsonProperty("sourceDatabase", Required = Required.Always)]
        [Required]
        public Link SourceDatabase { get; set; } = new Link();

        [JsonProperty("targetInstance", Required = Required.Always)]
        [Required]
        public Link TargetInstance { get; set; } = new Link();

        [JsonProperty("mountedDatabase", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Link MountedDatabase { get; set; }

        [JsonProperty("mountRequest", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Link MountRequest { get; set; }

        [JsonProperty("unmountRequest", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Link UnmountRequest { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlMountLinks FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlMountLinks>(data);
        }
    }
}
