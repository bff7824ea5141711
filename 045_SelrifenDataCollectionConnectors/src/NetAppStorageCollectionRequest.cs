/*
 * Holds one storage collection run's server id, NetApp plugin settings and database context, and
 * reports whether that plugin is in capture or playback mode.
 */
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.TempContainer1.Domain;
using NetApp;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra
{
    public class NetAppStorageCollectionRequest : IStorageCollectionRequest
    {
        public int ServerId { get; set; }
        public NetAppPlugin? Connector { get; set; }
        public ITempContainer1DatabaseContext DatabaseContext { get; set; }

        /// <summary>
        /// Both mode checks return false when Connector is null, because the null-conditional
        /// yields a null mode that equals neither enum value.
        /// </summary>
        public bool IsCapture()
        {
            return Connector?.CaptureMode == Capture.Capture.Capture;
        }

        public bool IsPlayback()
        {
            return Connector?.CaptureMode == Capture.Capture.Playback;
        }
    }
}
