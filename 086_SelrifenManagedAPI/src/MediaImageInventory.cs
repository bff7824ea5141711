/*
 * Maps a row of main.media_image_inventory and, unlike the plain record types, reports each value
 * change through the standard INotifyPropertyChanging and INotifyPropertyChanged events. Every
 * setter compares the new value with the stored one and, only when they differ, raises
 * PropertyChanging, stores the value, then raises PropertyChanged with the property name.
 * InventoryID is the one key column, and the database generates it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;

using System.Data.Linq;
using DbLinq.Data.Linq;
using DbLinq.Vendor;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_image_inventory")]
	public class MediaImageInventory : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private System.Nullable<long> _inventorydAte;
		
		private System.Nullable<long> _inventoryid;
		
		private string _serverName;
		
		public override string ToString()
		{
			return "MediaImageInventory- InventoryID: " + (this.InventoryID.HasValue? this.InventoryID.ToString():"NULL") + ", ServerName: " + (this.ServerName!=null?this.ServerName:"NULL") + ", InventoryDate: " + (this.InventoryDate.HasValue? this.InventoryDate.ToString():"NULL") + " ";
		}
		
		public MediaImageInventory()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_inventorydAte", Name="inventorydate", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> InventoryDate
		{
			get
			{
				return this._inventorydAte;
			}
			set
			{
				// Setting the same value raises neither event; the changing event fires before the
				// field is written, so listeners can still read the old value.
				if ((this._inventorydAte != value))
				{
					this.SendPropertyChanging();
					this._inventorydAte = value;
					this.SendPropertyChanged("InventoryDate");
				}
			}
		}
		
		/// <summary>
		/// Marked as primary key and generated by the database, so an inserted row gets its ID
		/// there rather than from the caller.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_inventoryid", Name="inventoryid", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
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
					this.SendPropertyChanging();
					this._inventoryid = value;
					this.SendPropertyChanged("InventoryID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_serverName", Name="servername", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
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

		#region INotifyPropertyChanging, INotifyPropertyChanged
		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Reuses one shared args instance whose property name is empty, so listeners
				// cannot tell which property is about to change.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A new args object per call carries the name the setter passed, such as
				// InventoryID.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
