using DataDomain;
using Selrifen.DataCollection.Connectors.DataDomain.Infra;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;
using Xunit;

namespace Selrifen.DataCollection.Connectors.Tests;

public class DataDomainTests
{
    /// <summary>
    /// The DataDomain handler takes a token, reads the system and its MTrees, and writes the appliance unit and one
    /// unit per MTree (logical and physical usage from the MTree's own capacity details) into the snapshot.
    /// </summary>
    [Fact]
    public async Task StorageCollectionWritesApplianceAndMTreeUnits()
    {
        using var connector = new Connector("datadomain", typeof(DataDomainStorageCollectionRequest));

        await connector.Mediator.Send(new DataDomainStorageCollectionRequest
        {
            ServerId = 3,
            Connector = new DataDomainPlugin
            {
                Server = "127.0.0.1",
                ApiUrlPort = connector.Port,
                REST_Username = "sysadmin",
                REST_Password = "secret",
                ApiPageSize = 100,
                ApiMaxParallelism = 2,
                ApiRetryTimeOutSeconds = 1,
            },
        });

        var units = (await connector.Mediator.Send(new GetStorageUnitsQuery())).ToList();
        var appliance = Assert.Single(units, u => u.Capacity == 9000);
        Assert.Equal(3000, appliance.Used);
        var mtree = Assert.Single(units, u => u.Capacity == -1);
        Assert.Equal(1250, mtree.Used);
        Assert.Equal(2, units.Count);

        var attributes = (await connector.Mediator.Send(new GetStorageUnitAttributesQuery())).ToList();
        Assert.Contains(attributes, a => a.StorageUnitKey == appliance.StorageUnitKey && a.Value == "DD-SN-1");
        Assert.Contains(attributes, a => a.StorageUnitKey == mtree.StorageUnitKey && a.Value == "/data/col1/backup");
    }

    /// <summary>
    /// The handler's requests run no more at once than its semaphore (ApiMaxParallelism) lets them.
    /// </summary>
    [Fact]
    public async Task RequestsRunNoMoreAtOnceThanTheSemaphoreLets()
    {
        int running = 0, most = 0;
        var gate = new object();
        Func<Task> request = async () =>
        {
            int now = Interlocked.Increment(ref running);
            lock (gate)
                most = Math.Max(most, now);
            await Task.Delay(100);
            Interlocked.Decrement(ref running);
        };

        await DataDomain.Infra.Common.Extensions.WhenAllWithMaxDegreeOfParallelism([request, request, request], new SemaphoreSlim(1));

        Assert.Equal(1, most);
    }
}
