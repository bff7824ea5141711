/*
 * Maps one row of media_pool_inventory_record for LINQ to SQL: a pool name, three type
 * descriptions, capacity, and several byte totals, all tagged with an inventory ID. The class is a
 * plain holder. It has no change notifications and no column marked as primary key. Each setter
 * writes only when the value differs, and nothing else runs in it. The context materializes rows
 * through the private Storage fields named in the Column attributes.
 */
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
	[TableAttribute(Name = "main.media_pool_inventory_record")]
	public class MediaPoolInventoryRecord
	{
		/// <summary>
		/// LINQ to SQL fills these backing fields when loading rows, because each Column attribute
		/// names one of them as Storage. Renaming a field without updating its attribute breaks the
		/// mapping.
		/// </summary>
		private long? _byteCount;

		private long? _capacity;

		private long? _inventoryid;

		private string _poolName;

		private string _typeName;

		private string _canonicalType;

		private string _proprietaryType;

		private long? _bytes_protected;

		private long? _bytes_backed_up;

		private long? _bytes_compressed;

		private long? _bytes_postdedup;

		private long? _bytes_dedup_saved;

		private long? _bytes_comp_saved;

		/// <summary>
		/// Only the ID, pool name, type name, capacity and byte count appear; the type variants and
		/// byte statistics are left out of the text. Null values print as NULL, so Capacity null
		/// and ByteCount 0 give "Capacity: NULL, ByteCount: 0".
		/// </summary>
		public override string ToString() => $"MediaPoolInventoryRecord - InventoryID: {(InventoryID != null ? InventoryID.ToString() : "NULL")}, PoolName: {(PoolName ?? "NULL")}, TypeName: {(TypeName ?? "NULL") }, Capacity: {(Capacity != null ? Capacity.ToString() : "NULL")}, ByteCount: {(ByteCount != null ? ByteCount.ToString() : "NULL")} ";

		public MediaPoolInventoryRecord()
		{
		}

		/// <summary>
		/// Queries use the lowercase column names given in Name, not the property names, so a
		/// filter on ByteCount is translated to the bytecount column.
		/// </summary>
		[Column(Storage="_byteCount", Name="bytecount", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long? ByteCount
		{
			get
			{
				return this._byteCount;
			}
			set
			{
				if ((this._byteCount != value))
				{
					this._byteCount = value;
				}
			}
		}

		[Column(Storage="_capacity", Name="capacity", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long? Capacity
		{
			get
			{
				return this._capacity;
			}
			set
			{
				if ((this._capacity != value))
				{
					this._capacity = value;
				}
			}
		}

		/// <summary>
		/// This column is not a key in this class. The mapping places no uniqueness on inventoryid
		/// and declares no association to an inventory row.
		/// </summary>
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

		[Column(Storage="_poolName", Name="poolname", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
					this._poolName = value;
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

		/// <summary>
		/// CanonicalType and ProprietaryType are separate text columns beside TypeName. The class
		/// stores each one as given and does not relate them to each other.
		/// </summary>
		[Column(Storage="_canonicalType", Name="canonicaltype", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
					this._canonicalType = value;
				}
			}
		}

		[Column(Storage="_proprietaryType", Name="proprietarytype", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
					this._proprietaryType = value;
				}
			}
		}

		/// <summary>
		/// The byte statistic columns from here on follow one pattern: nullable integer columns
		/// where null stands for a database NULL, not zero.
		/// </summary>
		[Column(Storage="_bytes_protected", Name="bytes_protected", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long? BytesProtected
		{
			get
			{
				return this._bytes_protected;
			}
			set
			{
				if ((this._bytes_protected != value))
				{
					this._bytes_protected = value;
				}
			}
		}

		[Column(Storage="_bytes_backed_up", Name="bytes_backed_up", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long? BytesBackedUp
		{
			get
			{
				return this._bytes_backed_up;
			}
			set
			{
				if ((this._bytes_backed_up != value))
				{
					this._bytes_backed_up = value;
				}
			}
		}

		[Column(Storage="_bytes_compressed", Name="bytes_compressed", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long? BytesCompressed
		{
			get
			{
				return this._bytes_compressed;
			}
			set
			{
				if ((this._bytes_compressed != value))
				{
					this._bytes_compressed = value;
				}
			}
		}

		[Column(Storage="_bytes_postdedup", Name="bytes_postdedup", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long? BytesPostdedup
		{
			get
			{
				return this._bytes_postdedup;
			}
			set
			{
				if ((this._bytes_postdedup != value))
				{
					this._bytes_postdedup = value;
				}
			}
		}

		[Column(Storage="_bytes_dedup_saved", Name="bytes_dedup_saved", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long? BytesDedupSaved
		{
			get
			{
				return this._bytes_dedup_saved;
			}
			set
			{
				if ((this._bytes_dedup_saved != value))
				{
					this._bytes_dedup_saved = value;
				}
			}
		}

		[Column(Storage="_bytes_comp_saved", Name="bytes_comp_saved", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long? BytesCompSaved
		{
			get
			{
				return this._bytes_comp_saved;
			}
			set
			{
				if ((this._bytes_comp_saved != value))
				{
					this._bytes_comp_saved = value;
				}
			}
		}
	}
}
