using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Application.Services;
using Selrifen.DataCollection.Application.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Common.Exceptions;
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Xunit;

namespace Selrifen.DataCollection.Pipeline.Tests;

public class ApplicationTests
{
    private sealed class Steps : IGetServerPropertiesStep, ISetServerVersionStep, IStorageCollectionStep, IStorageCollectionSetupStep,
        IStorageCollectionCommitStep, IDataCollectionSummaryCommitStep, IStorageCollectionSetLastSuccessfulStorageUpdateStep
    {
        public List<string> Ran { get; } = new();
        public bool? CommittedSnapshotFile;
        public int SummaryRequestId;

        Task<IEnumerable<IServerModelProperty>> IGetServerPropertiesStep.Run(string connector, string serverName, CancellationToken cancellationToken)
        {
            Ran.Add("properties");
            return Task.FromResult(Enumerable.Empty<IServerModelProperty>());
        }

        Task ISetServerVersionStep.Run(CancellationToken cancellationToken) { Ran.Add("version"); return Task.CompletedTask; }
        Task IStorageCollectionStep.Run(IEnumerable<IServerModelProperty> serverProperties, CancellationToken cancellationToken) { Ran.Add("collect"); return Task.CompletedTask; }
        Task IStorageCollectionSetupStep.Run(CancellationToken cancellationToken) { Ran.Add("setup"); return Task.CompletedTask; }
        Task IStorageCollectionSetLastSuccessfulStorageUpdateStep.Run(CancellationToken cancellationToken) { Ran.Add("lastsuccessful"); return Task.CompletedTask; }

        Task IStorageCollectionCommitStep.Run(CancellationToken cancellationToken, bool useSnapshotFile)
        {
            Ran.Add("commit");
            CommittedSnapshotFile = useSnapshotFile;
            return Task.CompletedTask;
        }

        Task IDataCollectionSummaryCommitStep.Run(int requestId, string serverName, CancellationToken cancellationToken)
        {
            Ran.Add("summary");
            SummaryRequestId = requestId;
            return Task.CompletedTask;
        }
    }

    private static (StorageDataCollectionService Service, Steps Steps, IConfiguration Configuration) Service(Dictionary<string, string> settings)
    {
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
        var steps = new Steps();
        var service = new StorageDataCollectionService(NullLogger<StorageDataCollectionService>.Instance, configuration,
            steps, steps, steps, steps, steps, steps, steps);
        return (service, steps, configuration);
    }

    [Fact]
    public async Task ASnapshotFileIsCommittedWithoutCollectingFromTheDevice()
    {
        var (service, steps, configuration) = Service(new Dictionary<string, string>
        {
            ["SnapshotFile"] = "beupdate-20260305-090709_x.db",
            ["SnapshotBasePath"] = "snapshots",
            ["Connector"] = "EMCUnity",
            ["ConnectorServerName"] = "unity-1",
            ["DataCollectionType"] = "Storage",
            ["RequestId"] = "17",
        });

        await service.RunUpdate(CancellationToken.None);

        Assert.Equal(Path.Combine("..", "snapshots", "EMCUnity", "unity-1", "Storage", "beupdate-20260305-090709_x.db"),
            configuration["SnapshotFilePath"]);
        Assert.DoesNotContain("properties", steps.Ran);
        Assert.DoesNotContain("collect", steps.Ran);
        Assert.True(steps.CommittedSnapshotFile);
        Assert.Equal(17, steps.SummaryRequestId);
        Assert.Contains("version", steps.Ran);
        Assert.Contains("lastsuccessful", steps.Ran);
    }

    [Fact]
    public async Task AFreshRunCollectsBeforeItCommits()
    {
        var (service, steps, _) = Service(new Dictionary<string, string>
        {
            ["Connector"] = "EMCUnity",
            ["ConnectorServerName"] = "unity-1",
        });

        await service.RunUpdate(CancellationToken.None);

        Assert.True(steps.Ran.IndexOf("properties") < steps.Ran.IndexOf("collect"));
        Assert.True(steps.Ran.IndexOf("collect") < steps.Ran.IndexOf("commit"));
        Assert.False(steps.CommittedSnapshotFile);
    }

