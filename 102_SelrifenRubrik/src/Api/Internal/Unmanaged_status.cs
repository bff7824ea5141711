using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// Status of the unmanaged volume.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Unmanaged_status
    {
        [EnumMember(Value = @"Protected")]
        Protected = 0,
        [EnumMember(Value = @"Relic")]
        Relic = 1,
        [EnumMember(Value = @"Unprotected")]
        Unprotected = 2,
    }
}
