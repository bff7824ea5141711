/*
 * Holds string constants for building storage REST calls: the bearer authorization header, the
 * paging and API version parameter names, and a size and a count metric name for each of blob,
 * file, queue and table storage.
 */
namespace Selrifen.DataCollection.Connectors.AzureREST.Infra.Consts
{
    public static class AzureRestConsts
    {
        public const string AuthorizationHeader = "Authorization";
        /// <summary>
        /// {0} is a format placeholder that takes the token.
        /// </summary>
        public const string AuthorizationValue = "Bearer {0}";

        public const string MarkerQueryParameter = "marker";
        public const string ApiVersionHeaderParameter = "x-ms-version";

        public const string MetricBlobSize = "BlobCapacity";
        public const string MetricBlobObjectCount = "BlobCount";

        public const string MetricFileSize = "FileCapacity";
        public const string MetricFileObjectCount = "FileCount";

        public const string MetricQueueSize = "QueueCapacity";
        public const string MetricQueueObjectCount = "QueueCount";

        public const string MetricTableSize = "TableCapacity";
        public const string MetricTableObjectCount = "TableCount";
    }
}
