/*
 * Wraps the API mapper's queries so that each result can be recorded to, or replayed from, a named
 * capture. The constructor picks the capture name from the request's update type. Every public
 * query then goes through ExecuteCapturedMethod with a tag. If the capture is playing back that
 * tag, the stored data is deserialized and the live mapper is not called. Otherwise the mapper
 * runs, and its result is serialized into the capture when capturing is on for that tag.
 * List-returning queries turn a null result into an empty list.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using PelveVel.RestApi.Api.Dto;
using PelveVel.RestApi.Api.ResponseModels;
using PelveVel.RestApi.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelveVel.RestApi.Mappers
{
    internal class PelveVelBackupMapperForCapture
    {
        /// <summary>
        /// Constains the source capture names
        /// </summary>
        private static class CaptureData
        {
            public const string CompletedJobsCapture = "CompletedJobsCapture";
            public const string InProgressJobsCapture = "InProgressJobsCapture";
            public const string PolicyCapture = "PolicyCapture";
            public const string MediaCapture = "MediaCapture";
        }

        /// <summary>
        /// Contains the capture tags for the rest endpoints
        /// </summary>
        private static class CaptureTag
        {
            public const string ServerVersion = "ServerVersion";

            public const string Jobs = "Jobs";
            public const string JobDetails = "JobDetails";

            public const string BackupPolicies = "BackupPolicies";

            public const string MediaAgents = "MediaAgents";

            public const string StoragePolicies = "StoragePolicies";
            public const string StoragePools = "StoragePools";

            public const string Clients = "Clients";
            public const string SubClients = "SubClients";
            public const string SubClientById = "SubClientById";
        }

        private readonly JobRequestParams jobRequestParams;
        private readonly string captureName;
        /// <summary>
        /// May be null when the instance is used only for playback; any call whose tag has no
        /// playback data then throws CollectBackupException.
        /// </summary>
        private readonly PelveVelMapperForApi apiMapper;

        /// <summary>
        /// The capture name depends only on the update type; a type outside the four cases leaves
        /// captureName null, and that null is passed to CaptureUtil.Get on every call.
        /// </summary>
        public PelveVelBackupMapperForCapture(JobRequestParams jobRequestParams, PelveVelMapperForApi apiMapper)
        {
            this.jobRequestParams = jobRequestParams;
            switch (jobRequestParams.Type)
            {
                case BackupUpdateType.BackupLog:
                    captureName = CaptureData.CompletedJobsCapture; break;
                case BackupUpdateType.InProgressJobs:
                    captureName = CaptureData.InProgressJobsCapture; break;
                case BackupUpdateType.Policy:
                    captureName = CaptureData.PolicyCapture; break;
                case BackupUpdateType.Media:
                    captureName = CaptureData.MediaCapture;  break;
            }
            this.apiMapper = apiMapper;
        }

        /// <summary>
        /// Get the server version info
        /// </summary>
        public async Task<ServerVersionRsp> GetServerVersion()
        {
            return await ExecuteCapturedMethod(() => { return apiMapper.GetServerVersion(); }, CaptureTag.ServerVersion);
        }

        /// <summary>
        /// Gets the completed jobs.
        /// </summary>
        public async Task<List<PelveVelJobDto>> GetBackupJobs()
        {
            // A null result from playback or from the mapper becomes an empty list, so callers can
            // iterate without a null check.
            return await ExecuteCapturedMethod(() => { return apiMapper.GetBackupJobs(jobRequestParams); }, CaptureTag.Jobs) ?? new List<PelveVelJobDto>();
        }

        /// <summary>
        /// Gets job details for the list of jobs
        /// </summary>
        public async Task<List<PelveVelJobDto>> GetJobDetails(List<PelveVelJobDto> pelveVelJobs)
        {
            // When this tag is being played back, the stored details are returned whatever
            // pelveVelJobs holds.
            return await ExecuteCapturedMethod(() => { return apiMapper.GetJobDetails(pelveVelJobs); }, CaptureTag.JobDetails) ?? new List<PelveVelJobDto>();
        }

        /// <summary>
        /// Gets all clients configured in commserve.
        /// </summary>
        public async Task<List<ClientDto>> GetClients()
        {
            return await ExecuteCapturedMethod(() => { return apiMapper.GetClients(); }, CaptureTag.Clients) ?? new List<ClientDto>();
        }

        public async Task<List<PlanDto>> GetPlans()
        {
            return await ExecuteCapturedMethod(() => { return apiMapper.GetPlans(); }, CaptureTag.BackupPolicies) ?? new List<PlanDto>();
        }

        public async Task<List<BackupPlanDto>> GetBackupPolicies()
        {
            // Unlike the other queries, the tag here is the capture name itself, so the stored
            // entry is keyed by whichever capture the update type selected.
            return await ExecuteCapturedMethod(() => { return apiMapper.GetBackupPolicies(); }, captureName) ?? new List<BackupPlanDto>();
        }

        /// <summary>
        /// get the storage policies.
        /// </summary>
        public async Task<List<StoragePolicyDto>> GetStoragePolicies()
        {
            return await ExecuteCapturedMethod(() => { return apiMapper.GetStoragePolicies(); }, CaptureTag.StoragePolicies) ?? new List<StoragePolicyDto>();
        }

        /// <summary>
        /// gets the storage pools
        /// </summary>
        public async Task<List<StoragePoolDto>> GetStoragePools()
        {
            return await ExecuteCapturedMethod(() => { return apiMapper.GetStoragePools(); }, CaptureTag.StoragePools) ?? new List<StoragePoolDto>();
        }

        /// <summary>
        /// gets the media agents
        /// </summary>
        public async Task<List<MediaAgentDto>> GetMediaAgents()
        {
            return await ExecuteCapturedMethod(() => { return apiMapper.GetMediaAgents(); }, CaptureTag.MediaAgents) ?? new List<MediaAgentDto>();
        }

        /// <summary>
        /// Playback takes priority over the live call. For example, with playback of Jobs on,
        /// GetBackupJobs returns the deserialized stored list even when apiMapper is present.
        /// </summary>
        private async Task<T> ExecuteCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag)
        {
            var capture = CaptureUtil.Get(captureName);

            if (capture.PlayingBack(tag))
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));

            //This means apiMapper was not instantiated based on playing back. So we expect cache data to be there.
            if (apiMapper == null)
                throw new CollectBackupException($"Capture {captureName} does not have saved data with tag {tag}");

            // Reached only when this tag is not being played back, so live data is fetched exactly
            // when no recorded data is used.
            var result = await mapperFunc();

            // Recording happens only after the live call completes; if mapperFunc throws, nothing
            // is written to the capture.
            if (capture.Capturing(tag))
                   capture.WriteCapture(tag, capture.DataContractSerializeObject(result));
            
            return result;
        }
    }
}
