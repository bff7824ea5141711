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
    public enum GuestOsType
    {
        [System.Runtime.Serialization.EnumMember(Value = "Linux")]
        Linux = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = "Windows")]
        Windows = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = "Unknown")]
        Unknown = 2,
    }

    #pragma warning restore 1591
}
