/*
 * Reads an XML fragment of field elements into JsonField objects that map JSON payload fields to
 * Selrifen field names, then keeps only those matching one operation type and location. A missing
 * operationType defaults to Post and a missing location to Body before filtering, so a minimal
 * entry counts as a POST body field. GetJsonPostFields and GetJsonResponseFields are the entry
 * points, and response fields are always looked up in Body. JsonField and JsonFields carry
 * XmlSerializer attributes for the same element names, but parsing here uses LINQ to XML.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Selrifen.Ticketing.CustomIntegration.ResponseModels {
    public static class JsonPayLoad {
        #region Constants
        /// <summary>
        /// Location values that callers pass; Body is also the default when a field has no location
        /// element.
        /// </summary>
        public const string Header = "Header";
        public const string Body = "Body";

        private const string Post = "Post";
        private const string Response = "Response";
        #endregion

        #region STrings 
        private const string Location = "location";
        private const string OperationType = "operationType";
        private const string FieldLabel = "jsonFieldLabel";
        private const string FieldName = "jsonFieldName";
        private const string SelrifenFieldName = "selrifenFieldName";
        private const string DateFormat = "jsonDateFormat";
        #endregion
        #region Methods

        private static List<JsonField> GetJsonFields(string xmlContent, string operationType, string location) {
            var field = new List<JsonField>();

            if (!string.IsNullOrEmpty(xmlContent)) {
                // Wrapping in a root element lets a fragment with several sibling field elements
                // parse as one document; malformed XML makes Parse throw.
                var root = XDocument.Parse("<root>" + xmlContent + "</root>");
                var x = root.FirstNode;
                // Descendants finds field elements at any depth, such as inside a jsonpayload
                // element. A field with no jsonFieldName element throws here, and both field names
                // are lowercased.
                field = x.Document.Descendants("field")
                    .Select(f => new JsonField {
                        OperationType = f.Element(OperationType) != null ? f.Element(OperationType).Value.Trim() : Post,
                        Location = f.Element(Location) != null ? f.Element(Location).Value.Trim() : Body,
                        FieldLabel = f.Element(FieldLabel)?.Value?.Trim() ?? string.Empty,
                        FieldName = f.Element(FieldName).Value.Trim().ToLower(),
                        SelrifenFieldName = f.Element(SelrifenFieldName)?.Value.Trim().ToLower() ?? string.Empty,
                        JsonDateFormat = f.Element(DateFormat)?.Value.Trim() ?? string.Empty
                    })
                    .ToList();

                // Both comparisons ignore case, so an entry with no operationType or location is
                // kept by GetJsonPostFields(xml, "body").
                field = field.Where(f => f.OperationType.Equals(operationType, System.StringComparison.InvariantCultureIgnoreCase) && f.Location.Equals(location, System.StringComparison.InvariantCultureIgnoreCase)).ToList();
            }
            return field;
        }

        public static List<JsonField> GetJsonPostFields(string xmlContent, string location) {
            return GetJsonFields(xmlContent, Post, location);
        }

        public static List<JsonField> GetJsonResponseFields(string xmlContent) {
            return GetJsonFields(xmlContent, Response, Body);
        }
        #endregion

    }

    [XmlRootAttribute("field")]
    public class JsonField {
        [XmlElementAttribute("operationType")]
        public string OperationType { get; set; }

        [XmlElementAttribute("location")]
        public string Location { get; set; }

        [XmlElementAttribute("jsonFieldLabel")]
        public string FieldLabel { get; set; }

        [XmlElementAttribute("jsonFieldName")]
        public string FieldName { get; set; }

        [XmlElementAttribute("selrifenFieldName", IsNullable = true)]
        public string SelrifenFieldName { get; set; }

        [XmlElementAttribute("jsonDateFormat", IsNullable = true)]
        public string JsonDateFormat { get; set; }
    }

    [XmlRootAttribute("jsonpayload")]
    public class JsonFields {
        [XmlElement("field")]
        public List<JsonField> JsonFieldsList { get; set; }
    }
}
