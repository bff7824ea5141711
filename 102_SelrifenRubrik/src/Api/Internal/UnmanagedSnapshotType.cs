using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// Type of snapshot.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum UnmanagedSnapshotType
    {
        [EnumMember(Value = @"OnDemand")]
        OnDemand = 0,
        [EnumMember(Value = @"Retrieved")]
        Retrieved = 1,
        [EnumMember(Value = @"Relic")]
        Relic = 2,
        [EnumMember(Value = @"Unprotected")]
        Unprotected = 3,
    }

}
