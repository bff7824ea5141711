using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// This field defines the hierarchy sort attribute for the list result.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum StorageArrayHierarchySortAttribute
    {

        /// <summary>
        /// Name of the storage array.
        /// </summary>
        [EnumMember(Value = @"name")]
        Name = 0,

        /// <summary>
        /// Effective SLA Domain name.
        /// </summary>
        [EnumMember(Value = @"effectiveSlaDomainName")]
        EffectiveSlaDomainName = 1,

        /// <summary>
        /// Number of unprotected and protected volumes under a storage array.
        /// </summary>
        [EnumMember(Value = @"descendantCountArray")]
        DescendantCountArray = 2,

        /// <summary>
        /// Number of unprotected and protected volumes under a storage array.
        /// </summary>
        [EnumMember(Value = @"descendantCountVolume")]
        DescendantCountVolume = 3,

        /// <summary>
        /// Number of volume groups and protected volume groups under a storage arrays.
        /// </summary>
        [EnumMember(Value = @"descendantCountVolumeGroup")]
        DescendantCountVolumeGroup = 4,

    }
}
