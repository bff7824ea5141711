/*
 * Values that XmlParserService.GetMetadataInformation reads from metadata XML: type, product,
 * version, deprecation threshold and the count of Action elements.
 */
namespace Selrifen.Package.Service.Common.Models
{
    public record PackageMetadata
    {
        public string PackageType { get; set; }
        public string ProductName { get; set; }
        public int PackageActionsCount { get; set; }
        public string PackageVersion { get; set; }
        public string DeprecatesLessOrEqualThan { get; set; }
    }
}
