/*
 * Maps one row of the media_device_inventory table for LINQ to SQL: an inventory ID assigned by
 * the database, a server name and an inventory date held as a nullable long. Each setter writes
 * only when the new value differs from the stored field. Around that write it raises
 * PropertyChanging and then PropertyChanged, so a DataContext tracking the object sees edits. When
 * rows are loaded, the context fills the private Storage fields named in the Column attributes
 * directly, so no events fire then.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;



namespace Selrifen.ManagedAPI
{
	[TableAttribute(Name = "main.media_device_inventory")]
	public class MediaDeviceInventory : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One static instance with an empty property name serves every PropertyChanging call from
		/// all objects, so no arguments are allocated per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		public override string ToString() => $"MediaDeviceInventory - InventoryID: {(InventoryID != null ? InventoryID.ToString() : "NULL")}, ServerName: {(ServerName ?? "NULL")}, InventoryDate: {(InventoryDate != null ? InventoryDate.ToString() : "NULL")}";

		public MediaDeviceInventory()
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
				// This is a lifted comparison on long?. Going from null to null raises nothing,
				// while 5 to null or null to 5 counts as a change.
				if ((this._inventorydAte != value))
				{
					this.SendPropertyChanging();
					this._inventorydAte = value;
					this.SendPropertyChanged("InventoryDate");
				}
			}
		}

		/// <summary>
		/// IsDbGenerated marks the key as filled by the database on insert. With AutoSync.Never,
		/// the context does not read the generated value back into this property.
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

		protected virtual void SendPropertyChanging() => this.PropertyChanging?.Invoke(this, emptyChangingEventArgs);

		protected virtual void SendPropertyChanged(String propertyName) => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		private long? _inventorydAte;

		private long? _inventoryid;

		private string _serverName;
	}
}
