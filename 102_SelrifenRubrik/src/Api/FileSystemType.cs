namespace Selrifen.Rubrik.Api
{
    #pragma warning disable 1591

    using System = global::System;
    using System.Net.Http;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum FileSystemType
    {
        [System.Runtime.Serialization.EnumMember(Value = "NTFS")]
        NTFS = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = "ReFS")]
        ReFS = 1,
    }

    #pragma warning restore 1591
}
