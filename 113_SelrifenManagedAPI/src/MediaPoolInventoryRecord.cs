/*
 * Maps rows of main.media_pool_inventory_record to objects with thirteen nullable column
 * properties: four strings and nine 64-bit integers. Each setter ignores a value equal to the
 * current one. For a real change it calls the partial Changing hook, stores the value and calls
 * the partial Changed hook, and no change-notification events are raised. ToString reports only
 * five of the columns: InventoryID, PoolName, TypeName, Capacity and ByteCount. Like the pool
 * inventory header, each record carries an inventoryid column, but no association between the two
 * is declared here.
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
	[Table(Name="main.media_pool_inventory_record")]
	public partial class MediaPoolInventoryRecord
	{
		
		/// <summary>
		/// Byte count as read from the bytecount column; nothing here relates it to _capacity or
		/// checks it against that value.
		/// </summary>
		private System.Nullable<long> _byteCount;
		
		private System.Nullable<long> _capacity;
		
		/// <summary>
		/// Not marked as a key in this class, so several records may carry the same inventoryid.
		/// </summary>
		private System.Nullable<long> _inventoryid;
		
		private string _poolName;

		private string _typeName;

		/// <summary>
		/// Held beside _typeName and _proprietaryType as independent text columns; none of the
		/// three is derived from another here.
		/// </summary>
		private string _canonicalType;

		private string _proprietaryType;

		/// <summary>
		/// The six byte totals from here down are stored independently; nothing in this class
		/// computes or cross-checks them.
		/// </summary>
		private System.Nullable<long> _bytes_protected;

		private System.Nullable<long> _bytes_backed_up;

		private System.Nullable<long> _bytes_compressed;

		private System.Nullable<long> _bytes_postdedup;

		private System.Nullable<long> _bytes_dedup_saved;

		private System.Nullable<long> _bytes_comp_saved;

		#region Extensibility Method Declarations
		/// <summary>
		/// Runs at the end of the constructor; with no body supplied elsewhere the call does
		/// nothing.
		/// </summary>
		partial void OnCreated();
		
		partial void OnByteCountChanging(System.Nullable<long> value);
		
		partial void OnByteCountChanged();
		
		partial void OnCapacityChanging(System.Nullable<long> value);
		
		partial void OnCapacityChanged();
		
		partial void OnInventoryIDChanging(System.Nullable<long> value);
		
		partial void OnInventoryIDChanged();
		
		partial void OnPoolNameChanging(string value);
		
		partial void OnPoolNameChanged();
		
		partial void OnTypeNameChanging(string value);
		
		partial void OnTypeNameChanged();
		
		partial void OnCanonicalTypeChanging(string value);
		
		partial void OnCanonicalTypeChanged();
		
		partial void OnProprietaryTypeChanging(string value);
		
		partial void OnProprietaryTypeChanged();
		
		partial void OnBytesProtectedChanging(System.Nullable<long> value);
		
		partial void OnBytesProtectedChanged();
		
		partial void OnBytesBackedUpChanging(System.Nullable<long> value);
		
		partial void OnBytesBackedUpChanged();
		
		partial void OnBytesCompressedChanging(System.Nullable<long> value);
		
		partial void OnBytesCompressedChanged();
		
		partial void OnBytesPostdedupChanging(System.Nullable<long> value);
		
		partial void OnBytesPostdedupChanged();
		
		partial void OnBytesDedupSavedChanging(System.Nullable<long> value);
		
		partial void OnBytesDedupSavedChanged();
		
		partial void OnBytesCompSavedChanging(System.Nullable<long> value);
		
		partial void OnBytesCompSavedChanged();
		#endregion

		public override string ToString()
		{
			// Format ends with a trailing space. For example, InventoryID 3, PoolName "p",
			// TypeName null, Capacity 1000 and ByteCount null give "InventoryID: 3, PoolName: p,
			// TypeName: NULL, Capacity: 1000, ByteCount: NULL ".
			return string.Format(
				"MediaPoolInventoryRecord - InventoryID: {0}, PoolName: {1}, TypeName: {2}, Capacity: {3}, ByteCount: {4} ",
				InventoryID.HasValue? InventoryID.ToString() : "NULL", 
				PoolName ?? "NULL", 
				TypeName ?? "NULL",
				Capacity.HasValue? Capacity.ToString() : "NULL",
				ByteCount.HasValue? ByteCount.ToString() : "NULL");
		}

		public MediaPoolInventoryRecord()
		{
			OnCreated();
		}
		
		/// <summary>
		/// Storage lets the mapper write _byteCount directly, so loaded values bypass the setter
		/// and its hooks. AutoSync.Never keeps the value from being refreshed after an insert or
		/// update.
		/// </summary>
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
				// Nullable comparison is lifted: null versus null is equal and skips the hooks,
				// while null versus 0 is a change and runs them.
				if ((this._byteCount != value))
				{
					this.OnByteCountChanging(value);
					this._byteCount = value;
					this.OnByteCountChanged();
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
				// String != compares contents, so reassigning the same text does not call the
				// hooks.
				if ((this._poolName != value))
				{
					this.OnPoolNameChanging(value);
					this._poolName = value;
					this.OnPoolNameChanged();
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
		
		/// <summary>
		/// Maps to canonicaltype; the setter accepts any text, including null, without validation.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonicalType", Name="canonicaltype", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string CanonicalType
		{
			get
			{
				return this._canonicalType;
			}
			set
			{
				if ((this._canonicalType != value))
				{
					this.OnCanonicalTypeChanging(value);
					this._canonicalType = value;
					this.OnCanonicalTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proprietaryType", Name="proprietarytype", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ProprietaryType
		{
			get
			{
				return this._proprietaryType;
			}
			set
			{
				if ((this._proprietaryType != value))
				{
					this.OnProprietaryTypeChanging(value);
					this._proprietaryType = value;
					this.OnProprietaryTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// Column names from here on use underscores, matching the field names rather than the
		/// property names.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytes_protected", Name="bytes_protected", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> BytesProtected
		{
			get
			{
				return this._bytes_protected;
			}
			set
			{
				if ((this._bytes_protected != value))
				{
					this.OnBytesProtectedChanging(value);
					this._bytes_protected = value;
					this.OnBytesProtectedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytes_backed_up", Name="bytes_backed_up", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> BytesBackedUp
		{
			get
			{
				return this._bytes_backed_up;
			}
			set
			{
				if ((this._bytes_backed_up != value))
				{
					this.OnBytesBackedUpChanging(value);
					this._bytes_backed_up = value;
					this.OnBytesBackedUpChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytes_compressed", Name="bytes_compressed", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> BytesCompressed
		{
			get
			{
				return this._bytes_compressed;
			}
			set
			{
				if ((this._bytes_compressed != value))
				{
					this.OnBytesCompressedChanging(value);
					this._bytes_compressed = value;
					this.OnBytesCompressedChanged();
				}
			}
		}
		
		/// <summary>
		/// Setting any one of these totals leaves the other totals unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytes_postdedup", Name="bytes_postdedup", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> BytesPostdedup
		{
			get
			{
				return this._bytes_postdedup;
			}
			set
			{
				if ((this._bytes_postdedup != value))
				{
					this.OnBytesPostdedupChanging(value);
					this._bytes_postdedup = value;
					this.OnBytesPostdedupChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytes_dedup_saved", Name="bytes_dedup_saved", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> BytesDedupSaved
		{
			get
			{
				return this._bytes_dedup_saved;
			}
			set
			{
				if ((this._bytes_dedup_saved != value))
				{
					this.OnBytesDedupSavedChanging(value);
					this._bytes_dedup_saved = value;
					this.OnBytesDedupSavedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytes_comp_saved", Name="bytes_comp_saved", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> BytesCompSaved
		{
			get
			{
				return this._bytes_comp_saved;
			}
			set
			{
				if ((this._bytes_comp_saved != value))
				{
					this.OnBytesCompSavedChanging(value);
					this._bytes_comp_saved = value;
					this.OnBytesCompSavedChanged();
				}
			}
		}
	}
}
#pragma warning restore 1591
