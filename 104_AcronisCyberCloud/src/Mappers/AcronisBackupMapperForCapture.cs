/*
 * Runs activity, policy and user-group-tenant lookups through a capture so their results can be
 * recorded or played back. ExecuteCapturedMethod checks for playback first and returns the
 * deserialized saved data. Otherwise it calls AcronisMapperForApi live and, when capturing is on,
 * writes the result back under the same tag. All three lookups share the "Activities" tag within
 * the capture named for the BackupLog update type.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using AcronisCyberCloud.Api.Dto;
using AcronisCyberCloud.Helper;
using Selrifen.Capture;
using AcronisCyberCloud.Mappers.Dto;

namespace AcronisCyberCloud.Mappers
{
    /// <summary>
    /// Class for master collection from Dynamic Managed Framework Collector
    /// </summary>
    internal class AcronisBackupMapperForCapture
    {
        private readonly BackupUpdateType backupUpdateType;
        /// <summary>
        /// Class for storing capture file names goes here
        /// </summary>
        private static class CaptureData
        {
            public const string BackupActivitiesTag = "Activities";
            public const string CompletedJobsCapture = "CompletedJobsCapture";
        }
        private readonly string captureName;
        private readonly AcronisMapperForApi apiMapper;

        public string GetCaptureName()
        {
            return captureName;
        }

        /// <summary>
        /// Only the BackupLog update type gets a capture name; any other type leaves it null.
        /// </summary>
        public AcronisBackupMapperForCapture(BackupUpdateType backupUpdateType, AcronisMapperForApi apiMapper)
        {
            this.backupUpdateType = backupUpdateType;

            switch (backupUpdateType)
            {
                case BackupUpdateType.BackupLog:
                    captureName = CaptureData.CompletedJobsCapture;
                    break;
            }

            this.apiMapper = apiMapper;
        }

        public AcronisJobsDto GetActivities()
        {
            return ExecuteCapturedMethod(() =>
            {
                return apiMapper.GetActivities();
            }, CaptureData.BackupActivitiesTag);
        }

        public List<PolicyDto> GetPolicies(string[] policyIds)
        {
            return ExecuteCapturedMethod(() =>
            {
                // Uses the same tag as activities, so policy results are read from and written to
                // the same tag slot.
                return apiMapper.GetPolicies(policyIds);
            }, CaptureData.BackupActivitiesTag);

        }

        public UserGroupTenant GetGroupTenantByUserId(string userId, string userUUID)
        {
            return ExecuteCapturedMethod(() =>
            {
                return apiMapper.GetGroupTenant(userId, userUUID);
            }, CaptureData.BackupActivitiesTag);
        }

        private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
        {
            // captureName is null for any update type other than BackupLog, and that null is
            // passed straight to CaptureUtil.Get.
            var capture = CaptureUtil.Get(captureName);
            // Playback takes priority, so saved data is returned even when a live apiMapper is
            // available.
            if (capture.PlayingBack(tag))
            {
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
            }

            // With no apiMapper, the instance works in playback-only mode, and a tag with no saved
            // data cannot be served.
            if (apiMapper == null)
            {
                throw new CollectBackupException($"Capture {captureName} does not have saved data with tag {tag}");
            }

            var data = mapperFunc();
            // The live result is returned whether or not it was recorded; recording only adds a
            // DataContract-serialized copy.
            if (capture.Capturing(tag))
            {
                capture.WriteCapture(tag, capture.DataContractSerializeObject(data));
            }

            return data;
        }
    }
}
