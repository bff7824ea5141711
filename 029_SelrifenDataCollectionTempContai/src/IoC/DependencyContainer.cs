/*
 * Registers the database context as a singleton. One DatabaseContext then serves every handler,
 * and its configuration and loggers are resolved once.
 */
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Infra.Data;
using Microsoft.Extensions.DependencyInjection;

namespace Selrifen.DataCollection.TempContainer1.Infra.IoC
{
    public class DependencyContainer
    {
        public static void RegisterServices(IServiceCollection services)
        { 
            services.AddSingleton<ITempContainer1DatabaseContext, DatabaseContext>();
        }
    }
}
