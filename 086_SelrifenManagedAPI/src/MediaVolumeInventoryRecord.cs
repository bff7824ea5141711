/*
 * Maps one row of main.media_volume_inventory_record and links it to its extension rows through a
 * one-to-many association keyed on VolumeName. The constructor builds the EntitySet with attach
 * and detach callbacks. Adding an extension to the set then points that extension back at this
 * record, and removing one clears that link, each time after PropertyChanging is raised. The
 * column setters only store values and raise no events, so in this class change notification comes
 * only from those callbacks. Tag holds caller data outside the mapping.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;

using DbLinq.Data.Linq;
using DbLinq.Vendor;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Queries on this type go to the qualified table main.media_volume_inventory_record.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_volume_inventory_record")]
	public class MediaVolumeInventoryRecord
	{
		
		private System.Nullable<long> _allocationDate;
		
		private System.Nullable<long> _byteCount;
		
		private System.Nullable<long> _capacity;
		
		private System.Nullable<long> _creationDate;
		
		private System.Nullable<long> _ejected;
		
		/// <summary>
		/// Carries an inventoryid column as MediaImageInventory does, but here it is neither key
		/// nor database-generated, so the caller or the row read supplies it.
		/// </summary>
		private System.Nullable<long> _inventoryid;
		
		private string _libraryName;
		
		private string _mediaServerName;
		
		private string _poolName;
		
		private System.Nullable<long> _slotNumber;
		
		private System.Nullable<long> _status;
		
		private string _typeName;
		
		private string _volumeName;
		
		/// <summary>
		/// BytesCleanable and ByteCountPrecompression are mapped columns that ToString leaves out
		/// of its summary.
		/// </summary>
		private System.Nullable<long> _bytesCleanable;
		
		private System.Nullable<long> _byteCountPrecompression;

		/// <summary>
		/// Backing store for the association; the constructor creates it, so it is non-null from
		/// construction until a caller assigns something else.
		/// </summary>
		private EntitySet<MediaVolumeInventoryRecordExtension> _mediaVolumeInventoryRecordExtension;

		public override string ToString()
		{
			// Lists twelve of the fifteen mapped columns, starting with InventoryID and
			// VolumeName; Status, BytesCleanable and ByteCountPrecompression are not printed, and
			// missing values appear as NULL.
			return "MediaVolumeInventoryRecord - InventoryID: " + (this.InventoryID.HasValue? this.InventoryID.ToString():"NULL") + ", VolumeName: " + (this.VolumeName!=null?this.VolumeName:"NULL") + ", MediaServerName: " + (this.MediaServerName!=null?this.MediaServerName:"NULL") + ", PoolName: " + (this.PoolName!=null?this.PoolName:"NULL") + ", LibraryName: " + (this.LibraryName!=null?this.LibraryName:"NULL") + ", TypeName: " + (this.TypeName!=null?this.TypeName:"NULL") + ", CreationDate: " + (this.CreationDate.HasValue? this.CreationDate.ToString():"NULL") + ", AllocationDate: " + (this.AllocationDate.HasValue? this.AllocationDate.ToString():"NULL") + ", Ejected: " + (this.Ejected.HasValue? this.Ejected.ToString():"NULL") + ", SlotNumber: " + (this.SlotNumber.HasValue? this.SlotNumber.ToString():"NULL") + ", Capacity: " + (this.Capacity.HasValue? this.Capacity.ToString():"NULL") + ", ByteCount: " + (this.ByteCount.HasValue? this.ByteCount.ToString():"NULL") + " ";
		}
		
		public MediaVolumeInventoryRecord()
		{
			// Passing the two private methods as callbacks keeps both sides of the association in
			// step; a set built without them would hold extensions whose back-reference is not
			// updated on add or remove.
			this._mediaVolumeInventoryRecordExtension = new EntitySet<MediaVolumeInventoryRecordExtension>(new Action<MediaVolumeInventoryRecordExtension>(this.MediaVolumeInventoryRecordExtension_Attach), new Action<MediaVolumeInventoryRecordExtension>(this.MediaVolumeInventoryRecordExtension_Detach));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_allocationDate", Name="allocationdate", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> AllocationDate
		{
			get
			{
				return this._allocationDate;
			}
			set
			{
				// Stores only on change; the lifted != treats null and null as equal, so
				// reassigning null is a no-op.
				if ((this._allocationDate != value))
				{
					this._allocationDate = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCount", Name="bytecount", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ByteCount
		{
			get
			{
				return this._byteCount;
			}
			set
			{
				if ((this._byteCount != value))
				{
					this._byteCount = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytesCleanable", Name="bytescleanable", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> BytesCleanable
		{
			get
			{
				return this._bytesCleanable;
			}
			set
			{
				if ((this._bytesCleanable != value))
				{
					this._bytesCleanable = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountPrecompression", Name="bytecountprecompression", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ByteCountPrecompression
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_capacity", Name="capacity", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Capacity
		{
			get
			{
				return this._capacity;
			}
			set
			{
				if ((this._capacity != value))
				{
					this._capacity = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_creationDate", Name="creationdate", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> CreationDate
		{
			get
			{
				return this._creationDate;
			}
			set
			{
				if ((this._creationDate != value))
				{
					this._creationDate = value;
				}
			}
		}
		
		/// <summary>
		/// Ejected is stored as a nullable integer, and the class gives no meaning to particular
		/// numbers.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ejected", Name="ejected", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Ejected
		{
			get
			{
				return this._ejected;
			}
			set
			{
				if ((this._ejected != value))
				{
					this._ejected = value;
				}
			}
		}
		
		/// <summary>
		/// IsPrimaryKey is false here as on every column of this entity, so none of its mapping
		/// attributes declares a key.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_inventoryid", Name="inventoryid", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> InventoryID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_libraryName", Name="libraryname", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string LibraryName
		{
			get
			{
				return this._libraryName;
			}
			set
			{
				// Text columns compare by content, so assigning an equal string keeps the existing
				// field value.
				if ((this._libraryName != value))
				{
					this._libraryName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mediaServerName", Name="mediaservername", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_poolName", Name="poolname", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_slotNumber", Name="slotnumber", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> SlotNumber
		{
			get
			{
				return this._slotNumber;
			}
			set
			{
				if ((this._slotNumber != value))
				{
					this._slotNumber = value;
				}
			}
		}
		
		/// <summary>
		/// Status is an uninterpreted nullable integer, and ToString does not print it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_status", Name="status", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Status
		{
			get
			{
				return this._status;
			}
			set
			{
				if ((this._status != value))
				{
					this._status = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_typeName", Name="typename", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string TypeName
		{
			get
			{
				return this._typeName;
			}
			set
			{
				if ((this._typeName != value))
				{
					this._typeName = value;
				}
			}
		}
		
		/// <summary>
		/// VolumeName is also the key on both sides of the association below, so its value decides
		/// which extension rows match this record when they are loaded.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumeName", Name="volumename", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		///     Tag can store any property and is not otherwise used or required by the DB API.       
		/// </summary>
		public string Tag {get; set;}

		/// <summary>
		/// Links extension rows by volume name: ThisKey names the property VolumeName on this record while
		/// OtherKey names the property VolumeName on the extension. Renaming either side breaks the
		/// association.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_mediaVolumeInventoryRecordExtension", OtherKey="VolumeName", ThisKey="VolumeName", Name="MediaVolumeInventoryRecord_MediaVolumeInventoryRecordExtension")]
		[DebuggerNonUserCode()]
		public EntitySet<MediaVolumeInventoryRecordExtension> MediaVolumeInventoryRecordExtension
		{
			get
			{
				return this._mediaVolumeInventoryRecordExtension;
			}
			// Replaces the whole set as given; the new set keeps whatever callbacks it was built
			// with, not the ones the constructor wired up.
			set
			{
				this._mediaVolumeInventoryRecordExtension = value;
			}
		}
		
		/// <summary>
		/// Called by the EntitySet when an extension is added: raises PropertyChanging first, then
		/// sets that extension's MediaVolumeInventoryRecord to this record.
		/// </summary>
		private void MediaVolumeInventoryRecordExtension_Attach(MediaVolumeInventoryRecordExtension entity)
		{
			this.SendPropertyChanging();
			entity.MediaVolumeInventoryRecord = this;
		}
		
		/// <summary>
		/// Called when an extension is removed from the set: raises PropertyChanging, then sets the
		/// extension's back-reference to null.
		/// </summary>
		private void MediaVolumeInventoryRecordExtension_Detach(MediaVolumeInventoryRecordExtension entity)
		{
			this.SendPropertyChanging();
			entity.MediaVolumeInventoryRecord = null;
		}

		#region INotifyPropertyChanging, INotifyPropertyChanged
		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Shares one static args object whose property name is empty, so listeners learn
				// that something is changing but not which member.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Builds a fresh args object carrying the given name for each notification.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		/// <summary>
		/// The static initializer runs before any instance exists, so the shared args are ready by
		/// the first SendPropertyChanging call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
