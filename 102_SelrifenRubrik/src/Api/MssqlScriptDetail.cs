
/*
 * Settings for running a script: its path, a timeout in milliseconds and the action to take on a
 * script error. All three are required in the JSON.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlScriptDetail
    {
        [JsonProperty("scriptPath", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string ScriptPath { get; set; }

        /// <summary>
        /// Has Required.Always but no data-annotation check, which could never fail on a long
        /// anyway. A value of 30000 here means a 30-second timeout.
        /// </summary>
        [JsonProperty("timeoutMs", Required = Required.Always)]
        public long TimeoutMs { get; set; }

        /// <summary>
        /// StringEnumConverter writes this as the ScriptErrorAction member name. An unknown name in
        /// the JSON makes FromJson throw.
        /// </summary>
        [JsonProperty("scriptErrorAction", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public ScriptErrorAction ScriptErrorAction { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlScriptDetail FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlScriptDetail>(data);
        }
    }
}
