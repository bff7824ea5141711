/*
 * Maps rows of main.dr_replication_span onto objects that carry counts, times, status text,
 * endpoints and byte totals for a replication span. Key is the only column marked as the primary
 * key, which gives the mapper a row identity to recognise objects by. Most numeric columns are
 * Nullable, so a NULL in the table arrives as null rather than 0, while the two span counts are
 * plain ints. As in the other mapped types, each property names its backing field in Storage and
 * each setter stores only a value that differs.
 */
namespace Selrifen.ManagedAPI {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System;
    
    
    /// <summary>
    /// The table binding rests on this Name string and its main prefix. Changing it points every
    /// query on this type at another table.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.dr_replication_span")]
    public class DrReplicationSpan {
        
        private string _key;
        
        /// <summary>
        /// Unlike the other numeric fields, the span counts are non-nullable ints. They default to
        /// 0 on a new object, and a NULL in these columns cannot be held in them.
        /// </summary>
        private int _spanFailureCount;
        
        private int _spanSuccessCount;
        
        /// <summary>
        /// Nullable fields keep a missing value distinct from zero. A row with no replication_count
        /// gives null here rather than 0, so callers must check HasValue before doing arithmetic.
        /// </summary>
        private System.Nullable<int> _replicationCount;
        
        /// <summary>
        /// Both job times are nullable longs stored in integer columns, and this type does no
        /// conversion to DateTime. The first and last times are separate fields, and nothing here
        /// checks how they relate to each other.
        /// </summary>
        private System.Nullable<long> _firstJobDateTimeUtc;
        
        private System.Nullable<long> _lastJobCompleteTimeUtc;
        
        private System.Nullable<int> _durationSeconds;
        
        private string _clientName;
        
        private string _assetName;
        
        private string _jobStatus;
        
        private string _canonicalLevel;
        
        private System.Nullable<int> _jobStatusCode;
        
        /// <summary>
        /// The job messages column is held as a single string exactly as stored. Nothing in this
        /// type parses or checks its contents.
        /// </summary>
        private string _jobMessagesXml;
        
        private string _repSource;
        
        private string _repDestination;
        
        /// <summary>
        /// Byte totals use nullable longs, so figures beyond the 32-bit range fit, and a missing
        /// figure reads as null rather than 0.
        /// </summary>
        private System.Nullable<long> _bytesReplicated;
        
        private System.Nullable<long> _bytesSourceProtected;
        
        private System.Nullable<long> _bytesCompressed;
        
        private System.Nullable<long> _bytesPostDedup;
        
        /// <summary>
        /// The parameterless constructor sets nothing. String fields start null, the two counts
        /// start at 0 and every nullable field starts null. A parameterless constructor lets the
        /// mapper create instances when it materialises rows.
        /// </summary>
        public DrReplicationSpan() {
        }

        /// <summary>
        /// IsPrimaryKey makes Key the row identity the mapper uses to recognise a row it has
        /// already loaded. No other column in this class is marked this way.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_key", Name = "key", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Key {
            get {
                return this._key;
            }
            set {
                if ((this._key != value)) {
                    this._key = value;
                }
            }
        }

