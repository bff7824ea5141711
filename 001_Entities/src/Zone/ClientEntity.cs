/*
 * Maps a client row with its fully qualified name, zone name and server name, its server id, its
 * last job time, and its assigned price list and SLA profile, each given as an id and a name.
 */
using Common;
using System;

namespace Entities.Zone
{
    public class ClientEntity
    {
        [FieldName("client_id")]
        public int ID { get; set; }

        [FieldName("clientfqname")]
        public string ClientFqName { get; set; }

        [FieldName("fqzonename")]
        public string FqZoneName { get; set; }

        [FieldName("serverfqname")]
        public string FqServerName { get; set; }

        [FieldName("server_id")]
        public int ServerId { get; set; }

        /// <summary>
        /// Nullable, so a client can carry null here rather than DateTime.MinValue when no last job
        /// time is given.
        /// </summary>
        [FieldName("lastjobdatetime")]
        public DateTime? LastJobDatetime { get; set; }

        [FieldName("pricelist_id")]
        public int PriceListId { get; set; }

        [FieldName("pricelistname")]
        public string PriceListName { get; set; }

        [FieldName("slaprofile_id")]
        public int SlaProfileId { get; set; }

        [FieldName("slaprofilename")]
        public string SlaProfileName { get; set; }
    }
}
