namespace Selrifen.Rubrik.Api
{
    #pragma warning disable 1591

    using System = global::System;
    using System.Net.Http;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ExampleEnum
    {
        
        [System.Runtime.Serialization.EnumMember(Value = "value1")]
        Value1 = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = "value2")]
        Value2 = 1,
    }

    #pragma warning restore 1591
}
