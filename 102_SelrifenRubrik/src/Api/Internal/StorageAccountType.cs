using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// The type of storage account.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum StorageAccountType
    {

        /// <summary>
        /// General Purpose V1 storage account.
        /// </summary>
        [EnumMember(Value = @"StandardGeneralPurpose")]
        StandardGeneralPurpose = 0,

        /// <summary>
        /// Blob storage account.
        /// </summary>
        [EnumMember(Value = @"Blob")]
        Blob = 1,

    }
}
