/*
 * Holds what the API client is built from: client id, credentials, base URL, a capture mode with
 * name and path, plugin version, and page size as text.
 */
using System;
using Selrifen.Capture;

namespace DataProtector.Api.Models
{
    public class RestApiProperties
    {
        public string ClientId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string BaseUrl { get; set; }
        public Selrifen.Capture.Capture Capture { get; set; }
        public string CaptureName { get; set; }
        public string CapturePath { get; set; }
        public string PluginVersion { get; set; }
        public string PageSize { get; set; }



        internal Boolean IsCapture() => Capture == Selrifen.Capture.Capture.Capture;

        internal Boolean IsPlayback() => Capture == Selrifen.Capture.Capture.Playback;

        /// <summary>
        /// True for either mode, false for any other Capture value.
        /// </summary>
        internal Boolean IsCaptureOrPlayback() => IsCapture() || IsPlayback();
    }
}
