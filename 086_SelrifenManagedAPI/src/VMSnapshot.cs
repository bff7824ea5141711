/*
 * Maps rows of main.vmsnapshot to objects, one per snapshot of a machine. Each holds the
 * snapshot's id, name, description and creation time, a parent snapshot id, a file id, a
 * power-state number, two flags and a backup manifest text. Every column is nullable, so a missing
 * value loads as null rather than a default. The row is linked to a VMachine by the vm_key column,
 * and the VMachine property moves the object between VMachine.VMSnapshots collections while
 * keeping vm_key equal to that machine's key.
 */
namespace Selrifen.ManagedAPI
{
	using System;
	using DbLinq.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System.Diagnostics;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vmsnapshot")]
	public class VMSnapshot
	{
		
		/// <summary>
		/// Kept as raw text; nothing in this class parses it.
		/// </summary>
		private string _backupManifest;

		/// <summary>
		/// Nullable DateTime mapped to a datetime column; null means the column held NULL.
		/// </summary>
		private System.Nullable<System.DateTime> _createTime;

		private string _description;

		private System.Nullable<long> _fileID;

		/// <summary>
		/// A text column only; no association links it to another VMSnapshot, so getting from a
		/// snapshot to its parent means querying by VMSnapID.
		/// </summary>
		private string _parentSnapID;

		/// <summary>
		/// Stored as a nullable long from an integer column; this class attaches no meaning to the
		/// numbers.
		/// </summary>
		private System.Nullable<long> _powerState;

		/// <summary>
		/// Both flag columns use DbType bit and map to bool?, so each has three states: true, false
		/// and null.
		/// </summary>
		private System.Nullable<bool> _quiEScED;

		private System.Nullable<bool> _replaySupported;

		private string _vmkEy;

		/// <summary>
		/// vmsnap_id is also a column of main.vmdiskextent, but no association between the two
		/// tables is declared here.
		/// </summary>
		private string _vmSNapID;

		private string _vmSNapName;

		private EntityRef<VMachine> _VMachine;

		public VMSnapshot()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_backupManifest", Name="backup_manifest", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public string BackupManifest
		{
			get
			{
				return this._backupManifest;
			}
			set
			{
				if ((this._backupManifest != value))
				{
					this._backupManifest = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_createTime", Name="create_time", DbType="datetime", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public System.Nullable<System.DateTime> CreateTime
		{
			get
			{
				return this._createTime;
			}
			// Comparing Nullable<DateTime> with != is false when both are null and true when only
			// one is, so assigning null over a stored time does write.
			set
			{
				if ((this._createTime != value))
				{
					this._createTime = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", Name="description", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				if ((this._description != value))
				{
					this._description = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileID", Name="file_id", DbType="integer", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> FileID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_parentSnapID", Name="parent_snap_id", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public string ParentSnapID
		{
			get
			{
				return this._parentSnapID;
			}
			set
			{
				if ((this._parentSnapID != value))
				{
					this._parentSnapID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_powerState", Name="power_state", DbType="integer", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> PowerState
		{
			get
			{
				return this._powerState;
			}
			set
			{
				if ((this._powerState != value))
				{
					this._powerState = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_quiEScED", Name="quiesced", DbType="bit", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public System.Nullable<bool> Quiesced
		{
			get
			{
				return this._quiEScED;
			}
			set
			{
				if ((this._quiEScED != value))
				{
					this._quiEScED = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_replaySupported", Name="replay_supported", DbType="bit", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public System.Nullable<bool> ReplaySupported
		{
			get
			{
				return this._replaySupported;
			}
			set
			{
				if ((this._replaySupported != value))
				{
					this._replaySupported = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmSNapName", Name="vmsnap_name", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public string VMSnapName
		{
			get
			{
				return this._vmSNapName;
			}
			set
			{
				if ((this._vmSNapName != value))
				{
					this._vmSNapName = value;
				}
			}
		}
		
		/// <summary>
		/// Example: a snapshot held by machine A is assigned machine B. The reference to A is
		/// cleared and the snapshot removed from A.VMSnapshots, then B is stored, the snapshot
		/// added to B.VMSnapshots and vm_key set to B.VMKey. Assigning the same machine again does
		/// nothing because of the first inequality check. Setting VMKey directly leaves this
		/// reference and both collections untouched.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachine", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMSnapshot", IsForeignKey=true)]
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
						previousVMachine.VMSnapshots.Remove(this);
					}
					this._VMachine.Entity = value;
					if ((value != null))
					{
						value.VMSnapshots.Add(this);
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
