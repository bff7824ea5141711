/*
 * Holds the settings for one download from a data source and turns them into JSON and back through
 * Newtonsoft.Json attributes. Callers set the properties and call ToJson to get the text, or pass
 * received text to FromJson. On both paths, every property marked Required.Always must be present
 * and non-null, or Newtonsoft.Json throws a JsonSerializationException.
 */
#pragma warning disable // Disable all warnings

namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DataSourceDownloadConfig 
    {
        /// <summary>
        /// StringEnumConverter writes the enum member's name as a JSON string instead of its
        /// number, and reads it back by name, so an unknown name throws during FromJson.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dataSourceType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DataSourceType DataSourceType { get; set; }
    
        /// <summary>
        /// Optional: when null, NullValueHandling.Ignore leaves the since key out of the output
        /// entirely.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("since", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Since { get; set; }
    
        [Newtonsoft.Json.JsonProperty("objectName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ObjectName { get; set; }

        [Newtonsoft.Json.JsonProperty("accessKey", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string AccessKey { get; set; }

        [Newtonsoft.Json.JsonProperty("secretKey", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SecretKey { get; set; }

        [Newtonsoft.Json.JsonProperty("bucket", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bucket { get; set; }

        [Newtonsoft.Json.JsonProperty("storageClass", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StorageClass { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DataSourceDownloadConfig FromJson(string data)
        {
            // Returns null when data is the JSON literal null and throws when dataSourceType,
            // objectName, accessKey, secretKey or bucket is missing or null, so a partly filled
            // object is never returned.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DataSourceDownloadConfig>(data);
        }
    }
}

#pragma warning restore  // Enable all warnings
