/*
 * Maps rows of main.PartialTarget to objects holding a nullable integer id, a job key and a
 * partial target name, filled by LINQ to SQL directly into the private fields. The id is typed
 * long? so that a NULL in the column becomes null rather than failing materialization. None of the
 * three columns is marked as a primary key, so the mapping gives id no identity role, and
 * SubmitChanges cannot write these rows.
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

    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.PartialTarget")]
    public class PartialTarget
    {
        
        /// <summary>
        /// long matches SQLite's 64-bit integer storage, so any stored integer fits without
        /// overflow. Nullable covers rows where id is NULL.
        /// </summary>
        private System.Nullable<long> _id;
        
        private string _jobKey;
        
        private string _partialTarget1;

		public PartialTarget()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", Name="id", DbType="integer", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<long> ID
        {
            get
            {
                return this._id;
            }
            set
            {
                // The lifted != treats null and null as equal and null and a number as different.
                // Assigning null over 5 stores null, while assigning 5 over 5 leaves the field as
                // it is.
                if ((this._id != value))
                {
                    this._id = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobKey", Name="jobkey", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string JobKey
        {
            get
            {
                return this._jobKey;
            }
            set
            {
                if ((this._jobKey != value))
                {
                    this._jobKey = value;
                }
            }
        }

        /// <summary>
        /// C# does not allow a member to share the enclosing class's name, so the partial_target
        /// column is exposed as PartialTargetName. Name and Storage connect the column, the
        /// _partialTarget1 field and this property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_partialTarget1", Name="partial_target", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string PartialTargetName
        {
            get
            {
                return this._partialTarget1;
            }
            set
            {
                if ((this._partialTarget1 != value))
                {
                    this._partialTarget1 = value;
                }
            }
        }
    }
}
