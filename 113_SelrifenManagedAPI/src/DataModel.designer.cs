#pragma warning disable 1591

namespace Selrifen.ManagedAPI
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_snapshot_inventory")]
	public class MediaSnapshotInventory
	{
		
		private string _snapshotID;

		private string _clientName;

		private string _targetName;

		private string _volumeName;

		private string _region;

		private string _regionFrom;

		private string _snapshotIdFrom;

		private string _policyName;

		private string _scheduleName;

		private string _canonicalType;

		private string _proprietaryType;

		private System.Nullable<long> _startDate;

		private System.Nullable<long> _expirationDate;

		private System.Nullable<long> _byteCount;

	public override string ToString()
	{
		return String.Format("MediaSnapshotInventory - SnapshotID: {0}, ClientName: {1}, TargetName: {2}, VolumeName: {3}, Region: {4}, RegionFrom: {5}, SnapshotIDFrom: {6}, PolicyName: {7}, ScheduleName: {8}, CanonicalType: {9}, ProprietaryType: {10}, StartDate: {11}, ExpirationDate: {12}, ByteCount: {13} ",SnapshotID==null?"NULL":SnapshotID,ClientName==null?"NULL":ClientName,TargetName==null?"NULL":TargetName,VolumeName==null?"NULL":VolumeName,Region==null?"NULL":Region,RegionFrom==null?"NULL":RegionFrom,SnapshotIDFrom==null?"NULL":SnapshotIDFrom,PolicyName==null?"NULL":PolicyName,ScheduleName==null?"NULL":ScheduleName,CanonicalType==null?"NULL":CanonicalType,ProprietaryType==null?"NULL":ProprietaryType,StartDate.HasValue?StartDate.ToString():"NULL",ExpirationDate.HasValue?ExpirationDate.ToString():"NULL",ByteCount.HasValue?ByteCount.ToString():"NULL");
	}		
		
		public MediaSnapshotInventory()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_snapshotID", Name="snapshotid", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SnapshotID
		{
			get
			{
				return this._snapshotID;
			}
			set
			{
				if ((this._snapshotID != value))
				{
					this._snapshotID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientName", Name="clientname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetName", Name="targetname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumeName", Name="volumename", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_region", Name="region", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_regionFrom", Name="regionfrom", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_snapshotIdFrom", Name="snapshotidfrom", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyName", Name="policyname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleName", Name="schedulename", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
					this._canonicalType = value;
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
					this._proprietaryType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_startDate", Name="startdate", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> StartDate
		{
			get
			{
				return this._startDate;
			}
			set
			{
				if ((this._startDate != value))
				{
					this._startDate = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_expirationDate", Name="expirationdate", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
				if ((this._byteCount != value))
				{
					this._byteCount = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_dd_files")]
	public class MediaDdFiles
	{
		
		private string _mediaGroupName;

		private string _fileName;

		private System.Nullable<long> _fileCreateDate;

		private System.Nullable<long> _byteCount;

		private System.Nullable<long> _byteCountDedup;

		private System.Nullable<long> _byteCountPrecompression;

		private System.Nullable<long> _byteCountMetadata;

	public override string ToString()
	{
		return String.Format("MediaDdFiles - MediaGroupName: {0}, FileName: {1}, FileCreateDate: {2}, ByteCount: {3}, ByteCountDedup: {4}, ByteCountPrecompression: {5}, ByteCountMetadata: {6} ",MediaGroupName==null?"NULL":MediaGroupName,FileName==null?"NULL":FileName,FileCreateDate.HasValue?FileCreateDate.ToString():"NULL",ByteCount.HasValue?ByteCount.ToString():"NULL",ByteCountDedup.HasValue?ByteCountDedup.ToString():"NULL",ByteCountPrecompression.HasValue?ByteCountPrecompression.ToString():"NULL",ByteCountMetadata.HasValue?ByteCountMetadata.ToString():"NULL");
	}		
		
		public MediaDdFiles()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mediaGroupName", Name="mediagroupname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string MediaGroupName
		{
			get
			{
				return this._mediaGroupName;
			}
			set
			{
				if ((this._mediaGroupName != value))
				{
					this._mediaGroupName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileName", Name="filename", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string FileName
		{
			get
			{
				return this._fileName;
			}
			set
			{
				if ((this._fileName != value))
				{
					this._fileName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileCreateDate", Name="filecreatedate", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> FileCreateDate
		{
			get
			{
				return this._fileCreateDate;
			}
			set
			{
				if ((this._fileCreateDate != value))
				{
					this._fileCreateDate = value;
				}
			}
		}
		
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
				if ((this._byteCount != value))
				{
					this._byteCount = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountDedup", Name="bytecountdedup", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ByteCountDedup
		{
			get
			{
				return this._byteCountDedup;
			}
			set
			{
				if ((this._byteCountDedup != value))
				{
					this._byteCountDedup = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountPrecompression", Name="bytecountprecompression", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ByteCountPrecompression
		{
			get
			{
				return this._byteCountPrecompression;
			}
			set
			{
				if ((this._byteCountPrecompression != value))
				{
					this._byteCountPrecompression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountMetadata", Name="bytecountmetadata", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ByteCountMetadata
		{
			get
			{
				return this._byteCountMetadata;
			}
			set
			{
				if ((this._byteCountMetadata != value))
				{
					this._byteCountMetadata = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_image_inventory")]
	public class MediaImageInventory : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Nullable<long> _inventorydAte;

		private System.Nullable<long> _inventoryid;

		private string _serverName;

	public override string ToString()
	{
		return String.Format("MediaImageInventory- InventoryID: {0}, ServerName: {1}, InventoryDate: {2} ",this.InventoryID.HasValue?this.InventoryID.ToString():"NULL",ServerName==null?"NULL":ServerName,InventoryDate.HasValue?InventoryDate.ToString():"NULL");
	}		
		
		public MediaImageInventory()
		{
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
					this.SendPropertyChanging();
					this._inventorydAte = value;
					this.SendPropertyChanged("InventoryDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_inventoryid", Name="inventoryid", DbType="integer", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=AutoSync.OnInsert)]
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
					this.SendPropertyChanging();
					this._inventoryid = value;
					this.SendPropertyChanged("InventoryID");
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
					this.SendPropertyChanging();
					this._serverName = value;
					this.SendPropertyChanged("ServerName");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_image_inventory_record")]
	public class MediaImageInventoryRecord
	{
		
		private System.Nullable<long> _byteCount;

		private System.Nullable<long> _byteCountDedup;

		private System.Nullable<long> _byteCountPrecompression;

		private System.Nullable<long> _byteCountMetadata;

		private string _clientName;

		private System.Nullable<long> _expiration;

		private System.Nullable<long> _fileCount;

		private System.Nullable<long> _inventoryid;

		private string _mediaGroupName;

		private string _mediaServerName;

		private string _poolName;

	public override string ToString()
	{
		return String.Format("MediaImageInventoryRecord- InventoryID: {0}, ByteCount: {1}, FileCount: {2}, ClientName: {3}, MediaServerName: {4}, MediaGroupName: {5}, PoolName: {6}, Expiration : {7}, ",this.InventoryID.HasValue?this.InventoryID.ToString():"NULL",ByteCount.HasValue?ByteCount.ToString():"NULL",FileCount.HasValue?FileCount.ToString():"NULL",ClientName==null?"NULL":ClientName,MediaServerName==null?"NULL":MediaServerName,MediaGroupName==null?"NULL":MediaGroupName,PoolName==null?"NULL":PoolName,Expiration.HasValue?Expiration.ToString():"NULL");
	}		
		
		public MediaImageInventoryRecord()
		{
		}
		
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
				if ((this._byteCount != value))
				{
					this._byteCount = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountDedup", Name="bytecountdedup", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ByteCountDedup
		{
			get
			{
				return this._byteCountDedup;
			}
			set
			{
				if ((this._byteCountDedup != value))
				{
					this._byteCountDedup = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountPrecompression", Name="bytecountprecompression", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ByteCountPrecompression
		{
			get
			{
				return this._byteCountPrecompression;
			}
			set
			{
				if ((this._byteCountPrecompression != value))
				{
					this._byteCountPrecompression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCountMetadata", Name="bytecountmetadata", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ByteCountMetadata
		{
			get
			{
				return this._byteCountMetadata;
			}
			set
			{
				if ((this._byteCountMetadata != value))
				{
					this._byteCountMetadata = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientName", Name="clientname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_expiration", Name="expiration", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> Expiration
		{
			get
			{
				return this._expiration;
			}
			set
			{
				if ((this._expiration != value))
				{
					this._expiration = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileCount", Name="filecount", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> FileCount
		{
			get
			{
				return this._fileCount;
			}
			set
			{
				if ((this._fileCount != value))
				{
					this._fileCount = value;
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
					this._inventoryid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mediaGroupName", Name="mediagroupname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string MediaGroupName
		{
			get
			{
				return this._mediaGroupName;
			}
			set
			{
				if ((this._mediaGroupName != value))
				{
					this._mediaGroupName = value;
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
					this._mediaServerName = value;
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
				if ((this._poolName != value))
				{
					this._poolName = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.media_bucket_inventory")]
	public class MediaBucketInventory
	{
		
		private string _bucketname;

		private string _region;

		private string _accountId;

		private System.Nullable<long> _bucketcreationdate;

		private System.Nullable<long> _size;

		private System.Nullable<long> _objectCount;

		private string _bucketSubtype;

	public override string ToString()
	{
		return String.Format("MediaBucketInventory - BucketName: {0}, BucketSubtype: {1}, Region: {2}, AccountId: {3}, BucketCreationDate: {4}, Size: {5}, ObjectsCount: {6} ",BucketName==null?"NULL":BucketName,BucketSubtype==null?"NULL":BucketSubtype,Region==null?"NULL":Region,AccountId==null?"NULL":AccountId,BucketCreationDate.HasValue?BucketCreationDate.ToString():"NULL",Size.HasValue?Size.ToString():"NULL",ObjectCount.HasValue?ObjectCount.ToString():"NULL");
	}		
		
		public MediaBucketInventory()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bucketname", Name="bucketname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string BucketName
		{
			get
			{
				return this._bucketname;
			}
			set
			{
				if ((this._bucketname != value))
				{
					this._bucketname = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_region", Name="region", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_accountId", Name="accountid", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string AccountId
		{
			get
			{
				return this._accountId;
			}
			set
			{
				if ((this._accountId != value))
				{
					this._accountId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bucketcreationdate", Name="bucketcreationdate", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> BucketCreationDate
		{
			get
			{
				return this._bucketcreationdate;
			}
			set
			{
				if ((this._bucketcreationdate != value))
				{
					this._bucketcreationdate = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_size", Name="size", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> Size
		{
			get
			{
				return this._size;
			}
			set
			{
				if ((this._size != value))
				{
					this._size = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_objectCount", Name="objectcount", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ObjectCount
		{
			get
			{
				return this._objectCount;
			}
			set
			{
				if ((this._objectCount != value))
				{
					this._objectCount = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bucketSubtype", Name="bucket_subtype", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string BucketSubtype
		{
			get
			{
				return this._bucketSubtype;
			}
			set
			{
				if ((this._bucketSubtype != value))
				{
					this._bucketSubtype = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
