/*
 * Data objects for users, groups and tenants, mapped from JSON keys through Newtonsoft attributes,
 * plus a flat record that joins a user id with group and tenant ids and names. Each of the three
 * JSON classes overrides ToString to build a bracketed, multi-line dump of its fields.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System;
using System.Text;

namespace AcronisCyberCloud.Api.Dto
{
    public class GroupDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// The JSON key "uuid" fills TenantUuid, while "id" fills Id.
        /// </summary>
        [JsonProperty("uuid")]
        public string TenantUuid { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // The format uses {0} twice, so the header and the opening bracket each end a line;
            // with Id "7", Name "ops" and TenantUuid null the result is six lines: Tenant:, [,
            // id:7,, name:ops,, tenant uuid:, and ], a null field printing as empty.
            sb.Append(string.Format("Tenant:{0}[{0}", Environment.NewLine));
            sb.Append("id:" + Id + "," + Environment.NewLine);
            sb.Append("name:" + Name + "," + Environment.NewLine);
            sb.Append("tenant uuid:" + TenantUuid + "," + Environment.NewLine);
            sb.Append("]" + Environment.NewLine);
            return sb.ToString();
        }



    }

    public class UserDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("firstname")]
        public string FirstName { get; set; }

        [JsonProperty("lastname")]
        public string LastName { get; set; }

        /// <summary>
        /// The JSON "group" value is kept as a plain string, not as a nested GroupDto.
        /// </summary>
        [JsonProperty("group")]
        public string GroupId { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("User:{0}[{0}", Environment.NewLine));
            sb.Append("id:" + Id + "," + Environment.NewLine);
            // First and last name share one line, joined by a space even when either is null.
            sb.Append("name:" + FirstName + " " + LastName + "," + Environment.NewLine);
            sb.Append("group id:" + GroupId + "," + Environment.NewLine);
            sb.Append("]" + Environment.NewLine);
            return sb.ToString();
        }


    }

    public class TenantDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("Tenant:{0}[{0}", Environment.NewLine));
            sb.Append("id:" + Id + "," + Environment.NewLine);
            sb.Append("name:" + Name + "," + Environment.NewLine);
            sb.Append("]" + Environment.NewLine);
            return sb.ToString();
        }

    }

    /// <summary>
    /// Unlike the classes above it has no JsonProperty attributes, so any JSON mapping uses the
    /// property names as they stand.
    /// </summary>
    public class UserGroupTenant
    {
        public string UserId { get; set; }
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string TenantId { get; set; }
        public string TenantName { get; set; }
    }

}
