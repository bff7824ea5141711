/*
 * Declares the asynchronous calls that fetch API data as DTOs. Most return lists, while
 * GetChildJobs and GetSnapshotDetails return one response for a given id. Date-ranged calls take
 * nullable bounds. BackupJobService uses GetCloudAccounts, GetProtectionPlans and GetJobs, then
 * makes one GetChildJobs call for each job that has children.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PowerProtectCSM.Dto;

namespace PowerProtectCSM.IoC.Repositories
{
    public interface IApiRepository
    {
        Task<List<CloudAccountResponse>> GetCloudAccounts(bool testConnection = false, string captureName = Common.Constants.CaptureTags.CompletedJobsCapture);
        Task<List<ProtectionPlansResponse>> GetProtectionPlans(string captureName = Common.Constants.CaptureTags.CompletedJobsCapture);
        Task<List<ProtectionPlanRunsResponse>> GetProtectionPlanRuns(string planId, DateTime? startTimeFrom, DateTime? startTimeTo);
        Task<List<EventsResponse>> GetEvents(DateTime? occurredTimeFrom, DateTime? occurredTimeTo);
        Task<List<JobsResponse>> GetJobs(DateTime? updatedTimeFrom, DateTime? updatedTimeTo);
        Task<ChildJobsResponse> GetChildJobs(string jobId);
        Task<List<PoliciesResponse>> GetPolicies(string captureName = Common.Constants.CaptureTags.CompletedJobsCapture);
        Task<List<RestoresResponse>> GetRestores(DateTime? createdTimeFrom, DateTime? createdTimeTo);
        Task<List<SnapshotsResponse>> GetSnapshots(string cloudAccountId, DateTime? createdTimeFrom, DateTime? createdTimeTo);
        Task<SnapshotDetailsResponse> GetSnapshotDetails(string snapId);
    }
}
