/*
 * Carries the server id, connector settings and database context for one storage collection run,
 * and reports capture or playback mode from the connector's flags, treating a missing connector as
 * false.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.ManagedAPI;
using DataDomain;
using DataDomain.Common;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra;

public class DataDomainStorageCollectionRequest : IStorageCollectionRequest
{
    public int ServerId { get; set; }
    public DataDomainPlugin Connector { get; set; }
    public ITempContainer1DatabaseContext DatabaseContext { get; set; }

    public bool IsCapture()
    {
        return Connector?.CaptureSourceData ?? false;
    }

    public bool IsPlayback()
    {
        return Connector?.PlaybackCapture ?? false;
    }
}
