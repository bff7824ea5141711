/*
 * Holds one job record of the kind listed by HyperVAllJobsRsp, with fields for a VM backup (VM,
 * proxy, CBT status, policy, estimation) and for a restore (restore type, source and destination
 * VM) side by side. The constructor creates the execution, environment, estimation and
 * data-transfer objects up front, so a payload that omits one of them still leaves an empty
 * instance to read rather than null.
 */
using System;
namespace PhoenixREST.Api.Dto
{
    public class HyperVAllJobsDto
    {
        public long jobID { get; set; }
        public string organizationName { get; set; }
        public string jobType { get; set; }

        public PhoenixCommonJobObj.PhoenixJobExecutionDetailsDto executionDetails { get; set; }
        public PhoenixCommonJobObj.PhoenixJobEnvironmentDetailsDto environmentDetails { get; set; }

        public string vmName { get; set; }

        public string backupProxyName { get; set; }

        public string cbtStatus { get; set; }

        public string backupPolicyName { get; set; }

        public HyperVJobEstimationDetailsDto estimationDetails { get; set; }

        public PhoenixCommonJobObj.PhoenixJobDataTransferInfoDto dataTransfer { get; set; }

        public String restoreType { get; set; }
        public String sourceVMName { get; set; }
        public String destinationVMName { get; set; }

        public HyperVAllJobsDto()
        {
            executionDetails = new PhoenixCommonJobObj.PhoenixJobExecutionDetailsDto();
            environmentDetails = new PhoenixCommonJobObj.PhoenixJobEnvironmentDetailsDto();
            estimationDetails = new HyperVJobEstimationDetailsDto();
            dataTransfer = new PhoenixCommonJobObj.PhoenixJobDataTransferInfoDto();
        }
    }

    public class HyperVJobEstimationDetailsDto
    {
        public string sourceDataScanned { get; set; }
        /// <summary>
        /// The counts are nullable, so a value missing from the payload stays null and cannot be
        /// mistaken for zero.
        /// </summary>
        public long? sourceDataScannedInBytes { get; set; }
        public long? dataScanned { get; set; }
        public long? disksModified { get; set; }
        public long? disksAdded { get; set; }
        public long? disksRemoved { get; set; }
    }
}
