/*
 * Defines the data-contract shapes for client records. A Client carries an ID, name, zone, server
 * and price-list fields, and SLA profile name and id fields. ClientList wraps clients as a typed
 * list. ClientListSerialized carries them as one string member instead.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace AppServer.DataContracts
{
    [DataContract]
    public class Client
    {
        [DataMember]
        public int ID { get; set; }

        /// <summary>
        /// Client Name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// FqZoneName.
        /// </summary>
        [DataMember]
        public string FqZoneName { get; set; }

        /// <summary>
        /// Server DNS.
        /// </summary>
        [DataMember]
        public string Server { get; set; }

        [DataMember]
        public int ServerId { get; set; }

        /// <summary>
        /// Nullable, so a client with no job time can be sent as absent rather than as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? LastJobDatetime { get; set; }

        [DataMember]
        public int PriceListId { get; set; }

        [DataMember]
        public string PriceListName { get; set; }

        [DataMember]
        public string SlaProfileName { get; set; }

        [DataMember]
        public int SlaProfileId { get; set; }

    }

    [DataContract]
    public class ClientList
    {
        /// <summary>
        /// List of Clients
        /// </summary>
        [DataMember]
        public List<Client> Clients { get; set; }
    }

    /// <summary>
    /// Holds the clients as one string instead of a list, so the string's format is settled by
    /// whoever writes and reads it, not by this contract.
    /// </summary>
    [DataContract]
    public class ClientListSerialized
    {
        /// <summary>
        /// List of Clients
        /// </summary>
        [DataMember]
        public string Clients { get; set; }
    }
}
