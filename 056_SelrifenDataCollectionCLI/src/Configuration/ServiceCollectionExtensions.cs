/*
 * Service registration helpers run during host setup. One derives the remote-collection flag from
 * the DatabaseProvider setting and writes it into configuration. The other builds the Serilog
 * logger from the parsed command line and installs it as the static Log.Logger.
 */
using Selrifen.DataCollection.CLI.Helpers;
using Selrifen.DataCollection.CLI.Logging;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

using Serilog;

using System.CommandLine.Hosting;
using Microsoft.Extensions.Configuration;

namespace Selrifen.DataCollection.CLI.Configuration;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddDataCollectionEnviromentConfig(this IServiceCollection services)
    {
        // Builds a separate provider from the registrations so far just to obtain configuration.
        var configuration = services.BuildServiceProvider().GetRequiredService<IConfiguration>();
        var isRemoteDataCollection = IsRunningAsRemoteDataCollection(configuration);
        SetIsRemoteDataCollecitonToConfiguration(configuration, isRemoteDataCollection);

        return services;
    }

    private static bool IsRunningAsRemoteDataCollection(IConfiguration configuration)
    {
        // The comparison ignores case, so RestSQL also counts; a missing setting gives false.
        return string.Equals(configuration["DatabaseProvider"], "restsql", StringComparison.InvariantCultureIgnoreCase);
    }

    private static void SetIsRemoteDataCollecitonToConfiguration(IConfiguration configuration, bool isRemoteDataCollection)
    {
        // Stored lowercase, either "true" or "false".
        configuration["IsRemoteDataCollection"] = isRemoteDataCollection.ToString().ToLower();
    }

    public static IServiceCollection AddSerilog(this IServiceCollection services, HostBuilderContext hostContext)
    {
        var context = hostContext.GetInvocationContext();
        var parseResult = context.ParseResult;
        Log.Logger = SerilogFactory.CreateLogger(
            services.BuildServiceProvider(),
            ParseResultHelper.Create(parseResult)).Logger;
        return services;
    }
}
