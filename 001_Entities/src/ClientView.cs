/*
 * Pairs a client id with its ClientFqName, which carries the display label Name.
 */
using Common;

namespace Entities
{
    public class ClientView
    {
        [FieldName("client_id")]
        public int ClientId { get; set; }

        [FieldName("clientfqname")]
        [FieldForDisplay("Name")]
        public string ClientFqName { get; set; }
    }
}
