/*
 * Carries the server id, connector settings and database context for one AWS storage collection
 * run, and reports the connector's capture mode.
 */
using AwsNative;
using Selrifen.Capture;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.TempContainer1.Domain;
using MediatR;

namespace Selrifen.DataCollection.Connectors.AWS.Infra;

public class AWSStorageCollectionRequest : IStorageCollectionRequest
{
    public int ServerId { get; set; }
    public Plugin Connector { get; set; }

    public ITempContainer1DatabaseContext DatabaseContext { get; set; }

    public bool IsCapture()
    {
        return Connector?.CaptureMode == Capture.Capture.Capture;
    }
    /// <summary>
    /// A null Connector makes both checks false, so the handler validates credentials as for a live
    /// request.
    /// </summary>
    public bool IsPlayback()
    {
        return Connector?.CaptureMode == Capture.Capture.Playback;
    }
}
