/*
 * Holds one user record from the users list, filled by Json.NET. Unlike the other DTOs, the
 * profile, storage and cache IDs and the added-on date are typed fields that Json.NET converts
 * while reading. The user ID stays a string, with a long? view computed through InSyncHelper on
 * each get. ToString prints every field in the shared "name:value," layout.
 */
using System;
using ElbeTo.Helpers;
using Newtonsoft.Json;
using System.Text;

namespace ElbeTo.Api.Dto
{
    public class UserDto
    {
        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty("emailID")]
        public string Email { get; set; }

        [JsonProperty("userID")]
        public string UserIdString { get; set; }

        public long? UserId { get { return InSyncHelper.StringToLong(UserIdString, 0); } }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Typed int rather than string, unlike ProfileIdString on DeviceDto and EventDto. A
        /// missing field leaves 0.
        /// </summary>
        [JsonProperty("profileID")]
        public int ProfileId { get; set; }

        [JsonProperty("storageID")]
        public int storageId { get; set; }

        [JsonProperty("quota")]
        public string Quota { get; set; }

        [JsonProperty("cacheID")]
        public int cacheID { get; set; }

        /// <summary>
        /// Converted by Json.NET during deserialization. ToString prints it in the current
        /// culture's default format.
        /// </summary>
        [JsonProperty("addedOn")]
        public DateTime AddedOn { get; set; }

        [JsonProperty("ldapGUID")]
        public string LDAPGuid { get; set; }
        #region ToString

        public override string ToString()
        {
            StringBuilder userBuilder = new StringBuilder();
            userBuilder.Append(string.Format("User:{0}[{0}", Environment.NewLine));
            userBuilder.Append(string.Format("userName:{1},{0}", Environment.NewLine, this.UserName));
            userBuilder.Append(string.Format("emailID:{1},{0}", Environment.NewLine, this.Email));
            userBuilder.Append(string.Format("userID:{1},{0}", Environment.NewLine, this.UserIdString));
            userBuilder.Append(string.Format("status:{1},{0}", Environment.NewLine, this.Status));
            userBuilder.Append(string.Format("profileID:{1},{0}", Environment.NewLine, this.ProfileId.ToString()));
            userBuilder.Append(string.Format("storageID:{1},{0}", Environment.NewLine, this.storageId.ToString()));
            userBuilder.Append(string.Format("quota:{1},{0}", Environment.NewLine, this.Quota));
            userBuilder.Append(string.Format("cacheID:{1},{0}", Environment.NewLine, this.cacheID.ToString()));
            userBuilder.Append(string.Format("addedOn:{1},{0}", Environment.NewLine, this.AddedOn.ToString()));
            userBuilder.Append(string.Format("ldapGUID:{1},{0}", Environment.NewLine, this.LDAPGuid));
            userBuilder.Append(string.Format("]{0}", Environment.NewLine));
            return userBuilder.ToString();
        }

        #endregion ToString
    }
}
