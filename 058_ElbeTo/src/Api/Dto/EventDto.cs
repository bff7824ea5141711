/*
 * Holds one event from the events list, filled by Json.NET. ID fields stay strings, with long?
 * views converted through InSyncHelper on each read. eventState maps onto BackupStatus through the
 * event-specific helper rather than the endpoint one. The eventDetails text is parsed lazily by
 * EventDetail.CreateInstance on first access and then kept in a private field. Timestamp is typed
 * as DateTime, so Json.NET converts it during deserialization rather than on read.
 */
using System;
using Selrifen.ManagedAPI;
using ElbeTo.Api.Model;
using ElbeTo.Helpers;
using Newtonsoft.Json;
using System.Text;

namespace ElbeTo.Api.Dto
{
    public class EventDto
    {
        [JsonProperty("eventID")]
        public string EventIdString { get; set; }

        public long? EventId { get { return InSyncHelper.StringToLong(EventIdString, 0); } }

        [JsonProperty("inSyncDataSourceName")]
        public string InSyncDataSourceName { get; set; }

        [JsonProperty("clientVersion")]
        public string ClientVersion { get; set; }

        [JsonProperty("eventType")]
        public string EventType { get; set; }

        [JsonProperty("clientOS")]
        public string ClientOS { get; set; }

        [JsonProperty("inSyncDataSourceID")]
        public string InSyncDataSourceIdString { get; set; }

        public long? InSyncDataSourceID { get { return InSyncHelper.StringToLong(InSyncDataSourceIdString, 0); } }

        [JsonProperty("inSyncUserID")]
        public string InSyncUserIdString { get; set; }

        public long? InSyncUserId { get { return InSyncHelper.StringToLong(InSyncUserIdString, 0); } }

        [JsonProperty("ip")]
        public string IP { get; set; }

        [JsonProperty("eventState")]
        public string EventStatusString { get; set; }

        /// <summary>
        /// Uses EventBackupStatusToBackupStatus, not the endpoint mapping used by
        /// EndpointBackupDto.
        /// </summary>
        public BackupStatus EventStatus { get { return InSyncHelper.EventBackupStatusToBackupStatus(EventStatusString); } }

        [JsonProperty("eventDetails")]
        public string EventDetailsRaw { get; set; }
        /// <summary>
        /// Cache for the parsed details. Json.NET skips it because it is private and has no
        /// attribute.
        /// </summary>
        private EventDetail eventDetail;

        /// <summary>
        /// Parses EventDetailsRaw on the first get and reuses the result afterwards. A null result,
        /// from blank or malformed details, is not cached, so every later get parses again and logs
        /// the warning again. Once a non-null value is cached, later changes to EventDetailsRaw are
        /// not reflected.
        /// </summary>
        public EventDetail EventDetail
        {
            get
            {
                if (eventDetail == null)
                    eventDetail = EventDetail.CreateInstance(EventDetailsRaw);

                return eventDetail;
            }
        }

        /// <summary>
        /// Typed as DateTime, unlike the other fields, so Json.NET converts the JSON value while
        /// reading. A missing field leaves default(DateTime).
        /// </summary>
        [JsonProperty("timestamp")]
        public DateTime Timestamp { get; set; }

        [JsonProperty("profileID")]
        public string ProfileIdString { get; set; }

        public long? ProfileId { get { return InSyncHelper.StringToLong(ProfileIdString, 0); } }

        [JsonProperty("profileName")]
        public string ProfileName { get; set; }

        [JsonProperty("inSyncUserEmail")]
        public string InSyncUserEmail { get; set; }

        [JsonProperty("inSyncUserName")]
        public string InSyncUserName { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, unlike the API fields, and ToString does not print it.
        /// </summary>
        public bool IsDeviceBackup { get; set; }

        #region ToString

        /// <summary>
        /// Uses the same "name:value," layout as DeviceDto.ToString. Timestamp is formatted with
        /// the current culture's default DateTime text, and EventDetailsRaw is printed as received.
        /// </summary>
        public override string ToString()
        {
            StringBuilder eventBuilder = new StringBuilder();
            eventBuilder.Append(string.Format("Event:{0}[{0}", Environment.NewLine));
            eventBuilder.Append(string.Format("eventID:{1},{0}", Environment.NewLine, this.EventIdString));
            eventBuilder.Append(string.Format("inSyncDataSourceName:{1},{0}", Environment.NewLine, this.InSyncDataSourceName));
            eventBuilder.Append(string.Format("clientVersion:{1},{0}", Environment.NewLine, this.ClientVersion));
            eventBuilder.Append(string.Format("eventType:{1},{0}", Environment.NewLine, this.EventType));
            eventBuilder.Append(string.Format("clientOS:{1},{0}", Environment.NewLine, this.ClientOS));
            eventBuilder.Append(string.Format("inSyncDataSourceID:{1},{0}", Environment.NewLine, this.InSyncDataSourceIdString));
            eventBuilder.Append(string.Format("inSyncUserID:{1},{0}", Environment.NewLine, this.InSyncUserIdString));
            eventBuilder.Append(string.Format("ip:{1},{0}", Environment.NewLine, this.IP));
            eventBuilder.Append(string.Format("eventState:{1},{0}", Environment.NewLine, this.EventStatusString));
            eventBuilder.Append(string.Format("eventDetails:{1},{0}", Environment.NewLine, this.EventDetailsRaw));
            eventBuilder.Append(string.Format("timestamp:{1},{0}", Environment.NewLine, this.Timestamp));
            eventBuilder.Append(string.Format("profileID:{1},{0}", Environment.NewLine, this.ProfileIdString));
            eventBuilder.Append(string.Format("profileName:{1},{0}", Environment.NewLine, this.ProfileName));
            eventBuilder.Append(string.Format("inSyncUserEmail:{1},{0}", Environment.NewLine, this.InSyncUserEmail));
            eventBuilder.Append(string.Format("inSyncUserName:{1},{0}", Environment.NewLine, this.InSyncUserName));
            eventBuilder.Append(string.Format("]{0}", Environment.NewLine));
            return eventBuilder.ToString();
        }

        #endregion ToString
    }
}
