/*
 * Holds one device record from the API's device list, filled by Json.NET, which matches each
 * JsonProperty name to a JSON field. Identifier fields arrive as strings and are kept that way.
 * The long? views DeviceId, UserId and ProfileId convert them on every read through
 * InSyncHelper.StringToLong and store nothing. Dates, status and backup totals stay as raw
 * strings, and ToString prints those raw fields as a bracketed block with one line per field.
 */
using System;
using Selrifen.ManagedAPI;
using ElbeTo.Helpers;
using Newtonsoft.Json;
using System.Text;

namespace ElbeTo.Api.Dto
{
    public class DeviceDto
    {
        [JsonProperty("deviceName")]
        public string DeviceName { get; set; }

        [JsonProperty("deviceID")]
        public string DeviceIdString { get; set; }

        /// <summary>
        /// Computed on each get from DeviceIdString with 0 as the helper's second argument. Nothing
        /// is cached, so changing the string changes this result at once.
        /// </summary>
        public long? DeviceId { get { return InSyncHelper.StringToLong(DeviceIdString, 0); } }

        [JsonProperty("serialNumber")]
        public string SerialNumber { get; set; }

        [JsonProperty("userID")]
        public string UserIdString { get; set; }

        /// <summary>
        /// Same on-read conversion as DeviceId, applied to UserIdString.
        /// </summary>
        public long? UserId { get { return InSyncHelper.StringToLong(UserIdString, 0); } }

        [JsonProperty("profileID")]
        public string ProfileIdString { get; set; }

        public long? ProfileId { get { return InSyncHelper.StringToLong(ProfileIdString, 0); } }

        [JsonProperty("deviceOS")]
        public string DeviceOS { get; set; }

        [JsonProperty("deviceOSVersion")]
        public string OSVersion { get; set; }

        [JsonProperty("platformOS")]
        public string PlatformOS { get; set; }

        [JsonProperty("uuid")]
        public string UUID { get; set; }

        [JsonProperty("clientVersion")]
        public string ClientVersion { get; set; }

        [JsonProperty("upgradeState")]
        public string UpgradeState { get; set; }

        /// <summary>
        /// Kept as the raw API text. No DateTime form is offered here, unlike the start and end
        /// times of EndpointBackupDto.
        /// </summary>
        [JsonProperty("addedOn")]
        public string AddedOnString { get; set; }

        [JsonProperty("lastUpgradedOn")]
        public string LastUpgradedOnString { get; set; }

        [JsonProperty("deviceStatus")]
        public string DeviceStatus { get; set; }

        /// <summary>
        /// Kept only as text, with no parsed numeric companion.
        /// </summary>
        [JsonProperty("totalBackupData")]
        public string TotalBackupData { get; set; }

        [JsonProperty("lastConnected")]
        public string LastConnected { get; set; }

        #region ToString
        /// <summary>
        /// Builds "Device:", a newline, "[", a newline, then one "name:value," line per field, then
        /// "]" and a newline. Every field line ends with a comma, including the last one. A null
        /// property prints as an empty value, and the raw ID strings are shown rather than the
        /// parsed longs.
        /// </summary>
        public override string ToString()
        {
            StringBuilder deviceBuilder = new StringBuilder();
            // {0} appears twice, so a newline follows both the label and the opening bracket.
            deviceBuilder.Append(string.Format("Device:{0}[{0}", Environment.NewLine));
            deviceBuilder.Append(string.Format("deviceName:{1},{0}", Environment.NewLine, this.DeviceName));
            deviceBuilder.Append(string.Format("deviceId:{1},{0}", Environment.NewLine, this.DeviceIdString));
            deviceBuilder.Append(string.Format("serialNumber:{1},{0}", Environment.NewLine, this.SerialNumber));
            deviceBuilder.Append(string.Format("userId:{1},{0}", Environment.NewLine, this.UserIdString));
            deviceBuilder.Append(string.Format("profileID:{1},{0}", Environment.NewLine, this.ProfileIdString));
            deviceBuilder.Append(string.Format("deviceOS:{1},{0}", Environment.NewLine, this.DeviceOS));
            deviceBuilder.Append(string.Format("deviceOSVersion:{1},{0}", Environment.NewLine, this.OSVersion));
            deviceBuilder.Append(string.Format("platformOS:{1},{0}", Environment.NewLine, this.PlatformOS));
            deviceBuilder.Append(string.Format("uuid:{1},{0}", Environment.NewLine, this.UUID));
            deviceBuilder.Append(string.Format("clientVersion:{1},{0}", Environment.NewLine, this.ClientVersion));
            deviceBuilder.Append(string.Format("upgradeState:{1},{0}", Environment.NewLine, this.UpgradeState));
            deviceBuilder.Append(string.Format("addedOn:{1},{0}", Environment.NewLine, this.AddedOnString));
            deviceBuilder.Append(string.Format("lastUpgradedOn:{1},{0}", Environment.NewLine, this.LastUpgradedOnString));
            deviceBuilder.Append(string.Format("deviceStatus:{1},{0}", Environment.NewLine, this.DeviceStatus));
            deviceBuilder.Append(string.Format("totalBackupData:{1},{0}", Environment.NewLine, this.TotalBackupData));
            deviceBuilder.Append(string.Format("lastConnected:{1},{0}", Environment.NewLine, this.LastConnected));
            deviceBuilder.Append(string.Format("]{0}", Environment.NewLine));
            return deviceBuilder.ToString();
        }

        #endregion ToString
    }
}
