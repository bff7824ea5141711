namespace Selrifen.ManagedAPI
{
    using System;
    using System.Data.Linq.Mapping;

    /// <summary>
    ///     A class representing errors that happen during media operations
    /// </summary>
    [Table(Name = "main.media_error")]
    public class MediaError
    {
        /// <summary>
        ///     Backing field for Comment
        /// </summary>
        private string _comment;

        /// <summary>
        ///     Backing field for Date
        /// </summary>
        private long? _date;

        /// <summary>
        ///     Backing field for DeviceName
        /// </summary>
        private string _deviceName;

        /// <summary>
        ///     Backing field for ErrorCode
        /// </summary>
        private string _errorCode;

        /// <summary>
        ///     Backing field for ErrorMessage
        /// </summary>
        private string _errorMessage;

        /// <summary>
        ///     Backing field for ErrorType
        /// </summary>
        private long? _errorType;

        /// <summary>
        ///     Backing field for LibraryName
        /// </summary>
        private string _libraryName;

        /// <summary>
        ///     Backing field for MediaServerName
        /// </summary>
        private string _mediaServerName;

        /// <summary>
        ///     Backing field for VolumeName
        /// </summary>
        private string _volumeName;

        /// <summary>
        ///     Gets or sets the Comment value.
        /// </summary>
        /// <value>
        ///     The Comment value.
        /// </value>
        [Column(Storage = "_comment", Name = "comment", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Comment { get => this._comment; set { if (!Equals(this._comment, value)) this._comment = value; } }

        /// <summary>
        ///     Gets or sets the Date value.
        /// </summary>
        /// <value>
        ///     The Date value.
        /// </value>
        [Column(Storage = "_date", Name = "date", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? Date { get => this._date; set { if (!Equals(this._date, value)) this._date = value; } }

        /// <summary>
        ///     Gets or sets the DeviceName value.
        /// </summary>
        /// <value>
        ///     The DeviceName value.
        /// </value>
        [Column(Storage = "_deviceName", Name = "devicename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string DeviceName { get => this._deviceName; set { if (!Equals(this._deviceName, value)) this._deviceName = value; } }

        /// <summary>
        ///     Gets or sets the ErrorCode value.
        /// </summary>
        /// <value>
        ///     The ErrorCode value.
        /// </value>
        [Column(Storage = "_errorCode", Name = "errorcode", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ErrorCode { get => this._errorCode; set { if (!Equals(this._errorCode, value)) this._errorCode = value; } }

        /// <summary>
        ///     Gets or sets the ErrorMessage value.
        /// </summary>
        /// <value>
        ///     The ErrorMessage value.
        /// </value>
        [Column(Storage = "_errorMessage", Name = "errormessage", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ErrorMessage { get => this._errorMessage; set { if (!Equals(this._errorMessage, value)) this._errorMessage = value; } }

        /// <summary>
        ///     Gets or sets the ErrorType value.
        /// </summary>
        /// <value>
        ///     The ErrorType value.
        /// </value>
        [Column(Storage = "_errorType", Name = "errortype", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? ErrorType { get => this._errorType; set { if (!Equals(this._errorType, value)) this._errorType = value; } }

        /// <summary>
        ///     Gets or sets the LibraryName value.
        /// </summary>
        /// <value>
        ///     The LibraryName value.
        /// </value>
        [Column(Storage = "_libraryName", Name = "libraryname", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string LibraryName { get => this._libraryName; set { if (!Equals(this._libraryName, value)) this._libraryName = value; } }

        /// <summary>
        ///     Gets or sets the MediaServerName value.
        /// </summary>
        /// <value>
        ///     The MediaServerName value.
        /// </value>
        [Column(Storage = "_mediaServerName", Name = "mediaservername", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string MediaServerName { get => this._mediaServerName; set { if (!Equals(this._mediaServerName, value)) this._mediaServerName = value; } }

        /// <summary>
        ///     Gets or sets the VolumeName value.
        /// </summary>
        /// <value>
        ///     The VolumeName value.
        /// </value>
        [Column(Storage = "_volumeName", Name = "volumename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string VolumeName { get => this._volumeName; set { if (!Equals(this._volumeName, value)) this._volumeName = value; } }
    }

    /// <summary>
    ///     A class representing media mount events
    /// </summary>
    [Table(Name = "main.media_mount")]
    public class MediaMount
    {
        /// <summary>
        ///     Backing field for Comment
        /// </summary>
        private string _comment;

        /// <summary>
        ///     Backing field for DeviceName
        /// </summary>
        private string _deviceName;

        /// <summary>
        ///     Backing field for LibraryName
        /// </summary>
        private string _libraryName;

        /// <summary>
        ///     Backing field for MediaServerName
        /// </summary>
        private string _mediaServerName;

        /// <summary>
        ///     Backing field for MountDate
        /// </summary>
        private long? _mountDate;

        /// <summary>
        ///     Backing field for UnmountDate
        /// </summary>
        private long? _unmountDate;

        /// <summary>
        ///     Backing field for VolumeName
        /// </summary>
        private string _volumeName;

        /// <summary>
        ///     Gets or sets the Comment value.
        /// </summary>
        /// <value>
        ///     The Comment value.
        /// </value>
        [Column(Storage = "_comment", Name = "comment", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Comment { get => this._comment; set { if (!Equals(this._comment, value)) this._comment = value; } }

        /// <summary>
        ///     Gets or sets the DeviceName value.
        /// </summary>
        /// <value>
        ///     The DeviceName value.
        /// </value>
        [Column(Storage = "_deviceName", Name = "devicename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string DeviceName { get => this._deviceName; set { if (!Equals(this._deviceName, value)) this._deviceName = value; } }

        /// <summary>
        ///     Gets or sets the LibraryName value.
        /// </summary>
        /// <value>
        ///     The LibraryName value.
        /// </value>
        [Column(Storage = "_libraryName", Name = "libraryname", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string LibraryName { get => this._libraryName; set { if (!Equals(this._libraryName, value)) this._libraryName = value; } }

        /// <summary>
        ///     Gets or sets the MediaServerName value.
        /// </summary>
        /// <value>
        ///     The MediaServerName value.
        /// </value>
        [Column(Storage = "_mediaServerName", Name = "mediaservername", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string MediaServerName { get => this._mediaServerName; set { if (!Equals(this._mediaServerName, value)) this._mediaServerName = value; } }

        /// <summary>
        ///     Gets or sets the MountDate value.
        /// </summary>
        /// <value>
        ///     The MountDate value.
        /// </value>
        [Column(Storage = "_mountDate", Name = "mountdate", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? MountDate { get => this._mountDate; set { if (!Equals(this._mountDate, value)) this._mountDate = value; } }

        /// <summary>
        ///     Gets or sets the UnmountDate value.
        /// </summary>
        /// <value>
        ///     The UnmountDate value.
        /// </value>
        [Column(Storage = "_unmountDate", Name = "unmountdate", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? UnmountDate { get => this._unmountDate; set { if (!Equals(this._unmountDate, value)) this._unmountDate = value; } }

        /// <summary>
        ///     Gets or sets the VolumeName value.
        /// </summary>
        /// <value>
        ///     The VolumeName value.
        /// </value>
        [Column(Storage = "_volumeName", Name = "volumename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string VolumeName { get => this._volumeName; set { if (!Equals(this._volumeName, value)) this._volumeName = value; } }
    }

    /// <summary>
    ///     A class representing media operations
    /// </summary>
    [Table(Name = "main.mediaoperation")]
    public class MediaOperation
    {
        /// <summary>
        ///     Backing field for ByteCount
        /// </summary>
        private long? _byteCount;

        /// <summary>
        ///     Backing field for DeviceName
        /// </summary>
        private string _deviceName;

        /// <summary>
        ///     Backing field for Duration
        /// </summary>
        private long? _duration;

        /// <summary>
        ///     Backing field for JobKey
        /// </summary>
        private string _jobKey;

        /// <summary>
        ///     Backing field for LibraryName
        /// </summary>
        private string _libraryName;

        /// <summary>
        ///     Backing field for MediaServerName
        /// </summary>
        private string _mediaServerName;

        /// <summary>
        ///     Backing field for Operation
        /// </summary>
        private string _operation;

        /// <summary>
        ///     Backing field for StartDate
        /// </summary>
        private long? _startDate;

        /// <summary>
        ///     Backing field for VolumeName
        /// </summary>
        private string _volumeName;

        /// <summary>
        ///     Gets or sets the ByteCount value.
        /// </summary>
        /// <value>
        ///     The ByteCount value.
        /// </value>
        [Column(Storage = "_byteCount", Name = "bytecount", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? ByteCount { get => this._byteCount; set { if (!Equals(this._byteCount, value)) this._byteCount = value; } }

        /// <summary>
        ///     Gets or sets the DeviceName value.
        /// </summary>
        /// <value>
        ///     The DeviceName value.
        /// </value>
        [Column(Storage = "_deviceName", Name = "devicename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string DeviceName { get => this._deviceName; set { if (!Equals(this._deviceName, value)) this._deviceName = value; } }

        /// <summary>
        ///     Gets or sets the Duration value.
        /// </summary>
        /// <value>
        ///     The Duration value.
        /// </value>
        [Column(Storage = "_duration", Name = "duration", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? Duration { get => this._duration; set { if (!Equals(this._duration, value)) this._duration = value; } }

        /// <summary>
        ///     Gets or sets the JobKey value.
        /// </summary>
        /// <value>
        ///     The JobKey value.
        /// </value>
        [Column(Storage = "_jobKey", Name = "jobkey", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string JobKey { get => this._jobKey; set { if (!Equals(this._jobKey, value)) this._jobKey = value; } }

        /// <summary>
        ///     Gets or sets the LibraryName value.
        /// </summary>
        /// <value>
        ///     The LibraryName value.
        /// </value>
        [Column(Storage = "_libraryName", Name = "libraryname", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string LibraryName { get => this._libraryName; set { if (!Equals(this._libraryName, value)) this._libraryName = value; } }

        /// <summary>
        ///     Gets or sets the MediaServerName value.
        /// </summary>
        /// <value>
        ///     The MediaServerName value.
        /// </value>
        [Column(Storage = "_mediaServerName", Name = "mediaservername", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string MediaServerName { get => this._mediaServerName; set { if (!Equals(this._mediaServerName, value)) this._mediaServerName = value; } }

        /// <summary>
        ///     Gets or sets the Operation value.
        /// </summary>
        /// <value>
        ///     The Operation value.
        /// </value>
        [Column(Storage = "_operation", Name = "operation", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Operation { get => this._operation; set { if (!Equals(this._operation, value)) this._operation = value; } }

        /// <summary>
        ///     Gets or sets the StartDate value.
        /// </summary>
        /// <value>
        ///     The StartDate value.
        /// </value>
        [Column(Storage = "_startDate", Name = "startdate", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? StartDate { get => this._startDate; set { if (!Equals(this._startDate, value)) this._startDate = value; } }

        /// <summary>
        ///     Gets or sets the VolumeName value.
        /// </summary>
        /// <value>
        ///     The VolumeName value.
        /// </value>
        [Column(Storage = "_volumeName", Name = "volumename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string VolumeName { get => this._volumeName; set { if (!Equals(this._volumeName, value)) this._volumeName = value; } }
    }

    // ReSharper disable once InconsistentNaming
    [Table(Name = "main.misc")]
    public class MisC
    {
        /// <summary>
        /// One name/value row of the main.misc table. No column is marked as a key, so LINQ to SQL
        /// can read these rows but will not insert, update or delete them through a table of this
        /// class.
        /// </summary>
        private string _name;

        /// <summary>
        /// Stored as text whatever the setting means. Callers parse and format the value
        /// themselves.
        /// </summary>
        private string _value;

        /// <summary>
        /// The setter stores the name as given, with no trimming and no case folding. A lookup by
        /// name must match the stored spelling exactly.
        /// </summary>
        [Column(Storage = "_name", Name = "name", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Name { get => this._name; set { if (!Equals(this._name, value)) this._name = value; } }

        /// <summary>
        /// A null value stays null, and an empty string stays empty. Callers must handle both.
        /// </summary>
        [Column(Storage = "_value", Name = "value", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Value { get => this._value; set { if (!Equals(this._value, value)) this._value = value; } }
    }

    /// <summary>
    ///     The CMDB Client table
    /// </summary>
    [Table(Name = "main.cmdb_client")]
    public class CmdbClient
    {
        // ReSharper disable once InconsistentNaming
        private string _cmdb_backup_client_name;

        // ReSharper disable once InconsistentNaming
        private string _cmdb_client_record_id;

        // ReSharper disable once InconsistentNaming
        private string _cmdb_backup_server_name;

        // ReSharper disable once InconsistentNaming
        private string _clientnickname;

        /// <summary>
        /// Stored exactly as assigned. Unlike the client name fields, this one is never trimmed.
        /// </summary>
        private string _contact;

        /// <summary>
        /// Stored exactly as assigned, with no format check on the address.
        /// </summary>
        private string _contact_email;

        // ReSharper disable once InconsistentNaming
        private long? _lastaccess_timeutc;

        // ReSharper disable once InconsistentNaming
        private string _client_backupproduct;

        // ReSharper disable once InconsistentNaming
        private string _client_bp_version;

        // ReSharper disable once InconsistentNaming
        private string _client_os;

        // ReSharper disable once InconsistentNaming
        private string _client_os_version;

        /// <summary>
        /// Text column, stored exactly as assigned. Nothing in this class parses it.
        /// </summary>
        private string _passexp;

        // ReSharper disable once InconsistentNaming
        private string _ip_address;

        // ReSharper disable once InconsistentNaming
        private string _ip_address2;

        // ReSharper disable once InconsistentNaming
        private long? _commissioned_timeutc;

        // ReSharper disable once InconsistentNaming
        private long? _decommissioned_timeutc;

        // ReSharper disable once InconsistentNaming
        private long? _backup_required;

        /// <summary>
        /// Free-form text column, stored exactly as assigned.
        /// </summary>
        private string _custom1;

        /// <summary>
        /// Free-form text column, stored exactly as assigned.
        /// </summary>
        private string _custom2;

        /// <summary>
        /// Free-form text column, stored exactly as assigned.
        /// </summary>
        private string _tag;

        // ReSharper disable once InconsistentNaming
        private string _selrifen_fqzonename;

        // ReSharper disable once InconsistentNaming
        private string _cmdb_ci_name;
        
        // ReSharper disable once InconsistentNaming
        private string _cmdb_company;
        
        // ReSharper disable once InconsistentNaming
        private string _cmdb_account;

        /// <summary>
        /// Nullable integer, so a missing power state reads as null rather than zero.
        /// </summary>
        private long? _client_powerstate;

        /// <summary>
        /// Text column, stored exactly as assigned and not trimmed.
        /// </summary>
        private string _client_resourcetype;

        // ReSharper disable once InconsistentNaming
        [Column(Storage = "_cmdb_backup_client_name", Name = "cmdb_backup_client_name", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string CmdbBackupClientName
        {
            // Because Storage names the backing field, the mapper fills this field directly when
            // it reads rows. Values loaded from the database are therefore not trimmed; only
            // assignments through the setter are.
            get => this._cmdb_backup_client_name;
            // The comparison uses the untrimmed input, but the field keeps the trimmed form. For
            // example, assigning " srv01 " when "srv01" is stored still runs Trim and stores
            // "srv01" again. A null input is stored as null without trimming.
            set { if (!Equals(this._cmdb_backup_client_name, value)) this._cmdb_backup_client_name = value?.Trim(); }
        }

        /// <summary>
        /// Like the client name, this value is trimmed only when set through the property. Rows
        /// read by the mapper keep whatever spacing the column holds.
        /// </summary>
        [Column(Storage = "_cmdb_client_record_id", Name = "cmdb_client_record_id", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string CmdbClientRecordId
        {
            // The getter returns the stored form. After a setter call, that is the trimmed text,
            // not the text that was assigned.
            get => this._cmdb_client_record_id;
            // A null is stored as null. In CmdbClientZone the same column is stored untrimmed, so
            // the two tables can differ in spacing for one record id.
            set { if (!Equals(this._cmdb_client_record_id, value)) this._cmdb_client_record_id = value?.Trim(); }
        }

        /// <summary>
        /// Unlike the client name, the server name is stored untrimmed. Surrounding spaces are kept
        /// and take part in comparisons.
        /// </summary>
        [Column(Storage = "_cmdb_backup_server_name", Name = "cmdb_backup_server_name", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string CmdbBackupServerName { get => this._cmdb_backup_server_name; set { if (!Equals(this._cmdb_backup_server_name, value)) this._cmdb_backup_server_name = value; } }

        /// <summary>
        /// Trimmed on assignment like the client name. A null input is stored as null.
        /// </summary>
        [Column(Storage = "_clientnickname", Name = "clientnickname", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ClientNickName { get => this._clientnickname; set { if (!Equals(this._clientnickname, value)) this._clientnickname = value?.Trim(); } }

        /// <summary>
        /// Stored exactly as assigned, with no trimming.
        /// </summary>
        [Column(Storage = "_contact", Name = "contact", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Contact { get => this._contact; set { if (!Equals(this._contact, value)) this._contact = value; } }

        /// <summary>
        /// Stored exactly as assigned, with no trimming.
        /// </summary>
        [Column(Storage = "_contact_email", Name = "contact_email", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ContactEmail { get => this._contact_email; set { if (!Equals(this._contact_email, value)) this._contact_email = value; } }

        /// <summary>
        /// Nullable integer column. The unit and epoch are not fixed here; callers convert the
        /// value themselves.
        /// </summary>
        [Column(Storage = "_lastaccess_timeutc", Name = "lastaccess_timeutc", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? LastAccessTimeUtc { get => this._lastaccess_timeutc; set { if (!Equals(this._lastaccess_timeutc, value)) this._lastaccess_timeutc = value; } }

        /// <summary>
        /// Stored exactly as assigned.
        /// </summary>
        [Column(Storage = "_client_backupproduct", Name = "client_backupproduct", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ClientBackupProduct { get => this._client_backupproduct; set { if (!Equals(this._client_backupproduct, value)) this._client_backupproduct = value; } }

        /// <summary>
        /// Version kept as text, so comparisons are by string, not by number.
        /// </summary>
        [Column(Storage = "_client_bp_version", Name = "client_bp_version", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ClientBpVersion { get => this._client_bp_version; set { if (!Equals(this._client_bp_version, value)) this._client_bp_version = value; } }

        /// <summary>
        /// Stored exactly as assigned.
        /// </summary>
        [Column(Storage = "_client_os", Name = "client_os", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ClientOs { get => this._client_os; set { if (!Equals(this._client_os, value)) this._client_os = value; } }

        /// <summary>
        /// Version kept as text, so "10" sorts before "9" in a string order.
        /// </summary>
        [Column(Storage = "_client_os_version", Name = "client_os_version", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ClientOsVersion { get => this._client_os_version; set { if (!Equals(this._client_os_version, value)) this._client_os_version = value; } }

        [Column(Storage = "_passexp", Name = "passexp", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string PassExp { get => this._passexp; set { if (!Equals(this._passexp, value)) this._passexp = value; } }

        /// <summary>
        /// Kept as text with no address validation.
        /// </summary>
        [Column(Storage = "_ip_address", Name = "ip_address", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string IpAddress { get => this._ip_address; set { if (!Equals(this._ip_address, value)) this._ip_address = value; } }

        /// <summary>
        /// Second address, also kept as unvalidated text and possibly null.
        /// </summary>
        [Column(Storage = "_ip_address2", Name = "ip_address2", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string IpAddress2 { get => this._ip_address2; set { if (!Equals(this._ip_address2, value)) this._ip_address2 = value; } }

        /// <summary>
        /// Nullable integer, so null means no commissioning time is recorded.
        /// </summary>
        [Column(Storage = "_commissioned_timeutc", Name = "commissioned_timeutc", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? CommissionedTimeUtc { get => this._commissioned_timeutc; set { if (!Equals(this._commissioned_timeutc, value)) this._commissioned_timeutc = value; } }

        /// <summary>
        /// Nullable integer. Nothing here requires it to be later than CommissionedTimeUtc.
        /// </summary>
        [Column(Storage = "_decommissioned_timeutc", Name = "decommissioned_timeutc", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? DecommissionedTimeUtc { get => this._decommissioned_timeutc; set { if (!Equals(this._decommissioned_timeutc, value)) this._decommissioned_timeutc = value; } }

        /// <summary>
        /// Stored as a nullable integer rather than a boolean. Null, 0 and other values all pass
        /// through unchanged.
        /// </summary>
        [Column(Storage = "_backup_required", Name = "backup_required", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? BackupRequired { get => this._backup_required; set { if (!Equals(this._backup_required, value)) this._backup_required = value; } }

        /// <summary>
        /// Free-form text, stored exactly as assigned.
        /// </summary>
        [Column(Storage = "_custom1", Name = "custom1", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Custom1 { get => this._custom1; set { if (!Equals(this._custom1, value)) this._custom1 = value; } }

        /// <summary>
        /// Free-form text, stored exactly as assigned.
        /// </summary>
        [Column(Storage = "_custom2", Name = "custom2", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Custom2 { get => this._custom2; set { if (!Equals(this._custom2, value)) this._custom2 = value; } }

        /// <summary>
        /// Free-form text, stored exactly as assigned.
        /// </summary>
        [Column(Storage = "_tag", Name = "tag", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Tag { get => this._tag; set { if (!Equals(this._tag, value)) this._tag = value; } }

        /// <summary>
        /// Not trimmed. To match a CmdbZone.FqZoneName, it must be spelled exactly the same.
        /// </summary>
        [Column(Storage = "_selrifen_fqzonename", Name = "selrifen_fqzonename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Selrifen_fqzonename { get => this._selrifen_fqzonename; set { if (!Equals(this._selrifen_fqzonename, value)) this._selrifen_fqzonename = value; } }

        /// <summary>
        /// Stored exactly as assigned.
        /// </summary>
        [Column(Storage = "_cmdb_ci_name", Name = "cmdb_ci_name", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string CmdbCiName { get => this._cmdb_ci_name; set { if (!Equals(this._cmdb_ci_name, value)) this._cmdb_ci_name = value; } }

        /// <summary>
        /// Stored exactly as assigned.
        /// </summary>
        [Column(Storage = "_cmdb_company", Name = "cmdb_company", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string CmdbCompany { get => this._cmdb_company; set { if (!Equals(this._cmdb_company, value)) this._cmdb_company = value; } }

        /// <summary>
        /// Stored exactly as assigned.
        /// </summary>
        [Column(Storage = "_cmdb_account", Name = "cmdb_account", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string CmdbAccount { get => this._cmdb_account; set { if (!Equals(this._cmdb_account, value)) this._cmdb_account = value; } }
        
        /// <summary>
        /// The property name keeps the column's spelling. Queries and callers refer to it by this
        /// exact name.
        /// </summary>
        [Column(Storage = "_client_powerstate", Name = "client_powerstate", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long? client_powerstate
        {
            // Returns null when the column held NULL.
            get => this._client_powerstate;
            // Boxed Equals compares the nullable values by value, so null-to-null and equal
            // numbers skip the assignment.
            set { if (!Equals(this._client_powerstate, value)) this._client_powerstate = value; }
        }

        /// <summary>
        /// The property name keeps the column's spelling. Queries and callers refer to it by this
        /// exact name.
        /// </summary>
        [Column(Storage = "_client_resourcetype", Name = "client_resourcetype", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string client_resourcetype
        {
            // Returns the stored text unchanged.
            get => this._client_resourcetype;
            // Stored untrimmed, unlike the name fields of this class.
            set { if (!Equals(this._client_resourcetype, value)) this._client_resourcetype = value; }
        }
    }

    /// <summary>
    /// One zone row. Zones reference their parent through ParentFqZoneName, which holds the
    /// parent's FqZoneName. No column is marked as a key, so LINQ to SQL treats the table as
    /// read-only.
    /// </summary>
    [Table(Name = "main.cmdb_zones")]
    public class CmdbZone
    {
        /// <summary>
        /// The only non-nullable column in these classes. It defaults to 0 on a new object.
        /// </summary>
        private long _ordinal;

        /// <summary>
        /// Short zone name. FqZoneName, not this name, is what other rows refer to.
        /// </summary>
        private string _zonename;

        /// <summary>
        /// Other rows match zones by this text exactly, including case and spacing, because nothing
        /// here normalises it.
        /// </summary>
        private string _fqzonename;

        /// <summary>
        /// Holds another zone's FqZoneName. Nothing here checks that such a zone exists or that the
        /// chain has no cycle.
        /// </summary>
        private string _parent_fqzonename;

        /// <summary>
        /// Stored exactly as assigned. CmdbClientZone carries the same column name.
        /// </summary>
        private string _zonetypename;

        /// <summary>
        /// Free-form description, stored exactly as assigned.
        /// </summary>
        private string _zonedesc;

        /// <summary>
        /// Equals boxes both longs and compares them by value. A repeated equal value causes no
        /// assignment.
        /// </summary>
        [Column(Storage = "_ordinal", Name = "ordinal", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public long Ordinal { get => this._ordinal; set { if (!Equals(this._ordinal, value)) this._ordinal = value; } }

        [Column(Storage = "_zonename", Name = "zonename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ZoneName { get => this._zonename; set { if (!Equals(this._zonename, value)) this._zonename = value; } }

        [Column(Storage = "_fqzonename", Name = "fqzonename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string FqZoneName { get => this._fqzonename; set { if (!Equals(this._fqzonename, value)) this._fqzonename = value; } }

        [Column(Storage = "_parent_fqzonename", Name = "parent_fqzonename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ParentFqZoneName { get => this._parent_fqzonename; set { if (!Equals(this._parent_fqzonename, value)) this._parent_fqzonename = value; } }

        [Column(Storage = "_zonetypename", Name = "zonetypename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ZoneTypeName { get => this._zonetypename; set { if (!Equals(this._zonetypename, value)) this._zonetypename = value; } }

        [Column(Storage = "_zonedesc", Name = "zonedesc", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ZoneDesc { get => this._zonedesc; set { if (!Equals(this._zonedesc, value)) this._zonedesc = value; } }
    }

    /// <summary>
    /// Links a client to a zone. A client may appear in several rows. Nothing here prevents
    /// duplicate pairs, and no key is marked.
    /// </summary>
    [Table(Name = "main.cmdb_client_zone")]
    public class CmdbClientZone
    {
        /// <summary>
        /// Trimmed on assignment, the same way as CmdbClient.CmdbBackupClientName, so set values
        /// match across the two tables.
        /// </summary>
        private string _cmdb_backup_client_name;

        /// <summary>
        /// Stored untrimmed here, while CmdbClient trims the same column on assignment.
        /// </summary>
        private string _cmdb_client_record_id;

        /// <summary>
        /// Stored exactly as assigned. Nothing here ties it to a CmdbZone row.
        /// </summary>
        private string _pq_zonename;

        /// <summary>
        /// Stored exactly as assigned. Nothing ties it to the zone type of any CmdbZone row.
        /// </summary>
        private string _zonetypename;

        /// <summary>
        /// The mapper writes the backing field directly, so rows read from the database are not
        /// trimmed.
        /// </summary>
        [Column(Storage = "_cmdb_backup_client_name", Name = "cmdb_backup_client_name", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string CmdbBackupClientName
        {
            // Returns the trimmed form after any setter call.
            get => this._cmdb_backup_client_name;
            // Trim runs on the incoming value. A null input is stored as null.
            set { if (!Equals(this._cmdb_backup_client_name, value)) this._cmdb_backup_client_name = value?.Trim(); }
        }

        /// <summary>
        /// Unlike the client name above, this value is stored with its spacing intact.
        /// </summary>
        [Column(Storage = "_cmdb_client_record_id", Name = "cmdb_client_record_id", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string CmdbClientRecordId { get => this._cmdb_client_record_id; set { if (!Equals(this._cmdb_client_record_id, value)) this._cmdb_client_record_id = value; } }

        /// <summary>
        /// Stored exactly as assigned, so a lookup by this zone name must match it character for
        /// character.
        /// </summary>
        [Column(Storage = "_pq_zonename", Name = "pq_zonename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string PqZoneName { get => this._pq_zonename; set { if (!Equals(this._pq_zonename, value)) this._pq_zonename = value; } }

        /// <summary>
        /// Stored exactly as assigned.
        /// </summary>
        [Column(Storage = "_zonetypename", Name = "zonetypename", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ZoneTypeName { get => this._zonetypename; set { if (!Equals(this._zonetypename, value)) this._zonetypename = value; } }
    }
}