        /// <summary>
        /// As a plain int, SpanFailureCount has no null state. Reading a new object gives 0, which
        /// cannot be told apart from a stored zero.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_spanFailureCount", Name="span_failurecount", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int SpanFailureCount {
            get {
                return this._spanFailureCount;
            }
            set {
                if ((this._spanFailureCount != value)) {
                    this._spanFailureCount = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_spanSuccessCount", Name="span_successcount", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int SpanSuccessCount {
            get {
                return this._spanSuccessCount;
            }
            set {
                if ((this._spanSuccessCount != value)) {
                    this._spanSuccessCount = value;
                }
            }
        }
        
        /// <summary>
        /// The setter's != is lifted for Nullable&lt;int&gt;. For example, null against 5 counts as
        /// different, so the value is stored; null against null counts as equal, so nothing is
        /// written.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_replicationCount", Name="replication_count", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> ReplicationCount {
            get {
                return this._replicationCount;
            }
            set {
                if ((this._replicationCount != value)) {
                    this._replicationCount = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_firstJobDateTimeUtc", Name="firstjobdatetime_utc", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> FirstJobDateTimeUtc {
            get {
                return this._firstJobDateTimeUtc;
            }
            set {
                if ((this._firstJobDateTimeUtc != value)) {
                    this._firstJobDateTimeUtc = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastJobCompleteTimeUtc", Name="lastjobcompletetime_utc", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> LastJobCompleteTimeUtc {
            get {
                return this._lastJobCompleteTimeUtc;
            }
            set {
                if ((this._lastJobCompleteTimeUtc != value)) {
                    this._lastJobCompleteTimeUtc = value;
                }
            }
        }
        
        /// <summary>
        /// Duration is its own stored column and is not computed from FirstJobDateTimeUtc and
        /// LastJobCompleteTimeUtc. Setting those times leaves this value unchanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_durationSeconds", Name="duration_seconds", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DurationSeconds {
            get {
                return this._durationSeconds;
            }
            set {
                if ((this._durationSeconds != value)) {
                    this._durationSeconds = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientName", Name="client_name", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientName {
            get {
                return this._clientName;
            }
            set {
                if ((this._clientName != value)) {
                    this._clientName = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_assetName", Name="asset_name", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AssetName {
            get {
                return this._assetName;
            }
            set {
                if ((this._assetName != value)) {
                    this._assetName = value;
                }
            }
        }
        
        /// <summary>
        /// CanonicalLevel is declared before JobStatus although its field comes after. Declaration
        /// order has no effect, because each column is matched by its Name argument.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonicalLevel", Name="canonical_level", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CanonicalLevel {
            get {
                return this._canonicalLevel;
            }
            set {
                if ((this._canonicalLevel != value)) {
                    this._canonicalLevel = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobStatus", Name="jobstatus", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string JobStatus {
            get {
                return this._jobStatus;
            }
            set {
                if ((this._jobStatus != value)) {
                    this._jobStatus = value;
                }
            }
        }
        
        /// <summary>
        /// The numeric status code is nullable and sits beside the JobStatus text. No code in this
        /// type keeps the two consistent with each other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobStatusCode", Name="jobstatuscode", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> JobStatusCode {
            get {
                return this._jobStatusCode;
            }
            set {
                if ((this._jobStatusCode != value)) {
                    this._jobStatusCode = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobMessagesXml", Name="jobmessages_xml", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string JobMessagesXml {
            get {
                return this._jobMessagesXml;
            }
            set {
                if ((this._jobMessagesXml != value)) {
                    this._jobMessagesXml = value;
                }
            }
        }
        
        /// <summary>
        /// Source and destination are free-text columns. Nothing here checks their format or
        /// compares them.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_repSource", Name="rep_source", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string RepSource {
            get {
                return this._repSource;
            }
            set {
                if ((this._repSource != value)) {
                    this._repSource = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_repDestination", Name="rep_destination", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string RepDestination {
            get {
                return this._repDestination;
            }
            set {
                if ((this._repDestination != value)) {
                    this._repDestination = value;
                }
            }
        }
        
        /// <summary>
        /// Each byte column is read and written on its own. This type does not derive one total
        /// from another, for example compressed bytes from replicated bytes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytesReplicated", Name="bytes_replicated", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> BytesReplicated {
            get {
                return this._bytesReplicated;
            }
            set {
                if ((this._bytesReplicated != value)) {
                    this._bytesReplicated = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytesSourceProtected", Name="bytes_source_protected", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> BytesSourceProtected {
            get {
                return this._bytesSourceProtected;
            }
            set {
                if ((this._bytesSourceProtected != value)) {
                    this._bytesSourceProtected = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytesCompressed", Name="bytes_compressed", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> BytesCompressed {
            get {
                return this._bytesCompressed;
            }
            set {
                if ((this._bytesCompressed != value)) {
                    this._bytesCompressed = value;
                }
            }
        }
        
        /// <summary>
        /// The column name bytes_postdedup joins post and dedup without an underscore. Like the
        /// other byte totals, a NULL here surfaces as null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytesPostDedup", Name="bytes_postdedup", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> BytesPostDedup {
            get {
                return this._bytesPostDedup;
            }
            set {
                if ((this._bytesPostDedup != value)) {
                    this._bytesPostDedup = value;
                }
            }
        }
    }
}
