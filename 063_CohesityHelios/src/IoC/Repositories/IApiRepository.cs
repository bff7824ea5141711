/*
 * Asynchronous access to the four Helios API areas: regions, activities, policies and sources.
 * Only GetRegions can opt out of capture mode.
 */
using System.Threading.Tasks;

using CohesityHelios.Dto;

namespace CohesityHelios.IoC.Repositories;

public interface IApiRepository
{
    Task<RegionResponse> GetRegions(bool ignoreCaptureMode = false);
    Task<ActivityResponse> GetActivities(ActivityRequest activityRequest);
    Task<PoliciesResponse> GetPolicies();
    Task<SourcesResponse> GetSources();
}
