/*
 * A user record whose properties map to result columns through FieldName attributes, plus a Zones
 * list with no column mapping. The constructor starts Zones empty, so callers can add to it
 * without a null check. ToString builds a one-line summary of the user.
 */
using System.Collections.Generic;
using System.Text;
using Common;
using Entities.Zone;

namespace Entities.Group
{
    public class UserEntity
    {
        #region Properties

        [FieldName("user_id")]
        public int ID { get; set; }

        [FieldName("sid")]
        public string SID { get; set; }

        [FieldName("username")]
        public string Name { get; set; }

        [FieldName("useremail")]
        public string EMail { get; set; }

        [FieldName("groupname")]
        public string Group { get; set; }

        [FieldName("usergroup_id")]
        public int? UserGroupID { get; set; }

        [FieldName("lastaccessedreport_guid")]
        public System.Guid? LastAccessedReportGuid { get; set; }

        [FieldName("darkmode")]
        public bool? DarkMode { get; set; }

        public List<Entities.Zone.ZoneEntity> Zones { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            var sb = new StringBuilder();

            // The summary leaves out EMail, LastAccessedReportGuid and Zones. A null UserGroupID
            // or DarkMode prints as an empty value, giving "UserGroupID:  ".
            sb.Append(string.Format("ID: {0} ", this.ID));
            sb.Append("SID: " + this.SID + " ");
            sb.Append("Name: " + this.Name + " ");
            sb.Append("Groupname: " + this.Group + " ");
            sb.Append(string.Format("UserGroupID: {0} ", this.UserGroupID));
            sb.Append(string.Format("DarkMode: {0} ", this.DarkMode));

            return sb.ToString();
        }

        public UserEntity()
        {
            this.Zones = new List<Entities.Zone.ZoneEntity>();
        }
        #endregion
    }
}
