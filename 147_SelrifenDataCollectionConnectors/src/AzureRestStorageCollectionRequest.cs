/*
 * Wraps an AzureRestPlugin connector and a server id as a storage collection request, and reports
 * whether the connector's CaptureMode is set to Capture or to Playback.
 */
using Selrifen.Capture;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using AzureREST;
using CaptureEnum = Selrifen.Capture.Capture;

namespace Selrifen.DataCollection.Connectors.AzureREST.Infra
{
    public class AzureRestStorageCollectionRequest : IStorageCollectionRequest
    {
        public int ServerId { get; set; }
        public required AzureRestPlugin Connector { get; init; }

        public bool IsCapture()
            => Connector.CaptureMode == CaptureEnum.Capture;

        public bool IsPlayback()
            => Connector.CaptureMode == CaptureEnum.Playback;
    }
}
