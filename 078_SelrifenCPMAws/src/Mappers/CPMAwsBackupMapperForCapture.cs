/*
 * Wraps another backup mapper so each data call can be recorded to, or replayed from, a named
 * capture. The constructor picks the capture name from the backup update type. Every public getter
 * passes a lambda and a fixed tag to one shared helper. That helper tries playback first, then the
 * inner mapper, and stores the fresh result when capturing. Results pass through data contract
 * serialization, so the returned types must support it.
 */
using Selrifen.Capture;
using Selrifen.CPMAws.Aws.Model;
using Selrifen.CPMAws.Mappers.Model;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using Amazon;
using Selrifen.CPMAws.Api.Model;

namespace Selrifen.CPMAws.Mappers
{
    internal class CPMAwsBackupMapperForCapture : ICPMAwsBackupMapper
    {
        /// <summary>
        /// The first five constants tag each kind of stored result inside a capture; the last three
        /// name the captures themselves.
        /// </summary>
        private static class CaptureData
        {
            public const string BackupEventsDataTag = "BackupEventsTag";
            public const string RecoveryEventsDataTag = "RecoveryEventsTag";
            public const string AccountDataTag = "AccountTag";
            public const string PolicyDataTag = "PolicyTag";
            public const string AwsInformationDataTag = "AwsInformationTag";
            public const string CompletedJobsCapture = "CompletedJobsCapture";
            public const string InProgressJobsCapture = "InProgressJobsCapture";
            public const string MediaInventoryCapture = "MediaInventoryCapture";
        }

        private readonly BackupUpdateType _backupUpdateType;
        private readonly string _captureName;
        private readonly ICPMAwsBackupMapper _internalMapper;
        public string GetCaptureName() => _captureName;

        public CPMAwsBackupMapperForCapture(BackupUpdateType backupUpdateType, ICPMAwsBackupMapper internalMapper)
        {
            Logger.LogInfo("CPMAwsBackupMapperForCapture...");
            _backupUpdateType = backupUpdateType;
            // Any update type not listed here leaves _captureName null, and CaptureUtil.Get later
            // receives that null.
            switch (backupUpdateType)
            {
                case BackupUpdateType.BackupLog:
                    _captureName = CaptureData.CompletedJobsCapture;
                    break;

                case BackupUpdateType.InProgressJobs:
                    _captureName = CaptureData.InProgressJobsCapture;
                    break;

                case BackupUpdateType.MediaInventory:
                    _captureName = CaptureData.MediaInventoryCapture;
                    break;
            }

            // The inner mapper may be null; then only data already saved for playback can be
            // returned.
            _internalMapper = internalMapper;
        }

        public List<CpmBackupEvent> GetBackupEvents()
        {
            Logger.LogInfo($"GetBackupEvents (capture)...");
            return ExecuteCapturedMethod(() => _internalMapper.GetBackupEvents(), CaptureData.BackupEventsDataTag);
        }

        public List<CpmRecoveryEvent> GetRecoveryEvents()
        {
            Logger.LogInfo($"GetRecoveryEvents (capture)...");
            return ExecuteCapturedMethod(() => _internalMapper.GetRecoveryEvents(), CaptureData.RecoveryEventsDataTag);
        }

        /// <summary>
        /// Playback is checked first, so a recorded tag never reaches the inner mapper. For
        /// example, with PolicyTag playing back, GetPoliciesData returns the deserialized stored
        /// text even when an inner mapper is set.
        /// </summary>
        private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
        {
            var capture = CaptureUtil.Get(_captureName);

            if (capture.PlayingBack(tag))
            {
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
            }

            // This is reached only when nothing is played back for this tag. Without an inner
            // mapper there is no other source, so it throws CollectBackupException.
            if (_internalMapper == null)
            {
                throw new CollectBackupException($"Capture {_captureName} does not have saved data with tag {tag}");
            }

            var result = mapperFunc();
            // Capturing is checked after the live call, so a mapper call that throws records
            // nothing for this tag.
            if (capture.Capturing(tag))
            {
                capture.WriteCapture(tag, capture.DataContractSerializeObject(result));
            }

            return result;
        }

        public Dictionary<long, CpmPolicyData> GetPoliciesData()
        {
            Logger.LogInfo($"GetPoliciesData (capture)...");
            return ExecuteCapturedMethod(() => _internalMapper.GetPoliciesData(), CaptureData.PolicyDataTag);
        }

        public List<CpmAccount> GetCpmAccounts()
        {
            Logger.LogInfo($"GetCpmAccounts (capture)...");
            return ExecuteCapturedMethod(() => _internalMapper.GetCpmAccounts(), CaptureData.AccountDataTag);
        }

        public Dictionary<string, AwsRegionData> GetAwsInformation(IList<RegionEndpoint> regionEndpoints)
        {
            Logger.LogInfo($"GetAwsInformation (capture)...");
            return ExecuteCapturedMethod(() => _internalMapper.GetAwsInformation(regionEndpoints), CaptureData.AwsInformationDataTag);
        }
    }
}
