/*
 * Maps one ticketing system integration type: a nullable id, a name, a description, a hyperlink,
 * and API and schema URLs held as plain strings that nothing here validates.
 */
using Common;

namespace Entities
{
    public class TypeIntegrationTicketingSystem
    {
        /// <summary>
        /// The int? type lets the id be absent, unlike the plain int ids used elsewhere.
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
