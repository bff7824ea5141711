/*
 * Maps rows of main.vmdisk_file to objects, pairing a nullable disk_id with a nullable file_id
 * under the vm_key of one machine. Its VMachine property moves the object between
 * VMachine.VMDiskFiles lists and copies that machine's key into vm_key.
 */
namespace Selrifen.ManagedAPI
{
	using System;
	using DbLinq.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.Diagnostics;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vmdisk_file")]
	public class VMDiskFile
	{
		
		private System.Nullable<long> _diskID;

		private System.Nullable<long> _fileID;

		private string _vmkEy;

		private EntityRef<VMachine> _VMachine;

		public VMDiskFile()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_diskID", Name="disk_id", DbType="integer", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public long? DiskID
		{
			get
			{
				return this._diskID;
			}
			set
			{
				if ((this._diskID != value))
				{
					this._diskID = value;
				}
			}
		}
		
		/// <summary>
		/// file_id is also a column of main.vmfile, but no association between the two tables is
		/// declared here, so any join has to be written in the query.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileID", Name="file_id", DbType="integer", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public long? FileID
		{
			get
			{
				return this._fileID;
			}
			set
			{
				if ((this._fileID != value))
				{
					this._fileID = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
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
		
		/// <summary>
		/// Setting a machine stores it before the Add call, so a nested set with the same machine
		/// returns at the first check, then overwrites vm_key with the machine's VMKey. Setting
		/// null removes this row from the previous machine's list and leaves vm_key null.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachine", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMDiskFile", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public VMachine VMachine
		{
			get
			{
				return this._VMachine.Entity;
			}
			set
			{
				if ((this._VMachine.Entity != value))
				{
					if ((this._VMachine.Entity != null))
					{
						global::Selrifen.ManagedAPI.VMachine previousVMachine = this._VMachine.Entity;
						this._VMachine.Entity = null;
						previousVMachine.VMDiskFiles.Remove(this);
					}
					this._VMachine.Entity = value;
					if ((value != null))
					{
						value.VMDiskFiles.Add(this);
						this._vmkEy = value.VMKey;
					}
					else
					{
						this._vmkEy = default(string);
					}
				}
			}
		}
	}
}
