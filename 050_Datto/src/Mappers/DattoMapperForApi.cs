/*
 * Wraps the REST client's backup-job call and returns its result unchanged. On any exception it
 * logs the message and inner message before rethrowing.
 */
using Datto.Api.Models;
using Datto.Common;
using System.Net.Http;
using Utility = Datto.Common.Utility;

namespace Datto.Mappers
{
    using Selrifen.ManagedAPI;
    using Datto.Api.Dto;
    using System;
    internal class DattoMapperForApi
    {
        private readonly Datto.Api.DattoRestApiClient client;

        public DattoMapperForApi (Datto.Api.DattoRestApiClient client)
        {
            this.client = client;
        }

        public DattoJobsDto GetBackupJobs(JobRequestParams jobRequestParams)
        {
            try
            {
                var jobsListDto = client.GetBackupJobs(jobRequestParams);
                
                return jobsListDto;
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the original exception with its stack trace, so callers
                // still see the underlying failure.
                Logger.LogInfo("Datto api issue while getting activities: " + ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }
        }
    }
}
