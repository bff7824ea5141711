namespace Selrifen.Rubrik.Api
{
using System = global::System;

/// <summary>Represents the backup window start time for a local SLA policy.</summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
public partial class SlaStartTimeAttributes
{
    [Newtonsoft.Json.JsonProperty("minutes", Required = Newtonsoft.Json.Required.Always)]
    public int Minutes { get; set; }
    
    [Newtonsoft.Json.JsonProperty("hour", Required = Newtonsoft.Json.Required.Always)]
    public int Hour { get; set; }
    
    /// <summary>Must be an integer between 0 and 6.</summary>
    [Newtonsoft.Json.JsonProperty("dayOfWeek", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? DayOfWeek { get; set; }
    
    
    public string ToJson() 
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
    
    /// <exception cref="Newtonsoft.Json.JsonException">A JSON error occurred.</exception>
    public static SlaStartTimeAttributes FromJson(string data)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<SlaStartTimeAttributes>(data);
    }
}
#pragma warning restore 108
}
