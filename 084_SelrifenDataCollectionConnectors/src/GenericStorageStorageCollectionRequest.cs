/*
 * Carries a server id, plugin connector and database context for a storage collection, and reports
 * the connector's capture or playback mode.
 */
using System.ComponentModel.DataAnnotations;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;

namespace Selrifen.DataCollection.Connectors.GenericStorage.Infra;

public class GenericStorageStorageCollectionRequest : IStorageCollectionRequest
{
    public int ServerId { get; set; }
    public global::GenericStorage.GenericStoragePlugin Connector { get; set; }
    public TempContainer1.Domain.ITempContainer1DatabaseContext DatabaseContext { get; set; }

    /// <summary>
    /// A null Connector makes the lifted comparison false, so both IsCapture and IsPlayback then
    /// return false.
    /// </summary>
    public bool IsCapture()
    {
        return this.Connector?.CaptureMode == Selrifen.Capture.Capture.Capture;
    }

    public bool IsPlayback()
    {
        return this.Connector?.CaptureMode == Selrifen.Capture.Capture.Playback;
    }
}
