/*
 * Wraps a MapperForApi so that each data fetch can be recorded to a named capture or replayed from
 * it, with each dataset stored under its own tag. The constructor picks the capture name from the
 * update type. Each public getter passes a lambda that calls the API mapper, together with its
 * tag, to ExecuteCapturedMethod. During playback, the stored data is deserialized and the API is
 * not called. Otherwise the live result is returned, and it is serialized and written first if
 * that tag is being captured.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using PowerProtectDM.Api.Dto;
using Selrifen.Capture;

namespace PowerProtectDM.Mappers
{
    internal class MapperForCapture
    {
        private readonly BackupUpdateType _backupUpdateType;
        private readonly string _captureName;
        private readonly MapperForApi _apiMapper;

        /// <summary>
        /// The tags separate datasets within one capture, and the two capture names keep
        /// completed-job data apart from in-progress data.
        /// </summary>
        private static class CaptureData
        {
            public const string BackupActivitiesDataTag = "BackupActivitiesTag";
            public const string BackupParentActivitiesTag = "BackupParentActivitiesTag";
            public const string BackupAssetsDataTag = "AssetsDataTag";
            public const string ProtectionPoliciesDataTag = "ProtectionPoliciesDataTag";

            public const string CompletedJobsCapture = "CompletedJobsCapture";
            public const string InProgressJobsCapture = "InProgressJobsCapture";
        }

        private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
        {
            var captureUtility = CaptureUtil.Get(_captureName);

            // Playback is checked before the null check, so a null _apiMapper still works as long
            // as every requested tag has saved data.
            if (captureUtility.PlayingBack(tag))
            {
                return captureUtility.DataContractDeserializeObject<T>(captureUtility.ReadPlayback(tag));
            }

            if (_apiMapper == null)
            {
                throw new CollectBackupException($"Capture {_captureName} does not have saved data with tag {tag}");
            }

            var apiData = mapperFunc.Invoke();

            // The live result is returned whether or not it was written to the capture.
            if (captureUtility.Capturing(tag))
            {
                captureUtility.WriteCapture(tag, captureUtility.DataContractSerializeObject(apiData));
            }
            
            return apiData;
        }
        
        public MapperForCapture(BackupUpdateType backupUpdateType, MapperForApi apiMapper)
        {
            _backupUpdateType = backupUpdateType;

            // Only BackupLog and InProgressJobs set a name; any other value leaves _captureName
            // null.
            switch (backupUpdateType)
            {
                case BackupUpdateType.BackupLog:
                    _captureName = CaptureData.CompletedJobsCapture;
                    break;
                case BackupUpdateType.InProgressJobs:
                    _captureName = CaptureData.InProgressJobsCapture;
                    break;
            }

            _apiMapper = apiMapper;
        }

        public string GetCaptureName()
        {
            return _captureName;
        }

        public List<JobActivityDto> GetJobActivities(DateTime startDateUtc, DateTime endDateUtc, bool hasLookBack)
        {
            return ExecuteCapturedMethod(() => 
                _apiMapper.GetJobActivities(startDateUtc, endDateUtc, hasLookBack), 
                CaptureData.BackupActivitiesDataTag);
        }

        /// <summary>
        /// During playback, both arguments are ignored and the parent activities stored under their
        /// own tag are returned instead.
        /// </summary>
        public List<JobActivityDto> GetParentJobActivities(List<JobActivityDto> jobActivitiesDto, int parentActivityChunkSize)
        {
            return ExecuteCapturedMethod(() => 
                    _apiMapper.GetParentJobActivities(jobActivitiesDto, parentActivityChunkSize),
                CaptureData.BackupParentActivitiesTag);

        }

        public List<AssetDto> GetAssets()
        {
            return ExecuteCapturedMethod(() =>
                    _apiMapper.GetAssets(),
                CaptureData.BackupAssetsDataTag);
        }

        public List<ProtectionPolicyDto> GetProtectionPolicies()
        {
            return ExecuteCapturedMethod(() =>
                    _apiMapper.GetProtectionPolicies(),
                CaptureData.ProtectionPoliciesDataTag);
        }
    }
}
