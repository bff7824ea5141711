/*
 * Maps rows of main.nsr_save_set for LINQ to SQL and adds in-memory state that is not mapped: a
 * list of messages and media operations grouped by save set id. Merge combines records by
 * appending the other record's messages and passing its media operations through
 * AddMediaOperation. SetPosition and SetSaveTime keep only the first value they are given. The
 * Status column is classified through a fixed table of known statuses, with a shared fallback for
 * anything the table does not match, and GetCanonicalType turns the MediaType text into a
 * BackupJob category.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;

namespace Networker
{
    [Table(Name = "main.nsr_save_set")]
    public class NSRSaveSet
    {
        #region Classes

        /// <summary>
        /// Every setter is private, so code outside this class cannot change an instance, and the
        /// instances in _KnownStatuses and _UnknownStatus are shared by every caller.
        /// </summary>
        public class SaveSetStatus
        {
            #region Properties

            public string Status { get; private set; }
            public string InProgressStatus { get; private set; }
            public bool IsSuccessful { get; private set; }
            public bool IsUnknown { get; private set; }

            public string ErrorCode { get; private set; }
            public ErrorSet ErrorSet { get; private set; }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Leaves ErrorCode and ErrorSet null, so the table entries built with this constructor
            /// carry no error information.
            /// </summary>
            public SaveSetStatus(string status, string inProgressStatus, bool isSuccessful)
            {
                Status = status;
                InProgressStatus = inProgressStatus;
                IsSuccessful = isSuccessful;
                IsUnknown = false;
            }

            /// <summary>
            /// isUnknown defaults to false, and only _UnknownStatus passes true.
            /// </summary>
            public SaveSetStatus(string status, string inProgressStatus, bool isSuccessful, string errorCode,
                ErrorSet errorSet, bool isUnknown = false)
            {
                Status = status;
                InProgressStatus = inProgressStatus;
                IsSuccessful = isSuccessful;
                IsUnknown = isUnknown;

                ErrorCode = errorCode;
                ErrorSet = errorSet;
            }

            #endregion Methods
        }

        #endregion Classes

        #region Fields

        /// <summary>
        /// Entries are matched by exact equality against the lowercased Status, so they must stay
        /// lowercase. Both "running" and "did not run" count as successful here, and only the two
        /// failing entries carry an error code.
        /// </summary>
        private static readonly SaveSetStatus[] _KnownStatuses =
        {
            new SaveSetStatus("succeeded", "SuccessIP", true),
            new SaveSetStatus("running", "Running", true),
            new SaveSetStatus("did not run", "Missed Window", true),
            new SaveSetStatus("interrupted", "Severed", false, "NSR_E041", ErrorSet.BACKUP_NOT_AN_ERROR),
            new SaveSetStatus("failed", "FailedIP", false, "NSR_E101", ErrorSet.BACKUP_SOFTWARE_ERROR),
        };

        /// <summary>
        /// Its empty Status never matches a table entry. IsUnknown set to true lets callers tell
        /// this fallback from a real "failed" row, which has the same InProgressStatus and error
        /// code.
        /// </summary>
        private static readonly SaveSetStatus _UnknownStatus = new SaveSetStatus(string.Empty, "FailedIP", false, "NSR_E101", ErrorSet.BACKUP_SOFTWARE_ERROR, true);

        /// <summary>
        /// Keyed by save set id; each key gets its list on the first AddMediaOperation call for
        /// that key.
        /// </summary>
        private Dictionary<string, List<NSRMMInfo>> _mediaOperations = new Dictionary<string, List<NSRMMInfo>>();
        private IReadOnlyDictionary<string, List<NSRMMInfo>> _mediaOperationsReadOnly;
        private List<string> _messages = new List<string>();

        #endregion Fields

        #region Properties

        public IEnumerable<string> Messages
        {
            get { return _messages; }
        }

        public IReadOnlyDictionary<string, List<NSRMMInfo>> MediaOperations
        {
            get
            {
                // Created on the first read only; later reads return the same wrapper object.
                if (_mediaOperationsReadOnly == null)
                {
                    _mediaOperationsReadOnly = new global::Common.ReadOnlyDictionaryWrapper<string, List<NSRMMInfo>>(_mediaOperations);
                }

                return _mediaOperationsReadOnly;
            }
        }

        /// <summary>
        /// Recomputed from Status on every read, so it follows any later change to Status.
        /// </summary>
        public SaveSetStatus KnownStatus
        {
            get
            {
                return GetSaveSetStatus(Status);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The first call wins: once CharPosition has a value, later calls change neither field.
        /// LineNumber is not checked, so a row loaded with a line number but no char position still
        /// has both values overwritten.
        /// </summary>
        public void SetPosition(long lineNumber, long charPosition)
        {
            if (!CharPosition.HasValue)
            {
                LineNumber = lineNumber;
                CharPosition = charPosition;
            }
        }

        public void SetSaveTime(string saveTime)
        {
            // An empty string counts as unset as well as null, so SetSaveTime("") followed by
            // SetSaveTime("x") stores "x".
            if (string.IsNullOrEmpty(SaveTime))
            {
                SaveTime = saveTime;
            }
        }

        /// <summary>
        /// Only the collections are merged; column properties such as Status or SaveTime stay as
        /// they are on this object.
        /// </summary>
        public void Merge(NSRSaveSet otherSaveSet)
        {
            // The messages are appended without the blank-message filter that AddMessage applies.
            _messages.AddRange(otherSaveSet.Messages);

            foreach (var mediaOps in otherSaveSet.MediaOperations)
            {
                foreach (var mediaOp in mediaOps.Value)
                {
                    // Goes through AddMediaOperation so that an object already listed under that
                    // key is not added twice.
                    AddMediaOperation(mediaOps.Key, mediaOp);
                }
            }
        }

        public void AddMessage(string message)
        {
            // Null, empty and whitespace-only messages are dropped.
            if (!string.IsNullOrWhiteSpace(message))
            {
                _messages.Add(message);
            }
        }
        /// <summary>
        /// Unlike AddMessage, this keeps blank entries.
        /// </summary>
        public void AddMessages(IEnumerable<string> messages)
        {
            _messages.AddRange(messages);
        }

        public void AddMediaOperation(string saveSetId, NSRMMInfo mminfo)
        {
            List<NSRMMInfo> mediaOps = null;

            // A null saveSetId makes the Dictionary throw ArgumentNullException here.
            if (!_mediaOperations.TryGetValue(saveSetId, out mediaOps))
            {
                mediaOps = new List<NSRMMInfo>();
                _mediaOperations.Add(saveSetId, mediaOps);
            }

            // NSRMMInfo does not override Equals, so this checks for the same object reference,
            // not for equal column values. The scan is linear in the list length.
            if (!mediaOps.Contains(mminfo))
            {
                mediaOps.Add(mminfo);
            }
        }

        public BackupJob.CanonicalTypes GetCanonicalType()
        {
            var canonicalType = BackupJob.CanonicalTypes.Undefined;

            // Branch order matters: a MediaType that contains both "data domain" and "tape"
            // becomes DataDomain. Any other non-blank text, for example "adv_file", falls through
            // to Disk.
            if (string.IsNullOrWhiteSpace(MediaType))
            {
                canonicalType = BackupJob.CanonicalTypes.Undefined;
            }
            else if (MediaType.Contains("data domain", StringComparison.InvariantCultureIgnoreCase))
            {
                canonicalType = BackupJob.CanonicalTypes.DataDomain;
            }
            else if (MediaType.Contains("tape", StringComparison.InvariantCultureIgnoreCase))
            {
                canonicalType = BackupJob.CanonicalTypes.Tape;
            }
            else
            {
                canonicalType = BackupJob.CanonicalTypes.Disk;
            }

            return canonicalType;
        }

        public static SaveSetStatus GetSaveSetStatus(string status)
        {
            SaveSetStatus foundStatus = null;

            // Null becomes an empty string before the invariant lowercasing. No trimming is done,
            // so " succeeded" with a leading space ends up unknown.
            status = (status ?? string.Empty).ToLowerInvariant();

            if (!string.IsNullOrWhiteSpace(status))
            {
                foundStatus = _KnownStatuses.FirstOrDefault(ks => ks.Status == status);
            }

            // For example, "Succeeded" lowercases to "succeeded" and returns the SuccessIP entry,
            // while "completed" or null returns _UnknownStatus with FailedIP and NSR_E101.
            return foundStatus ?? _UnknownStatus;
        }

        #endregion Methods

        #region Properties

        [Column(Name = "action_job_id", DbType = "bigint")]
        public long? ActionJobID { get; set; }

        [Column(Name = "action_name", DbType = "text")]
        public string ActionName { get; set; }

        [Column(Name = "action_start_time", DbType = "datetime", CanBeNull = false)]
        public DateTime ActionStartTime { get; set; }

        /// <summary>
        /// Set together with LineNumber by SetPosition, which treats a null here as not yet set.
        /// </summary>
        [Column(Name = "char_position", DbType = "bigint", CanBeNull = true)]
        public long? CharPosition { get; set; }

        [Column(Name = "client_name", DbType = "text", CanBeNull = false)]
        public string ClientName { get; set; }

        [Column(Name = "clone_id", DbType = "bigint", CanBeNull = true)]
        public long? CloneID { get; set; }

        [Column(Name = "group_name", DbType = "text", CanBeNull = false)]
        public string GroupName { get; set; }

        /// <summary>
        /// The only column marked IsPrimaryKey in this mapping.
        /// </summary>
        [Column(Name = "job_id", DbType = "bigint", IsPrimaryKey = true)]
        public long? JobId { get; set; }

        [Column(Name = "job_start_time", DbType = "datetime")]
        public DateTime? JobStartTime { get; set; }

        [Column(Name = "level", DbType = "text")]
        public string Level { get; set; }

        [Column(Name = "line_number", DbType = "bigint", CanBeNull = true)]
        public long? LineNumber { get; set; }

        [Column(Name = "media_type", DbType = "text")]
        public string MediaType { get; set; }

        [Column(Name = "number_files", DbType = "bigint")]
        public long? NumberFiles { get; set; }

        [Column(Name = "output", DbType = "text")]
        public string Output { get; set; }

        [Column(Name = "policy_name", DbType = "text")]
        public string PolicyName { get; set; }

        [Column(Name = "save_set_id", DbType = "text")]
        public string SaveSetId { get; set; }

        [Column(Name = "save_set_name", DbType = "text", CanBeNull = false)]
        public string SaveSetName { get; set; }

        [Column(Name = "save_set_size", DbType = "bigint")]
        public long? SaveSetSize { get; set; }

        [Column(Name = "savetime", DbType = "text")]
        public string SaveTime { get; set; }

        [Column(Name = "save_type", DbType = "text")]
        public string SaveType { get; set; }

        [Column(Name = "server_name", DbType = "text", CanBeNull = false)]
        public string ServerName { get; set; }

        [Column(Name = "source", DbType = "text")]
        public string Source { get; set; }

        /// <summary>
        /// The raw status text that KnownStatus and GetSaveSetStatus classify.
        /// </summary>
        [Column(Name = "status", DbType = "text")]
        public string Status { get; set; }

        [Column(Name = "target_size", DbType = "bigint")]
        public long? TargetSize { get; set; }

        [Column(Name = "workflow_job_id", DbType = "bigint")]
        public long? WorkflowJobID { get; set; }

        [Column(Name = "workflow_start_time", DbType = "datetime")]
        public DateTime? WorkflowStartTime { get; set; }
        #endregion Properties
    }
}
