using System;

namespace Selrifen.DataCollection.Connectors.GenericStorage.Domain.Entities
{
    /// <summary>
    /// One bucket's storage record, as the AWS connector's S3BucketStorageData. EncryptionType and
    /// ObjectLock start with fallback text, so unset values still show a readable state.
    /// </summary>
    public class BucketStorageData
    {
        public string BucketName { get; set; }
        public string AccountId { get; set; }
        public string Region { get; set; }
        public DateTime BucketCreationDate { get; set; }
        public long Size { get; set; }
        public long ObjectCount { get; set; }
        public string EncryptionType { get; set; } = "Unknown";
        public string ObjectLock { get; set; } = "Disabled";
    }
}
