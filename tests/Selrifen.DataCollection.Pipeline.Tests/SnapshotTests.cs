using System.Data;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Selrifen.DataCollection.Application.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Container1.Domain.Commands;
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;
using Selrifen.DataCollection.TempContainer2.Domain.Commands;
using Selrifen.DataCollection.TempContainer2.Domain.Queries;
using Selrifen.ManagedAPI;
using Xunit;

namespace Selrifen.DataCollection.Pipeline.Tests;

public class SnapshotTests
{
    private static readonly Guid PoolKey = Guid.NewGuid();
    private static readonly Guid SystemKey = Guid.NewGuid();
    private static readonly long Pulled = new DateTime(2026, 3, 5, 21, 7, 9, DateTimeKind.Utc).ToSelrifenDate();

    private static async Task WriteSnapshot(IMediator mediator)
    {
        await mediator.Send(new InsertStorageUnitsCommand
        {
            StorageUnits =
            [
                new StorageUnit { StorageUnitKey = SystemKey, ServerId = 7, Capacity = 1000, Used = 400, ObjectCount = 12, LastPulledDate = Pulled },
                new StorageUnit { StorageUnitKey = PoolKey, ServerId = 7, Capacity = 500, Used = null, ObjectCount = null, LastPulledDate = Pulled },
            ]
        });
        await mediator.Send(new InsertStorageUnitAttributesCommand
        {
            StorageUnitAttributes =
            [
                new StorageUnitAttribute { StorageUnitKey = SystemKey, Tier = 1, Name = "System", Value = "unity-1", IsAttribute = false, IsVisible = true },
                new StorageUnitAttribute { StorageUnitKey = PoolKey, Tier = 2, Name = "Storage Pool", Value = "pool-a", IsAttribute = true, IsVisible = false },
            ]
        });
        await mediator.Send(new InsertMiscellaneousValueCommand { Key = "serverversion", Value = "5.3.0" });
    }

    [Fact]
    public async Task SnapshotFileKeepsWhatTheConnectorWrote()
    {
        using var pipeline = new Pipeline();
        await WriteSnapshot(pipeline.Mediator);

        Assert.True(File.Exists(pipeline.Configuration["SnapshotFilePath"]));
        var units = (await pipeline.Mediator.Send(new GetStorageUnitsQuery())).OrderBy(u => u.Capacity).ToList();
        Assert.Equal(new[] { PoolKey, SystemKey }, units.Select(u => u.StorageUnitKey));
        Assert.Null(units[0].Used);
        Assert.Equal(400, units[1].Used);
        Assert.Equal(Pulled, units[1].LastPulledDate);

        var attributes = (await pipeline.Mediator.Send(new GetStorageUnitAttributesQuery())).OrderBy(a => a.Tier).ToList();
        Assert.Equal(new[] { "unity-1", "pool-a" }, attributes.Select(a => a.Value));
        Assert.True(attributes[1].IsAttribute);
        Assert.False(attributes[1].IsVisible);

        Assert.Equal("5.3.0", await pipeline.Mediator.Send(new GetMiscellaneousValueQuery { Key = "serverversion" }));
    }

