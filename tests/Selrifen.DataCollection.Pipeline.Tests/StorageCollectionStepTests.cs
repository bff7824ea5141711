using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Selrifen.DataCollection.Application.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Connectors;
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Xunit;

namespace Selrifen.DataCollection.Pipeline.Tests;

public class StorageCollectionStepTests
{
    private sealed class Request : IStorageCollectionRequest
    {
        public int ServerId { get; set; }
        public bool Capture { get; init; }
        public bool Playback { get; init; }
        public bool IsPlayback() => Playback;
        public bool IsCapture() => Capture;
    }

    private sealed class RequestFactory : IStorageCollectionRequestFactory
    {
        public Request Made { get; private set; }
        public string Product { get; private set; }

        public IStorageCollectionRequest GetStorageCollectionRequest(string productName, IEnumerable<IServerModelProperty> serverProperties)
        {
            Product = productName;
            return Made = new Request
            {
                Capture = serverProperties.Any(p => p.propid == "CaptureMode" && p.value == "capture"),
                Playback = serverProperties.Any(p => p.propid == "CaptureMode" && p.value == "playback"),
            };
        }
    }

    private static (StorageCollectionStep Step, RequestFactory Factory, Received<Request> Sent, IConfiguration Configuration, string Root) Step(string connector)
    {
        var root = Path.Combine(Path.GetTempPath(), "storage-step-" + Guid.NewGuid().ToString("N"), "work");
        Directory.CreateDirectory(root);
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["Connector"] = connector,
            ["ConnectorServerName"] = "unity-1",
            ["DataCollectionType"] = "Storage",
            ["ToDate"] = "2026-03-05 21:07:09",
            ["SnapshotBasePath"] = Path.Combine(root, "snapshots"),
        }).Build();
        var sent = new Received<Request>();
        var services = new ServiceCollection();
        services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(StorageCollectionStepTests).Assembly));
        services.AddSingleton<IRequestHandler<GetServerByNameQuery, Server>>(new Answer<GetServerByNameQuery, Server>(q => new Server { Id = 42, Name = q.Name }));
        services.AddSingleton<IRequestHandler<Request>>(sent);
        var factory = new RequestFactory();
        var step = new StorageCollectionStep(NullLogger<StorageCollectionStep>.Instance, configuration,
            services.BuildServiceProvider().GetRequiredService<IMediator>(), null, factory);
        return (step, factory, sent, configuration, root);
    }

    [Fact]
    public async Task TheConnectorsRequestGoesOutForTheServerWithTheSnapshotAndCaptureFilesNamed()
    {
        var (step, factory, sent, configuration, root) = Step("EMCUnity");

        await step.Run([new ServerModelProperty { propid = "CaptureMode", value = "capture" }], CancellationToken.None);

        Assert.Equal("EMCUnity", factory.Product);
        Assert.Equal(42, Assert.Single(sent.Requests).ServerId);
        var folder = Path.Combine(root, "snapshots", "EMCUnity", "unity-1", "Storage");
        Assert.True(Directory.Exists(folder));
        Assert.Equal(folder, Path.GetDirectoryName(configuration["SnapshotFilePath"]));
        Assert.StartsWith("beupdate-20260305-090709_", Path.GetFileName(configuration["SnapshotFilePath"]));
        Assert.StartsWith("capture-20260305-090709_", Path.GetFileName(configuration["CaptureFilePath"]));
        Assert.Equal((bool.TrueString, bool.FalseString), (configuration["Capture"], configuration["Playback"]));
        Directory.Delete(Path.GetDirectoryName(root), true);
    }

    [Fact]
    public async Task PlaybackReadsTheNewestFileACaptureRunLeft()
    {
        var (step, _, _, configuration, root) = Step("EMCUnity");
        var folder = Path.Combine(root, "snapshots", "EMCUnity", "unity-1", "Storage");
        Directory.CreateDirectory(folder);
        var older = Path.Combine(folder, "capture-20260304-090709_a.db");
        var newer = Path.Combine(folder, "capture-20260305-090709_b.db");
        File.WriteAllText(older, "");
        File.SetLastWriteTimeUtc(older, DateTime.UtcNow.AddDays(-1));
        File.WriteAllText(newer, "");

        await step.Run([new ServerModelProperty { propid = "CaptureMode", value = "playback" }], CancellationToken.None);

        Assert.Equal(newer, configuration["CaptureFilePath"]);
        Directory.Delete(Path.GetDirectoryName(root), true);
    }

    [Fact]
    public async Task AConnectorWithoutStorageCollectionIsRefused()
    {
        var (step, factory, sent, _, root) = Step("NoSuchConnector");

        var error = await Assert.ThrowsAsync<InvalidOperationException>(() => step.Run([], CancellationToken.None));

        Assert.Equal("Connector NoSuchConnector does not implement IStorageCollector", error.Message);
        Assert.Null(factory.Made);
        Assert.Empty(sent.Requests);
        Directory.Delete(Path.GetDirectoryName(root), true);
    }
}
