/*
 * Wraps the API mapper so each backup-job fetch can be replayed from, or recorded to, a named
 * capture. The constructor picks the capture name from the request type. ExecuteCapturedMethod
 * then checks the tag and either returns the recorded data, or calls the API mapper and records
 * the result when capturing is on.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Datto.Api.Dto;
using Datto.Api.Models;
using Datto.Common;
using System;

namespace Datto.Mappers
{
    internal class DattoBackupMapperForCapture
    {
        private static class CaptureData
        {
            public const string BackupJobsTag = "BackupJobs";
            public const string CompletedJobsCapture = "CompletedJobsCapture";
            public const string InProgressJobsCapture = "InProgressJobsCapture";
        }

        private readonly JobRequestParams jobRequestParams;
        private readonly string captureName;
        private readonly DattoMapperForApi apiMapper;

        public string GetCaptureName()
        {
            return captureName;
        }

        /// <summary>
        /// Request types other than BackupLog and InProgressJobs leave captureName null, and
        /// apiMapper may be null when the plugin is in Playback mode.
        /// </summary>
        public DattoBackupMapperForCapture(JobRequestParams jobRequestParams, DattoMapperForApi apiMapper)
        {
            this.jobRequestParams = jobRequestParams;

            // Completed and in-progress fetches use the same tag but separate capture names, so
            // their recordings do not overwrite each other.
            switch (jobRequestParams.Type)
            {
                case BackupUpdateType.BackupLog:
                    captureName = CaptureData.CompletedJobsCapture;
                    break;
                case BackupUpdateType.InProgressJobs:
                    captureName = CaptureData.InProgressJobsCapture;
                    break;
            }

            this.apiMapper = apiMapper;
        }

        public DattoJobsDto GetBackupJobs()
        {
            return ExecuteCapturedMethod<DattoJobsDto>(() =>
            {
                return apiMapper.GetBackupJobs(jobRequestParams);
            }, CaptureData.BackupJobsTag);
        }

        private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
        {
            var captureUtil = CaptureUtil.Get(captureName);

            // Playback is checked first, so a recorded tag is returned without calling the API
            // even when an API mapper is present.
            if (captureUtil.PlayingBack(tag))
            {
                return captureUtil.DataContractDeserializeObject<T>(captureUtil.ReadPlayback(tag));
            }
            else
            {
                // With no API mapper and no recording for this tag there is no source of data, so
                // the fetch fails here.
                if (apiMapper == null)
                {
                    throw new Selrifen.ManagedAPI.CollectBackupException($"Capture {captureName} does not have saved data with tag {tag}");
                }

                var data = mapperFunc();

                // Only live results are written; replayed data is never recorded again.
                if (captureUtil.Capturing(tag))
                {
                    captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(data));
                }

                return data;
            }
        }
    }
}
