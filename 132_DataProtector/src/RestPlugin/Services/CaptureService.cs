/*
 * Prepares the shared capture utility for capture or playback runs from the plugin's Capture
 * setting. The call is skipped for Capture.None. Otherwise it fixes the mode flag, registers the
 * plugin version, makes sure the capture directory exists and turns on grouped writes, in that
 * order.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System.IO;

namespace DataProtector.RestPlugin.Services
{
    internal class CaptureService
    {
        private readonly string PluginVersion;

        internal CaptureService(string pluginVersion)
        {
            PluginVersion = pluginVersion;
        }

        public void InitializeCaptureUtil(Capture capture, string CapturePath)
        {
            // None returns before anything global is touched, so capture state stays as it was.
            if (capture == Capture.None) return;

            // Any Capture value other than Capture or Playback leaves this empty, and the empty
            // flag is still passed on below.
            var captureString = "";
            switch (capture)
            {
                case Capture.Capture:
                    captureString = "capture";
                    Logger.LogDebug("HP Data Protector: setting Capture Flag to {0} based on Capture setting", captureString);
                    break;
                case Capture.Playback:
                    captureString = "playback";
                    Logger.LogDebug("HP Data Protector: setting Capture Flag to {0} based on PlaybackCapture setting", captureString);
                    break;
                default:
                    break;
            }

            CaptureUtil.SetPluginVersion(PluginVersion, "26E34708"); //For Capture/Playback

            //Set Capture directory only if it doesn't already exist
            if (!Directory.Exists(CapturePath)) Directory.CreateDirectory(CapturePath);

            CaptureUtil.SetCaptureDirectory(CapturePath);
            CaptureUtil.SetCaptureFlag(captureString);
            // This applies to the default CaptureUtil instance, which is fetched without a capture
            // name.
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }
    }
}
