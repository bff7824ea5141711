using System.Collections.Generic;
using System.Linq;
using PowerProtectDM.Api;
using PowerProtectDM.Api.Dto;
using System;

namespace PowerProtectDM.Mappers
{
    /// <summary>
    /// Object created to manage the Api, uses the ApiLibraries
    /// </summary>
    internal class MapperForApi
    {
        private readonly BackupUpdateType _backupUpdateType;
        private readonly PowerProtectDMApiClient _api;
        private readonly List<StorageSystemsDto> _storageSystems;       

        /// <summary>
        /// Mapper for the api, keeps the api instance and loads the storage systems from the server
        /// </summary>
        /// <param name="api">instance of the api for HTTP calls</param>
        /// <param name="backupUpdateType">update type</param>
        public MapperForApi(PowerProtectDMApiClient api, BackupUpdateType backupUpdateType)
        {
            // The update type is kept but not read by any method shown here.
            _backupUpdateType = backupUpdateType;
            _api = api;
            // Storage systems are fetched eagerly, so constructing the mapper makes a blocking
            // HTTP call and throws if the appliance is unreachable.
            _storageSystems = GetStorageSystemsList();
        }

        /// <summary>
        /// Calls the api library to get the list of Storage Systems
        /// </summary>
        /// <returns>list of storage systems</returns>
        public List<StorageSystemsDto> GetStorageSystemsList()
        {

            return _api.GetStorageSystemsList();
        }

        /// <summary>
        /// Get the activities from the api, doesn't need mapping as it will do it in the next step of the parent
        /// </summary>
        /// <param name="startDateUtc">start date</param>
        /// <param name="endDateUtc">end date</param>
        /// <param name="hasLookBack">whether activities of every class type are requested</param>
        /// <returns>list of JobActivityDto activities</returns>
        public List<JobActivityDto> GetJobActivities(DateTime startDateUtc, DateTime endDateUtc, bool hasLookBack)
        {
            // With hasLookBack true the request is not limited to JOB and childless JOB_GROUP
            // activities.
            return _api.GetJobActivitiesList(startDateUtc, endDateUtc, hasLookBack);

        }
        
        /// <summary>
        /// Get the parent activities that are not already in the given activities from the api,
        /// doesn't need mapping as it will do it in the next step of the parent
        /// </summary>
        /// <param name="jobActivitiesDto">activities whose parents are requested</param>
        /// <param name="parentActivityChunkSize">number of parent ids per request</param>
        /// <returns>list of JobActivityDto activities</returns>
        public List<JobActivityDto> GetParentJobActivities(List<JobActivityDto> jobActivitiesDto, int parentActivityChunkSize)
        {
            // Get unique parent id inside jobActivitiesDto
            var parentIdList = new HashSet<string>(jobActivitiesDto.Select(j => j.ParentId));

            // Get unique id inside jobActivitiesDto
            var jobIds = new HashSet<string>(jobActivitiesDto.Select(j => j.Id));

            // Get difference between the lists
            List<string> parentIds = parentIdList.Where(id => !jobIds.Contains(id)).ToList();

            // Get parent for the parentIds
            return _api.GetParentJobActivitiesList(parentIds, parentActivityChunkSize);
        }

        /// <summary>
        /// Call the library to get all the backed up files, doesn't need mapping as it will do it in the next step of the parent
        /// </summary>
        /// <returns>list of AssetDto</returns>
        public List<AssetDto> GetAssets()
        {
            return _api.GetAssetsList();
        }

        /// <summary>
        /// Call the library to get all the backup policies, doesn't need mapping as it will do it in the next step of the parent
        /// </summary>
        /// <returns>list of ProtectionPolicyDto</returns>
        public List<ProtectionPolicyDto> GetProtectionPolicies()
        {
            return _api.GetProtectionPoliciesList();
        }

    }
}
