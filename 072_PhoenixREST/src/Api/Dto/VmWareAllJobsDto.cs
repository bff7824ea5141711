/*
 * Describes one VMware job record with VM, proxy and CBT status fields and restore source and
 * destination names, plus the shared execution, environment and data-transfer objects. Estimation
 * uses a VMware-specific type that counts disks instead of files. The constructor creates all four
 * nested objects, so each is non-null on a new instance.
 */
using PhoenixREST.Api.Dto.PhoenixCommonJobObj;

namespace PhoenixREST.Api.Dto
{
    public class VmWareAllJobsDto
    {
        public VmWareAllJobsDto()
        {
            this.executionDetails = new PhoenixJobExecutionDetailsDto();
            this.environmentDetails = new PhoenixJobEnvironmentDetailsDto();
            this.estimationDetails = new VmWareJobEstimationDetailsDto();
            this.dataTransfer = new PhoenixJobDataTransferInfoDto();
        }
        public long jobID { get; set; }
        public string organizationName { get; set; }
        public string jobType { get; set; }
        public PhoenixJobExecutionDetailsDto executionDetails { get; set; }
        public PhoenixJobEnvironmentDetailsDto environmentDetails { get; set; }
        public string vmName { get; set; }
        public string backupProxyName { get; set; }
        public string cbtStatus { get; set; }
        public string backupPolicyName { get; set; }
        public VmWareJobEstimationDetailsDto estimationDetails { get; set; }
        public PhoenixJobDataTransferInfoDto dataTransfer { get; set; }
        public string restoreType { get; set; }
        public string sourceVMName { get; set; }
        public string destinationVMName { get; set; }
    }

    /// <summary>
    /// Has no file size distribution; dataScanned is a nullable long, while sourceDataScanned is
    /// text beside its byte count.
    /// </summary>
    public class VmWareJobEstimationDetailsDto
    {
        public string sourceDataScanned { get; set; }
        public long? sourceDataScannedInBytes { get; set; }
        public long? dataScanned { get; set; }
        public long? disksModified { get; set; }
        public long? disksAdded { get; set; }
        public long? disksRemoved { get; set; }
    }
}
