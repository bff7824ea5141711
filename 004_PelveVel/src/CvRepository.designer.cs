namespace PelveVel
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	public class CvRepository : Selrifen.ManagedAPI.SelrifenDataContext
	{
		public CvRepository(string connectionString)
			: base(connectionString)
		{
		}

		public CvRepository(string connection, System.Data.Linq.Mapping.MappingSource mappingSource)
			: base(connection, mappingSource) {}

		public CvRepository(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource)
			: base(connection, mappingSource) {}

  		public DbLinq.Data.Linq.Table<CvBackupData> CvBackupData { get { return GetTable<CvBackupData>(); }}

  		public DbLinq.Data.Linq.Table<CvBackupJobMediaInfoHistory> CvBackupJobMediaInfoHistory { get { return GetTable<CvBackupJobMediaInfoHistory>(); }}

  		public DbLinq.Data.Linq.Table<CvClients> CvClients { get { return GetTable<CvClients>(); }}

  		public DbLinq.Data.Linq.Table<CvClientTags> CvClientTags { get { return GetTable<CvClientTags>(); }}

  		public DbLinq.Data.Linq.Table<CvClientsAndTargets> CvClientsAndTargets { get { return GetTable<CvClientsAndTargets>(); }}

  		public DbLinq.Data.Linq.Table<CvDeviceData> CvDeviceData { get { return GetTable<CvDeviceData>(); }}

  		public DbLinq.Data.Linq.Table<CvErrorCacheMessagesFailure> CvErrorCacheMessagesFailure { get { return GetTable<CvErrorCacheMessagesFailure>(); }}

  		public DbLinq.Data.Linq.Table<CvErrorCacheMessagesNoParams> CvErrorCacheMessagesNoParams { get { return GetTable<CvErrorCacheMessagesNoParams>(); }}

  		public DbLinq.Data.Linq.Table<CvErrorCacheMessagesWithParams> CvErrorCacheMessagesWithParams { get { return GetTable<CvErrorCacheMessagesWithParams>(); }}

  		public DbLinq.Data.Linq.Table<CvFailureMessages> CvFailureMessages { get { return GetTable<CvFailureMessages>(); }}

  		public DbLinq.Data.Linq.Table<CvImageData> CvImageData { get { return GetTable<CvImageData>(); }}

  		public DbLinq.Data.Linq.Table<CvMediaMountData> CvMediaMountData { get { return GetTable<CvMediaMountData>(); }}

  		public DbLinq.Data.Linq.Table<CvMediaPoolData> CvMediaPoolData { get { return GetTable<CvMediaPoolData>(); }}

  		public DbLinq.Data.Linq.Table<CvMessagesMetadata> CvMessagesMetadata { get { return GetTable<CvMessagesMetadata>(); }}

  		public DbLinq.Data.Linq.Table<CvOrphanedJobInfo> CvOrphanedJobInfo { get { return GetTable<CvOrphanedJobInfo>(); }}

  		public DbLinq.Data.Linq.Table<CvPolicyScheduleData> CvPolicyScheduleData { get { return GetTable<CvPolicyScheduleData>(); }}

  		public DbLinq.Data.Linq.Table<CvStoragePolicy> CvStoragePolicy { get { return GetTable<CvStoragePolicy>(); }}

  		public DbLinq.Data.Linq.Table<CvRestoreData> CvRestoreData { get { return GetTable<CvRestoreData>(); }}

  		public DbLinq.Data.Linq.Table<CvServerMessage> CvServerMessage { get { return GetTable<CvServerMessage>(); }}

  		public DbLinq.Data.Linq.Table<CvVersionData> CvVersionData { get { return GetTable<CvVersionData>(); }}

  		public DbLinq.Data.Linq.Table<CvVolumeData> CvVolumeData { get { return GetTable<CvVolumeData>(); }}

  		public DbLinq.Data.Linq.Table<CvPlan> CvPlan { get { return GetTable<CvPlan>(); }}

  		public DbLinq.Data.Linq.Table<CvPlanClients> CvPlanClients { get { return GetTable<CvPlanClients>(); }}

  		public DbLinq.Data.Linq.Table<CvPlanSchedules> CvPlanSchedules { get { return GetTable<CvPlanSchedules>(); }}
		public CvRepository(IDbConnection connection): base(connection, new DbLinq.Sqlite.SqliteVendor()) {}
		public CvRepository(IDbConnection connection, DbLinq.Vendor.IVendor sqlDialect): base(connection, sqlDialect) {}
		public CvRepository(IDbConnection connection, MappingSource mappingSource, DbLinq.Vendor.IVendor sqlDialect): base(connection, mappingSource, sqlDialect) {}
	}
}
