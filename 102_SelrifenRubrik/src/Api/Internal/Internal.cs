namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AccessLevel
    {
        [System.Runtime.Serialization.EnumMember(Value = @"OrgAdmin")]
        OrgAdmin = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ManageSla")]
        ManageSla = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ManageUser")]
        ManageUser = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AccountListSortAttribute
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Name")]
        Name = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Status")]
        Status = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AgentConnectStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Unregistered")]
        Unregistered = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Disconnected")]
        Disconnected = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Connected")]
        Connected = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AttachmentType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Csv")]
        Csv = 0,
    }
}
