/*
 * Maps rows of the main.vmdiskextent table to objects through DbLinq attribute mapping, one object
 * per row. Each row carries nullable disk id, snapshot id, start and length values, plus the
 * vm_key of the machine it belongs to. The VMachine property keeps both sides in step: it moves
 * this extent between VMachine.VMDiskExtents collections and copies the new machine's key into the
 * vm_key field, so the mapped column follows the reference.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vmdiskextent")]
	public class VMDiskExtent
	{
		
		/// <summary>
		/// Nullable, so a row whose disk_id column is NULL loads as null; the setter's inequality
		/// check treats null and null as equal and skips the write.
		/// </summary>
		private System.Nullable<long> _diskID;

		private string _vmSNapID;

		private System.Nullable<long> _length;

		private System.Nullable<long> _start;

		private string _vmkEy;

		/// <summary>
		/// Holds the loaded or assigned VMachine; the VMachine property's association attribute
		/// pairs it with VMKey.
		/// </summary>
		private EntityRef<VMachine> _VMachine;

		public VMDiskExtent()
		{
		}

		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_diskID", Name="disk_id", DbType="integer", AutoSync=AutoSync.OnInsert)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmSNapID", Name="vmsnap_id", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public string VMSnapID
		{
			get
			{
				return this._vmSNapID;
			}
			set
			{
				if ((this._vmSNapID != value))
				{
					this._vmSNapID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_length", Name="length", DbType="integer", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public long? Length
		{
			get
			{
				return this._length;
			}
			set
			{
				if ((this._length != value))
				{
					this._length = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_start", Name="start", DbType="integer", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public long? Start
		{
			get
			{
				return this._start;
			}
			set
			{
				if ((this._start != value))
				{
					this._start = value;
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
		/// The old reference is cleared before removing from the old collection, and the new one is
		/// stored before adding, so any code that sets this property again from inside Remove or
		/// Add finds it already equal and returns. Example: moving from machine A to B removes this
		/// extent from A's list, adds it to B's and sets vm_key to B's VMKey; assigning null leaves
		/// vm_key null. Setting VMKey alone does not change this reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachine", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMDiskExtent", IsForeignKey=true)]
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
						previousVMachine.VMDiskExtents.Remove(this);
					}
					this._VMachine.Entity = value;
					if ((value != null))
					{
						value.VMDiskExtents.Add(this);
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
