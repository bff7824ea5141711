/*
 * Connection and capture settings for the REST client: credentials, base URL, plugin version and
 * where captures go. IsCapture and IsPlayback test CaptureMode against the Capture enum, so any
 * other mode makes both return false.
 */
using Selrifen.Capture;

namespace Networker.RestApi.Models
{
    public class RestApiProperties
    {        
        public string Username { get; set; }

        public string Password { get; set; }

        public string BaseUrl { get; set; }

        public Capture CaptureMode { get; set; }

        public string CaptureName { get; set; }

        public string CapturePath { get; set; }

        public string PluginVersion { get; set; }

        internal bool IsCapture()
        {
            return CaptureMode == Capture.Capture;
        }

        internal bool IsPlayback()
        {
            return CaptureMode == Capture.Playback;
        }
    }
}
