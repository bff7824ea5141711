/*
 * Registers the database context as a singleton, so every handler shares a single instance, its
 * lock and its state.
 */
using Selrifen.DataCollection.TempContainer2.Domain;
using Selrifen.DataCollection.TempContainer2.Infra.Data;
using Microsoft.Extensions.DependencyInjection;

namespace Selrifen.DataCollection.TempContainer2.Infra.IoC
{
    public class DependencyContainer
    {
        public static void RegisterServices(IServiceCollection services)
        {
            services.AddSingleton<ITempContainer2DatabaseContext, DatabaseContext>();
        }
    }
}
