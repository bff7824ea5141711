/*
 * Parses metadata XML text into PackageMetadata, or validates it, passing any invalid reason out.
 */
using Selrifen.Package.Service.Common.Models;

namespace Selrifen.Package.Service.Common.ServicesInterfaces
{
    public interface IXmlParserService
    {
        PackageMetadata GetMetadataInformation(string metadataXmlContent);
        bool IsMetadataValid(string metadataXmlContent, out string invalidReason);
    }
}
