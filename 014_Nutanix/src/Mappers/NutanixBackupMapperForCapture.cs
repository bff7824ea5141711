/*
 * Wraps each Nutanix API fetch so that its result can be recorded to, or replayed from, a capture
 * store. The constructor picks a capture name from the job's update type. Each public getter
 * passes a lambda over the shared NutanixMapperForApi, plus a fixed tag, to ExecuteCapturedMethod.
 * That method either deserializes recorded data for the tag or calls the API, and serializes the
 * live result when capturing. The plugin configures the capture utility before it creates these
 * objects.
 */
using Selrifen.ManagedAPI;
using Nutanix.Api.Dto;
using Nutanix.Api.Models;
using Nutanix.Common;
using System.Collections.Generic;
using Selrifen.Capture;
using System;

namespace Nutanix.Mappers
{
    internal class NutanixBackupMapperForCapture
    {
        private readonly JobRequestParams jobRequestParams;
        /// <summary>
        /// Chosen once from jobRequestParams.Type and used to select the capture in every call; a
        /// type outside the three handled cases leaves it null.
        /// </summary>
        private readonly string captureName;
        /// <summary>
        /// Null in playback mode, in which case ExecuteCapturedMethod can only return recorded
        /// data.
        /// </summary>
        private readonly NutanixMapperForApi apiMapper;

        public string GetCaptureName()
        {
            return this.captureName;
        }

        public NutanixBackupMapperForCapture(JobRequestParams jobRequestParams, NutanixMapperForApi apiMapper)
        {
            this.jobRequestParams = jobRequestParams;
            // Example: a Policy job gets PolicyCapture, so a later GetAllSnapshots call works
            // under the PolicyCapture tag inside the PolicyCapture capture, while a MediaInventory
            // job uses the same tag inside MediaInventoryCapture.
            switch (jobRequestParams.Type)
            {
                case BackupUpdateType.BackupLog:
                    this.captureName = CaptureData.BackupJobsCapture;
                    break;
                case BackupUpdateType.Policy:
                    this.captureName = CaptureData.PolicyCapture;
                    break;
                case BackupUpdateType.MediaInventory:
                    this.captureName = CaptureData.MediaInventoryCapture;
                    break;
            }
            this.apiMapper = apiMapper;
        }

        public (List<EventDto> eventDtos, List<AlertDto> alertDtos) GetAllEventsAndAlerts(List<ProtectionDomainDto> protectionDomains, List<SnapshotDto> snapshots)
        {
            // Unlike the other getters, this passes jobRequestParams, so the job's type and time
            // window shape the events and alerts that are returned or recorded.
            return ExecuteCapturedMethod<(List<EventDto> eventDtos, List<AlertDto> alertDtos)>(() => apiMapper.GetAllEventsAndAlerts(jobRequestParams, protectionDomains, snapshots), CaptureData.BackupJobsCapture);
        }

        public List<ProtectionDomainDto> GetAllProtectionDomains()
        {
            return ExecuteCapturedMethod<List<ProtectionDomainDto>>(() => apiMapper.GetAllProtectionDomains(), CaptureData.PolicyCapture);
        }

        public List<VmDto> GetAllVms()
        {
            return ExecuteCapturedMethod<List<VmDto>>(() => apiMapper.GetAllVms(), CaptureData.PolicyCapture);
        }

        public List<SnapshotDto> GetAllSnapshots()
        {
            return ExecuteCapturedMethod<List<SnapshotDto>>(() => apiMapper.GetAllSnapshots(), CaptureData.PolicyCapture);
        }

        public List<StorageContainerDto> GetAllStorageContainers()
        {
            return ExecuteCapturedMethod<List<StorageContainerDto>>(() => apiMapper.GetAllStorageContainers(), CaptureData.MediaInventoryCapture);
        }

        public List<StoragePoolDto> GetAllStoragePools()
        {
            return ExecuteCapturedMethod<List<StoragePoolDto>>(() => apiMapper.GetAllStoragePools(), CaptureData.MediaInventoryCapture);
        }

        public List<VolumeGroupDto> GetAllVolumeGroups()
        {
            return ExecuteCapturedMethod<List<VolumeGroupDto>>(() => apiMapper.GetAllVolumeGroups(), CaptureData.MediaInventoryCapture);
        }

        public List<DiskDto> GetAllDisks()
        {
            return ExecuteCapturedMethod<List<DiskDto>>(() => apiMapper.GetAllDisks(), CaptureData.MediaInventoryCapture);
        }

        /// <summary>
        /// The capture name selects which capture to use and the tag is passed to every read and
        /// write within it; several getters share one tag, e.g. protection domains, VMs and
        /// snapshots all go through PolicyCapture.
        /// </summary>
        private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
        {
            CaptureUtil capLog = Selrifen.Capture.CaptureUtil.Get(this.captureName);
            if (capLog.PlayingBack(tag))
            {
                return capLog.DataContractDeserializeObject<T>(capLog.ReadPlayback(tag));
            }
            else
            {
                // Reached when the capture is not playing back this tag and no live mapper exists,
                // so running in playback without a recording raises a CollectBackupException.
                if (this.apiMapper == null)
                {
                    throw new CollectBackupException($"Capture {this.captureName} does not have saved data with tag {tag}");
                }
                T result = mapperFunc.Invoke();
                // The live result is returned whether or not it is recorded; it is written only
                // when the capture reports capturing for this tag.
                if (capLog.Capturing(tag))
                {
                    capLog.WriteCapture(tag, capLog.DataContractSerializeObject(result));
                }
                return result;
            }
        }

        /// <summary>
        /// The same three strings serve both as capture names and as tags.
        /// </summary>
        private static class CaptureData
        {
            public const string BackupJobsCapture = "BackupJobsCapture";
            public const string PolicyCapture = "PolicyCapture";
            public const string MediaInventoryCapture = "MediaInventoryCapture";

        }
    }
}
