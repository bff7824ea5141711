/*
 * Maps each row of main.dr_events onto an object with the same shape and rules as the alert
 * mapping, but with event_ column names. Each property's Storage argument names its private field,
 * so the mapper fills fields directly while callers use the properties. No column is read back
 * after saving, no change event is raised, and each setter stores only a value that differs from
 * the current one.
 */
namespace Selrifen.ManagedAPI {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    /// <summary>
    /// This string alone ties the class to the events table, including the main schema prefix. The
    /// class name plays no part in the mapping.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.dr_events")]
    public class DrEvent {
        
        /// <summary>
        /// These field names are repeated as text in the Storage arguments below. A field renamed
        /// here must be renamed there too, or the mapping breaks without a compile error.
        /// </summary>
        private string _eventKey;
        
        private string _eventType;
        
        private string _eventCode;
        
        private long _eventTimeUtc;
        
        private string _eventStatus;
        
        private string _eventMessage;
        
        private string _eventUser;
        
        private string _eventUserEmail;
        
        private int _ordinal;
        
        private string _clientFqName;
        
        /// <summary>
        /// With AutoSync.Never, values the database might set during an insert or update are not
        /// copied back into this object. The same applies to every column here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventKey", Name="event_key", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventKey {
            get {
                return this._eventKey;
            }
            set {
                // The comparison only avoids rewriting an equal string; there is no notification
                // either way. For example, setting EventKey to the value it already holds leaves
                // the object untouched.
                if ((this._eventKey != value)) {
                    this._eventKey = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventType", Name="event_type", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventType {
            get {
                return this._eventType;
            }
            set {
                if ((this._eventType != value)) {
                    this._eventType = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventCode", Name="event_code", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventCode {
            get {
                return this._eventCode;
            }
            set {
                if ((this._eventCode != value)) {
                    this._eventCode = value;
                }
            }
        }
        
        /// <summary>
        /// The event time is a long stored in an integer column named eventtime_utc, without an
        /// underscore after event. No conversion is done here, so its unit depends on whoever wrote
        /// the row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventTimeUtc", Name="eventtime_utc", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long EventTimeUtc {
            get {
                return this._eventTimeUtc;
            }
            set {
                if ((this._eventTimeUtc != value)) {
                    this._eventTimeUtc = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventStatus", Name="event_status", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventStatus {
            get {
                return this._eventStatus;
            }
            set {
                if ((this._eventStatus != value)) {
                    this._eventStatus = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventMessage", Name="event_message", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventMessage {
            get {
                return this._eventMessage;
            }
            set {
                if ((this._eventMessage != value)) {
                    this._eventMessage = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventUser", Name="event_user", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventUser {
            get {
                return this._eventUser;
            }
            set {
                if ((this._eventUser != value)) {
                    this._eventUser = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventUserEmail", Name="event_user_email", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventUserEmail {
            get {
                return this._eventUserEmail;
            }
            set {
                if ((this._eventUserEmail != value)) {
                    this._eventUserEmail = value;
                }
            }
        }
        
        /// <summary>
        /// Ordinal is a non-nullable int, so a new event holds 0 here and a NULL column value has
        /// no representation in it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ordinal", Name="ordinal", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int Ordinal {
            get {
                return this._ordinal;
            }
            set {
                if ((this._ordinal != value)) {
                    this._ordinal = value;
                }
            }
        }
        
        /// <summary>
        /// The column is clientfqname while the property is ClientFqName. The Name argument, not
        /// the property name, selects the column, so it must survive any rename.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientFqName", Name="clientfqname", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientFqName {
            get {
                return this._clientFqName;
            }
            set {
                if ((this._clientFqName != value)) {
                    this._clientFqName = value;
                }
            }
        }
    }
}
