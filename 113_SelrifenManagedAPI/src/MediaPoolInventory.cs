/*
 * Maps rows of main.media_pool_inventory, each holding an inventory id, a server name and an
 * inventory date, and reports property changes through the standard change-notification
 * interfaces. A setter given a differing value runs its partial Changing hook and raises
 * PropertyChanging. It then stores the value, raises PropertyChanged with the property's name and
 * finally runs its partial Changed hook. An equal value causes none of these steps.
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
	[Table(Name="main.media_pool_inventory")]
	public partial class MediaPoolInventory : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging raise, so
		/// handlers learn only that some property of this object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
		
		/// <summary>
		/// The inventorydate column is held as a nullable 64-bit integer; no date conversion
		/// happens in this class.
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
				"MediaPoolInventory - InventoryID: {0}, ServerName: {1}, InventoryDate: {2} ",
				InventoryID.HasValue? InventoryID.ToString() : "NULL",
				ServerName ?? "NULL",
				InventoryDate.HasValue? InventoryDate.ToString() : "NULL");
            }

		public MediaPoolInventory()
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
					// Raised before the field is overwritten so listeners can still read the old
					// value.
					this.SendPropertyChanging();
					this._inventorydAte = value;
					this.SendPropertyChanged("InventoryDate");
					this.OnInventoryDateChanged();
				}
			}
		}
		
		/// <summary>
		/// IsPrimaryKey makes this column the row identity and IsDbGenerated marks the database as
		/// its source. AutoSync.Never means a generated value is not read back into this property
		/// after insert.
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
				// Handlers always receive the shared empty-name args, never a per-property
				// instance.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A fresh args object carrying the property name is built for each raise, unlike
				// the shared changing args.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
