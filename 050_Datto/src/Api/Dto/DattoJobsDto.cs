/*
 * Bundles the backup-job list and the SaaS backup-history list; the constructor stores both
 * references as given, with no copy or null check.
 */
using Datto.Api.ResponseModels;
using System.Collections.Generic;

namespace Datto.Api.Dto
{
    public class DattoJobsDto 
    {
        public List<DattobBackupJob> BcdrBackupJobs { get; set; }
        public List<DattoSaasBackupHistory> saasBackupHistories { get; set; }

        public DattoJobsDto(List<DattobBackupJob> BcdrBackupJobs, List<DattoSaasBackupHistory> saasBackupHistories)
        {
            this.BcdrBackupJobs = BcdrBackupJobs;
            this.saasBackupHistories = saasBackupHistories;
        }
    }
}
