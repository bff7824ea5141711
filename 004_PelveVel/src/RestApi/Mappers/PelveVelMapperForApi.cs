/*
 * Wraps a PelveVelRestApiClient so each query becomes one awaited call with failure logging. Every
 * wrapper except GetJobDetails catches the exception and logs its message and inner message.
 * GetServerVersion then returns null, while the others rethrow. GetJobDetails has no handler, so
 * its exceptions propagate unlogged. Log levels differ by call: domain error for the server
 * version, info for jobs, clients, plans, storage policies and pools, and error for backup
 * policies and media agents.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelveVel.RestApi.Api;
using PelveVel.RestApi.Api.Dto;
using PelveVel.RestApi.Api.ResponseModels;
using Selrifen.ManagedAPI;

namespace PelveVel.RestApi.Mappers
{
    internal class PelveVelMapperForApi
    {
        /// <summary>
        /// Supplied by the caller and used by every method, so all calls share its connection and
        /// authentication state.
        /// </summary>
        private readonly PelveVelRestApiClient client;

        public PelveVelMapperForApi(PelveVelRestApiClient client)
        {
            this.client = client;
        }
        /// <summary>
        /// A null result means the call failed; the cause appears only in the log.
        /// </summary>
        public async Task<ServerVersionRsp> GetServerVersion()
        {
            try
            {
                return await client.GetServerVersion();
            }
            catch (Exception ex)
            {
                Logger.LogDomError("PelveVel api issue while getting ServerVersion: "
                     + ex.Message + " \r\n Inner Exception: "
                     + ex.InnerException?.Message);
                return null;
            }
        }
        /// <summary>
        /// The bare throw keeps the original stack trace after the failure is logged at info level.
        /// </summary>
        public async Task<List<PelveVelJobDto>> GetBackupJobs(JobRequestParams jobRequestParams)
        {
            try
            {
                return await client.GetBackupJobs(jobRequestParams);
            }
            catch (Exception ex)
            {
                Logger.LogInfo("PelveVel api issue while getting activities: "
                     + ex.Message + " \r\n Inner Exception: "
                     + ex.InnerException?.Message);
                throw;
            }
        }
        /// <summary>
        /// The job list is passed straight to the client, which returns the list with details
        /// filled in. Failures here are not logged by this class.
        /// </summary>
        public async Task<List<PelveVelJobDto>> GetJobDetails(List<PelveVelJobDto> pelvevelJobs)
        {
            return await client.CollectJobDetails(pelvevelJobs);
        }

        public async Task<List<ClientDto>> GetClients()
        {
            try
            {
                return await client.GetClients();
            }
            catch (Exception ex)
            {
                Logger.LogInfo("PelveVel api issue while getting Clients: "
                     + ex.Message + " \r\n Inner Exception: "
                     + ex.InnerException?.Message);
                throw;
            }
        }

        public async Task<List<PlanDto>> GetPlans()
        {
            try
            {
                return await client.GetPlans();
            }
            catch (Exception ex)
            {
                Logger.LogInfo("PelveVel api issue while getting Plans: "
                     + ex.Message + " \r\n Inner Exception: "
                     + ex.InnerException?.Message);
                throw;
            }
        }

        public async Task<List<StoragePolicyDto>> GetStoragePolicies()
        {
            try
            {
                return await client.GetStoragePolicies();
            }
            catch (Exception ex)
            {
                Logger.LogInfo("PelveVel api issue while getting Storage Policies: "
                     + ex.Message + " \r\n Inner Exception: "
                     + ex.InnerException?.Message);
                throw;
            }
        }

        public async Task<List<StoragePoolDto>> GetStoragePools()
        {
            try
            {
                return await client.GetStoragePools();
            }
            catch (Exception ex)
            {
                Logger.LogInfo("PelveVel api issue while getting Storage Pools: "
                     + ex.Message + " \r\n Inner Exception: "
                     + ex.InnerException?.Message);
                throw;
            }
        }

        /// <summary>
        /// Returns BackupPlanDto items, the input type of PelveVelPolicyMapper.GetBackupPolicyInfo.
        /// </summary>
        public async Task<List<BackupPlanDto>> GetBackupPolicies()
        {
            try
            {
                return await client.GetBackupPolicies();
            }
            catch (Exception ex)
            {
                Logger.LogError("PelveVel api issue while getting backup policies: "
                     + ex.Message + " \r\n Inner Exception: "
                     + ex.InnerException?.Message);
                throw;
            }
        }

        public async Task<List<MediaAgentDto>> GetMediaAgents()
        {
            try
            {
                return await client.GetMediaAgents();
            }
            catch (Exception ex)
            {
                Logger.LogError("PelveVel api issue while getting media agents: "
                     + ex.Message + " \r\n Inner Exception: "
                     + ex.InnerException?.Message);
                throw;
            }
        }
    }
}
