/*
 * Maps rows of main.vmfile to objects describing one file by id, name, size and type text, tied to
 * a machine through vm_key and carrying a datastore_key. Loading fills the private fields through
 * the Storage names in the column attributes. The property setters write only when the value
 * differs and raise no change events. The VMachine property keeps VMachine.VMFiles and vm_key in
 * step with the reference it holds.
 */
namespace Selrifen.ManagedAPI
{
	using DbLinq.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.Diagnostics;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vmfile")]
	public class VMFile
	{
		
		/// <summary>
		/// Nullable like _fileSize, so callers check HasValue before using the number.
		/// </summary>
		private long? _fileID;

		private string _fileName;

		private long? _fileSize;

		private string _fileType;

		private string _vmkEy;

		private string _dataStoreKey;

		private EntityRef<VMachine> _VMachine;

		public VMFile()
		{
		}

		/// <summary>
		/// AutoSync.OnInsert has the data context refresh this column from the database after an
		/// insert, so a value produced by the database replaces what was assigned.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileName", Name="file_name", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public string FileName
		{
			get
			{
				return this._fileName;
			}
			set
			{
				if ((this._fileName != value))
				{
					this._fileName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileSize", Name="file_size", DbType="integer", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public long? FileSize
		{
			get
			{
				return this._fileSize;
			}
			set
			{
				if ((this._fileSize != value))
				{
					this._fileSize = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileType", Name="file_type", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public string FileType
		{
			get
			{
				return this._fileType;
			}
			set
			{
				if ((this._fileType != value))
				{
					this._fileType = value;
				}
			}
		}

		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=AutoSync.OnInsert)]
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
		/// No association is declared on datastore_key in this class, so it stays a plain text
		/// value with no object reference behind it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataStoreKey", Name="datastore_key", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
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
		
		/// <summary>
		/// The previous machine is cleared before Remove and the new one stored before Add, so a
		/// nested set of this property during those calls sees no change and returns. vm_key is
		/// then taken from the new machine's VMKey, or set to null when the value is null;
		/// assigning VMKey directly leaves this reference as it was.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachine", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMFile", IsForeignKey=true)]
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
						previousVMachine.VMFiles.Remove(this);
					}
					this._VMachine.Entity = value;
					if ((value != null))
					{
						value.VMFiles.Add(this);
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
