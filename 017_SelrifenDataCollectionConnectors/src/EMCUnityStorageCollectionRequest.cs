/*
 * Carries the server id, plugin connector and database context for one storage collection run, and
 * reports capture or playback from the connector's mode.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.TempContainer1.Domain;
using MediatR;
using CaptureKind = Selrifen.Capture.Capture;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra
{
    public class EMCUnityStorageCollectionRequest : IStorageCollectionRequest, IRequest
    {
        public int ServerId { get; set; }

        public global::EMCUnity.EMCUnityPlugin Connector { get; set; }

        public ITempContainer1DatabaseContext DatabaseContext { get; set; }

        /// <summary>
        /// With no Connector set, both checks return false, because the null-conditional yields
        /// null, which equals neither mode.
        /// </summary>
        public bool IsCapture() => Connector?.CaptureMode == CaptureKind.Capture;

        public bool IsPlayback() => Connector?.CaptureMode == CaptureKind.Playback;
    }
}
