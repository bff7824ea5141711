/*
 * Groups the fixed strings and numbers an AWS collection connector uses: resource type labels,
 * CloudWatch S3 metric names, dimensions and statistic, query identifiers, and success or failure
 * status text.
 */
namespace Selrifen.DataCollection.Connectors.AWS.Domain
{
    public static class AwsResourceTypes
    {
        public const string Account = "Account";
        public const string Region = "Region";
        public const string S3Buckets = "S3 Buckets";
        public const string CloudWatch = "CloudWatch";
        public const string AWSCloud = "AWS Cloud";
    }

    public static class CloudWatchConstants
    {
        public const string NamespaceS3 = "AWS/S3";
        public const string BucketSizeBytes = "BucketSizeBytes";
        public const string NumberOfObjects = "NumberOfObjects";
        public const string DimensionBucketName = "BucketName";
        public const string DimensionStorageType = "StorageType";
        /// <summary>
        /// In CloudWatch, BucketSizeBytes is reported per StorageType value such as
        /// StandardStorage, while NumberOfObjects uses AllStorageTypes.
        /// </summary>
        public const string StandardStorage = "StandardStorage";
        public const string AllStorageTypes = "AllStorageTypes";
        public const string Average = "Average";
        public const int DefaultPeriod = 86400; // 1 day
        
        /// <summary>
        /// GetMetricData query ids must begin with a lowercase letter.
        /// </summary>
        public const string QueryIdSize = "size";
        public const string QueryIdCount = "count";
    }
    
    public static class CollectionStatuses
    {
        public const string Success = "Success";
        public const string Failure = "Failure";
    }
}
