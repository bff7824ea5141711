/*
 * Maps each row of the main.dr_alerts table onto an object through the attribute mapping of
 * System.Data.Linq, so alert records can be read and written. Each public property is a column,
 * and its Storage argument names the private field behind it. The mapper can therefore load rows
 * straight into the fields while callers use the properties. The class carries data only: it has
 * no associations, no validation and no change notification, and each setter just stores a value
 * that differs from the one held.
 */
namespace Selrifen.ManagedAPI {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    /// <summary>
    /// Name, not the class name, binds this type to its table, including the main schema prefix.
    /// Changing it retargets every query built on DrAlert.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.dr_alerts")]
    public class DrAlert {
        
        /// <summary>
        /// The Storage strings below refer to these fields by name as plain text. Renaming a field
        /// without editing its Storage argument breaks the mapping even though the code still
        /// compiles.
        /// </summary>
        private string _alertKey;
        
        private string _alertType;
        
        private string _alertCode;
        
        private long _alertTimeUtc;
        
        private string _alertStatus;
        
        private string _alertMessage;
        
        private string _alertUser;
        
        private string _alertUserEmail;
        
        private int _ordinal;
        
        private string _clientFqName;
        
        /// <summary>
        /// AutoSync.Never tells the mapper not to read this column back after an insert or update,
        /// so the object keeps exactly what it held when saved. Every column in the class uses the
        /// same setting.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_alertKey", Name="alert_key", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertKey {
            get {
                return this._alertKey;
            }
            set {
                // The inequality test only skips a redundant write, and nothing is raised on
                // change. Assigning null stores null, and assigning the same string again leaves
                // the field as it is.
                if ((this._alertKey != value)) {
                    this._alertKey = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_alertType", Name="alert_type", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertType {
            get {
                return this._alertType;
            }
            set {
                if ((this._alertType != value)) {
                    this._alertType = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_alertCode", Name="alert_code", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertCode {
            get {
                return this._alertCode;
            }
            set {
                if ((this._alertCode != value)) {
                    this._alertCode = value;
                }
            }
        }
        
        /// <summary>
        /// The timestamp is a 64-bit long held in an integer column. Nothing here converts it to
        /// DateTime, so its unit and epoch are whatever the writer of the row used. The column is
        /// alerttime_utc, with no underscore after alert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_alertTimeUtc", Name="alerttime_utc", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long AlertTimeUtc {
            get {
                return this._alertTimeUtc;
            }
            set {
                if ((this._alertTimeUtc != value)) {
                    this._alertTimeUtc = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_alertStatus", Name="alert_status", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertStatus {
            get {
                return this._alertStatus;
            }
            set {
                if ((this._alertStatus != value)) {
                    this._alertStatus = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_alertMessage", Name="alert_message", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertMessage {
            get {
                return this._alertMessage;
            }
            set {
                if ((this._alertMessage != value)) {
                    this._alertMessage = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_alertUser", Name="alert_user", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertUser {
            get {
                return this._alertUser;
            }
            set {
                if ((this._alertUser != value)) {
                    this._alertUser = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_alertUserEmail", Name="alert_user_email", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertUserEmail {
            get {
                return this._alertUserEmail;
            }
            set {
                if ((this._alertUserEmail != value)) {
                    this._alertUserEmail = value;
                }
            }
        }
        
        /// <summary>
        /// Ordinal is a plain int, so it cannot hold null, and a newly constructed alert has 0 here
        /// until a value is assigned.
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
        /// The column is spelled clientfqname, unlike the property name. Only the Name argument
        /// decides which column is used, so keep it when renaming ClientFqName.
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
