/*
 * Maps rows of main.media_volume_inventory, each holding an inventory id, a server name and an
 * inventory date, and implements both change-notification interfaces. When a setter receives a
 * value different from its field, it calls the partial Changing hook and raises PropertyChanging.
 * It then stores the value, raises PropertyChanged with the property name and calls the partial
 * Changed hook, in that order. Equal values leave everything untouched.
 */
using DbLinq.Data.Linq;
using DbLinq.Vendor;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
namespace Selrifen.ManagedAPI
{
	[Table(Name="main.media_volume_inventory")]
	public partial class MediaVolumeInventory : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// A single static args object with an empty name is reused for every PropertyChanging
		/// raise, so handlers are not told which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
		
		/// <summary>
		/// Date column kept as a nullable 64-bit integer; this class performs no conversion to a
		/// date type.
		/// </summary>
		private System.Nullable<long> _inventorydAte;
		
		private System.Nullable<long> _inventoryid;

		private string _serverName;

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		#region Extensibility Method Declarations
		partial void OnCreated();
		
		partial void OnInventoryDateChanging(System.Nullable<long> value);
		
		partial void OnInventoryDateChanged();
		
		partial void OnInventoryIDChanging(System.Nullable<long> value);
		
		partial void OnInventoryIDChanged();
		
		partial void OnServerNameChanging(string value);
		
		partial void OnServerNameChanged();
		#endregion

		public override string ToString()
		{
			return string.Format(
				"MediaVolumeInventory - InventoryID: {0}, ServerName: {1}, InventoryDate: {2} ",
				InventoryID.HasValue? InventoryID.ToString() : "NULL",
				ServerName ?? "NULL",
				InventoryDate.HasValue? InventoryDate.ToString() : "NULL");
		}

		public MediaVolumeInventory()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_inventorydAte", Name="inventorydate", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> InventoryDate
		{
			get
			{
				return this._inventorydAte;
			}
			set
			{
				if ((this._inventorydAte != value))
				{
					this.OnInventoryDateChanging(value);
					// Fired ahead of the assignment so that a listener can still observe the
					// previous value.
					this.SendPropertyChanging();
					this._inventorydAte = value;
					this.SendPropertyChanged("InventoryDate");
					this.OnInventoryDateChanged();
				}
			}
		}
		
		/// <summary>
		/// Row identity column whose value comes from the database. With AutoSync.Never, the
		/// generated value is not copied back into this property after an insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_inventoryid", Name="inventoryid", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never)]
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
					this.SendPropertyChanging();
					this._inventoryid = value;
					this.SendPropertyChanged("InventoryID");
					this.OnInventoryIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_serverName", Name="servername", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ServerName
		{
			get
			{
				return this._serverName;
			}
			set
			{
				if ((this._serverName != value))
				{
					this.OnServerNameChanging(value);
					this.SendPropertyChanging();
					this._serverName = value;
					this.SendPropertyChanged("ServerName");
					this.OnServerNameChanged();
				}
			}
		}
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Every raise passes the same shared args instance.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Each raise allocates new args carrying the property name supplied by the setter.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
