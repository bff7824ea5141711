/*
 * Maps rows of main.ResourceCostDetails onto objects describing one cost entry for a resource:
 * where the resource lives, what it is, how the cost is classified, and its period, date and
 * amount. Every column except the period is text, so dates and amounts arrive as strings and any
 * parsing happens in calling code. Fields use underscore names that match their columns.
 * Properties reach those fields through Storage as in the other table types, and each setter
 * stores only a value that differs.
 */
namespace Selrifen.ManagedAPI {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    /// <summary>
    /// Unlike the lower-case dr_ tables, this table name is in mixed case after the main prefix. It
    /// must match the table as the database names it.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.ResourceCostDetails")]
    public class ResourceCostDetails {
        
        /// <summary>
        /// Each field name copies its column name, underscores included. The Storage arguments
        /// below repeat these names as text, so they must match exactly.
        /// </summary>
        private string _account;
        
        private string _region;
        
        private string _resource_id;
        
        private string _resource_name;
        
        private string _description;
        
        private string _vault;
        
        private string _cost_type;
        
        private string _cost_proprietary_identifier;
        
        /// <summary>
        /// The period is the only non-text column. As a plain int it starts at 0 and cannot hold
        /// null.
        /// </summary>
        private int _cost_period;
        
        /// <summary>
        /// The date is kept as a string and no format is enforced here. Sorting or comparing
        /// CostDate values therefore compares text, not dates.
        /// </summary>
        private string _cost_date;
        
        /// <summary>
        /// The amount is text as well, so totalling costs means parsing each value first. A value
        /// that is not a number passes through this type unchecked.
        /// </summary>
        private string _cost_amount;
        
        /// <summary>
        /// The empty constructor leaves every string null and the period at 0, ready for the mapper
        /// or the caller to fill.
        /// </summary>
        public ResourceCostDetails() {
        }

        /// <summary>
        /// Each column uses AutoSync.Never, so values the database produces on save are not copied
        /// back into this object.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_account", Name="account", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Account {
            get {
                return this._account;
            }
            set {
                if ((this._account != value)) {
                    this._account = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_region", Name = "region", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Region {
            get {
                return this._region;
            }
            set {
                if ((this._region != value)) {
                    this._region = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_resource_id", Name="resource_id", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ResourceId {
            get {
                return this._resource_id;
            }
            set {
                if ((this._resource_id != value)) {
                    this._resource_id = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_resource_name", Name="resource_name", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ResourceName {
            get {
                return this._resource_name;
            }
            set {
                if ((this._resource_name != value)) {
                    this._resource_name = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", Name="description", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Description {
            get {
                return this._description;
            }
            set {
                if ((this._description != value)) {
                    this._description = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vault", Name="vault", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Vault {
            get {
                return this._vault;
            }
            set {
                if ((this._vault != value)) {
                    this._vault = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cost_type", Name="cost_type", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CostType {
            get {
                return this._cost_type;
            }
            set {
                if ((this._cost_type != value)) {
                    this._cost_type = value;
                }
            }
        }
        
        /// <summary>
        /// The identifier is an opaque text column, and this type keeps it exactly as given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cost_proprietary_identifier", Name="cost_proprietary_identifier", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CostProprietaryIdentifier {
            get {
                return this._cost_proprietary_identifier;
            }
            set {
                if ((this._cost_proprietary_identifier != value)) {
                    this._cost_proprietary_identifier = value;
                }
            }
        }
        
        /// <summary>
        /// Only a differing value is stored. For example, assigning 0 to a newly built object
        /// changes nothing, because the field already holds 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cost_period", Name="cost_period", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int CostPeriod {
            get {
                return this._cost_period;
            }
            set {
                if ((this._cost_period != value)) {
                    this._cost_period = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cost_date", Name="cost_date", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CostDate {
            get {
                return this._cost_date;
            }
            set {
                if ((this._cost_date != value)) {
                    this._cost_date = value;
                }
            }
        }
        
        /// <summary>
        /// An empty string and null are different values here. Switching between them counts as a
        /// change and is stored.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cost_amount", Name="cost_amount", DbType="text", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CostAmount {
            get {
                return this._cost_amount;
            }
            set {
                if ((this._cost_amount != value)) {
                    this._cost_amount = value;
                }
            }
        }
    }
}
