namespace Selrifen.Rubrik.Api
{
using System = global::System;

/// <summary>Represents the frequency of backups scheduled.</summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
public partial class SlaFrequency
{
    [Newtonsoft.Json.JsonProperty("timeUnit", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string TimeUnit { get; set; }
    
    [Newtonsoft.Json.JsonProperty("frequency", Required = Newtonsoft.Json.Required.Always)]
    public int Frequency { get; set; }
    
    [Newtonsoft.Json.JsonProperty("retention", Required = Newtonsoft.Json.Required.Always)]
    public int Retention { get; set; }
    
    
    public string ToJson() 
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
    
    /// <exception cref="Newtonsoft.Json.JsonException">A JSON error occurred.</exception>
    public static SlaFrequency FromJson(string data)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<SlaFrequency>(data);
    }
}
#pragma warning restore 108
}
