/*
 * Client record with its zone and server names, server id, last job time, and the ids and names of
 * its price list and SLA profile, each tied by FieldName to a field.
 */
using Common;
using System;

namespace Entities.Zone
{
    public class ClientEntity
    {
        [FieldName("client_id")]
        public int ID
        {
            get;
            set;
        }

        [FieldName("clientfqname")]
        public string ClientFqName
        {
            get;
            set;
        }

        [FieldName("fqzonename")]
        public string FqZoneName
        {
            get;
            set;
        }

        [FieldName("serverfqname")]
        public string FqServerName
        {
            get;
            set;
        }

        [FieldName("server_id")]
        public int ServerId
        {
            get;
            set;
        }

        /// <summary>
        /// LastJobDatetime is the only nullable member, so it can be null, while the int ids
        /// default to 0 when unset.
        /// </summary>
        [FieldName("lastjobdatetime")]
        public DateTime? LastJobDatetime { get; set; }

        [FieldName("pricelist_id")]
        public int PriceListId
        {
            get;
            set;
        }

        [FieldName("pricelistname")]
        public string PriceListName
        {
            get;
            set;
        }

        [FieldName("slaprofile_id")]
        public int SlaProfileId
        {
            get;
            set;
        }

        [FieldName("slaprofilename")]
        public string SlaProfileName
        {
            get;
            set;
        }
    }
}