    [Fact]
    public async Task TheBasicsLicenceRunsNoStorageCollection()
    {
        var (service, steps, _) = Service(new Dictionary<string, string> { ["LicenseSKU"] = "CVPCXU" });

        var error = await Assert.ThrowsAsync<Exception>(() => service.RunUpdate(CancellationToken.None));

        Assert.Equal("Selrifen Basics does not support this update type.", error.Message);
        Assert.Empty(steps.Ran);
    }

    [Theory]
    [InlineData(new string[0], "There is no license to validate.")]
    [InlineData(new[] { "not a licence key" }, "Invalid license.")]
    public async Task WithoutAUsableLicenceTheCollectionIsRefusedWithTheReasons(string[] keys, string reason)
    {
        var licences = new Answer<GetProductLicensesQuery, IEnumerable<ProductLicense>>(
            _ => keys.Select(k => new ProductLicense { License = k }).ToList());
        var services = new ServiceCollection();
        services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(ApplicationTests).Assembly));
        services.AddSingleton<IRequestHandler<GetProductLicensesQuery, IEnumerable<ProductLicense>>>(licences);
        using var provider = services.BuildServiceProvider();
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["ServerName"] = "db-host", ["DatabaseName"] = "Selrifen", ["Instance"] = "",
        }).Build();
        var service = new LicenseService(NullLogger<LicenseService>.Instance, configuration, provider.GetRequiredService<IMediator>());

        var error = await Assert.ThrowsAsync<NoValidLicenseFoundException>(() => service.GetValidLicenseSkuIfAny(CancellationToken.None));

        Assert.Equal(new[] { reason }, error.Errors);
        Assert.Single(licences.Received);
    }

    [Fact]
    public async Task TheTimeoutWatcherCancelsAfterTheGivenSeconds()
    {
        var watcher = new TimeoutWatcher(NullLogger.Instance, 0.3);
        Assert.False(watcher.CancellationToken.IsCancellationRequested);

        await Task.Delay(TimeSpan.FromSeconds(2));

        Assert.True(watcher.CancellationToken.IsCancellationRequested);
    }

    [Fact]
    public async Task TheServersPluginPropertiesAndTimeZoneReachTheConnector()
    {
        var properties = new Answer<GetServerPropertiesQuery, ServerProperties>(_ => new ServerProperties
        {
            PluginProperties = "<PluginProperties><Property propid=\"ApiUrlPort\" value=\"8443\"/><Property propid=\"UserName\" value=\"admin\"/></PluginProperties>",
            ZoneInfoName = "UTC",
            TimeZoneName = "Coordinated Universal Time",
            StandardBias = -60,
            TimeZoneDotNetName = "UTC",
        });
        var services = new ServiceCollection();
        services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(ApplicationTests).Assembly));
        services.AddSingleton<IRequestHandler<GetServerPropertiesQuery, ServerProperties>>(properties);
        using var provider = services.BuildServiceProvider();
        var step = new GetServerPropertiesStep(NullLogger<GetServerPropertiesStep>.Instance, provider.GetRequiredService<IMediator>());

        var result = (await step.Run("EMCUnity", "unity-1", CancellationToken.None)).ToList();

        var query = Assert.Single(properties.Received);
        Assert.Equal(("EMCUnity", "unity-1"), (query.Connector, query.ServerName));
        Assert.Equal(new[] { "ApiUrlPort=8443", "UserName=admin", "Server=unity-1", "TimeZoneName=Coordinated Universal Time", "StandardBias=-60", "TimeZoneDotNetName=UTC" },
            result.Select(p => p.propid + "=" + p.value));
    }
}
