/*
 * Wraps MapperForGap so that backup job extraction can be recorded and replayed through
 * CaptureUtil. The constructor picks a capture name from the update type, and GetBackupJobs runs
 * through ExecuteCapturedMethod under a single tag. When that capture is playing back the tag,
 * stored data is deserialized and the live mapper is not called. Otherwise the live mapper runs,
 * and its result is serialized and written out when capturing is on for the tag.
 */
using System;
using System.Collections.Generic;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Gap.Dto;
using GAP;

namespace Gap.Mappers
{
    class MapperForCapture
    {
        private readonly BackupUpdateType _backupUpdateType;
        private readonly string _captureName;
        private readonly MapperForGap _apiMapper;

        private static class CaptureData
        {
            public const string BackupActivitiesDataTag = "BackupActivitiesTag";
            public const string CompletedJobsCapture = "CompletedJobsCapture";
            public const string InProgressJobsCapture = "InProgressJobsCapture";
        }

        private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
        {
            var captureUtil = CaptureUtil.Get(_captureName);

            if (captureUtil.PlayingBack(tag))
            {
                return captureUtil.DataContractDeserializeObject<T>(captureUtil.ReadPlayback(tag));
            }

            // Without a live mapper, playback is the only source of data, so a tag with no
            // recording is reported as an exception.
            if (_apiMapper == null)
            {
                throw new CollectBackupException($"Capture {_captureName} does not have saved data with tag {tag}");
            }

            var data = mapperFunc();

            if (captureUtil.Capturing(tag))
            {
                captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(data));
            }

            return data;

        }

        public MapperForCapture(BackupUpdateType backupUpdateType, MapperForGap _gapMapper)
        {
            _backupUpdateType = backupUpdateType;
            // Any update type other than these two leaves _captureName null.
            switch (backupUpdateType)
            {
                case BackupUpdateType.BackupLog:
                    _captureName = CaptureData.CompletedJobsCapture;
                    break;
                case BackupUpdateType.InProgressJobs:
                    _captureName = CaptureData.InProgressJobsCapture;
                    break;
            }
            _apiMapper = _gapMapper;
        }

        public string GetCaptureName()
        {
            return _captureName;
        }

        public List<BackupDataGapDto> GetBackupJobs()
        {
            return ExecuteCapturedMethod(() => _apiMapper.GetBackupJobs(), CaptureData.BackupActivitiesDataTag);
        }
    }
}
