/*
 * Maps one row of main.vmachine_datastore, which pairs a VMachine with a VDataStore through two
 * text keys and carries three nullable integer storage figures. Each column property wraps a
 * private field, and the mapping can also reach that field directly by its Storage name. The two
 * association setters keep both sides consistent: they take this row out of the old parent's
 * VMachineDataStores set, put it into the new parent's set and copy that parent's key into the
 * matching key field. Setting VMKey or DataStoreKey by hand changes only the key and leaves the
 * parent reference untouched.
 */
namespace Selrifen.ManagedAPI
{
    using System;
    using System.Data;
    using System.Diagnostics;

    using DbLinq.Linq;
    using DbLinq.Data.Linq;
    using DbLinq.Vendor;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using DbLinq.Data.Linq.Mapping;

    [Table(Name="main.vmachine_datastore")]
    public class VMachineDataStore
    {
        
        /// <summary>
        /// Nothing is initialised here, so a new row starts with null keys, null storage figures
        /// and no parent on either association.
        /// </summary>
        public VMachineDataStore()
        {
        }
        
        private string _dataStoreKey;
        
        private string _vmkEy;
        
        /// <summary>
        /// Nullable so a NULL column stays distinct from zero: null means no figure is stored,
        /// while 0 means a stored zero.
        /// </summary>
        private System.Nullable<long> _storageCommitted;
        
        private System.Nullable<long> _storageUncommitted;
        
        private System.Nullable<long> _storageUnshared;

        /// <summary>
        /// Storage points the mapping at _dataStoreKey itself, and AutoSync.OnInsert has the value
        /// read back after an insert, so the field can change without passing through this setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataStoreKey", Name="datastore_key", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string DataStoreKey
        {
            get
            {
                return this._dataStoreKey;
            }
            set
            {
                if ((this._dataStoreKey != value))
                {
                    this._dataStoreKey = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string VMKey
        {
            get
            {
                return this._vmkEy;
            }
            set
            {
                if ((this._vmkEy != value))
                {
                    this._vmkEy = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageCommitted", Name="storage_committed", DbType="integer", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> StorageCommitted
        {
            get
            {
                return this._storageCommitted;
            }
            set
            {
                // Lifted comparison on long?: going from null to 5 stores, while null to null or 5
                // to 5 is skipped.
                if ((this._storageCommitted != value))
                {
                    this._storageCommitted = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUncommitted", Name="storage_uncommitted", DbType="integer", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> StorageUncommitted
        {
            get
            {
                return this._storageUncommitted;
            }
            set
            {
                if ((this._storageUncommitted != value))
                {
                    this._storageUncommitted = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUnshared", Name="storage_unshared", DbType="integer", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> StorageUnshared
        {
            get
            {
                return this._storageUnshared;
            }
            set
            {
                if ((this._storageUnshared != value))
                {
                    this._storageUnshared = value;
                }
            }
        }
        
        private DbLinq.Data.Linq.EntityRef<VMachine> _VMachine;
        
        private DbLinq.Data.Linq.EntityRef<VDataStore> _VDataStore;

        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachine", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMachineDataStore", IsForeignKey=true)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public VMachine VMachine
        {
            get
            {
                return this._VMachine.Entity;
            }
            set
            {
                // Assigning the parent already held does nothing, which also ends any nested call
                // that re-enters with the same value.
                if ((this._VMachine.Entity != value))
                {
                    if ((this._VMachine.Entity != null))
                    {
                        VMachine previousVMachine = this._VMachine.Entity;
                        // The reference is cleared before Remove, so a callback from the old
                        // parent's set that assigns null here sees no change and returns.
                        this._VMachine.Entity = null;
                        previousVMachine.VMachineDataStores.Remove(this);
                    }
                    // Stored before Add for the same reason: a callback that assigns this parent
                    // again finds it already in place.
                    this._VMachine.Entity = value;
                    if ((value != null))
                    {
                        value.VMachineDataStores.Add(this);
                        // The key is written to the field, not through VMKey; a parent whose VMKey
                        // is "k1" leaves this row reading "k1".
                        this._vmkEy = value.VMKey;
                    }
                    else
                    {
                        // With no parent the key becomes null, so the row names no VMachine.
                        this._vmkEy = default(string);
                    }
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDataStore", OtherKey="DataStoreKey", ThisKey="DataStoreKey", Name="VDataStore_VMachineDataStore", IsForeignKey=true)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public VDataStore VDataStore
        {
            get
            {
                return this._VDataStore.Entity;
            }
            set
            {
                // Same order as VMachine: detach from the old VDataStore, attach to the new one,
                // then take DataStoreKey from it or reset it to null.
                if ((this._VDataStore.Entity != value))
                {
                    if ((this._VDataStore.Entity != null))
                    {
                        VDataStore previousVDataStore = this._VDataStore.Entity;
                        this._VDataStore.Entity = null;
                        previousVDataStore.VMachineDataStores.Remove(this);
                    }
                    this._VDataStore.Entity = value;
                    if ((value != null))
                    {
                        value.VMachineDataStores.Add(this);
                        this._dataStoreKey = value.DataStoreKey;
                    }
                    else
                    {
                        this._dataStoreKey = default(string);
                    }
                }
            }
        }
    }
}
