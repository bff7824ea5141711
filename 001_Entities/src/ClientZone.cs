/*
 * Maps a client id to an optional zone id and that zone's FqZoneName. ZoneId is null when no zone
 * is set.
 */
using Common;

namespace Entities
{
    public class ClientZone
    {
        [FieldName("client_id")]
        public int ClientId { get; set; }

        [FieldName("zone_id")]
        public int? ZoneId { get; set; }

        [FieldName("fqzonename")]
        public string FqZoneName { get; set; }
    }
}
