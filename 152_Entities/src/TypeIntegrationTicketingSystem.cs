/*
 * Describes one ticketing-system integration type: an id that may be null, a name, a description
 * and three URL strings, each tied by FieldName to a field.
 */
using Common;

namespace Entities
{

    public class TypeIntegrationTicketingSystem
    {
        /// <summary>
        /// Typeintegration_id is int?, so it may be null, unlike the plain int ids elsewhere.
        /// </summary>
        [FieldName("typeintegration_id")]
        public int? Typeintegration_id { get; set; }
        [FieldName("typeintegration_name")]
        public string Typeintegration_name { get; set; }
        [FieldName("description_ticketingsystem")]
        public string Description_Ticketingsystem { get; set; }
        [FieldName("hyperlink_system")]
        public string HyperlinkSystem { get; set; }
        [FieldName("api_URL")]
        public string APIURL { get; set; }
        [FieldName("schema_URL")]
        public string SchemaURL { get; set; }
    }
}
