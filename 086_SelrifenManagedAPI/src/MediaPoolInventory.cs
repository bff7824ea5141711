/*
 * Maps one row of the media_pool_inventory table for LINQ to SQL, with the same shape as the
 * device and volume inventory classes: a database-generated ID, a server name and a nullable
 * numeric date. Setters skip equal values; otherwise they raise PropertyChanging, store the field
 * and raise PropertyChanged with the property's name. The context fills the Storage fields
 * directly when materializing rows, bypassing these setters and their events.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;


namespace Selrifen.ManagedAPI
{
	[TableAttribute(Name = "main.media_pool_inventory")]
	public class MediaPoolInventory : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// This PropertyChanging instance is shared and names no property, so listeners learn only
		/// that some property is about to change, not which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		public override string ToString() => $"MediaPoolInventory - InventoryID: {(InventoryID != null ? InventoryID.ToString() : "NULL")}, ServerName: {(ServerName ?? "NULL")}, InventoryDate: {(InventoryDate != null ? InventoryDate.ToString() : "NULL")} ";

		public MediaPoolInventory()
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
					this.SendPropertyChanging();
					this._inventorydAte = value;
					this.SendPropertyChanged("InventoryDate");
				}
			}
		}

		/// <summary>
		/// The key is marked as database-generated, so callers leave it unset on insert.
		/// AutoSync.Never stops the context from reading the generated value back afterwards.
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
		/// Called before the field is written, so a handler that reads the object still sees the
		/// old value. PropertyChanged then follows the write.
		/// </summary>
		protected virtual void SendPropertyChanging() => this.PropertyChanging?.Invoke(this, emptyChangingEventArgs);

		protected virtual void SendPropertyChanged(String propertyName) => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		private long? _inventorydAte;

		private long? _inventoryid;

		private string _serverName;
	}
}
