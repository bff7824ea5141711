/*
 * Registers the connector layer's REST clients, plugin factories and storage collection request
 * factory with Microsoft dependency injection. Every registration is a singleton, so each resolved
 * service is one instance shared by all consumers for the container's lifetime.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Factories;
using Selrifen.DataCollection.Connectors.HttpClients;
using Selrifen.DataCollection.Connectors.SshClients;
using Selrifen.DataCollection.TempContainer2.Domain;
using Microsoft.Extensions.DependencyInjection;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.IoC
{
    public class DependencyContainer
    {
        /// <summary>
        /// Calling this twice on the same collection adds duplicate descriptors, and single-service
        /// resolution then returns the last one registered.
        /// </summary>
        public static void RegisterServices(IServiceCollection services)
        {
            services.AddSingleton<IRestClient, CustomRestClient>();
            // The Lazy resolves RestSharp.IRestClient only on the first read of Value, not when a
            // consumer is constructed. If that service is not registered, GetRequiredService
            // throws InvalidOperationException at that first read.
            services.AddSingleton<Lazy<RestSharp.IRestClient>>(provider =>
                   new Lazy<RestSharp.IRestClient>(() => provider.GetRequiredService<RestSharp.IRestClient>()));
            services.AddSingleton<IClientFactory, ClientFactory>();
            services.AddSingleton<IAzureRestPluginFactory, AzureRestPluginFactory>();
            services.AddSingleton<IPowerScaleOneFSPluginFactory, PowerScaleOneFSPluginFactory>();
            services.AddSingleton<IDataDomainPluginFactory, DataDomainPluginFactory>();
            services.AddSingleton<IEMCUnityPluginFactory, EMCUnityPluginFactory>();
            services.AddSingleton<ICohesityPluginFactory, CohesityPluginFactory>();
            services.AddSingleton<INetAppPluginFactory, NetAppPluginFactory>();
            services.AddSingleton<IAWSPluginFactory, AWSPluginFactory>();
            services.AddSingleton<IGenericStoragePluginFactory, GenericStoragePluginFactory>();
            services.AddSingleton<IInfiniGuardPluginFactory, InfiniGuardPluginFactory>();
            // Unlike the per-product plugin factories above, this registers the factory for
            // storage collection requests.
            services.AddSingleton<IStorageCollectionRequestFactory, StorageCollectionRequestFactory>();
        }
    }
}
