using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// This field defines the VCD cluster sort attribute for the list result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum VcdClusterListSortAttribute
    {

        [EnumMember(Value = @"Name")]
        Name = 0,
        [EnumMember(Value = @"Status")]
        Status = 1,

    }

}
