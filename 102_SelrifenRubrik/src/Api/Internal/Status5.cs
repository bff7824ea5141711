using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// VCD cluster status
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Status5
    {

        [EnumMember(Value = @"Disconnected")]
        Disconnected = 0,
        [EnumMember(Value = @"Refreshing")]
        Refreshing = 1,
        [EnumMember(Value = @"Connected")]
        Connected = 2,
        [EnumMember(Value = @"BadlyConfigured")]
        BadlyConfigured = 3,
        [EnumMember(Value = @"Deleting")]
        Deleting = 4,
        [EnumMember(Value = @"Remote")]
        Remote = 5,

    }

}
