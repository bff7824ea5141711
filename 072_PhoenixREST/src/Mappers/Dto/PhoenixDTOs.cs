/*
 * Data-transfer types that carry results between the API mapper and the capture mapper. One type
 * gathers every workload's backup sets, another gathers every workload's job records, and a small
 * error holder formats error messages. The constructors pre-fill the list properties, except
 * OracleClients, with empty lists, so callers can add to them before an API result replaces them
 * by assignment.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using PhoenixREST.Api.Dto;

namespace PhoenixREST.Mappers.Dto
{
    public class PhoenixAdditionalErrorDto
    {
        public string ErrorMessage { get; set; }

        public string ErrorDescription { get; set; }

        public string ErrorSolution { get; set; }

        /// <summary>
        /// Error set associated with error message which is to be derived locally
        /// </summary>
        public ErrorSet SelrifenErrorSet { get; set; }

        /// <summary>
        /// Starts from the caller's message and appends description and solution only when they are
        /// non-empty. For message "Timeout", an empty description and solution "Retry", the result
        /// is "ERROR MESSAGE: Timeout ERROR SOLUTION: Retry". The ErrorMessage property is not read
        /// here, and a null argument still yields the "ERROR MESSAGE: " prefix.
        /// </summary>
        public string GetErrorMessageWithSolution(string proprietaryActualErrorMessage)
        {
            var allErrorDetails = new System.Text.StringBuilder("ERROR MESSAGE: " + proprietaryActualErrorMessage);
            if (!string.IsNullOrEmpty(ErrorDescription))
            {
                allErrorDetails.Append(" ERROR DESCRIPTION: " + ErrorDescription);
            }

            if (!string.IsNullOrEmpty(ErrorSolution))
            {
                allErrorDetails.Append(" ERROR SOLUTION: " + ErrorSolution);
            }

            return allErrorDetails.ToString();
        }
    }

    public class BackupClientCommonDto
    {
        public string ClientName { get; set; }
    }

    public class PhoenixBackupClientsDto
    {
        /// <summary>
        /// GetBackupClients in the API mapper replaces these lists by assignment.
        /// SelrifenBackupClients is rebuilt later by the capture mapper, so its empty default
        /// survives only in a DTO that never reaches that step.
        /// </summary>
        public PhoenixBackupClientsDto()
        {
            FileServerClients = new List<FileServerBackupSetDto>();
            NasClients = new List<NasBackupSetDto>();
            SqlServerClients = new List<SqlServerBackupSetDto>();
            SqlServerAvailabilityGroups = new List<SqlServerAvailabilityGroupDto>();
            VmWareClients = new List<VmWareBackupSetDto>();
            OracleCloudClients = new List<OracleDatabaseDto>();
            OracleStoreClients = new List<OracleStoreBackupSetDto>();
            SelrifenBackupClients = new List<Client>();
            HyperVClients = new List<HyperVBackupSetDto>();
        }

        public List<HyperVBackupSetDto> HyperVClients { get; set; }

        public List<FileServerBackupSetDto> FileServerClients { get; set; }

        public List<NasBackupSetDto> NasClients { get; set; }

        public List<SqlServerBackupSetDto> SqlServerClients { get; set; }

        public List<SqlServerAvailabilityGroupDto> SqlServerAvailabilityGroups { get; set; }
        public List<VmWareBackupSetDto> VmWareClients { get; set; }

        public List<OracleDatabaseDto> OracleCloudClients { get; set; }

        public List<OracleStoreBackupSetDto> OracleStoreClients { get; set; }

        /// <summary>
        /// The constructor does not create this list, so it stays null until something assigns it.
        /// </summary>
        public List<OracleBackupSetDto> OracleClients { get; set; }

        public List<Client> SelrifenBackupClients { get; set; }
    }

    public class PhoenixJobEventsDto
    {
        /// <summary>
        /// The API mapper assigns its own lists over these defaults and then appends to them, so a
        /// caller sees these empty lists only on a DTO that was built but not filled.
        /// </summary>
        public PhoenixJobEventsDto()
        {
            FileServerJobs = new List<FileServerAllJobsDto>();
            NasJobs = new List<NasAllJobsDto>();
            VmWareJobs = new List<VmWareAllJobsDto>();
            SqlServerJobs = new List<SqlServerAllJobsDto>();
            OracleCloudBackupJobs = new List<OracleBackupJobDto>();
            OracleCloudRestoreJobs = new List<OracleRestoreJobDto>();
            OracleStoreBackupJobs = new List<OracleStoreBackupDto>();
            OracleStoreRestoreJobs = new List<OracleStoreRestoreDto>();
            HyperVJobs = new List<HyperVAllJobsDto>();
        }

        public List<HyperVAllJobsDto> HyperVJobs { get; set; }

        public List<FileServerAllJobsDto> FileServerJobs { get; set; }

        public List<NasAllJobsDto> NasJobs { get; set; }

        public List<VmWareAllJobsDto> VmWareJobs { get; set; }

        public List<SqlServerAllJobsDto> SqlServerJobs { get; set; }

        public List<OracleBackupJobDto> OracleCloudBackupJobs { get; set; }

        public List<OracleRestoreJobDto> OracleCloudRestoreJobs { get; set; }

        public List<OracleStoreBackupDto> OracleStoreBackupJobs { get; set; }

        public List<OracleStoreRestoreDto> OracleStoreRestoreJobs { get; set; }
    }
}
