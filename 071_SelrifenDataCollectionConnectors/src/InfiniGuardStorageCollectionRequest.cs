/*
 * Carries the server id, database context and connector for one storage collection run, and
 * reports whether the connector is set to capture or to play back.
 */
using Selrifen.Capture;
using CaptureMode = Selrifen.Capture.Capture;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.TempContainer1.Domain;
using InfiniGuard;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra;

public class InfiniGuardStorageCollectionRequest : IStorageCollectionRequest
{
    public int ServerId { get; set; }
    public ITempContainer1DatabaseContext DatabaseContext { get; set; } = null!;
    public InfiniGuardPlugin? Connector { get; set; }
    /// <summary>
    /// With no connector, both IsCapture and IsPlayback return false.
    /// </summary>
    public bool IsCapture() => Connector?.CaptureMode == CaptureMode.Capture;
    public bool IsPlayback() => Connector?.CaptureMode == CaptureMode.Playback;

}
