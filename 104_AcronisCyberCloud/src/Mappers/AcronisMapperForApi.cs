/*
 * Calls AcronisApiClient for activities, policies, user group tenants and tenants, and wraps the
 * results in DTOs with entry, exit and error logging. Job and tenant request parameters are fixed
 * at construction. The tenant-only constructor leaves the job parameters null, and GetActivities
 * passes that null to the client. The constructor also changes process-wide ServicePointManager
 * settings.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using AcronisCyberCloud.Api;
using AcronisCyberCloud.Api.Dto;
using AcronisCyberCloud.Api.Model;
using AcronisCyberCloud.Helper;
using AcronisCyberCloud.Mappers.Dto;

namespace AcronisCyberCloud.Mappers
{
    internal class AcronisMapperForApi
    {
        private readonly BackupUpdateType backupUpdateType;
        private readonly AcronisApiClient api;
        private readonly JobRequestParams jobRequestParams;
        private readonly TenantRequestParams tenantRequestParams;

        public static class Const
        {
            public const int RecordLimit = 100;
            public const int RecordLimitAll = 2048;

            /// <summary>
            /// Multiplied by 4096 in the constructor, giving a connection limit of 16 × 4096 =
            /// 65,536.
            /// </summary>
            public const int EventParallelRuns = 16;
        }

        public AcronisMapperForApi(AcronisApiClient api, BackupUpdateType backupUpdateType, JobRequestParams jobRequestParams, TenantRequestParams tenantRequestParams)
        {
            this.backupUpdateType = backupUpdateType;
            this.api = api;
            this.jobRequestParams = jobRequestParams;
            this.tenantRequestParams = tenantRequestParams;

            /// Optional and experimental configuration from the service point manager
            System.Net.ServicePointManager.UseNagleAlgorithm = true;
            // These ServicePointManager properties are static, so they affect every connection
            // created through it in the process, and each new instance sets them again.
            System.Net.ServicePointManager.Expect100Continue = true;
            // DefaultConnectionLimit caps concurrent connections per endpoint; here it is set to
            // 65,536.
            System.Net.ServicePointManager.DefaultConnectionLimit = Const.EventParallelRuns * 4096;
        }

        /// <summary>
        /// Used when only tenants are needed.
        /// </summary>
        public AcronisMapperForApi(AcronisApiClient api, BackupUpdateType updateType, TenantRequestParams tenantRequestParams)
            : this(api, updateType, null, tenantRequestParams)
        {
        }


        public AcronisJobsDto GetActivities()
        {
            Logger.LogInfo("In GetActivities");
            var result = new AcronisCyberCloud.Mappers.Dto.AcronisJobsDto();
            try
            {
                result.Activities = api.GetActivities(jobRequestParams);

            }
            catch (Exception e)
            {
                Logger.LogError("GetActivities: " + Utility.FormatExceptionWithStackTrace(e));
                throw;
            }

            Logger.LogInfo("exiting GetActivities");
            return result;
        }

        public List<PolicyDto> GetPolicies(string[] policyIds)
        {
            Logger.LogInfo("In GetPolicies");
            var result = new List<PolicyDto>();

            // Each id is fetched on its own, so an empty array returns an empty list.
            foreach (var policyId in policyIds)
            {
                try
                {
                    var policyDto = api.GetPolicy(policyId);
                    // A policy the client returns as null is logged and skipped rather than added.
                    if (policyDto == null)
                    {
                        Logger.LogInfo("Policy with id " + policyId + " not found.");
                        continue;
                    }
                    result.Add(policyDto);
                }
                catch (AcronisException aex)
                {
                    Logger.LogWarn("GetPolicies - maybe policy with id " + policyId + " not found. " + Utility.FormatExceptionWithStackTrace(aex));
                }
                catch (Exception ex)
                {
                    Logger.LogError("GetPolicies - " + Utility.FormatExceptionWithStackTrace(ex));
                    throw;
                }
            }

            Logger.LogInfo("exiting GetPolicies");
            return result;
        }

        public UserGroupTenant GetGroupTenant(string userId, string userUUID)
        {
            // Nothing is logged or caught here, so client exceptions reach the caller unchanged.
            var result = api.GetGroupTenant(userId, userUUID);

            return result;
        }

        public AcronisTenantCollectionDto GetTenants()
        {
            Logger.LogInfo("In GetTenants");
            var result = new AcronisCyberCloud.Mappers.Dto.AcronisTenantCollectionDto();
            try
            {
                result.TenantMap = api.GetTenants(tenantRequestParams);

            }
            catch (Exception e)
            {
                Logger.LogError("GetTenants - " + Utility.FormatExceptionWithStackTrace(e));
                throw;
            }

            Logger.LogInfo("exiting GetTenants");
            return result;
        }
    }
}
