/*
 * Maps rows of the main.nbu_policy_storageunitgroup table to plain objects, each pairing a group
 * name with a storage unit name. LINQ to SQL writes both text columns straight into the private
 * fields named by Storage. Neither column is marked as a key, so a group with several units comes
 * back as several rows, and SubmitChanges cannot write them.
 */
namespace Selrifen.ManagedAPI
{
    using global::System;
    using global::System.Data;
    using global::System.ComponentModel;
    using global::System.Data.SQLite;
    using global::System.Data.Linq;
    using global::System.Data.Linq.Mapping;
    using global::System.Collections.Generic;
    using global::System.Reflection;
    using global::System.Diagnostics;
    using global::System.Linq.Expressions;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_storageunitgroup")]
    public class NBUPolicyStorageUnitGroup
    {
        
        private string _storageUnitGroupName;
        
        private string _storageUnitName;

		public NBUPolicyStorageUnitGroup()
        {
        }

        /// <summary>
        /// These column names are camelCase, unlike the underscore names in the sibling tables. The
        /// Name string must match the table's spelling, apart from ASCII case.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUnitGroupName", Name="storageUnitGroupName", DbType="text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string StorageUnitGroupName
        {
            get
            {
                return this._storageUnitGroupName;
            }
            set
            {
                if ((this._storageUnitGroupName != value))
                {
                    this._storageUnitGroupName = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUnitName", Name="storageUnitName", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string StorageUnitName
        {
            get
            {
                return this._storageUnitName;
            }
            set
            {
                // An equal string is not reassigned, while null and text count as different from
                // each other.
                if ((this._storageUnitName != value))
                {
                    this._storageUnitName = value;
                }
            }
        }
    }
}
