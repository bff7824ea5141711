/*
 * Maps three database tables onto plain classes through LINQ to SQL mapping attributes, with the
 * DbLinq EntityRef type holding the one association between them. Each mapped property keeps its
 * value in a private field named by the Storage setting. Its setter writes that field only when
 * the new value differs, and it raises no change events. Extension rows point at a volume record
 * through VolumeName. The association setter on the extension is the one place that keeps both
 * sides of that link consistent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using DbLinq.Data.Linq;
using DbLinq.Linq;
using DbLinq.Util;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Every column in this class uses AutoSync.Never, so the mapper does not read values back
	/// after an insert or update, and in-memory values remain as they were set.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_image_inventory_record")]
	public class MediaImageInventoryRecord
	{
		#region Declarations
		/// <summary>
		/// Numeric columns are nullable longs, so a database NULL is held as "no value" instead of
		/// zero; ToString prints such values as the text NULL.
		/// </summary>
		private System.Nullable<long> _byteCount;
		
		private System.Nullable<long> _byteCountDedup;
		
		private System.Nullable<long> _byteCountPrecompression;

		private System.Nullable<long> _byteCountMetadata;

		private string _clientName;
		
		private System.Nullable<long> _expiration;
		
		private System.Nullable<long> _fileCount;
		
		private System.Nullable<long> _inventoryid;
		
		private string _mediaGroupName;
		
		private string _mediaServerName;
		
		private string _poolName;
		#endregion
		
		/// <summary>
		/// Prints only eight of the eleven mapped values; ByteCountDedup, ByteCountPrecompression
		/// and ByteCountMetadata do not appear. For example, InventoryID 7 with no ClientName gives
		/// "InventoryID: 7, …, ClientName: NULL, …". The string ends with a trailing comma and
		/// space.
		/// </summary>
		public override string ToString()
		{
			return String.Format("MediaImageInventoryRecord- InventoryID: {0}, ByteCount: {1}, FileCount: {2}, ClientName: {3}, MediaServerName: {4}, MediaGroupName: {5}, PoolName: {6}, Expiration : {7}, ",
			                    this.InventoryID.HasValue ? InventoryID.ToString() : "NULL",
			                    this.ByteCount.HasValue ? ByteCount.ToString() : "NULL",
			                    this.FileCount.HasValue ? FileCount.ToString() : "NULL",
			                    this.ClientName ?? "NULL",
			                    this.MediaServerName ?? "NULL",
			                    this.MediaGroupName ?? "NULL",
			                    this.PoolName ?? "NULL",
			                    this.Expiration.HasValue ? Expiration.ToString() : "NULL");
		}
		
		#region Constructors
		public MediaImageInventoryRecord()
		{
		}
		#endregion


		/// <summary>
		/// Storage names the backing field, so the mapper fills _byteCount directly when it
		/// materializes a row, without going through this setter; a database integer lands in a
		/// long.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCount", Name="bytecount", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> ByteCount
		{
			get
			{
				return this._byteCount;
			}
			set
			{
				// The != on Nullable<long> is lifted: two nulls count as equal, and null against
				// any number counts as unequal. An equal value therefore leaves the field
				// untouched, which has the same effect as writing it.
				if ((this._byteCount != value))
				{
					this._byteCount = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountDedup", Name="bytecountdedup", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> ByteCountDedup
		{
			get
			{
				return this._byteCountDedup;
			}
			set
			{
				if ((this._byteCountDedup != value))
				{
					this._byteCountDedup = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountPrecompression", Name="bytecountprecompression", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> ByteCountPrecompression
		{
			get
			{
				return this._byteCountPrecompression;
			}
			set
			{
				if ((this._byteCountPrecompression != value))
				{
					this._byteCountPrecompression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountMetadata", Name="bytecountmetadata", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> ByteCountMetadata
		{
			get
			{
				return this._byteCountMetadata;
			}
			set
			{
				if ((this._byteCountMetadata != value))
				{
					this._byteCountMetadata = value;
				}
			}
		}

		/// <summary>
		/// Text columns map to string, and the != check compares string contents, not references.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientName", Name="clientname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ClientName
		{
			get
			{
				return this._clientName;
			}
			set
			{
				if ((this._clientName != value))
				{
					this._clientName = value;
				}
			}
		}
		
		/// <summary>
		/// Expiration is an integer column held as a nullable long; nothing in this class converts
		/// it to a date.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_expiration", Name="expiration", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> Expiration
		{
			get
			{
				return this._expiration;
			}
			set
			{
				if ((this._expiration != value))
				{
					this._expiration = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileCount", Name="filecount", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> FileCount
		{
			get
			{
				return this._fileCount;
			}
			set
			{
				if ((this._fileCount != value))
				{
					this._fileCount = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_inventoryid", Name="inventoryid", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> InventoryID
		{
			get
			{
				return this._inventoryid;
			}
			set
			{
				if ((this._inventoryid != value))
				{
					this._inventoryid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mediaGroupName", Name="mediagroupname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string MediaGroupName
		{
			get
			{
				return this._mediaGroupName;
			}
			set
			{
				if ((this._mediaGroupName != value))
				{
					this._mediaGroupName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mediaServerName", Name="mediaservername", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string MediaServerName
		{
			get
			{
				return this._mediaServerName;
			}
			set
			{
				if ((this._mediaServerName != value))
				{
					this._mediaServerName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_poolName", Name="poolname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string PoolName
		{
			get
			{
				return this._poolName;
			}
			set
			{
				if ((this._poolName != value))
				{
					this._poolName = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Maps main.media_bucket_inventory, using the same pattern: fields, a constructor with no
	/// parameters, and compare-then-assign properties with AutoSync.Never.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_bucket_inventory")]
	public class MediaBucketInventory
	{
		#region Declarations
		private string _bucketname;			
		private string _region;			
		private string _accountId;		
		/// <summary>
		/// The creation date is stored as a nullable long integer column, not as a DateTime.
		/// </summary>
		private System.Nullable<long> _bucketcreationdate;		
		private System.Nullable<long> _size;		
		private System.Nullable<long> _objectCount;		
		private string _bucketSubtype;
		#endregion
		
		#region Debugging methods
		/// <summary>
		/// The ?. operator gives null for an unset number, and ?? then turns it into NULL. A Size
		/// of 1024 prints "Size: 1024", while a missing Size prints "Size: NULL".
		/// </summary>
		public override string ToString()
		{
			return String.Format("MediaBucketInventory - BucketName: {0}, BucketSubtype: {1}, Region: {2}, AccountId: {3}, BucketCreationDate: {4}, Size: {5}, ObjectsCount: {6} ",
			                    BucketName ?? "NULL",
			                    BucketSubtype ?? "NULL",
			                    Region ?? "NULL",
			                    AccountId ?? "NULL",
			                    BucketCreationDate?.ToString() ?? "NULL",
			                    Size?.ToString() ?? "NULL",
			                    ObjectCount?.ToString() ?? "NULL");
		}
		#endregion
		
		#region Constructors
		public MediaBucketInventory()
		{
		}
		#endregion


		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bucketname", Name="bucketname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string BucketName
		{
			get
			{
				return this._bucketname;
			}
			set
			{
				if ((this._bucketname != value))
				{
					this._bucketname = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_region", Name="region", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Region
		{
			get
			{
				return this._region;
			}
			set
			{
				if ((this._region != value))
				{
					this._region = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_accountId", Name="accountid", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string AccountId
		{
			get
			{
				return this._accountId;
			}
			set
			{
				if ((this._accountId != value))
				{
					this._accountId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bucketcreationdate", Name="bucketcreationdate", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> BucketCreationDate
		{
			get
			{
				return this._bucketcreationdate;
			}
			set
			{
				if ((this._bucketcreationdate != value))
				{
					this._bucketcreationdate = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_size", Name="size", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> Size
		{
			get
			{
				return this._size;
			}
			set
			{
				if ((this._size != value))
				{
					this._size = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_objectCount", Name="objectcount", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> ObjectCount
		{
			get
			{
				return this._objectCount;
			}
			set
			{
				if ((this._objectCount != value))
				{
					this._objectCount = value;
				}
			}
		}
		
		/// <summary>
		/// The database column here is bucket_subtype, with an underscore, unlike the other
		/// lowercase column names in this table.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bucketSubtype", Name="bucket_subtype", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string BucketSubtype
		{
			get
			{
				return this._bucketSubtype;
			}
			set
			{
				if ((this._bucketSubtype != value))
				{
					this._bucketSubtype = value;
				}
			}
		}
	}

	/// <summary>
	/// Represents a record in the main.media_volume_inventory_record_extension table.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_volume_inventory_record_extension")]
	public class MediaVolumeInventoryRecordExtension
	{
		/// <summary>
		/// Holds the key that the association below matches against the volume record's VolumeName.
		/// </summary>
		private string _volumeName;
		private string _columnName;
		private string _columnValue;
		/// <summary>
		/// The EntityRef carries the linked volume record; the MediaVolumeInventoryRecord property
		/// reads and writes its Entity.
		/// </summary>
		private global::DbLinq.Data.Linq.EntityRef<MediaVolumeInventoryRecord> _mediaVolumeInventoryRecord;

		/// <summary>
		/// Equality looks only at ColumnName and ColumnValue and ignores VolumeName and the linked
		/// record. Two extensions from different volumes with the same name and value pair
		/// therefore compare equal, and an Equals-based collection or lookup treats them as one
		/// item.
		/// </summary>
		public override bool Equals(object obj)
		{
			MediaVolumeInventoryRecordExtension other = obj as MediaVolumeInventoryRecordExtension;
			if (other == null) return false;
			return this.ColumnName == other.ColumnName && this.ColumnValue == other.ColumnValue;
		}

		/// <summary>
		/// Hashes the same two fields Equals compares, so equal objects hash alike. A null is
		/// hashed as an empty string, and XOR is symmetric, so ("a","b") and ("b","a") get the same
		/// hash. Equals still tells them apart.
		/// </summary>
		public override int GetHashCode()
		{
			return (this.ColumnName ?? String.Empty).GetHashCode() ^ (this.ColumnValue ?? String.Empty).GetHashCode();
		}

		/// <summary>
		/// Prints all three scalar values and substitutes NULL for any missing string; it does not
		/// touch the linked record.
		/// </summary>
		public override string ToString()
		{
			return String.Format("MediaVolumeInventoryRecordExtension - VolumeName: {0}, ColumnName: {1}, ColumnValue: {2} ",
								VolumeName ?? "NULL",
								ColumnName ?? "NULL",
								ColumnValue ?? "NULL");
		}

		#region Constructors
		public MediaVolumeInventoryRecordExtension()
		{
		}
		#endregion

		/// <summary>
		/// This column name is camelCase (volumeName), unlike the lowercase names used by the other
		/// two tables.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumeName", Name="volumeName", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VolumeName
		{
			get
			{
				return this._volumeName;
			}
			set
			{
				if ((this._volumeName != value))
				{
					this._volumeName = value;
				}
			}
		}

		/// <summary>
		/// Together with ColumnValue, this forms a name and value pair, and those two fields alone
		/// decide equality and hashing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_columnName", Name="columnName", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ColumnName
		{
			get
			{
				return this._columnName;
			}
			set
			{
				if ((this._columnName != value))
				{
					this._columnName = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_columnValue", Name="columnValue", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ColumnValue
		{
			get
			{
				return this._columnValue;
			}
			set
			{
				if ((this._columnValue != value))
				{
					this._columnValue = value;
				}
			}
		}

		/// <summary>
		/// The association joins VolumeName here to VolumeName on MediaVolumeInventoryRecord; only
		/// this setter keeps the key and the entity reference in step, so writing VolumeName
		/// directly does not move the extension between records.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_mediaVolumeInventoryRecord", ThisKey="VolumeName", OtherKey="VolumeName", Name="MediaVolumeInventoryRecord_MediaVolumeInventoryRecordExtension", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public MediaVolumeInventoryRecord MediaVolumeInventoryRecord
		{
			get
			{
				return this._mediaVolumeInventoryRecord.Entity;
			}
			set
			{
				// The reference check makes assigning the record that is already linked a no-op,
				// so the extension is never added to the same record's collection twice.
				if (!object.ReferenceEquals(this._mediaVolumeInventoryRecord.Entity, value))
				{
					// The old record is captured before the EntityRef is cleared, because the
					// unlink below must still reach its collection.
					var previousValue = this._mediaVolumeInventoryRecord.Entity;
					if (previousValue != null)
					{
						// The link is cleared first and the extension is then removed from the old
						// record's collection. Once this step finishes, neither side refers to the
						// other.
						this._mediaVolumeInventoryRecord.Entity = null;
						// Removal goes through the collection, which can use the Equals override
						// above, where only ColumnName and ColumnValue count.
						previousValue.MediaVolumeInventoryRecordExtension.Remove(this);
					}
					// Attaching to the new record happens only after any old link is gone. An
					// extension therefore sits in at most one record's collection through this
					// setter.
					this._mediaVolumeInventoryRecord.Entity = value;
					if (value != null)
					{
						// The extension is added to the new record's collection so the link also
						// shows from the record's side.
						value.MediaVolumeInventoryRecordExtension.Add(this);
						// The foreign key is copied from the new record. For example, a record
						// with VolumeName "V1" leaves this extension's VolumeName as "V1".
						this._volumeName = value.VolumeName;
					}
					else
						this._volumeName = default(string);
				}
			}
		}
	}
}
