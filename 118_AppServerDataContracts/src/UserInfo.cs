/*
 * Carries a user's identity, group, dark-mode preference and assigned zones in a data contract.
 * Two helpers turn it into text: DisplayZones joins the zone names, and ToString builds a one-line
 * summary of the identity fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Linq;

namespace AppServer.DataContracts
{
    /// <summary>
    /// Encapsulates information about a User
    /// </summary>
    [DataContract]
    public class UserInfo
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string SID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string EMail { get; set; }

        [DataMember]
        public string Group { get; set; }

        [DataMember]
        public int? UserGroupID { get; set; }

        [DataMember]
        public bool? DarkMode { get; set; }

        [DataMember]
        public List<Zone> Zones { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so it is left out when the object goes through
        /// data-contract serialization.
        /// </summary>
        public List<string> MemberOf { get; set; }

        /// <summary>
        /// Starts Zones as an empty list, so DisplayZones works on a fresh object. The full
        /// constructor stores the caller's list instead, which may be null.
        /// </summary>
        public UserInfo()
        {
            Zones = new List<Zone>();
        }

        public UserInfo(int id, string sid, string name, string email, string group, int? userGroupID, bool? darkMode, List<Zone> zones)
        {
            ID = id;
            SID = sid;
            Name = name;
            EMail = email;
            Group = group;
            UserGroupID = userGroupID;
            DarkMode = darkMode;
            Zones = zones;
        }

        /// <summary>
        /// Joins zone names with a comma and a space. Zones named A and B give "A, B", and no zones
        /// give an empty string. It throws if Zones is null.
        /// </summary>
        public string DisplayZones
        {
            get { return string.Join(", ", (from item in Zones select item.Name).ToArray()); }
        }

        /// <summary>
        /// Leaves out EMail, DarkMode and Zones. A null UserGroupID prints as nothing, so a user
        /// with ID 5 and no group id ends with "UserGroupID: ".
        /// </summary>
        public override string ToString()
        {
            StringBuilder message = new StringBuilder();

            message.Append(string.Format("ID: {0} ", ID));
            message.Append("SID: " + SID + " ");
            message.Append("Name: " + Name + " ");
            message.Append("Groupname: " + Group + " ");
            message.Append(string.Format("UserGroupID: {0} ", UserGroupID));

            return message.ToString();
        }
    }
}
