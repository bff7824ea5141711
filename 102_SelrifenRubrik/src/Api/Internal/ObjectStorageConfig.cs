namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    /// <summary>
    /// Configuration for an object storage ingestion feature.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ObjectStorageConfig 
    {
        /// <summary>
        /// Name of the configured object storage bucket.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("bucketName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string BucketName { get; set; }
        
        /// <summary>
        /// Storage provider or data format for the ingested object storage.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("storageProvider", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public StorageProvider StorageProvider { get; set; }

        /// <summary>
        /// Prefix of the object name in the configured object storage bucket.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("objectNamePrefix", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ObjectNamePrefix { get; set; }
        
        /// <summary>
        /// Secret key that grants temporary access to configured object storage.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("secretKey", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SecretKey { get; set; }


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ObjectStorageConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ObjectStorageConfig>(data);
        }
    
    }

}
