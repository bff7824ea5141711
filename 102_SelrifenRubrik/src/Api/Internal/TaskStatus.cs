using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// Status of the asynchronous task after completion.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum TaskStatus
    {

        [EnumMember(Value = @"Succeeded")]
        Succeeded = 0,
        [EnumMember(Value = @"Failed")]
        Failed = 1,
        [EnumMember(Value = @"Canceled")]
        Canceled = 2,

    }

}
