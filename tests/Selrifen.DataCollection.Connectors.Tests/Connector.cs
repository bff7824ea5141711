using System.Diagnostics;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Selrifen.DataCollection.Connectors.Tests;

/// <summary>
/// A connector run as the collection makes it: configuration in memory, MediatR over the snapshot (TempContainer1),
/// capture (TempContainer2) and connector handlers, 013's registrations (REST clients), and the vendor answered by
/// HttpStub from TestData/&lt;vendor&gt;/routes.txt.
/// </summary>
internal sealed class Connector : IDisposable
{
    private static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
    private static readonly string Configuration = Path.GetFileName(TestDir);
    private readonly Process _stub;

    public string Folder { get; } = Path.Combine(Path.GetTempPath(), "connector-tests-" + Guid.NewGuid().ToString("N"));
    public ServiceProvider Services { get; }
    public IMediator Mediator => Services.GetRequiredService<IMediator>();
    public int Port { get; }

    public Connector(string vendor, Type handlerAssemblyType)
    {
        Directory.CreateDirectory(Folder);
        _stub = Process.Start(new ProcessStartInfo("dotnet",
            $"\"{Path.Combine(FindRoot(), "stubs", "HttpStub", "bin", Configuration, "HttpStub.dll")}\" --folder \"{Path.Combine(TestDir, "TestData", vendor)}\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        });
        string line;
        while ((line = _stub.StandardOutput.ReadLine()) != null && !line.StartsWith("Listening on ")) { }
        Port = new Uri(line?.Substring("Listening on ".Length) ?? throw new InvalidOperationException("HttpStub did not start")).Port;

        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["SnapshotFilePath"] = Path.Combine(Folder, "beupdate.db"),
            ["CaptureFilePath"] = Path.Combine(Folder, "capture.db"),
        }).Build();
        var services = new ServiceCollection();
        services.AddSingleton<IConfiguration>(configuration);
        services.AddLogging();
        services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblies(
            typeof(TempContainer1.Infra.IoC.DependencyContainer).Assembly,
            typeof(TempContainer2.Infra.IoC.DependencyContainer).Assembly,
            handlerAssemblyType.Assembly));
        TempContainer1.Infra.IoC.DependencyContainer.RegisterServices(services);
        TempContainer2.Infra.IoC.DependencyContainer.RegisterServices(services);
        Connectors.IoC.DependencyContainer.RegisterServices(services);
        Services = services.BuildServiceProvider();
    }

    private static string FindRoot()
    {
        var dir = new DirectoryInfo(TestDir);
        while (!File.Exists(Path.Combine(dir.FullName, "Selrifen.sln")))
            dir = dir.Parent;
        return dir.FullName;
    }

    public void Dispose()
    {
        Services.Dispose();
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        try { _stub.Kill(); } catch (InvalidOperationException) { }
        _stub.Dispose();
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
