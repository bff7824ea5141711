/*
 * Wraps the API mapper so that clients and backup events can be recorded to, or replayed from, a
 * named capture instead of always calling the API. Each public getter goes through
 * ExecuteCapturedMethod with its own tag, and the capture name is fixed once in the constructor
 * from the update type.
 */
namespace ElbeTo.Mappers
{
    using Selrifen.Capture;
    using Selrifen.ManagedAPI;
    using ElbeTo.Mappers.Dto;
    /// <summary>
    /// Maps the data between inSync API and Selrifen Jobs
    /// </summary>
    internal class ElbeToBackupMapperForCapture
    {
        /// <summary>
        /// Only BackupLog sets a capture name; any other update type leaves it null.
        /// </summary>
        private readonly BackupUpdateType backupUpdateType;
        private readonly string captureName;
        private readonly ElbeToMapperForApi apiMapper;
        /// <summary>
        /// Tags keep the recordings for events and for clients separate inside one capture.
        /// </summary>
        private static class CaptureData
        {
            public const string BackupEventsTag = "BackupEvents";
            public const string BackupClientsTag = "BackupClients";
            public const string CompletedJobsCapture = "CompletedJobsCapture";
        }

        public string GetCaptureName()
        {
            return captureName;
        }
        public ElbeToBackupMapperForCapture(BackupUpdateType backupUpdateType, ElbeToMapperForApi apiMapper)
        {
            this.backupUpdateType = backupUpdateType;

            if (backupUpdateType == BackupUpdateType.BackupLog)
            {
                this.captureName = CaptureData.CompletedJobsCapture;
            }

            this.apiMapper = apiMapper;       
        }

        /// <summary>
        /// Gets a list of backup events from the inSync API or capture
        /// </summary>
        /// <returns></returns>
        public ElbeToJobEventsDto GetBackupEvents()
        {
            return ExecuteCapturedMethod(() => apiMapper.GetBackupEvents(), CaptureData.BackupEventsTag);
        }

        public ElbeToClientsDto GetBackupClients()
        {
            return ExecuteCapturedMethod(() => apiMapper.GetClients(), CaptureData.BackupClientsTag);
        }

        /// <summary>
        /// Playback is checked first, so recorded data is returned without calling the API, even
        /// when apiMapper is null. Only without playback is a missing apiMapper an error. A live
        /// result is serialized and written under the tag when capturing is on, and is returned
        /// either way.
        /// </summary>
        private T ExecuteCapturedMethod<T>(System.Func<T> mapperFunc, string tag)
        {
            CaptureUtil captureUtil = CaptureUtil.Get(captureName);

            if (captureUtil.PlayingBack(tag))
            {
                var capturedEvents = captureUtil.ReadPlayback(tag);
                return captureUtil.DataContractDeserializeObject<T>(capturedEvents);
            }

            if (apiMapper == null)
            {
                throw new CollectBackupException($"Capture {captureName} does not have saved data with tag {tag}");
            }

            var backupDto = mapperFunc();


            if (captureUtil.Capturing(tag))
            {
                captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(backupDto));
            }

            return backupDto;
        }
    }
}
