/*
 * Holds one row of the completed-jobs query, filled by Dapper, which matches column names to
 * property names. Renaming a property therefore needs a matching column alias in the SQL resource.
 * GetJobEventLogs takes JobId and the two UTC times from an instance to bound its event-log query.
 * Nullable properties keep a database NULL separate from zero. Size fields are 64-bit.
 */
using System;

namespace RenveVel.Dto
{
    public class CompletedJob
    {
        public int JobHistoryId { get; set; }
        /// <summary>
        /// Nullable, so a missing master job stays null rather than becoming 0.
        /// </summary>
        public int? MasterJobId { get; set; }
        public int JobId { get; set; }
        public int JobType { get; set; }
        public int JobStatus { get; set; }
        public int JobMethod { get; set; }
        public DateTime JobUTCStartTime { get; set; }
        public DateTime JobUTCEndTime { get; set; }
        public TimeSpan ElapsedTime { get; set; }
        public string SourceDataStoreUUID { get; set; }
        public string SourceDataStoreName { get; set; }
        public string TargetDataStoreUUID { get; set; }
        public string TargetDataStoreName { get; set; }
        public string TargetPlanUUID { get; set; }
        public string FQDNNames { get; set; }
        public string BackupDestination { get; set; }
        public string ServerHostName { get; set; }
        public int ServerHostType { get; set; }
        public string ServerOSDesc { get; set; }
        public int NodeHostId { get; set; }
        public int NodeHostType { get; set; }
        public string NodeHostName { get; set; }
        public string NodeOSType { get; set; }
        public string NodeOSDesc { get; set; }
        public int NodeProtectionType { get; set; }
        public int NodeMachineType { get; set; }
        /// <summary>
        /// Nullable, so a missing cloud type stays null rather than becoming 0.
        /// </summary>
        public int? NodeCloudType { get; set; }
        public string NodeCloudRegion { get; set; }
        public string NodeCloudNetwork { get; set; }
        public string NodeDescription { get; set; }
        public int NodeAppStatus { get; set; }
        public string VmType { get; set; }
        /// <summary>
        /// Byte counts and other sizes here are long, so values past the 32-bit range map without
        /// overflow.
        /// </summary>
        public long BackupedDataSize { get; set; }
        public long RawDataSize { get; set; }
        public long ProtectedDataSize { get; set; }
        public long SyncReadSize { get; set; }
        public long NtfsVolumeSize { get; set; }
        public long VirtualDiskProvisionSize { get; set; }
        public decimal ThroughputMBPerMin { get; set; }
        public string HypervVmName { get; set; }
        public string HyperVisorName { get; set; }
        public string VCenterName { get; set; }
        public string ConversionProxyName { get; set; }
        public int ServerProtectionType { get; set; }
        public int ServerMachineType { get; set; }
        public int ProductType { get; set; }
        public string PolicyName { get; set; }
        public int PolicyProductType { get; set; }
        public string PolicyXML { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public int GroupSession { get; set; }
        public int Compression { get; set; }
        public int Encryption { get; set; }
        public string Comment { get; set; }
        public string JobHostName { get; set; }
        public int deviceType { get; set; }
        public string DeviceTypeDescription { get; set; }
    }
}
