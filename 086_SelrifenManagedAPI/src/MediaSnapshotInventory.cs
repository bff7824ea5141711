/*
 * Maps one row of main.media_snapshot_inventory onto an object with eleven text columns and three
 * integer columns, all through LINQ-to-SQL style attributes that DbLinq reads. Each property wraps
 * a private field that its ColumnAttribute names in Storage, so the mapper can load rows without
 * running the setters. No column is flagged as primary key or database-generated, and the setters
 * raise no events. ToString gives a readable summary of every field.
 */
using System;
using System.Data;
using System.Diagnostics;

using System.Data.Linq;
using DbLinq.Data.Linq;
using DbLinq.Vendor;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Queries on this type are sent against the qualified name main.media_snapshot_inventory.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_snapshot_inventory")]
	public class MediaSnapshotInventory
	{
		
		/// <summary>
		/// Field names must match the Storage strings in the attributes below exactly, because the
		/// compiler does not check those strings.
		/// </summary>
		private string _snapshotID;
		
		private string _clientName;
		
		private string _targetName;
		
		private string _volumeName;
		
		private string _region;
		
		private string _regionFrom;
		
		/// <summary>
		/// The field is spelled _snapshotIdFrom while its property is SnapshotIDFrom; the
		/// attribute's Storage uses the field spelling, so the field and that string must change
		/// together.
		/// </summary>
		private string _snapshotIdFrom;
		
		private string _policyName;
		
		private string _scheduleName;
		
		private string _canonicalType;
		
		private string _proprietaryType;
		
		/// <summary>
		/// The dates and the byte count are nullable longs so that a NULL column stays null; the
		/// class places no unit or range on them.
		/// </summary>
		private System.Nullable<long> _startDate;
		
		private System.Nullable<long> _expirationDate;
		
		private System.Nullable<long> _byteCount;
		
		public override string ToString()
		{
			// Writes all fourteen fields in declaration order with NULL for each missing value;
			// for example SnapshotID s1 and StartDate null yield "SnapshotID: s1, ..., StartDate:
			// NULL, ..." ending in a space.
			return "MediaSnapshotInventory - SnapshotID: " + (this.SnapshotID!=null?this.SnapshotID:"NULL") + ", ClientName: " + (this.ClientName!=null?this.ClientName:"NULL") + ", TargetName: " + (this.TargetName!=null?this.TargetName:"NULL") + ", VolumeName: " + (this.VolumeName!=null?this.VolumeName:"NULL") + ", Region: " + (this.Region!=null?this.Region:"NULL") + ", RegionFrom: " + (this.RegionFrom!=null?this.RegionFrom:"NULL") + ", SnapshotIDFrom: " + (this.SnapshotIDFrom!=null?this.SnapshotIDFrom:"NULL") + ", PolicyName: " + (this.PolicyName!=null?this.PolicyName:"NULL") + ", ScheduleName: " + (this.ScheduleName!=null?this.ScheduleName:"NULL") + ", CanonicalType: " + (this.CanonicalType!=null?this.CanonicalType:"NULL") + ", ProprietaryType: " + (this.ProprietaryType!=null?this.ProprietaryType:"NULL") + ", StartDate: " + (this.StartDate.HasValue? this.StartDate.ToString():"NULL") + ", ExpirationDate: " + (this.ExpirationDate.HasValue? this.ExpirationDate.ToString():"NULL") + ", ByteCount: " + (this.ByteCount.HasValue? this.ByteCount.ToString():"NULL") + " ";
		}
		
		public MediaSnapshotInventory()
		{
		}
		
		/// <summary>
		/// Mapped as plain text, neither key nor generated, with AutoSync.Never, so the mapper is
		/// not asked to re-read the value after a save.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_snapshotID", Name="snapshotid", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string SnapshotID
		{
			get
			{
				return this._snapshotID;
			}
			set
			{
				// Assigns only on a real change; string != compares contents, so null to null or
				// equal text is a no-op.
				if ((this._snapshotID != value))
				{
					this._snapshotID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientName", Name="clientname", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ClientName
		{
			get
			{
				return this._clientName;
			}
			set
			{
				if ((this._clientName != value))
				{
					this._clientName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetName", Name="targetname", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string TargetName
		{
			get
			{
				return this._targetName;
			}
			set
			{
				if ((this._targetName != value))
				{
					this._targetName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumeName", Name="volumename", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string VolumeName
		{
			get
			{
				return this._volumeName;
			}
			set
			{
				if ((this._volumeName != value))
				{
					this._volumeName = value;
				}
			}
		}
		
		/// <summary>
		/// Region and RegionFrom are independent text columns; nothing in this class relates them
		/// or checks their values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_region", Name="region", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Region
		{
			get
			{
				return this._region;
			}
			set
			{
				if ((this._region != value))
				{
					this._region = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_regionFrom", Name="regionfrom", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string RegionFrom
		{
			get
			{
				return this._regionFrom;
			}
			set
			{
				if ((this._regionFrom != value))
				{
					this._regionFrom = value;
				}
			}
		}
		
		/// <summary>
		/// The property, the column and the field differ in casing; the mapper follows Storage to
		/// reach the field and Name to reach the column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_snapshotIdFrom", Name="snapshotidfrom", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string SnapshotIDFrom
		{
			get
			{
				return this._snapshotIdFrom;
			}
			set
			{
				if ((this._snapshotIdFrom != value))
				{
					this._snapshotIdFrom = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyName", Name="policyname", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PolicyName
		{
			get
			{
				return this._policyName;
			}
			set
			{
				if ((this._policyName != value))
				{
					this._policyName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleName", Name="schedulename", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ScheduleName
		{
			get
			{
				return this._scheduleName;
			}
			set
			{
				if ((this._scheduleName != value))
				{
					this._scheduleName = value;
				}
			}
		}
		
		/// <summary>
		/// CanonicalType and ProprietaryType are free text, and the class enforces no list of
		/// allowed values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonicalType", Name="canonicaltype", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proprietaryType", Name="proprietarytype", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_startDate", Name="startdate", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> StartDate
		{
			get
			{
				return this._startDate;
			}
			set
			{
				// Lifted comparison: null against null counts as equal and null against a number
				// as different, so an unset date stays unset until a number is given.
				if ((this._startDate != value))
				{
					this._startDate = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_expirationDate", Name="expirationdate", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ExpirationDate
		{
			get
			{
				return this._expirationDate;
			}
			set
			{
				if ((this._expirationDate != value))
				{
					this._expirationDate = value;
				}
			}
		}
		
		/// <summary>
		/// ByteCount is the only size column here and has the same nullable long shape as the two
		/// dates.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCount", Name="bytecount", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ByteCount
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
	}
}
