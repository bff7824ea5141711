using EMCUnity;
using Selrifen.DataCollection.Connectors.EMCUnity.Infra;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;
using Xunit;

namespace Selrifen.DataCollection.Connectors.Tests;

public class EMCUnityTests
{
    /// <summary>
    /// The Unity handler logs in (session cookie and CSRF token), reads the system, its capacity and its pools, and
    /// writes a system unit and a pool unit with their attributes into the snapshot.
    /// </summary>
    [Fact]
    public async Task StorageCollectionWritesSystemAndPoolUnits()
    {
        using var connector = new Connector("emcunity", typeof(EMCUnityStorageCollectionRequest));

        await connector.Mediator.Send(new EMCUnityStorageCollectionRequest
        {
            ServerId = 7,
            Connector = new EMCUnityPlugin
            {
                Server = "127.0.0.1",
                ApiUrlPort = connector.Port,
                Username = "admin",
                Password = "secret",
                ApiPageSize = 100,
                ApiMaxParallelism = 2,
                ApiRetryTimeOutSeconds = 1,
            },
        });

        var units = (await connector.Mediator.Send(new GetStorageUnitsQuery())).OrderBy(u => u.Capacity).ToList();
        Assert.Equal(new long?[] { 800, 1000 }, units.Select(u => u.Capacity));
        Assert.Equal(new long?[] { 500, 600 }, units.Select(u => u.Used));
        Assert.All(units, u => Assert.Equal(7, u.ServerId));

        var attributes = (await connector.Mediator.Send(new GetStorageUnitAttributesQuery())).ToList();
        Assert.Contains(attributes, a => a.StorageUnitKey == units[1].StorageUnitKey && a.Value == "SN-1");
        Assert.Contains(attributes, a => a.StorageUnitKey == units[0].StorageUnitKey && a.Value == "pool_1");
        Assert.Equal("5.3.0", await connector.Mediator.Send(new GetMiscellaneousValueQuery { Key = "serverversion" }));
    }
}
