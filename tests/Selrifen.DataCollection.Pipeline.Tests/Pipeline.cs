using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Selrifen.DataCollection.Pipeline.Tests;

/// <summary>
/// The container the collection runs in, as far as the built parts go: configuration in memory, logging, MediatR
/// over the snapshot (TempContainer1) and capture (TempContainer2) handlers, and each part's registrations.
/// A test adds its own handlers for what lives in the central database.
/// </summary>
internal sealed class Pipeline : IDisposable
{
    public string Folder { get; } = Path.Combine(Path.GetTempPath(), "pipeline-tests-" + Guid.NewGuid().ToString("N"));
    public IConfiguration Configuration { get; }
    public ServiceProvider Services { get; }
    public IMediator Mediator => Services.GetRequiredService<IMediator>();

    public Pipeline(Dictionary<string, string> settings = null, Action<IServiceCollection> configure = null)
    {
        Directory.CreateDirectory(Folder);
        var values = new Dictionary<string, string>
        {
            ["SnapshotFilePath"] = Path.Combine(Folder, "beupdate.db"),
            ["CaptureFilePath"] = Path.Combine(Folder, "capture.db"),
        };
        foreach (var setting in settings ?? new Dictionary<string, string>())
        {
            values[setting.Key] = setting.Value;
        }

        Configuration = new ConfigurationBuilder().AddInMemoryCollection(values).Build();
        var services = new ServiceCollection();
        services.AddSingleton(Configuration);
        services.AddLogging();
        services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblies(
            typeof(TempContainer1.Infra.IoC.DependencyContainer).Assembly,
            typeof(TempContainer2.Infra.IoC.DependencyContainer).Assembly));
        TempContainer1.Infra.IoC.DependencyContainer.RegisterServices(services);
        TempContainer2.Infra.IoC.DependencyContainer.RegisterServices(services);
        configure?.Invoke(services);
        Services = services.BuildServiceProvider();
    }

    public void Dispose()
    {
        Services.Dispose();
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}

/// <summary>
/// A central-database request answered by the test: records what it was sent and returns the given answer.
/// </summary>
internal sealed class Answer<TRequest, TResponse> : IRequestHandler<TRequest, TResponse>
    where TRequest : IRequest<TResponse>
{
    private readonly Func<TRequest, TResponse> _answer;
    public List<TRequest> Received { get; } = new();

    public Answer(Func<TRequest, TResponse> answer) => _answer = answer;

    public Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken)
    {
        Received.Add(request);
        return Task.FromResult(_answer(request));
    }
}

internal sealed class Received<TRequest> : IRequestHandler<TRequest>
    where TRequest : IRequest
{
    public List<TRequest> Requests { get; } = new();

    public Task Handle(TRequest request, CancellationToken cancellationToken)
    {
        Requests.Add(request);
        return Task.CompletedTask;
    }
}
