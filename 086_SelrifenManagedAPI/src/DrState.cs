/*
 * Maps rows of main.dr_states onto objects that hold a group key, a description, a state type, a
 * timestamp and a client name. The mapping follows the pattern of the other dr_ tables: Storage
 * names each backing field, columns are never read back after saving, and setters store only
 * values that differ.
 */
namespace Selrifen.ManagedAPI {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.dr_states")]
    public class DrState {
        
        private string _drStateGroupKey;

        private string _drDescription;
        
        private string _stateGroupKey;
        
        private string _stateType;
        
        private long _stateTimeUtc;
        
        private string _clientFqName;

        /// <summary>
        /// The StateGroupKey property stores into _drStateGroupKey and maps to column
        /// dr_state_group_key. The Storage argument, not the property name, picks the field, so the
        /// two must change together.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_drStateGroupKey", Name="dr_state_group_key", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string StateGroupKey {
            get {
                return this._drStateGroupKey;
            }
            set {
                if ((this._drStateGroupKey != value)) {
                    this._drStateGroupKey = value;
                }
            }
        }
        
        /// <summary>
        /// Description is backed by _drDescription and column dr_description. The property drops
        /// the dr prefix that the field and the column both carry.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_drDescription", Name="dr_description", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Description {
            get {
                return this._drDescription;
            }
            set {
                if ((this._drDescription != value)) {
                    this._drDescription = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_stateType", Name="state_type", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string StateType {
            get {
                return this._stateType;
            }
            set {
                if ((this._stateType != value)) {
                    this._stateType = value;
                }
            }
        }
        
        /// <summary>
        /// StateTimeUtc is a non-nullable long, so a new object holds 0 here and a NULL column
        /// value cannot be represented. This type does not fix the time's unit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_stateTimeUtc", Name="statetime_utc", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long StateTimeUtc {
            get {
                return this._stateTimeUtc;
            }
            set {
                if ((this._stateTimeUtc != value)) {
                    this._stateTimeUtc = value;
                }
            }
        }
        
        /// <summary>
        /// The column name clientfqname is matched through Name, so renaming the property leaves
        /// the mapping intact.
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
