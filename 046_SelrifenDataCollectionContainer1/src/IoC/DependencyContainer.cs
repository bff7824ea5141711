/*
 * Registers the database context and the REST SQL file parser as singletons, so one
 * DatabaseContext, with its static log flag, serves the whole container.
 */
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Infra.Data;
using Microsoft.Extensions.DependencyInjection;

namespace Selrifen.DataCollection.Container1.Infra.IoC
{
    public class DependencyContainer
    {
        public static void RegisterServices(IServiceCollection services)
        {
            services.AddSingleton<IContainer1DatabaseContext, DatabaseContext>();
            services.AddSingleton<IRestSqlFileParser, RestSqlFileParser>();
        }
    }
}
