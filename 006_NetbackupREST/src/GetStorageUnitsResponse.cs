using System.Collections.Generic;

namespace NetbackupREST
{
    /// <summary> the detail data to the storage server </summary>
    public class MediaServerDetails
    {
        public string Name { get; set; }
    }

    public class StorageUnitDetails
    {
        public string Name { get; set; }
        public string StorageType { get; set; }
        public string StorageSubType { get; set; }
        public string StorageServerType { get; set; }
        public string StorageCategory { get; set; }
        public string AbsolutePath { get; set; }
        /// <summary>
        /// Both capacity values are in bytes and held as long, so multi-terabyte sizes fit.
        /// </summary>
        public long TotalCapacityBytes { get; set; }
        public long UsedCapacityBytes { get; set; }
        /// <summary> the media server content for a storage unit</summary>
        public List<MediaServerDetails> MediaServerDetails { get; set; }
        public long MaxConcurrentJobs { get; set; }
        public bool OnDemandOnly { get; set; }
        public long MaxFragmentSizeMegabytes { get; set; }
        public bool StageData { get; set; }
        public bool OkOnRoot { get; set; }
    }

    public class StorageUnitDiskPoolData
    {
        public string Type { get; set; }
        /// <summary>
        /// Id and Type of the disk pool that this storage unit belongs to.
        /// </summary>
        public string Id { get; set; }
    }

    public class StorageUnitDiskPool
    {
        // optional
        // the id and the type to a for a storage unit which belongs to a disk pool

        public StorageUnitDiskPoolData Data { get; set; }
    }

    public class StorageUnitRelationships
    {
        /// <summary> 
        /// the attributes from the link to a disk pool 
        /// otherwise it exist, it means this STU (storage unit) belongs to a disk pool
        /// </summary>
        public StorageUnitDiskPool DiskPool { get; set; }
    }

    /// <summary> the data of a particualr storage unit </summary>
    public class StorageUnitDefinition
    {
        public string Id { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Attributes hold the storage unit's name, storage type, capacity and job limits.
        /// </summary>
        public StorageUnitDetails Attributes { get; set; }
        /// <summary> the content maybe retrived from the request /netbackup/config/storage-units/{uuid} </summary>
        public StorageUnitRelationships Relationships { get; set; }
    }

    public class GetStorageUnitsResponse
    {
        public List<StorageUnitDefinition> Data { get; set; }
        /// <summary>
        /// Meta carries the paging details when the storage unit list spans more than one page.
        /// </summary>
        public Meta Meta { get; set; }
    }
}
