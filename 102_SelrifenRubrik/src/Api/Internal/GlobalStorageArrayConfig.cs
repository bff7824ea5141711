using Newtonsoft.Json;
namespace Selrifen.Rubrik.Api.Internal {
    using Selrifen.Rubrik.Models;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GlobalStorageArrayConfig {
        [Newtonsoft.Json.JsonPropertyAttribute("fileTransferParallelism", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FileTransferParallelism { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fileTransferBlockSize", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FileTransferBlockSize { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("noBufferFileReadAlignmentBlockSize", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NoBufferFileReadAlignmentBlockSize { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("checkPatchFileFingerprints", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CheckPatchFileFingerprints { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("enableStorageArrayChangedRegions", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableStorageArrayChangedRegions { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("shouldUseChangedRegionsForStorageArrayFulls", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldUseChangedRegionsForStorageArrayFulls { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("changedRegionsBatchSizeInGiB", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ChangedRegionsBatchSizeInGiB { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("changedRegionsBlockSizeInOneBatch", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ChangedRegionsBlockSizeInOneBatch { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("disableBackupFetchDataCleanup", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DisableBackupFetchDataCleanup { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("shouldAllocateDiskSpace", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldAllocateDiskSpace { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("storageArrayMaxParallelIngest", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StorageArrayMaxParallelIngest { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("disableDisconnectVolumesFromHost", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DisableDisconnectVolumesFromHost { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("refreshStorageArrayJobIntervalInMinutes", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshStorageArrayJobIntervalInMinutes { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("failVolumeScanOnUnableToFindMountPoints", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FailVolumeScanOnUnableToFindMountPoints { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cleanupFilesOnHostCommandFailure", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CleanupFilesOnHostCommandFailure { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("shouldVerifySnapshotVolumesAgainstFingerprints", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldVerifySnapshotVolumesAgainstFingerprints { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sessionRequestTimeoutInSeconds", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SessionRequestTimeoutInSeconds { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static GlobalStorageArrayConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalStorageArrayConfig>(data);
        }
    }
}
