using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>Configuration for mounting Oracle database.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MountOracleDbConfig
    {
        [Newtonsoft.Json.JsonPropertyAttribute("targetHostId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TargetHostId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("mountedDatabaseName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MountedDatabaseName { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MountOracleDbConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MountOracleDbConfig>(data);
        }
    }
}
