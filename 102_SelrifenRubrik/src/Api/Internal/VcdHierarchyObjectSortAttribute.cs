using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// This field defines which VCD cluster attribute to apply to the List result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum VcdHierarchyObjectSortAttribute
    {

        [EnumMember(Value = @"Name")]
        Name = 0,
        [EnumMember(Value = @"EffectiveSlaDomainName")]
        EffectiveSlaDomainName = 1,
        [EnumMember(Value = @"SlaAssignment")]
        SlaAssignment = 2,
        [EnumMember(Value = @"ConnectionStatus")]
        ConnectionStatus = 3,
        [EnumMember(Value = @"VappCount")]
        VappCount = 4,

    }

}
