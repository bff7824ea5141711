
namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlLogShippingCreateConfig
    {
        [Newtonsoft.Json.JsonProperty("state", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public MssqlLogShippingOkState State { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldDisconnectStandbyUsers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldDisconnectStandbyUsers { get; set; }

        [Newtonsoft.Json.JsonProperty("maxDataStreams", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxDataStreams { get; set; }

        [Newtonsoft.Json.JsonProperty("targetDatabaseName", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TargetDatabaseName { get; set; }

        [Newtonsoft.Json.JsonProperty("targetDataFilePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TargetDataFilePath { get; set; }

        [Newtonsoft.Json.JsonProperty("targetFilePaths", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<MssqlDbFileExportPath> TargetFilePaths { get; set; }

        [Newtonsoft.Json.JsonProperty("targetInstanceId", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TargetInstanceId { get; set; }

        [Newtonsoft.Json.JsonProperty("targetLogFilePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TargetLogFilePath { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MssqlLogShippingCreateConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlLogShippingCreateConfig>(data);
        }
    }
}
