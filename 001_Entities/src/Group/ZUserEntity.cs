/*
 * A user account record with login details, default client name, email, last login time and
 * authentication type, each bound to a column by FieldName. LastLoginTime is nullable, so it can
 * hold no value. The constructor starts Zones as an empty list, and Zones has no column mapping.
 */
using System;
using System.Collections.Generic;
using Entities.Zone;
using Common;

namespace Entities.Group
{
    public class ZUserEntity
    {
        #region Properties

        [FieldName("user_id")]
        public int Id { get; set; }

        [FieldName("username")]
        public string UserName { get; set; }

        [FieldName("password")]
        public string Password { get; set; }

        [FieldName("defclientname")]
        public string ClientName { get; set; }

        [FieldName("emailaddress")]
        public string EmailAddress { get; set; }

        [FieldName("lastlogintime")]
        public DateTime? LastLoginTime { get; set; }

        [FieldName("authenticationtype")]
        public string AuthenticationType { get; set; }

        public List<Entities.Zone.ZoneEntity> Zones { get; set; }
        #endregion

        public ZUserEntity()
        {
            this.Zones = new List<Entities.Zone.ZoneEntity>();
        }
    }
}
