/*
 * Maps one row of the media_volume_inventory table for LINQ to SQL: a database-generated inventory
 * ID, a server name and a nullable numeric inventory date. A property change fires only when the
 * assigned value differs from the stored one. In that case PropertyChanging is raised first, the
 * field is written, and PropertyChanged follows with the property's name. The DataContext relies
 * on these events for change tracking, while loading rows writes the Storage fields directly
 * without events.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;


namespace Selrifen.ManagedAPI
{
	[TableAttribute(Name = "main.media_volume_inventory")]
	public class MediaVolumeInventory : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by every instance, this PropertyChanging argument carries an empty name instead
		/// of the changing property's name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		public override string ToString() => $"MediaVolumeInventory - InventoryID: {(InventoryID != null ? InventoryID.ToString() : "NULL")}, ServerName: {(ServerName ?? "NULL")}, InventoryDate: {( InventoryDate != null ? InventoryDate.ToString() : "NULL") } ";

		public MediaVolumeInventory()
		{
		}

		[Column(Storage="_inventorydAte", Name="inventorydate", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long? InventoryDate
		{
			get
			{
				return this._inventorydAte;
			}
			set
			{
				if ((this._inventorydAte != value))
				{
					// Raising PropertyChanging before the store lets a tracking context capture
					// the old value. Moving it after the assignment would hand listeners the new
					// value instead.
					this.SendPropertyChanging();
					this._inventorydAte = value;
					this.SendPropertyChanged("InventoryDate");
				}
			}
		}

		/// <summary>
		/// The primary key here is database-generated and not synchronized back after insert,
		/// because AutoSync is set to Never.
		/// </summary>
		[Column(Storage="_inventoryid", Name="inventoryid", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.Never)]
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
					this.SendPropertyChanging();
					this._inventoryid = value;
					this.SendPropertyChanged("InventoryID");
				}
			}
		}

		[Column(Storage="_serverName", Name="servername", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
					this.SendPropertyChanging();
					this._serverName = value;
					this.SendPropertyChanged("ServerName");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// The null-conditional Invoke means that with no subscribers the call does nothing, so
		/// setters work on objects no context is tracking.
		/// </summary>
		protected virtual void SendPropertyChanging() => this.PropertyChanging?.Invoke(this, emptyChangingEventArgs);

		protected virtual void SendPropertyChanged(String propertyName) => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		private long? _inventorydAte;

		private long? _inventoryid;

		private string _serverName;
	}
}
