/*
 * Holds one endpoint backup record from the backups list, filled by Json.NET from string fields.
 * Each raw string has a typed companion that is computed on every read through InSyncHelper:
 * counts and device ID as long?, start and end times as DateTime?, status as BackupStatus and the
 * system-settings flag as bool?. Nothing is cached, so the typed views follow the current raw
 * strings. ToString prints only the raw strings.
 */
using System;
using ElbeTo.Helpers;
using Newtonsoft.Json;
using System.Text;

namespace ElbeTo.Api.Dto
{
    public class EndpointBackupDto
    {
        [JsonProperty("deviceID")]
        public string DeviceIdString { get; set; }

        public long? DeviceId { get { return InSyncHelper.StringToLong(DeviceIdString, 0); } }

        /// <summary>
        /// Kept only as text. Unlike the counts below, it has no parsed long companion.
        /// </summary>
        [JsonProperty("snapshotSize")]
        public string SnapshotSize { get; set; }

        [JsonProperty("backupStatus")]
        public string BackupStatusString { get; set; }

        /// <summary>
        /// Uses the endpoint-specific helper to map the raw status text. The named members of
        /// BackupStatus are only Success and Failed.
        /// </summary>
        public BackupStatus EndpointBackupStatus { get { return InSyncHelper.EndpointBackupStatusToBackupStatus(BackupStatusString); } }

        [JsonProperty("startTime")]
        public string StartTimeString { get; set; }

        public DateTime? StartTime { get { return InSyncHelper.StringToDateTime(StartTimeString); } }

        [JsonProperty("endTime")]
        public string EndTimeString { get; set; }

        public DateTime? EndTime { get { return InSyncHelper.StringToDateTime(EndTimeString); } }

        [JsonProperty("filesBackedUp")]
        public string FilesBackedUpString { get; set; }

        public long? FilesBackedup { get { return InSyncHelper.StringToLong(FilesBackedUpString, 0); } }

        [JsonProperty("bytesTransferred")]
        public string BytesTransferredString { get; set; }

        public long? BytesTransferred { get { return InSyncHelper.StringToLong(BytesTransferredString, 0); } }

        [JsonProperty("filesMissed")]
        public string FilesMissedString { get; set; }

        public long? FilesMissed { get { return InSyncHelper.StringToLong(FilesMissedString, 0); } }

        [JsonProperty("systemSettingsBackedUp")]
        public string SystemSettingsBackedUpString { get; set; }

        /// <summary>
        /// Passes false as the helper's second argument, just as the ID and count views pass 0.
        /// </summary>
        public bool? SystemSettingsBackedUp { get { return InSyncHelper.StringToBool(SystemSettingsBackedUpString, false); } }

        #region ToString

        /// <summary>
        /// Opens with the label "backups:" and then uses the same "name:value," line layout as
        /// DeviceDto.ToString, printing raw strings rather than the parsed values.
        /// </summary>
        public override string ToString()
        {
            StringBuilder eventBuilder = new StringBuilder();
            eventBuilder.Append(string.Format("backups:{0}[{0}", Environment.NewLine));
            eventBuilder.Append(string.Format("deviceID:{1},{0}", Environment.NewLine, this.DeviceIdString));
            eventBuilder.Append(string.Format("snapshotSize:{1},{0}", Environment.NewLine, this.SnapshotSize));
            eventBuilder.Append(string.Format("backupStatus:{1},{0}", Environment.NewLine, this.BackupStatusString));
            eventBuilder.Append(string.Format("startTime:{1},{0}", Environment.NewLine, this.StartTimeString));
            eventBuilder.Append(string.Format("endTime:{1},{0}", Environment.NewLine, this.EndTimeString));
            eventBuilder.Append(string.Format("filesBackedUp:{1},{0}", Environment.NewLine, this.FilesBackedUpString));
            eventBuilder.Append(string.Format("bytesTransferred:{1},{0}", Environment.NewLine, this.BytesTransferredString));
            eventBuilder.Append(string.Format("filesMissed:{1},{0}", Environment.NewLine, this.FilesMissedString));
            eventBuilder.Append(string.Format("systemSettingsBackedUp:{1},{0}", Environment.NewLine, this.SystemSettingsBackedUpString));
            eventBuilder.Append(string.Format("]{0}", Environment.NewLine));
            return eventBuilder.ToString();
        }

        #endregion ToString
    }
}
