/*
 * Validates and reads a package's metadata XML. IsMetadataValid requires a Package root with Type
 * and Version attributes and at least one Action element, and it reports the first failed check
 * through an out string. GetMetadataInformation copies these attributes into a PackageMetadata and
 * expects the checks to have passed already.
 */
using Selrifen.Package.Service.Common.Models;
using Selrifen.Package.Service.Common.ServicesInterfaces;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Selrifen.Package.Service.Common.Services
{
    public class XmlParserService : IXmlParserService
    {
        public bool IsMetadataValid(string metadataXmlContent, out string invalidReason)
        {
            try
            {
                invalidReason = string.Empty;
                // Malformed XML raises XmlException, and the catch below turns its message into
                // the returned reason.
                XElement xml = XElement.Parse(metadataXmlContent);
                if (xml.Name != "Package")
                {
                    invalidReason = "XML does not have Package tag";
                    return false;
                }
                if (!xml.HasAttributes)
                {
                    invalidReason = "XML does not have attributes on Packages tag";
                    return false;
                }
                if (xml.Attribute("Type") == null)
                {
                    invalidReason = "Package Type attribute is invalid";
                    return false;
                }
                if (xml.Attribute("Version") == null)
                {
                    invalidReason = "Package Version attribute is invalid";
                    return false;
                }
                // Descendants finds Action elements at any depth below the root, not only direct
                // children.
                if (xml.Descendants("Action").Count() == 0)
                {
                    invalidReason = "Package does not have any Action defined";
                    return false;
                }

                return true;
            }
            catch (XmlException e)
            {
                invalidReason = e.Message;
                return false;
            }
        }

        public PackageMetadata GetMetadataInformation(string metadataXmlContent)
        {
            // Call this only after IsMetadataValid succeeds: Type and Version are read without
            // null checks, while Product and DeprecatesLessOrEqualThan become null when they are
            // absent.
            var metadataXml = XElement.Parse(metadataXmlContent);
            return new PackageMetadata
            {
                PackageType = metadataXml.Attribute("Type").Value,
                ProductName = metadataXml.Attribute("Product")?.Value,
                PackageVersion = metadataXml.Attribute("Version").Value,
                DeprecatesLessOrEqualThan = metadataXml.Attribute("DeprecatesLessOrEqualThan")?.Value,
                PackageActionsCount = metadataXml.Descendants("Action")?.Count() ?? 0
            };
        }
    }
}
