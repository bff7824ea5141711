/*
 * Configures the shared capture utility for recording or replaying: it maps the Capture setting to
 * a flag string, sets the plugin version and capture directory, and turns on grouping of writes in
 * transactions. Capture.None returns before anything is configured.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.IO;

namespace Networker.RestApi.Services
{
    internal class CaptureService
    {
        private readonly string PluginVersion;

        internal CaptureService(string pluginVersion)
        {
            this.PluginVersion = pluginVersion;
        }

        public void InitializeCaptureUtil(Capture capture, string CapturePath)
        {
            if (capture == Capture.None) {
                return;
            }
            string captureFlag;
            switch(capture)
            {
                case Capture.Capture:
                    captureFlag = "capture";
                    Logger.LogDebug("Networker: setting Capture Flag to {0} based on Capture setting", "capture");
                    break;
                case Capture.Playback:
                    captureFlag = "playback";
                    Logger.LogDebug("Networker: setting Capture Flag to {0} based on PlaybackCapture setting", "playback");
                    break;
                // Any other Capture value still configures the utility, with an empty flag.
                default:
                    captureFlag = String.Empty;
                    break;
            }
          
            CaptureUtil.SetPluginVersion(PluginVersion, "26E34708");
            // Created when missing so the utility has a directory to write into.
            if (!Directory.Exists(CapturePath)) {
                Directory.CreateDirectory(CapturePath); 
            }
            CaptureUtil.SetCaptureDirectory(CapturePath);
            CaptureUtil.SetCaptureFlag(captureFlag);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }
    }
}
