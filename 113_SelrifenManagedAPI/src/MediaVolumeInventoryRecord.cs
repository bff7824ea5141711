/*
 * Maps rows of main.media_volume_inventory_record to objects with fifteen nullable column
 * properties, an unmapped Tag, and a set of MediaVolumeInventoryRecordExtension rows joined on
 * VolumeName. Column setters ignore equal values. For a real change they call the partial Changing
 * hook, store the value and call the partial Changed hook, raising no events. The constructor
 * builds the extension set with attach and detach callbacks, which raise PropertyChanging and then
 * set or clear each extension's back-reference to this record. ToString prints twelve columns,
 * leaving out Status, BytesCleanable and ByteCountPrecompression.
 */
using DbLinq.Data.Linq;
using DbLinq.Vendor;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq.Expressions;
namespace Selrifen.ManagedAPI
{
	[Table(Name="main.media_volume_inventory_record")]
	public partial class MediaVolumeInventoryRecord
	{
		
		/// <summary>
		/// Allocation and creation dates are held as raw nullable integers; no date conversion
		/// happens here.
		/// </summary>
		private System.Nullable<long> _allocationDate;
		
		private System.Nullable<long> _byteCount;
		
		private System.Nullable<long> _capacity;
		
		private System.Nullable<long> _creationDate;
		
		/// <summary>
		/// Integer column rather than a boolean; any value, including null, passes through
		/// unchanged.
		/// </summary>
		private System.Nullable<long> _ejected;
		
		/// <summary>
		/// Not marked as a key, so many volume records can share one inventoryid.
		/// </summary>
		private System.Nullable<long> _inventoryid;
		
		private string _libraryName;

		private string _mediaServerName;

		private string _poolName;

		/// <summary>
		/// Slot position as stored; the setter applies no range check, so negative or zero values
		/// are kept as given.
		/// </summary>
		private System.Nullable<long> _slotNumber;

		private System.Nullable<long> _status;

		private string _typeName;

		private string _volumeName;

		private System.Nullable<long> _bytesCleanable;

		private System.Nullable<long> _byteCountPrecompression;

		/// <summary>
		/// Built in the constructor, so it is not null unless the public setter later assigns null.
		/// </summary>
		private EntitySet<MediaVolumeInventoryRecordExtension> _mediaVolumeInventoryRecordExtension;

		#region Extensibility Method Declarations
		/// <summary>
		/// Called after the extension set exists, so a supplied body may use it.
		/// </summary>
		partial void OnCreated();
		
		partial void OnAllocationDateChanging(System.Nullable<long> value);
		
		partial void OnAllocationDateChanged();
		
		partial void OnByteCountChanging(System.Nullable<long> value);
		
		partial void OnByteCountChanged();
		
		partial void OnBytesCleanableChanging(System.Nullable<long> value);
		
		partial void OnBytesCleanableChanged();
		
		partial void OnByteCountPrecompressionChanging(System.Nullable<long> value);
		
		partial void OnByteCountPrecompressionChanged();
		
		partial void OnCapacityChanging(System.Nullable<long> value);
		
		partial void OnCapacityChanged();
		
		partial void OnCreationDateChanging(System.Nullable<long> value);
		
		partial void OnCreationDateChanged();
		
		partial void OnEjectedChanging(System.Nullable<long> value);
		
		partial void OnEjectedChanged();
		
		partial void OnInventoryIDChanging(System.Nullable<long> value);
		
		partial void OnInventoryIDChanged();
		
		partial void OnLibraryNameChanging(string value);
		
		partial void OnLibraryNameChanged();
		
		partial void OnMediaServerNameChanging(string value);
		
		partial void OnMediaServerNameChanged();
		
		partial void OnPoolNameChanging(string value);
		
		partial void OnPoolNameChanged();
		
		partial void OnSlotNumberChanging(System.Nullable<long> value);
		
		partial void OnSlotNumberChanged();
		
		partial void OnStatusChanging(System.Nullable<long> value);
		
		partial void OnStatusChanged();
		
		partial void OnTypeNameChanging(string value);
		
		partial void OnTypeNameChanged();
		
		partial void OnVolumeNameChanging(string value);
		
		partial void OnVolumeNameChanged();
		#endregion

		public override string ToString()
		{
			// An empty record gives every field as NULL. InventoryID 4 with VolumeName "v1" and
			// Ejected 0 shows "InventoryID: 4, VolumeName: v1, ..., Ejected: 0, ...", because 0 is
			// a value rather than null.
			return string.Format(
				"MediaVolumeInventoryRecord - InventoryID: {0}, VolumeName: {1}, MediaServerName: {2}, PoolName: {3}, LibraryName: {4}, TypeName: {5}, CreationDate: {6}, AllocationDate: {7}, Ejected: {8}, SlotNumber: {9}, Capacity: {10}, ByteCount: {11} ", 
				InventoryID.HasValue? InventoryID.ToString() : "NULL", 
				VolumeName ?? "NULL", 
				MediaServerName ?? "NULL",
				PoolName ?? "NULL",
				LibraryName ?? "NULL",
				TypeName ?? "NULL",
				CreationDate.HasValue? CreationDate.ToString() : "NULL",
				AllocationDate.HasValue? AllocationDate.ToString() : "NULL",
				Ejected.HasValue? Ejected.ToString() : "NULL",
				SlotNumber.HasValue? SlotNumber.ToString() : "NULL",
				Capacity.HasValue? Capacity.ToString() : "NULL",
				ByteCount.HasValue? ByteCount.ToString() : "NULL");
		}

