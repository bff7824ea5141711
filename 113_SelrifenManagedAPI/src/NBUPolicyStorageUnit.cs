/*
 * Maps each row of the main.nbu_policy_storageunit table onto an NBUPolicyStorageUnit object
 * through LINQ to SQL attribute mapping. A query creates the object with the empty constructor and
 * then writes each column straight into the private field named by that column's Storage setting,
 * so the property setters run only when other code assigns values. Every column is declared as
 * text and held as a string. No column is marked IsPrimaryKey, and LINQ to SQL will not insert,
 * update or delete through SubmitChanges without one, so these objects can be read but not written
 * back.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// LINQ to SQL takes the table name from this attribute and not from the class name, so
	/// renaming the class leaves queries untouched, while editing this string changes the table
	/// they read.
	/// </summary>
	[Table(Name="main.nbu_policy_storageunit")]
	public class NBUPolicyStorageUnit {

		/// <summary>
		/// LINQ to SQL fills these fields by reflection through the Storage strings, so a field
		/// renamed without its Storage string breaks the mapping at run time, not at compile time.
		/// A NULL column leaves its field null.
		/// </summary>
		private string _blockSharing;

		private string _concurrentJobs;

		private string _density;

		private string _fileSystemExport;

		private string _highWaterMark;

		private string _hostConnection;

		private string _label;

		private string _lowWaterMark;

		private string _maxFragmentSize;

		private string _maxMpx;

		private string _maxMpxDrive;

		private string _mediaSubtype;

		private string _numberOfDrives;

		private string _okOnRoot;

		private string _onDemandOnly;

		private string _path;

		private string _robotType;

		private string _robotTypeNumber;

		private string _stageData;

		private string _storageUnitType;

		/// <summary>
		/// LINQ to SQL needs a parameterless constructor to build one object per row it reads.
		/// </summary>
		public NBUPolicyStorageUnit() {
		}

		/// <summary>
		/// Name gives the column as the database spells it, which may differ from the property in
		/// case and underscores, as in Number_of_Drives or Max_MPX_drive. AutoSync.Never stops LINQ
		/// to SQL from reading the value back after an insert or update. DebuggerNonUserCode makes
		/// the debugger step over the accessor.
		/// </summary>
		[Column(Storage="_blockSharing", Name="Block_Sharing", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string BlockSharing {
			get {
				return _blockSharing;
			}
			// String != compares contents, so null and an empty string count as different and both
			// get stored. The setter raises no change notification, so skipping an equal value
			// leaves the same field a plain assignment would; this holds for every setter in this
			// class.
			set {
				if (_blockSharing != value) {
					_blockSharing = value;
				}
			}
		}

		[Column(Storage="_concurrentJobs", Name="Concurrent_Jobs", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ConcurrentJobs {
			get {
				return _concurrentJobs;
			}
			set {
				if (_concurrentJobs != value) {
					_concurrentJobs = value;
				}
			}
		}

		[Column(Storage="_density", Name="Density", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Density {
			get {
				return _density;
			}
			set {
				if (_density != value) {
					_density = value;
				}
			}
		}

		[Column(Storage="_fileSystemExport", Name="File_System_Export", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string FileSystemExport {
			get {
				return _fileSystemExport;
			}
			set {
				if (_fileSystemExport != value) {
					_fileSystemExport = value;
				}
			}
		}

		/// <summary>
		/// Water marks, fragment size, drive count and the MPX limits all arrive as text; a value
		/// such as "80" stays the string "80", and nothing here checks its format or range.
		/// </summary>
		[Column(Storage="_highWaterMark", Name="High_Water_Mark", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string HighWaterMark {
			get {
				return _highWaterMark;
			}
			set {
				if (_highWaterMark != value) {
					_highWaterMark = value;
				}
			}
		}

		[Column(Storage="_hostConnection", Name="Host_Connection", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string HostConnection {
			get {
				return _hostConnection;
			}
			set {
				if (_hostConnection != value) {
					_hostConnection = value;
				}
			}
		}

		[Column(Storage="_label", Name="Label", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Label {
			get {
				return _label;
			}
			set {
				if (_label != value) {
					_label = value;
				}
			}
		}

		[Column(Storage="_lowWaterMark", Name="Low_Water_Mark", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string LowWaterMark {
			get {
				return _lowWaterMark;
			}
			set {
				if (_lowWaterMark != value) {
					_lowWaterMark = value;
				}
			}
		}

		[Column(Storage="_maxFragmentSize", Name="Max_Fragment_Size", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string MaxFragmentSize {
			get {
				return _maxFragmentSize;
			}
			set {
				if (_maxFragmentSize != value) {
					_maxFragmentSize = value;
				}
			}
		}

		[Column(Storage="_maxMpx", Name="Max_MPX", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string MaxMpx {
			get {
				return _maxMpx;
			}
			set {
				if (_maxMpx != value) {
					_maxMpx = value;
				}
			}
		}

		[Column(Storage="_maxMpxDrive", Name="Max_MPX_drive", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string MaxMpxDrive {
			get {
				return _maxMpxDrive;
			}
			set {
				if (_maxMpxDrive != value) {
					_maxMpxDrive = value;
				}
			}
		}

		[Column(Storage="_mediaSubtype", Name="Media_Subtype", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string MediaSubtype {
			get {
				return _mediaSubtype;
			}
			set {
				if (_mediaSubtype != value) {
					_mediaSubtype = value;
				}
			}
		}

		[Column(Storage="_numberOfDrives", Name="Number_of_Drives", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string NumberOfDrives {
			get {
				return _numberOfDrives;
			}
			set {
				if (_numberOfDrives != value) {
					_numberOfDrives = value;
				}
			}
		}

		[Column(Storage="_okOnRoot", Name="Ok_On_Root", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string OkOnRoot {
			get {
				return _okOnRoot;
			}
			set {
				if (_okOnRoot != value) {
					_okOnRoot = value;
				}
			}
		}

		[Column(Storage="_onDemandOnly", Name="On_Demand_Only", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string OnDemandOnly {
			get {
				return _onDemandOnly;
			}
			set {
				if (_onDemandOnly != value) {
					_onDemandOnly = value;
				}
			}
		}

		[Column(Storage="_path", Name="Path", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Path {
			get {
				return _path;
			}
			set {
				if (_path != value) {
					_path = value;
				}
			}
		}

		[Column(Storage="_robotType", Name="Robot_Type", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string RobotType {
			get {
				return _robotType;
			}
			set {
				if (_robotType != value) {
					_robotType = value;
				}
			}
		}

		[Column(Storage="_robotTypeNumber", Name="Robot_Type_Number", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string RobotTypeNumber {
			get {
				return _robotTypeNumber;
			}
			set {
				if (_robotTypeNumber != value) {
					_robotTypeNumber = value;
				}
			}
		}

		[Column(Storage="_stageData", Name="Stage_data", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string StageData {
			get {
				return _stageData;
			}
			set {
				if (_stageData != value) {
					_stageData = value;
				}
			}
		}

		[Column(Storage="_storageUnitType", Name="Storage_Unit_Type", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string StorageUnitType {
			get {
				return _storageUnitType;
			}
			set {
				if (_storageUnitType != value) {
					_storageUnitType = value;
				}
			}
		}
	}
}
