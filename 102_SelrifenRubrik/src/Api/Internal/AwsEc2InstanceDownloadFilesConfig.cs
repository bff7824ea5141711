/*
 * Carries the list of paths for a file download request through ToJson and FromJson. Paths starts
 * empty and must be present as a key when read. It is written as [] when nothing was added.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AwsEc2InstanceDownloadFilesConfig
    {
        [Newtonsoft.Json.JsonProperty("paths", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> Paths { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static AwsEc2InstanceDownloadFilesConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AwsEc2InstanceDownloadFilesConfig>(data)!;
        }
    }
}
