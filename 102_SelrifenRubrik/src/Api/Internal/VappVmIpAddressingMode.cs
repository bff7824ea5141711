using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// IP addressing mode to set for the VM on Cloud Director
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum VappVmIpAddressingMode
    {

        [EnumMember(Value = @"DHCP")]
        DHCP = 0,
        [EnumMember(Value = @"Manual")]
        Manual = 1,
        [EnumMember(Value = @"Pool")]
        Pool = 2,
        [EnumMember(Value = @"None")]
        None = 3,

    }

}
