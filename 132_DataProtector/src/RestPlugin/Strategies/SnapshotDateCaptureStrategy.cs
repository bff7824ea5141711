/*
 * Supplies the "now" timestamp for a tagged API query so that capture and playback runs see the
 * same value. Outside capture and playback it simply returns the current local time. Otherwise it
 * sets up the capture utility on every call and builds a key from the tag. In capture mode it
 * records the serialised time; in playback mode it returns the recorded one when it exists.
 */
using System;
using Selrifen.Capture;
using DataProtector.Api.Models;
using DataProtector.RestPlugin.Api;
using DataProtector.RestPlugin.Services;

namespace DataProtector.RestPlugin.Strategies
{
    internal class SnapshotDateCaptureStrategy
    {
        private readonly RestApiProperties RestApiProperties;
        private CaptureService CaptureService;

        public SnapshotDateCaptureStrategy(RestApiProperties restApiProperties)
        {
            RestApiProperties = restApiProperties;
            CaptureService = new CaptureService(restApiProperties.PluginVersion);
        }

        /// <summary>
        /// 
        /// We need to normalize the snaphot date in order to capture/playback.
        /// 
        /// 
        /// </summary>
        /// <param name="tag">StorageApi, PolicyApi, BackupApi</param>
        /// <returns>SnapshotDate</returns>
        public DateTime GetDateTime(string tag)
        {
            var snapshotDate = DateTime.Now;
            // A null RestApiProperties also takes this path, because both null-conditional checks
            // come out not equal to true.
            if (RestApiProperties?.IsCapture() != true && RestApiProperties?.IsPlayback() != true) return snapshotDate;

            CaptureService.InitializeCaptureUtil(RestApiProperties.Capture, RestApiProperties.CapturePath);

            // Example: tag "StorageApi" yields the method key
            // "SnapshotDateCaptureStrategy_StorageApi", so each tag has its own recorded date.
            var captureType = "SnapshotDateCaptureStrategy_" + tag;

            var captureUtil = CaptureUtil.Get(RestApiProperties.CaptureName);

            var captureKey = new CaptureKey() { MethodUrl = captureType };
            var key = captureKey.Key();

            // If both modes report true, capture is checked first and wins.
            if (RestApiProperties?.IsCapture() == true)
            {
                if (captureUtil.Capturing(key))
                {
                    // On Capture
                    captureUtil.WriteCapture(
                        key,
                        captureUtil.DataContractSerializeObject(snapshotDate));
                }
            }
            else if (RestApiProperties?.IsPlayback() == true)
            {
                // On Playback
                if (captureUtil.PlayingBack(key))
                {
                    // A playback hit returns the recorded time and not the fresh one, which keeps
                    // results matching the capture.
                    return captureUtil.DataContractDeserializeObject<DateTime>(
                        captureUtil.ReadPlayback(key));
                }
            }

            // Reached after capture, and also in playback when nothing was recorded for the key;
            // in both cases the current time is returned.
            return snapshotDate;
        }
    }
}
