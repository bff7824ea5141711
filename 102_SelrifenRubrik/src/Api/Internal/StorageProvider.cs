using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// The storage provider of the org.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum StorageProvider
    {

        [EnumMember(Value = @"GoogleCloudPlatform")]
        GoogleCloudPlatform = 0,
        [EnumMember(Value = @"AmazonWebServices")]
        AmazonWebServices = 1,
    }

}
