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
    public enum Event_type2
    {
        [System.Runtime.Serialization.EnumMember(Value = "Archive")]
        Archive = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = "Audit")]
        Audit = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = "AuthDomain")]
        AuthDomain = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = "Backup")]
        Backup = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = "CloudNativeSource")]
        CloudNativeSource = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = "Configuration")]
        Configuration = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = "Diagnostic")]
        Diagnostic = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = "Instantiate")]
        Instantiate = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = "Maintenance")]
        Maintenance = 8,
        
        [System.Runtime.Serialization.EnumMember(Value = "NutanixCluster")]
        NutanixCluster = 9,
        
        [System.Runtime.Serialization.EnumMember(Value = "Recovery")]
        Recovery = 10,
        
        [System.Runtime.Serialization.EnumMember(Value = "Replication")]
        Replication = 11,
        
        [System.Runtime.Serialization.EnumMember(Value = "StorageArray")]
        StorageArray = 12,
        
        [System.Runtime.Serialization.EnumMember(Value = "System")]
        System = 13,
        
        [System.Runtime.Serialization.EnumMember(Value = "Vcd")]
        Vcd = 14,
        
        [System.Runtime.Serialization.EnumMember(Value = "VCenter")]
        VCenter = 15,
    }

    #pragma warning restore 1591
}
