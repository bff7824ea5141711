/*
 * Maps one row of media_device_inventory_record for LINQ to SQL: an inventory ID, device, media
 * server, library and type names, and a numeric status. Unlike the inventory classes, it
 * implements no change-notification interfaces, and no column is marked as primary key. Its
 * inventoryid column is an ordinary nullable value with no association declared in this mapping.
 * Setters store a value only when it differs from the current one, and the context reads and
 * writes the private Storage fields directly.
 */
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
	[TableAttribute(Name = "main.media_device_inventory_record")]
	public class MediaDeviceInventoryRecord
	{
		private string _deviceName;

		private long? _inventoryid;

		private string _libraryName;

		private string _mediaServerName;

		private long? _status;

		private string _typeName;

		/// <summary>
		/// Null columns print as the literal NULL, so a record with only InventoryID 7 set shows
		/// "InventoryID: 7, DeviceName: NULL" and so on for the rest.
		/// </summary>
		public override string ToString() => $"MediaDeviceInventoryRecord - InventoryID: {(InventoryID != null ? InventoryID.ToString() : "NULL")}, DeviceName: {(DeviceName ?? "NULL")}, MediaServerName: {(MediaServerName ?? "NULL")}, LibraryName: {(LibraryName ?? "NULL")}, TypeName: {(TypeName ?? "NULL")}, Status: {(Status != null ? Status.ToString() : "NULL")}";

		public MediaDeviceInventoryRecord()
		{
		}

		[Column(Storage="_deviceName", Name="devicename", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string DeviceName
		{
			get
			{
				return this._deviceName;
			}
			set
			{
				// The string != operator compares contents ordinally, so assigning an equal string
				// from another instance leaves the field holding the original reference.
				if ((this._deviceName != value))
				{
					this._deviceName = value;
				}
			}
		}

		[Column(Storage="_inventoryid", Name="inventoryid", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long? InventoryID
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

		[Column(Storage="_libraryName", Name="libraryname", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
					this._libraryName = value;
				}
			}
		}

		[Column(Storage="_mediaServerName", Name="mediaservername", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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

		/// <summary>
		/// Status is an integer column read as long?. Null here stands for a database NULL, not for
		/// zero.
		/// </summary>
		[Column(Storage="_status", Name="status", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long? Status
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

		[Column(Storage="_typeName", Name="typename", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
	}
}
