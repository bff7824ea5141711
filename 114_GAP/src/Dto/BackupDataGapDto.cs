/*
 * Holds one imported backup job row as flat properties, from timing, byte counts, level and group
 * data to client details, VM identity and the job's log messages. BackupJobMapper turns each
 * object into a BackupJob and builds a de-duplicated client list from the client fields, replacing
 * many null values with -1 or empty text.
 */
using System;
using System.Collections.Generic;

namespace Gap.Dto
{
    public class BackupDataGapDto: BackupDataDtoUtils
    {
        public string ClientName { get; set; }
        public string TargetName { get; set; }
        public DateTime StartDatetime { get; set; }
        public DateTime ExpirationDate { get; set; }
        public long? HoursGMToffset { get; set; }
        /// <summary>
        /// Read only when ExpirationDate is DateTime.MinValue; a positive value is then added as
        /// days to StartDatetime.
        /// </summary>
        public int RetentionDays { get; set; }
        public long? ByteCount { get; set; }
        public string CanonicalLevel { get; set; }
        public string GroupName { get; set; }
        public long? JobDurationSeconds { get; set; }
        public int ErrorSet { get; set; }
        public string Comment { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// DateTime.MinValue counts as unset, and the mapper then uses the job's start date
        /// instead.
        /// </summary>
        public DateTime GroupDate { get; set; }
        public string Key { get; set; }
        public long? BytesBackedUp { get; set; }
        public long? BytesProtected { get; set; }
        public long? BytesCompressed { get; set; }
        public long? BytesPostDedup { get; set; }
        public long? FileCount { get; set; }
        public long? GroupDuration { get; set; }
        public string ProprietaryType { get; set; }
        public string PolicyName { get; set; }
        public string ScheduleName { get; set; }
        public long? GroupID { get; set; }
        public string GroupSession { get; set; }
        public string JobSession { get; set; }
        public string VmInstanceUuid { get; set; }

        public string ClientOS { get; set; }
        public string ClientVersion { get; set; }
        public string Contact { get; set; }
        public string ProprietaryClientType { get; set; }
        public string CanonicalClientType { get; set; }
        public string ClientDescription { get; set; }
        public string ClientTag { get; set; }

        public string VMName { get; set; }
        /// <summary>
        /// Must be non-null when Legacy is false, since the mapper iterates it directly.
        /// </summary>
        public List<MessageLogs> JobMessages { get; set; }

        public bool Legacy { get; set; }
        public BackupDataGapDto()
        {
        }
    }

    public class MessageLogs : BackupDataDtoUtils
    {
        public string LogMessage { get; set; }
        public DateTime LogDateTime { get; set; }
        public string LogErrorCode { get; set; }
        /// <summary>
        /// When no keyword list matches LogMessage, a value of 1 yields a software error and any
        /// other value yields no error.
        /// </summary>
        public int IsError { get; set; }
    }
}
