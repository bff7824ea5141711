namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    /// <summary>
    /// Object representation of a Net Share (NFS or Cifs)
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class QstarLocationDefinitionWithCredential
    {
        [Newtonsoft.Json.JsonPropertyAttribute("host", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Host { get; set; }
        
        /// <summary>
        /// This is the path to the qnap locataion directory to be added to the Rubrik
        /// cluster.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("integralVolume", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string IntegralVolume { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("bucket", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Bucket { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Name { get; set; }
        
        /// <summary>
        /// The network file system protocol to use to mount the location.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("mountProtocol", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public MountProtocol MountProtocol { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("nfsVersion", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NfsVersion { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("otherNfsOptions", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OtherNfsOptions { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("otherCifsOptions", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OtherCifsOptions { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("username", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Username { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("password", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Password { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("encryptionPassword", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string EncryptionPassword { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static QstarLocationDefinitionWithCredential FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<QstarLocationDefinitionWithCredential>(data);
        }
    }
}
