/*
 * Pulls activities, replication jobs, policy details and resources from RestApiClient. Every call
 * goes through ExecuteCapturedMethod, so a recorded response can replace a live request and a live
 * response can be recorded under a tag. The constructor fixes the capture name once from the job
 * type. GetActivities appends the replication jobs of each plan to the activity list. For
 * completed-job runs it then attaches policy details to each activity that has a policy id. Public
 * methods log API failures and rethrow them.
 */
using AcronisCyberProtect.Api;
using AcronisCyberProtect.Api.Dto;
using AcronisCyberProtect.Api.Models;
using AcronisCyberProtect.Common;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AcronisCyberProtect.Mappers
{
    public class ApiMapper
    {
        private readonly RestApiClient _client;

        private readonly JobRequestParams _jobRequestParams;

        /// <summary>
        /// Any job type other than BackupLog records under InProgressJobsCapture.
        /// </summary>
        private readonly string _captureName; // Save under one capture with tags for each execution

        public ApiMapper(RestApiCredential apiCredential, JobRequestParams jobRequestParams)
        {
            _client = new RestApiClient(apiCredential);
            _jobRequestParams = jobRequestParams;

            _captureName = jobRequestParams.Type == BackupUpdateType.BackupLog ? Constants.CaptureData.CompletedJobsCapture : Constants.CaptureData.InProgressJobsCapture;
        }

        /// <summary>
        /// This method executes the mapper function based on capture status - if its playing back it fetches data from capture files
        /// otherwise it executes the original mapper function
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="mapperFunc"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
        {
            // Playback wins: when the tag is being played back, mapperFunc is never called and the
            // stored data is deserialized instead. Otherwise the live call runs, and its result is
            // stored only if that tag is being captured.
            CaptureUtil captureUtil = CaptureUtil.Get(_captureName);
            if (captureUtil.PlayingBack(tag))
            {
                return captureUtil.DataContractDeserializeObject<T>(captureUtil.ReadPlayback(tag));
            } 

            T result = mapperFunc();
            if (captureUtil.Capturing(tag))
            {
                captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(result));
            }

            return result;
        }

        private PolicyDto GetPolicyInformation(string policyId)
        {
            try
            {
                // There is no caching here: each activity with a policy id triggers its own call
                // or playback read, even when several activities share one policy.
                return ExecuteCapturedMethod(() => _client.GetPolicyInformation(policyId, true), string.Format(Constants.CaptureData.PolicyTag, policyId));
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the same exception and keeps its stack trace after
                // logging.
                Logger.LogError($"Acronis api issue while getting policy information: {ex.Message} \r\n Inner Exception: {ex.InnerException?.Message}");
                throw;
            }
        }

        /// <summary>
        /// This method gets activities which include completed backups and backup verification jobs.
        /// Filtering will not be applied because a selectable client e.g. Organization can have too many child tenants/units,
        /// this will break the query parameter which is limited by 1024 chars.
        /// </summary>
        /// <returns></returns>
        public AcronisJobsDto GetActivities()
        {
            try
            {
                // Activities are fetched before replication plans. The result must be a non-null
                // list, because replication jobs are appended to it below.
                var jobs = ExecuteCapturedMethod(() => _client.GetActivities(_jobRequestParams), Constants.CaptureData.BackupActivitiesTag);

                var replicationPlans = ExecuteCapturedMethod(() => _client.GetReplicationPlans(), Constants.CaptureData.ReplicationPlansTag);

                // Replication jobs join the same list, so the policy enrichment below also reaches
                // any replication job whose Policy id is set.
                jobs.AddRange(GetReplicationJobs(replicationPlans));
                var acronisJobs = new AcronisJobsDto
                {
                    Activities = jobs
                };

                if (_jobRequestParams.Type == BackupUpdateType.BackupLog)
                {
                    foreach (var activity in acronisJobs.Activities)
                    {
                        // Skips activities with no Policy or with a null or empty policy id.
                        if (!string.IsNullOrEmpty(activity.Policy?.Id))
                        {
                            activity.PolicyInformation = GetPolicyInformation(activity.Policy.Id);
                        }
                    }
                }

                return acronisJobs;
            }
            catch (Exception ex)
            {
                Logger.LogError($"Acronis api issue while getting activities: {ex.Message} \r\n Inner Exception: {ex.InnerException?.Message}");
                throw;
            }
        }

        /// <summary>
        /// This method gets replication jobs for the agent-based Cyber Protection Cloud
        /// </summary>
        /// <returns></returns>
        private List<ActivityDto> GetReplicationJobs(List<ReplicationPlanDto> replicationPlans)
        {
            var replicationJobsList = new List<ActivityDto>();
            // The run window is turned into epoch seconds for the enqueuedAt filters below.
            var startTime = SelrifenUtils.DateTimeToEpochTimeSeconds(_jobRequestParams.StartTime);
            var endTime = SelrifenUtils.DateTimeToEpochTimeSeconds(_jobRequestParams.EndTime);

            foreach (var replicationPlan in replicationPlans)
            {
                // Parameters are rebuilt for each plan. Repeating a key sends both filters: a
                // start of 1000 and an end of 4600 give enqueuedAt=ge(1000) and
                // enqueuedAt=le(4600).
                var requestParams = new List<KeyValuePair<string, string>>();
                // For any job type other than the two cases below, requestParams stays empty and
                // the plan's jobs are requested with no filter.
                switch (_jobRequestParams.Type)
                {
                    case BackupUpdateType.BackupLog:
                        {
                            requestParams.AddRange(new List<KeyValuePair<string, string>> {
                            new KeyValuePair<string, string>("enqueuedAt", $"ge({startTime})"),
                            new KeyValuePair<string, string>("enqueuedAt", $"le({endTime})"),
                            new KeyValuePair<string, string>("policyId", replicationPlan.Id),});
                            break;
                        }
                    case BackupUpdateType.InProgressJobs:
                        {
                            requestParams.AddRange(new List<KeyValuePair<string, string>> {
                            new KeyValuePair<string, string>("state", "started"),
                            new KeyValuePair<string, string>("state", "paused"),
                            new KeyValuePair<string, string>("policyId", replicationPlan.Id),});
                            break;
                        }
                }

                // A null result becomes an empty list, so a plan with no jobs adds nothing.
                var replicationJobs = ExecuteCapturedMethod(() => _client.GetReplicationJobs(requestParams), string.Format(Constants.CaptureData.ReplicationJobsTag, replicationPlan.Id)) ?? new List<ActivityDto>();

                if (replicationJobs.Any())
                {
                    foreach (var source in replicationPlan.Sources)
                    {
                        // A display name is used only when it splits into exactly two parts on " -
                        // ", read as machine then plan name. "SRV01 - Daily" gives ["SRV01",
                        // "Daily"], while "A - B - C" has three parts and is skipped. If no source
                        // qualifies, none of the plan's jobs are returned.
                        var fromTo = source?.DisplayName?.Split(new[] { " - " }, StringSplitOptions.RemoveEmptyEntries);
                        if (fromTo != null && fromTo.Length == 2)
                        {
                            try
                            {
                                // The plan's schedule type, or an empty string, is stored in the
                                // job's Comments field.
                                var scheduleType = replicationPlan.Scheme?.Schedule?.Type ?? string.Empty;
                                // Every job of the plan is stamped with the first valid source,
                                // and the jobs are added once.
                                replicationJobs.ForEach(job =>
                                {
                                    if (job.Context == null)
                                    {
                                        job.Context = new ActivityContext();
                                    }

                                    job.Context.MachineName = fromTo[0];
                                    job.Context.BackupPlanName = fromTo[1];
                                    job.Context.Comments = scheduleType;
                                });
                                // Added for the first valid source only, so no job is added twice.
                                replicationJobsList.AddRange(replicationJobs);
                                break;
                            }
                            catch(Exception ex) 
                            {
                                // After the warning the loop moves on to the next source of the
                                // same plan.
                                Logger.LogWarn($"Unknown error during scheduleType process: {ex}");
                            }
                        }
                    }
                }
            }

            return replicationJobsList;
        }

        /// <summary>
        /// This method gets resources like cluster etc
        /// </summary>
        /// <returns></returns>
        public List<ResourceDto> GetResources()
        {
            try
            {
                // Resources are recorded under one tag for the whole run.
                return ExecuteCapturedMethod(() => _client.GetResources(_jobRequestParams), Constants.CaptureData.ResourcesTag);
            }
            catch (Exception ex)
            {
                Logger.LogError($"Acronis api issue while getting resources: {ex.Message} \r\n Inner Exception: {ex.InnerException?.Message}");
                throw;
            }
        }
    }
}
