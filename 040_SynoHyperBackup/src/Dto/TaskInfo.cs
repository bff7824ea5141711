/*
 * Json.NET shapes for backup-task replies: a task list with restore flags, each task with its
 * progress, source selection and last-run fields, plus schedule, per-task backup status and LUN
 * task records. Most timestamps stay as strings and can be parsed later, for example with
 * Utility.StringToDateTime. TaskInfo alone reads last_chk_time as a DateTime and uses an error
 * callback so that a bad value there does not abort the whole list. Members typed object or
 * List<object> accept any JSON shape without a typed model.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SynoHyperBackup.Dto
{
    public class TaskInfo
    {
        [JsonProperty("data_enc")]
        public bool DataEncrypted { get; set; }
        [JsonProperty("data_type")]
        public string DataType { get; set; }
        /// <summary>
        /// Because this is a List&lt;object&gt;, each element comes back as a raw Json.NET token or
        /// primitive rather than a typed item; the same holds for the other List&lt;object&gt;
        /// members below.
        /// </summary>
        [JsonProperty("ext3ShareList")]
        public List<object> Ext3ShareList { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// This is an int, so a non-numeric repo_id fails deserialization; the error callback below
        /// does not cover it.
        /// </summary>
        [JsonProperty("repo_id")]
        public int RepositoryId { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("target_id")]
        public string TargetId { get; set; }
        [JsonProperty("target_type")]
        public string TargetType { get; set; }
        /// <summary>
        /// Typed object so it accepts either a number or a string; BackupInfo.TaskId is an int
        /// instead.
        /// </summary>
        [JsonProperty("task_id")]
        public object TaskId { get; set; }
        [JsonProperty("transfer_type")]
        public string TransferType { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("bkp_dest_type")]
        public string BackupDestinationType { get; set; }
        [JsonProperty("enable_check")]
        public bool EnableCheck { get; set; }
        [JsonProperty("last_bkp_result")]
        public string LastBackupResult { get; set; }
        /// <summary>
        /// Unlike the other timestamps here, this one is deserialized directly as DateTime; an
        /// unparsable value leaves it at its default.
        /// </summary>
        [JsonProperty("last_chk_time")]
        public DateTime LastCheckTime { get; set; }

        /// <summary>
        /// Json.NET calls this for errors in this object and also for errors bubbling up from
        /// nested objects such as Progress or Source. The OriginalObject == this check limits the
        /// rescue to errors raised on this TaskInfo itself, and the member check limits it to
        /// last_chk_time, so every other error stays unhandled and propagates. Setting Handled
        /// makes Json.NET skip the value and carry on with the next property.
        /// </summary>
        [OnError]
        private void OnDeserializeError(StreamingContext context, ErrorContext errorContext)
        {
            if (errorContext.OriginalObject == this && "last_chk_time".Equals(errorContext.Member))
            {
                errorContext.Handled = true;
            }
        }
        [JsonProperty("progress")]
        public ProgressInfo Progress { get; set; }
        [JsonProperty("source")]
        public SourceInfo Source { get; set; }
        /// <summary>
        /// Kept as raw text; Utility.StringToDateTime turns such strings into a DateTime, or into
        /// null when they are empty or unparsable.
        /// </summary>
        [JsonProperty("last_bkp_end_time")]
        public string LastBkpEndTime { get; set; }
        [JsonProperty("last_bkp_time")]
        public string LastBkpTime { get; set; }
    }

    /// <summary>
    /// Holds Progress and Step as sent; a missing value leaves Progress at 0 and Step null.
    /// </summary>
    public class ProgressInfo
    {
        [JsonProperty("progress")]
        public int Progress { get; set; }
        [JsonProperty("step")]
        public string Step { get; set; }
    }

    public class TaskListResponse
    {
        [JsonProperty("is_data_restoring")]
        public bool IsDataRestoring { get; set; }
        [JsonProperty("is_downloading")]
        public bool IsDownloading { get; set; }
        [JsonProperty("is_lun_restoring")]
        public bool IsLunRestoring { get; set; }
        [JsonProperty("is_restoring")]
        public bool IsRestoring { get; set; }
        [JsonProperty("is_snapshot_restoring")]
        public bool IsSnapshotRestoring { get; set; }
        [JsonProperty("task_list")]
        public List<TaskInfo> TaskList { get; set; }
        [JsonProperty("total")]
        public int Total { get; set; }
    }

    /// <summary>
    /// Describes what a task backs up. FileList and FolderList share the FileItem shape, while
    /// share_list is a JSON object whose keys become the dictionary keys, each mapped to a
    /// ShareItem.
    /// </summary>
    public class SourceInfo
    {
        [JsonProperty("app_config")]
        public List<object> AppConfig { get; set; }
        [JsonProperty("app_list")]
        public List<string> AppList { get; set; }
        [JsonProperty("app_name_list")]
        public List<string> AppNameList { get; set; }
        [JsonProperty("backup_filter")]
        public BackupFilter BackupFilter { get; set; }
        [JsonProperty("backup_volumes")]
        public List<object> BackupVolumes { get; set; }
        [JsonProperty("file_list")]
        public List<FileItem> FileList { get; set; }
        [JsonProperty("folder_list")]
        public List<FileItem> FolderList { get; set; }
        [JsonProperty("share_list")]
        public Dictionary<string, ShareItem> ShareList { get; set; }
    }

    public class BackupFilter
    {
        [JsonProperty("exclude_list")]
        public List<object> ExcludeList { get; set; }
        [JsonProperty("whitelist")]
        public List<object> Whitelist { get; set; }
    }

    /// <summary>
    /// ShareItem has the same fields as this class except folderPath and missing.
    /// </summary>
    public class FileItem
    {
        [JsonProperty("dataEncrypted")]
        public bool DataEncrypted { get; set; }
        [JsonProperty("encryptedShare")]
        public bool EncryptedShare { get; set; }
        [JsonProperty("fileSystem")]
        public string FileSystem { get; set; }
        [JsonProperty("fileSystemType")]
        public string FileSystemType { get; set; }
        [JsonProperty("folderPath")]
        public string FolderPath { get; set; }
        [JsonProperty("fullPath")]
        public string FullPath { get; set; }
        [JsonProperty("isValidSource")]
        public bool IsValidSource { get; set; }
        [JsonProperty("missing")]
        public bool Missing { get; set; }
    }

    public class ShareItem
    {
        [JsonProperty("dataEncrypted")]
        public bool DataEncrypted { get; set; }
        [JsonProperty("encryptedShare")]
        public bool EncryptedShare { get; set; }
        [JsonProperty("fileSystem")]
        public string FileSystem { get; set; }
        [JsonProperty("fileSystemType")]
        public string FileSystemType { get; set; }
        [JsonProperty("fullPath")]
        public string FullPath { get; set; }
        [JsonProperty("isValidSource")]
        public bool IsValidSource { get; set; }
    }

    /// <summary>
    /// Schedule_ carries the underscore because C# forbids a member named like its enclosing type.
    /// Utility.FormatSchedule returns an empty string when ScheduleEnable is false or Schedule_ is
    /// null.
    /// </summary>
    public class Schedule
    {
        [JsonProperty("schedule")]
        public ScheduleData Schedule_ { get; set; }
        [JsonProperty("schedule_enable")]
        public bool ScheduleEnable { get; set; }
    }

    /// <summary>
    /// As Utility.FormatSchedule reads these fields, Hour and Min give the start time and a
    /// non-zero RepeatHour adds an hourly repeat. Repeat 0 means the WeekName day list applies,
    /// while 1, 2, 3 and 5 pick monthly, yearly, half-year and tri-monthly.
    /// </summary>
    public class ScheduleData
    {
        [JsonProperty("date")]
        public string Date { get; set; }
        [JsonProperty("date_type")]
        public int DateType { get; set; }
        [JsonProperty("hour")]
        public int Hour { get; set; }
        [JsonProperty("last_work_hour")]
        public int LastWorkHour { get; set; }
        [JsonProperty("min")]
        public int Min { get; set; }
        [JsonProperty("monthly_week")]
        public string[] MonthlyWeek { get; set; }
        [JsonProperty("next_trigger_time")]
        public string NextTriggerTime { get; set; }
        [JsonProperty("repeat")]
        public int Repeat { get; set; }
        [JsonProperty("repeat_hour")]
        public int RepeatHour { get; set; }
        [JsonProperty("repeat_hour_store_config")]
        public int[] RepeatHourStoreConfig { get; set; }
        [JsonProperty("repeat_min")]
        public int RepeatMin { get; set; }
        [JsonProperty("repeat_min_store_config")]
        public int[] RepeatMinStoreConfig { get; set; }
        /// <summary>
        /// A comma-separated list of day indices from 0 to 6, with 0 as Sunday; for example,
        /// "1,2,3,4,5" means weekdays.
        /// </summary>
        [JsonProperty("week_name")]
        public string WeekName { get; set; }
    }

    /// <summary>
    /// Per-task status record with last and next run times as strings. Unlike TaskInfo it has no
    /// error callback, so any malformed member, such as a non-numeric task_id, fails the whole
    /// object.
    /// </summary>
    public class BackupInfo
    {
        [JsonProperty("is_modified")]
        public bool IsModified { get; set; }
        [JsonProperty("last_bkp_end_time")]
        public string LastBkpEndTime { get; set; }
        [JsonProperty("last_bkp_error")]
        public string LastBkpError { get; set; }
        [JsonProperty("last_bkp_progress")]
        public int LastBkpProgress { get; set; }
        /// <summary>
        /// EventMessageHelper maps code 0 to no message; it looks up other codes in
        /// Constants.SynoMappingErrorCodes.
        /// </summary>
        [JsonProperty("last_bkp_error_code")]
        public int LastBkpErrorCode { get; set; }
        [JsonProperty("last_bkp_result")]
        public string LastBkpResult { get; set; }

        [JsonProperty("last_bkp_success_time")]
        public string LastBkpSuccessTime { get; set; }
        [JsonProperty("last_bkp_time")]
        public string LastBkpTime { get; set; }
        [JsonProperty("next_bkp_time")]
        public string NextBkpTime { get; set; }
        [JsonProperty("schedule")]
        public Schedule Schedule { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("task_id")]
        public int TaskId { get; set; }
    }

    /// <summary>
    /// Task record for LUN backups. Every timestamp here, last_chk_time included, is a string,
    /// unlike TaskInfo.LastCheckTime.
    /// </summary>
    public class LUNTaskInfo
    {
        [JsonProperty("bkpdata")]
        public string BackupDataName { get; set; }
        [JsonProperty("data_type")]
        public string DataType { get; set; }
        [JsonProperty("dest_dir")]
        public string DestinationDirectory { get; set; }
        [JsonProperty("dest_share")]
        public string DestinationShare { get; set; }
        [JsonProperty("enable_check")]
        public bool EnableCheck { get; set; }
        [JsonProperty("last_bkp_end_time")]
        public string LastBackupEndTime { get; set; }
        [JsonProperty("last_bkp_result")]
        public string LastBackupResult { get; set; }
        [JsonProperty("last_bkp_time")]
        public string LastBackupTime { get; set; }
        [JsonProperty("last_chk_time")]
        public string LastCheckTime { get; set; }
        [JsonProperty("next_bkp_time")]
        public string NextBackupTime { get; set; }
        [JsonProperty("last_bkp_error")]
        public string LastBkpError { get; set; }
        [JsonProperty("last_bkp_error_code")]
        public int LastBkpErrorCode { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("taskName")]
        public string TaskName { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("uuid")]
        public string Uuid { get; set; }
        /// <summary>
        /// This is the same Schedule shape as BackupInfo uses, so Utility.FormatSchedule works on
        /// both.
        /// </summary>
        [JsonProperty("schedule")]
        public Schedule Schedule { get; set; }
    }
}
