/*
 * Maps rows of the main.cmdb_client_zone table to objects for LINQ to SQL, with four text columns,
 * each backed by a private field that its Column attribute names as Storage. When LINQ to SQL
 * loads rows, it writes those fields directly, so the setters run only for assignments made in
 * code. No column is marked as a primary key. LINQ to SQL needs one before it will insert, update
 * or delete through a DataContext, so as mapped the type supports queries only.
 */
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
    [Table(Name = "main.cmdb_client_zone")]
    public class CmdbClientZone
    {
        #region Cmdb_backup_client_name property

        
        /// <summary>
        /// Loading fills this field directly, so a database value with surrounding spaces stays
        /// untrimmed until it is assigned again through the property.
        /// </summary>
        private string _cmdb_backup_client_name;

        [Column(Storage = "_cmdb_backup_client_name", Name="cmdb_backup_client_name", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string CmdbBackupClientName
        {
            get
            {
                return this._cmdb_backup_client_name;
            }
            set
            {
                // The check compares the raw value before trimming. Assigning "  srv1 " while
                // "srv1" is stored counts as a change, but trimming then stores the same string.
                // Null passes through the ?. operator and is stored as null.
                if ((_cmdb_backup_client_name != value))
                {
                    this._cmdb_backup_client_name = value?.Trim();
                }
            }
        }
        #endregion

        #region Cmdb_client_record_id property

        
        private string _cmdb_client_record_id;

        [Column(Storage = "_cmdb_client_record_id", Name="cmdb_client_record_id", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string CmdbClientRecordId
        {
            get
            {
                return this._cmdb_client_record_id;
            }
            set
            {
                if ((_cmdb_client_record_id != value))
                {
                    // Unlike the backup client name above, this value is stored exactly as given,
                    // with no trimming.
                    this._cmdb_client_record_id = value;
                }
            }
        }
        #endregion

        #region Pq_zonename property

        
        private string _pq_zonename;

        [Column(Storage = "_pq_zonename", Name="pq_zonename", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string PqZoneName
        {
            get
            {
                return this._pq_zonename;
            }
            set
            {
                if ((_pq_zonename != value))
                {
                    this._pq_zonename = value;
                }
            }
        }
        #endregion

        #region Zonetypename property

        
        private string _zonetypename;

        [Column(Storage = "_zonetypename", Name="zonetypename", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string ZoneTypeName
        {
            get
            {
                return this._zonetypename;
            }
            set
            {
                if ((_zonetypename != value))
                {
                    this._zonetypename = value;
                }
            }
        }
        #endregion



    }
}
