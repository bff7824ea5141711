using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// This field defines the Volume Group Mount sort attribute for the list result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum VolumeGroupMountListSortAttribute
    {

        [EnumMember(Value = @"name")]
        Name = 0,
        [EnumMember(Value = @"sourceHostName")]
        SourceHostName = 1,
        [EnumMember(Value = @"snapshotDate")]
        SnapshotDate = 2,
        [EnumMember(Value = @"mountedDate")]
        MountedDate = 3,

    }

}
