/*
 * Holds fixed values shared by the REST client: the global API path prefix and the names used for
 * captures.
 */
namespace Networker.RestApi.Models
{
    internal class NetworkerConstants
    {
        public const string ApiStaticEndPoint = "/nwrestapi/v3/global";

        // Capture names
        public static readonly string CollectBackupLogCaptureName = "CollectBackupLog";
        public static readonly string CollectInProgressJobsCaptureName = "CollectInProgressJobs";
        public static readonly string CollectPolicyCaptureName = "CollectPolicyCaptureName";
        public static readonly string CollectStorageCaptureName = "CollectStorageCaptureName";
    }
}
