/*
 * Registers the data mover's services and stores the configuration in the static ConfigParamBLL
 * holder before any service is resolved.
 */
using Selrifen.DataMover.Api.Services;
using Selrifen.DataMover.Api.Services.BLL;
using Selrifen.DataMover.Api.Services.Contracts;

namespace Selrifen.DataMover.Api;

public static class DependencyInjectionExtensions
{
    public static void ConfigureDependencies(this IServiceCollection services, IConfiguration configuration)
    {
        ConfigParamBLL.Configuration = configuration;
        // RdcBLL and the file service live for the whole app, while the registration and query
        // services are created once per request scope.
        services.AddSingleton<RdcBLL>();
        services.AddScoped<IRegistrationService, RegistrationService>();
        services.AddScoped<IQueryService, QueryService>();
        services.AddSingleton<IFileService, FileService>();
    }
}