		public MediaVolumeInventoryRecord()
		{
			// Binding the two callbacks to this instance is what makes entities added to or
			// removed from the set point back at this record. The set is created before OnCreated
			// so the hook sees a usable collection.
			this._mediaVolumeInventoryRecordExtension = new EntitySet<MediaVolumeInventoryRecordExtension>(new Action<MediaVolumeInventoryRecordExtension>(this.MediaVolumeInventoryRecordExtension_Attach), new Action<MediaVolumeInventoryRecordExtension>(this.MediaVolumeInventoryRecordExtension_Detach));
			OnCreated();
		}

		/// <summary>
		/// Storage lets the mapper fill _allocationDate directly, bypassing this setter and its
		/// hooks. AutoSync.Never stops the value from being refreshed after an insert or update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_allocationDate", Name="allocationdate", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> AllocationDate
		{
			get
			{
				return this._allocationDate;
			}
			set
			{
				// Lifted Nullable comparison: null versus null counts as equal, while null versus
				// 0 counts as a change and runs both hooks.
				if ((this._allocationDate != value))
				{
					this.OnAllocationDateChanging(value);
					this._allocationDate = value;
					this.OnAllocationDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCount", Name="bytecount", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
					this.OnByteCountChanging(value);
					this._byteCount = value;
					this.OnByteCountChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytesCleanable", Name="bytescleanable", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
					this.OnBytesCleanableChanging(value);
					this._bytesCleanable = value;
					this.OnBytesCleanableChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountPrecompression", Name="bytecountprecompression", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
					this.OnByteCountPrecompressionChanging(value);
					this._byteCountPrecompression = value;
					this.OnByteCountPrecompressionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_capacity", Name="capacity", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
					this.OnCapacityChanging(value);
					this._capacity = value;
					this.OnCapacityChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_creationDate", Name="creationdate", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
					this.OnCreationDateChanging(value);
					this._creationDate = value;
					this.OnCreationDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ejected", Name="ejected", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> Ejected
		{
			get
			{
				return this._ejected;
			}
			set
			{
				// Assigning 0 over null runs the hooks, and assigning null over null does not.
				if ((this._ejected != value))
				{
					this.OnEjectedChanging(value);
					this._ejected = value;
					this.OnEjectedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_inventoryid", Name="inventoryid", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
					this.OnInventoryIDChanging(value);
					this._inventoryid = value;
					this.OnInventoryIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_libraryName", Name="libraryname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string LibraryName
		{
			get
			{
				return this._libraryName;
			}
			set
			{
				if ((this._libraryName != value))
				{
					this.OnLibraryNameChanging(value);
					this._libraryName = value;
					this.OnLibraryNameChanged();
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
					this.OnMediaServerNameChanging(value);
					this._mediaServerName = value;
					this.OnMediaServerNameChanged();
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
					this.OnPoolNameChanging(value);
					this._poolName = value;
					this.OnPoolNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_slotNumber", Name="slotnumber", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
					this.OnSlotNumberChanging(value);
					this._slotNumber = value;
					this.OnSlotNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_status", Name="status", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
					this.OnStatusChanging(value);
					this._status = value;
					this.OnStatusChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_typeName", Name="typename", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
					this.OnTypeNameChanging(value);
					this._typeName = value;
					this.OnTypeNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumeName", Name="volumename", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VolumeName
		{
			get
			{
				return this._volumeName;
			}
			set
			{
				// String != compares contents. A change here does not touch the extension set or
				// its members, even though VolumeName is the join key.
				if ((this._volumeName != value))
				{
					this.OnVolumeNameChanging(value);
					this._volumeName = value;
					this.OnVolumeNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Has no column attribute, so the mapper neither reads nor writes it; the value lives only
		/// in memory on this object.
		/// </summary>
		public string Tag {get;set;}

		/// <summary>
		/// Rows are matched where the extension's VolumeName equals this record's VolumeName key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_mediaVolumeInventoryRecordExtension", OtherKey="VolumeName", ThisKey="VolumeName", Name="MediaVolumeInventoryRecord_MediaVolumeInventoryRecordExtension")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<MediaVolumeInventoryRecordExtension> MediaVolumeInventoryRecordExtension
		{
			get
			{
				return this._mediaVolumeInventoryRecordExtension;
			}
			// Replaces the set reference outright without touching the entities held by the
			// previous set.
			set
			{
				this._mediaVolumeInventoryRecordExtension = value;
			}
		}

		/// <summary>
		/// Invoked by the entity set when an extension is added. PropertyChanging fires first, then
		/// the extension's back-reference is pointed at this record.
		/// </summary>
		private void MediaVolumeInventoryRecordExtension_Attach(MediaVolumeInventoryRecordExtension entity)
		{
			this.SendPropertyChanging();
			entity.MediaVolumeInventoryRecord = this;
		}
		
		/// <summary>
		/// Invoked when an extension is removed. PropertyChanging fires and then the extension's
		/// back-reference is cleared to null.
		/// </summary>
		private void MediaVolumeInventoryRecordExtension_Detach(MediaVolumeInventoryRecordExtension entity)
		{
			this.SendPropertyChanging();
			entity.MediaVolumeInventoryRecord = null;
		}
		/// <summary>
		/// Raised through SendPropertyChanging from the attach and detach callbacks.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Handlers get the shared empty-name args, so they learn only that this record is
				// changing.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/// <summary>
		/// Although declared last, this static field is initialized before any instance member can
		/// use it.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
	}
}
#pragma warning restore 1591
