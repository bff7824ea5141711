/*
 * Supplies the local current time. In capture or playback mode it routes that time through the
 * capture utility, so a replayed run sees the recorded time. Each tag gets its own capture key,
 * made of the prefix SnapshotDateCaptureStrategy_ plus the tag.
 */
using Selrifen.Capture;
using Networker.RestApi.Models;
using Networker.RestApi.Services;
using System;

namespace Networker.RestApi.Strategies
{
    internal class SnapshotDateCaptureStrategy
    {
        private readonly RestApiProperties RestApiProperties;
        private CaptureService CaptureService;
        public SnapshotDateCaptureStrategy(RestApiProperties restApiProperties)
        {
            this.RestApiProperties = restApiProperties;
            CaptureService = new CaptureService(restApiProperties.PluginVersion);
        }

        public System.DateTime GetDateTime(string tag)
        {
            var dateTime = System.DateTime.Now;

            // Outside both modes, or with no properties at all, the live time is returned without
            // touching the capture utility.
            if (RestApiProperties?.IsCapture()!= true && RestApiProperties?.IsPlayback() != true)
            {
                return dateTime;
            }
            
            // Runs on every call in capture or playback mode, so the utility is reconfigured each
            // time.
            CaptureService.InitializeCaptureUtil(RestApiProperties.CaptureMode, RestApiProperties.CapturePath);

            string methodName = "SnapshotDateCaptureStrategy_" + tag;
            var captureUtil = CaptureUtil.Get(RestApiProperties.CaptureName);
            var captureKey = new CaptureKey() { MethodUrl = methodName }.Key();
            if (RestApiProperties?.IsCapture() == true)
            {
                if (captureUtil.Capturing(captureKey))
                {
                    captureUtil.WriteCapture(captureKey, captureUtil.DataContractSerializeObject(dateTime));
                }
            }
            else if (RestApiProperties?.IsPlayback() == true && captureUtil.PlayingBack(captureKey))
            {
                return captureUtil.DataContractDeserializeObject<System.DateTime>(captureUtil.ReadPlayback(captureKey));
            }
            // Reached after capturing, or in playback when no recording exists for this key.
            return dateTime;
        }
    }
}
