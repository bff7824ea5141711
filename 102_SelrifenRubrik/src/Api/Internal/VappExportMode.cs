using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// Specifies into a target vApp by its URN or a new vApp to export to.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum VappExportMode
    {

        [EnumMember(Value = @"ExportToNewVapp")]
        ExportToNewVapp = 0,
        [EnumMember(Value = @"ExportToTargetVapp")]
        ExportToTargetVapp = 1,

    }

}
