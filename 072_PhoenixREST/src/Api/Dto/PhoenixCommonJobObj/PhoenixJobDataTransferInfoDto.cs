/*
 * Holds data-transfer figures, each size in two forms: a display string and a nullable byte count
 * that is null when no value was set.
 */
namespace PhoenixREST.Api.Dto.PhoenixCommonJobObj
{
    public class PhoenixJobDataTransferInfoDto
    {
        public string dataTransferCloud { get; set; }
        public long? dataTransferCloudInBytes { get; set; }
        public string dataTransferCache { get; set; }
        public long? dataTransferCacheInBytes { get; set; }
        public string backupDuration { get; set; }
    }
}
