/*
 * Maps rows of the main.media_device_inventory_record table to objects with six nullable
 * properties, each tied to one column through attribute mapping. Each setter first compares the
 * incoming value with its backing field. Only when they differ does it call a Changing hook, store
 * the value and then call a Changed hook. The hooks are partial methods that other parts of the
 * class may supply. No change-notification events are raised here, and ToString renders all six
 * values, writing the literal NULL for any that are absent.
 */
using DbLinq.Data.Linq;
using DbLinq.Vendor;
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
namespace Selrifen.ManagedAPI
{
	[Table(Name="main.media_device_inventory_record")]
	public partial class MediaDeviceInventoryRecord
	{
		
		private string _deviceName;
		
		/// <summary>
		/// Nullable, so a row whose inventoryid column is empty maps to no value rather than to
		/// zero.
		/// </summary>
		private System.Nullable<long> _inventoryid;
		
		private string _libraryName;

		private string _mediaServerName;

		/// <summary>
		/// Raw integer status code, kept as read; nothing in this class interprets its values.
		/// </summary>
		private System.Nullable<long> _status;
		
		private string _typeName;

		#region Extensibility Method Declarations
		/// <summary>
		/// Runs at the end of the constructor; if no part of the class gives it a body, the call
		/// does nothing.
		/// </summary>
		partial void OnCreated();
		
		partial void OnDeviceNameChanging(string value);
		
		partial void OnDeviceNameChanged();
		
		partial void OnInventoryIDChanging(System.Nullable<long> value);
		
		partial void OnInventoryIDChanged();
		
		partial void OnLibraryNameChanging(string value);
		
		partial void OnLibraryNameChanged();
		
		partial void OnMediaServerNameChanging(string value);
		
		partial void OnMediaServerNameChanged();
		
		partial void OnStatusChanging(System.Nullable<long> value);
		
		partial void OnStatusChanged();
		
		partial void OnTypeNameChanging(string value);
		
		partial void OnTypeNameChanged();
		#endregion

		public override string ToString()
		{
			// Nullable values print through HasValue and strings through ??. An empty record gives
			// "InventoryID: NULL, DeviceName: NULL, ...", and InventoryID 7 with DeviceName "d1"
			// gives "InventoryID: 7, DeviceName: d1, ...".
			return string.Format("MediaDeviceInventoryRecord - InventoryID: {0}, DeviceName: {1}, MediaServerName: {2}, LibraryName: {3}, TypeName: {4}, Status: {5}", InventoryID.HasValue? InventoryID.ToString() : "NULL", DeviceName ?? "NULL", MediaServerName ?? "NULL",LibraryName ?? "NULL", TypeName ?? "NULL", Status.HasValue? Status.ToString() : "NULL");
		}
		
		public MediaDeviceInventoryRecord()
		{
			OnCreated();
		}
		
		/// <summary>
		/// Storage names the backing field, so the mapper can load _deviceName directly without
		/// passing through this setter or its hooks. AutoSync.Never means the value is not re-read
		/// after an insert or update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceName", Name="devicename", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DeviceName
		{
			get
			{
				return this._deviceName;
			}
			set
			{
				// String != compares contents, so assigning an equal string, or null over null,
				// skips both hooks.
				if ((this._deviceName != value))
				{
					this.OnDeviceNameChanging(value);
					this._deviceName = value;
					this.OnDeviceNameChanged();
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
				// Lifted Nullable comparison: null against null counts as equal and skips the
				// hooks, while null against 5 counts as a change.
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
	}
}
#pragma warning restore 1591
