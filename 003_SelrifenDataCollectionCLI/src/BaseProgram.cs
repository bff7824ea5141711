using System.CommandLine;
using System.CommandLine.Builder;
using System.CommandLine.Hosting;
using System.CommandLine.Parsing;
using System.Reflection;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Selrifen.DataCollection.CLI.Commands;
using Selrifen.DataCollection.CLI.Configuration;
using Selrifen.DataCollection.Common;
using Serilog;
using Container1IoC = Selrifen.DataCollection.Container1.Infra.IoC.DependencyContainer;
using TempContainer1IoC = Selrifen.DataCollection.TempContainer1.Infra.IoC.DependencyContainer;
using TempContainer2IoC = Selrifen.DataCollection.TempContainer2.Infra.IoC.DependencyContainer;
using ConnectorsIoC = Selrifen.DataCollection.Connectors.IoC.DependencyContainer;
using ApplicationIoC = Selrifen.DataCollection.Infra.IoC.DependencyContainer;

namespace Selrifen.DataCollection.CLI;

/// <summary>
/// The command line and the host that Program.Main runs the new (non-legacy) collections in.
/// </summary>
public class BaseProgram
{
    /// <summary>
    /// The connectors build against RestSharp 107+ (112), the legacy plugins against 106; both ship beside the exe in
    /// RestSharp/&lt;major&gt;/ and each reference gets the copy of its own major version.
    /// </summary>
    protected static void ResolveRestSharpByVersion() =>
        AppDomain.CurrentDomain.AssemblyResolve += (_, args) =>
        {
            var name = new AssemblyName(args.Name);
            if (name.Name != "RestSharp")
                return null;
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RestSharp");
            string file = Path.Combine(folder, (name.Version?.Major ?? 112).ToString(), "RestSharp.dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        };

    protected static CommandLineBuilder BuildCommandLine() =>
        new CommandLineBuilder(new RootDataCollectionCommand());

    /// <summary>
    /// Settings come from appsettings.json, the environment and the installation's registry key DCS\Install (the
    /// database's ServerName, Instance, DatabaseName, DbAuthType, UserName, UserPassword and the DatabaseProvider the
    /// installer writes there); the raw arguments are not added as configuration (single-dash options such as "-sc"
    /// are not configuration switches), they are parsed by the command line, and the --db-* options given override
    /// the database settings.
    /// </summary>
    protected static IHostBuilder CreateHostBuilder(HostBuilderConfig config) =>
        Host.CreateDefaultBuilder()
            .ConfigureAppConfiguration((context, builder) =>
                builder.Add(new RegistryConfigurationSource(RegistryConfigurationSource.MakeRegistryKeyName("Install")))
                    .AddInMemoryCollection(DatabaseOptions(context.GetInvocationContext().ParseResult)))
            .ConfigureServices((context, services) =>
            {
                services.AddDataCollectionEnviromentConfig();
                services.AddSerilog(context);
                services.AddLogging(logging => logging.ClearProviders().AddSerilog(dispose: true));
                services.AddMediatR(configuration => configuration.RegisterServicesFromAssemblies(
                    typeof(Container1IoC).Assembly,
                    typeof(TempContainer1IoC).Assembly,
                    typeof(TempContainer2IoC).Assembly,
                    typeof(Connectors.EMCUnity.EMCUnityStorageCollectionRequestHandler).Assembly,
                    typeof(Connectors.DataDomain.DataDomainStorageCollectionRequestHandler).Assembly,
                    typeof(Connectors.PowerScaleOneFS.Infra.PowerScaleOneFSStorageCollectionRequestHandler).Assembly,
                    typeof(Connectors.NetApp.NetAppStorageCollectionRequestHandler).Assembly,
                    typeof(Connectors.Cohesity.CohesityStorageCollectionRequestHandler).Assembly,
                    typeof(Connectors.AzureREST.AzureRestStorageCollectionRequestHandler).Assembly,
                    typeof(Connectors.AWS.AWSStorageCollectionRequestHandler).Assembly,
                    typeof(Connectors.GenericStorage.Infra.GenericStorageStorageCollectionRequestHandler).Assembly,
                    typeof(Connectors.InfiniGuard.InfiniGuardStorageCollectionRequestHandler).Assembly));
                ApplicationIoC.RegisterServices(services);
                ConnectorsIoC.RegisterServices(services);
                Container1IoC.RegisterServices(services);
                TempContainer1IoC.RegisterServices(services);
                TempContainer2IoC.RegisterServices(services);
                services.AddTransient<RunStorageFrameworkDataCollectionCommand.RunStorageFrameworkDataCollectionCommandHandler>();
            });

    /// <summary>
    /// --db-server, --db-instance, --db-database, --db-user, --db-password → the database settings, each only when given.
    /// </summary>
    private static Dictionary<string, string> DatabaseOptions(ParseResult parseResult)
    {
        var keys = new Dictionary<string, string>
        {
            { "db-server", ConfigurationKeys.DatabaseServer },
            { "db-instance", ConfigurationKeys.DatabaseInstance },
            { "db-database", ConfigurationKeys.DatabaseName },
            { "db-user", ConfigurationKeys.DatabaseUser },
            { "db-password", ConfigurationKeys.DatabasePassword }
        };
        var settings = new Dictionary<string, string>();
        foreach (var option in parseResult.RootCommandResult.Command.Options.OfType<Option<string>>())
        {
            if (keys.TryGetValue(option.Name, out string key) && !string.IsNullOrEmpty(parseResult.GetValueForOption(option)))
                settings[key] = parseResult.GetValueForOption(option);
        }
        return settings;
    }
}
