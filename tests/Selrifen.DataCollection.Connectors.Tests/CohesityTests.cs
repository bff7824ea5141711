using Cohesity;
using Selrifen.DataCollection.Connectors.Cohesity.Infra;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;
using Xunit;

namespace Selrifen.DataCollection.Connectors.Tests;

public class CohesityTests
{
    /// <summary>
    /// The Cohesity handler logs in with a session, reads the cluster, its protection groups and storage domains
    /// (no tenants), and writes one unit each into the snapshot with the cluster's version.
    /// </summary>
    [Fact]
    public async Task StorageCollectionWritesClusterProtectionGroupAndStorageDomainUnits()
    {
        using var connector = new Connector("cohesity", typeof(CohesityStorageCollectionRequest));

        await connector.Mediator.Send(new CohesityStorageCollectionRequest
        {
            ServerId = 9,
            Connector = new Plugin
            {
                ApiHostName = $"http://127.0.0.1:{connector.Port}",
                Authentication = AuthenticationType.Session,
                UserName = "admin",
                Password = "secret",
                Domain = "LOCAL",
            },
        });

        var units = (await connector.Mediator.Send(new GetStorageUnitsQuery())).ToList();
        var cluster = Assert.Single(units, u => u.Capacity == 10000);
        Assert.Equal(4000, cluster.Used);
        Assert.Contains(units, u => u.Capacity == -1 && u.Used == 300);
        Assert.Contains(units, u => u.Capacity == -1 && u.Used == 700);
        Assert.Equal(3, units.Count);

        var attributes = (await connector.Mediator.Send(new GetStorageUnitAttributesQuery())).ToList();
        Assert.Contains(attributes, a => a.StorageUnitKey == cluster.StorageUnitKey && a.Value == "CH-1");
        Assert.Contains(attributes, a => a.Value == "pg-1");
        Assert.Equal("7.1.2", await connector.Mediator.Send(new GetMiscellaneousValueQuery { Key = "serverversion" }));
    }
}
