using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// Network mode to set for the vApp on Cloud Director
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum VappNetworkMode
    {

        [EnumMember(Value = @"Isolated")]
        Isolated = 0,
        [EnumMember(Value = @"NATRouted")]
        NATRouted = 1,
        [EnumMember(Value = @"Bridged")]
        Bridged = 2,

    }

}