    [Fact]
    public async Task CommitStepSendsTheSnapshotRowsToTheCentralDatabaseForTheNamedServer()
    {
        var server = new Answer<GetServerByNameQuery, Server>(q => new Server { Id = 42, Name = q.Name });
        var commit = new Received<InsertStorageUnitAndStorageUnitAttributesCommand>();
        using var pipeline = new Pipeline(
            new Dictionary<string, string> { ["ConnectorServerName"] = "unity-1" },
            services =>
            {
                services.AddSingleton<IRequestHandler<GetServerByNameQuery, Server>>(server);
                services.AddSingleton<IRequestHandler<InsertStorageUnitAndStorageUnitAttributesCommand>>(commit);
            });
        await WriteSnapshot(pipeline.Mediator);

        var step = new StorageCollectionCommitStep(NullLogger<StorageCollectionCommitStep>.Instance, pipeline.Configuration, pipeline.Mediator);
        await step.Run(CancellationToken.None, useSnapshotFile: true);

        Assert.Equal("unity-1", Assert.Single(server.Received).Name);
        var command = Assert.Single(commit.Requests);
        Assert.Equal(42, command.ServerId);
        Assert.Equal(new[] { "StorageUnitKey", "ServerId", "Capacity", "Used", "ObjectCount", "LastPulledDate" },
            command.StorageUnits.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.Equal(typeof(long), command.StorageUnits.Columns["Capacity"].DataType);
        var pool = command.StorageUnits.Rows.Cast<DataRow>().Single(r => (Guid)r["StorageUnitKey"] == PoolKey);
        Assert.Equal(DBNull.Value, pool["Used"]);
        Assert.Equal(new DateTime(2026, 3, 5, 21, 7, 9), (DateTime)pool["LastPulledDate"], TimeSpan.FromSeconds(1));
        var poolAttribute = command.StorageUnitAttributes.Rows.Cast<DataRow>().Single(r => (Guid)r["StorageUnitKey"] == PoolKey);
        Assert.Equal("pool-a", poolAttribute["Value"]);
        Assert.Equal(2, poolAttribute["Tier"]);
    }

    [Fact]
    public async Task CaptureCacheReplaysARecordedAnswerAndKnowsNothingElse()
    {
        using var pipeline = new Pipeline();
        await pipeline.Mediator.Send(new AddCacheCommand { Key = "k1", Value = "{\"pools\":[]}" });

        Assert.True(File.Exists(pipeline.Configuration["CaptureFilePath"]));
        Assert.Equal("{\"pools\":[]}", await pipeline.Mediator.Send(new TryGetCachedValueQuery { Key = "k1" }));
        Assert.Null(await pipeline.Mediator.Send(new TryGetCachedValueQuery { Key = "k2" }));
    }

    [Fact]
    public async Task SummaryCommitRenumbersSummariesAndDropsResourcesWithoutOne()
    {
        var commit = new Received<InsertDataCollectionSummaryAndResourcesCollectedCommand>();
        using var pipeline = new Pipeline(configure: services =>
            services.AddSingleton<IRequestHandler<InsertDataCollectionSummaryAndResourcesCollectedCommand>>(commit));
        var step = new DataCollectionSummaryCommitStep(NullLogger<DataCollectionSummaryCommitStep>.Instance, pipeline.Mediator);

        // A snapshot without summaries commits nothing.
        await pipeline.Mediator.Send(new InsertStorageUnitsCommand { StorageUnits = [] });
        await step.Run(17, "aws-1", CancellationToken.None);
        Assert.Empty(commit.Requests);

        foreach (var (key, region) in new[] { ("acct-1/eu-west-1", "eu-west-1"), ("acct-1/us-east-1", "us-east-1") })
        {
            await pipeline.Mediator.Send(new InsertDataCollectionSummaryCommand
            {
                DataCollectionSummaryKey = key, AccessType = "AssumeRole", AccessCredentials = "role", AccountId = "acct-1",
                AccountAlias = "prod", Region = region, BackupProduct = "AwsNative", CollectionType = "Storage", CollectionStatus = "Success",
            });
        }
        await pipeline.Mediator.Send(new InsertResourcesCollectedCommand { DataCollectionSummaryKey = "acct-1/us-east-1", ResourceType = "S3Bucket", ResourcesCollected = 3, CollectionStatus = "Success" });
        await pipeline.Mediator.Send(new InsertResourcesCollectedCommand { DataCollectionSummaryKey = "acct-9/none", ResourceType = "S3Bucket", ResourcesCollected = 5, CollectionStatus = "Success" });

        await step.Run(17, "aws-1", CancellationToken.None);

        var command = Assert.Single(commit.Requests);
        Assert.Equal((17, "aws-1"), (command.RequestId, command.ServerName));
        var summaries = command.Summaries.Rows.Cast<DataRow>().ToDictionary(r => (string)r["Region"], r => (int)r["SummaryKey"]);
        Assert.Equal(new[] { 1, 2 }, summaries.Values.OrderBy(k => k));
        var resource = Assert.Single(command.ResourcesCollected.Rows.Cast<DataRow>());
        Assert.Equal(summaries["us-east-1"], resource["SummaryKey"]);
        Assert.Equal(3L, resource["ResourcesCollected"]);
    }
}
