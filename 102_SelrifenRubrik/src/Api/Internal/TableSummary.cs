namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TableSummary
    {
        [Newtonsoft.Json.JsonProperty("columns", Required = Newtonsoft.Json.Required.Always, ItemConverterType=typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<Column> Columns { get; set; } = new System.Collections.ObjectModel.Collection<Column>();


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static TableSummary FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<TableSummary>(data);
        }
    
    }

}
