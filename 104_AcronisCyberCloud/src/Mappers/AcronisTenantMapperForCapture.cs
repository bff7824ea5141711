/*
 * Loads the tenant collection through a capture so it can be recorded or played back under the
 * "Tenants" tag. It follows the same playback-first, live-fallback, optional-record flow as the
 * backup capture mapper. The capture name is shared by the Policy and BackupLog update types.
 */
using System;
using Selrifen.ManagedAPI;
using AcronisCyberCloud.Helper;
using Selrifen.Capture;
using AcronisCyberCloud.Mappers.Dto;

namespace AcronisCyberCloud.Mappers
{
    /// <summary>
    /// Class for master collection from Dynamic Managed Framework Collector
    /// </summary>
    internal class AcronisTenantMapperForCapture
    {
        private readonly BackupUpdateType UpdateType;
        /// <summary>
        /// Class for storing capture file names goes here
        /// </summary>
        private static class CaptureData
        {
            public const string TenantsTag = "Tenants";
            public const string CompletedTenantsCapture = "CompletedTenantsCapture";
        }
        private readonly string captureName;
        private readonly AcronisMapperForApi apiMapper;

        /// <summary>
        /// Null when the update type is neither Policy nor BackupLog, because the constructor's switch
        /// sets no name for other types.
        /// </summary>
        public string GetCaptureName()
        {
            return captureName;
        }

        public AcronisTenantMapperForCapture(BackupUpdateType updateType, AcronisMapperForApi apiMapper)
        {
            UpdateType = updateType;

            switch (updateType)
            {
                // Both update types map to one capture name, so each reads and writes the same
                // saved tenant data.
                case BackupUpdateType.Policy:
                case BackupUpdateType.BackupLog:
                    captureName = CaptureData.CompletedTenantsCapture;
                    break;
            }

            this.apiMapper = apiMapper;
        }

        public AcronisTenantCollectionDto GetTenants()
        {
            return ExecuteCapturedMethod(() =>
            {
                return apiMapper.GetTenants();
            }, CaptureData.TenantsTag);
        }

        private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
        {
            var capture = CaptureUtil.Get(captureName);
            // Saved tenant data, when present, is returned without calling the API.
            if (capture.PlayingBack(tag))
            {
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
            }

            // A null apiMapper means playback only, so a missing "Tenants" recording raises
            // CollectBackupException naming the capture and tag.
            if (apiMapper == null)
            {
                throw new CollectBackupException($"Capture {captureName} does not have saved data with tag {tag}");
            }

            var data = mapperFunc();
            // The live tenant collection is serialized into the capture only when capturing is
            // enabled for this tag.
            if (capture.Capturing(tag))
            {
                capture.WriteCapture(tag, capture.DataContractSerializeObject(data));
            }

            return data;
        }
    }
}
