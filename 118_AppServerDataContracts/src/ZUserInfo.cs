/*
 * Carries a login account's id, name, password, client name, email, last login time,
 * authentication type and zones in a data contract, with DisplayZones joining the zone names for
 * display. Every property, Password included, is a DataMember and so is serialized with the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace AppServer.DataContracts
{
    /// <summary>
    /// Encapsulates information about a User
    /// </summary>
    [DataContract]
    public class ZUserInfo
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string EmailAddress { get; set; }

        [DataMember]
        public DateTime? LastLoginTime { get; set; }

        [DataMember]
        public string AuthenticationType { get; set; }

        [DataMember]
        public List<Zone> Zones { get; set; }

        /// <summary>
        /// Starts Zones empty so DisplayZones works on a new object; the full constructor stores
        /// the caller's list, which may be null.
        /// </summary>
        public ZUserInfo()
        {
            Zones = new List<Zone>();
        }

        /// <summary>
        /// The parameter order differs from the property order: emailAddress follows password, and
        /// clientName follows authenticationType. Positional callers must follow this signature.
        /// </summary>
        public ZUserInfo(int id, string username, string password, string emailAddress, string authenticationType, string clientName, DateTime? lastLoginTime, List<Zone> zones)
        {
            Id = id;
            UserName = username;
            EmailAddress = emailAddress;
            Password = password;
            AuthenticationType = authenticationType;
            ClientName = clientName;
            LastLoginTime = lastLoginTime;
            Zones = zones;
        }

        /// <summary>
        /// Gives zone names separated by ", ", an empty string when there are no zones, and an
        /// exception when Zones is null.
        /// </summary>
        public string DisplayZones
        {
            get { return string.Join(", ", (from item in Zones select item.Name).ToArray()); }
        }
    }
}
