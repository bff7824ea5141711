using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// This field defines which attribute to sort the list result by.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum VolumeGroupListSortAttribute
    {

        [EnumMember(Value = @"Name")]
        Name = 0,
        [EnumMember(Value = @"EffectiveSlaName")]
        EffectiveSlaName = 1,

    }

}
