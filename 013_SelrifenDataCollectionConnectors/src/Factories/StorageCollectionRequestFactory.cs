/*
 * Turns a product name and its server properties into a typed storage collection request.
 * GetStorageCollectionRequest first calls GetPluginInstance, which switches on the name to pick
 * one injected plugin factory and casts its object result to SelrifenPlugin. A second switch on
 * the same name wraps that plugin in the matching request type, casting it to the concrete plugin
 * class. The two switches must list the same names and map them to matching factories and
 * requests. The factories are injected once through the constructor and only read afterwards.
 */
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.AWS.Infra;
using Selrifen.DataCollection.Connectors.AzureREST.Infra;
using Selrifen.DataCollection.Connectors.Cohesity.Infra;
using Selrifen.DataCollection.Connectors.DataDomain.Infra;
using Selrifen.DataCollection.Connectors.EMCUnity.Infra;
using Selrifen.DataCollection.Connectors.GenericStorage.Infra;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra;
using Selrifen.DataCollection.Connectors.NetApp.Infra;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra;
using Selrifen.ManagedAPI;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.Factories
{
    public class StorageCollectionRequestFactory : IStorageCollectionRequestFactory
    {
        private readonly ILogger<StorageCollectionRequestFactory> _logger;

        /// <summary>
        /// One factory per product family; each returns object, so the switches below cast the
        /// result.
        /// </summary>
        private readonly IAzureRestPluginFactory _azureRestPluginFactory;
        private readonly IPowerScaleOneFSPluginFactory _powerScaleOneFSPluginFactory;
        private readonly IDataDomainPluginFactory _DataDomainPluginFactory;
        private readonly IEMCUnityPluginFactory _EMCUnityPluginFactory;
        private readonly ICohesityPluginFactory _CohesityPluginFactory;
        private readonly INetAppPluginFactory _NetAppPluginFactory;
        private readonly IAWSPluginFactory _AWSPluginFactory;
        private readonly IGenericStoragePluginFactory _genericStoragePluginFactory;
        private readonly IInfiniGuardPluginFactory _infiniGuardPluginFactory;

        /// <summary>
        /// Constructor for the StorageCollectionRequestFactory class.
        /// </summary>
        /// <param name="logger">Logger created by core</param>
        /// <param name="azureRestPluginFactory">IAzureRestPluginFactory created by core</param>
        /// <param name="powerScaleOneFSPluginFactory">IPowerScaleOneFSPluginFactory created by core</param>
        /// <param name="DataDomainPluginFactory">IDataDomainPluginFactory created by core</param>
        /// <param name="EMCUnityPluginFactory">IEMCUnityPluginFactory created by core</param>
        /// <param name="CohesityPluginFactory">ICohesityPluginFactory created by core</param>
        /// <param name="NetAppPluginFactory">INetAppPluginFactory created by core</param>
        /// <param name="AWSPluginFactory">IAWSPluginFactory created by core</param>
        /// <param name="genericStoragePluginFactory">IGenericStoragePluginFactory created by core</param>
        /// <param name="InfiniGuardPluginFactory">IInfiniGuardPluginFactory created by core</param>
        public StorageCollectionRequestFactory(
            ILogger<StorageCollectionRequestFactory> logger,
            IAzureRestPluginFactory azureRestPluginFactory,
            IPowerScaleOneFSPluginFactory powerScaleOneFSPluginFactory,
            IDataDomainPluginFactory DataDomainPluginFactory,
            IEMCUnityPluginFactory EMCUnityPluginFactory,
            ICohesityPluginFactory CohesityPluginFactory,
            INetAppPluginFactory NetAppPluginFactory,
            IAWSPluginFactory AWSPluginFactory,
            IGenericStoragePluginFactory genericStoragePluginFactory,
            IInfiniGuardPluginFactory InfiniGuardPluginFactory
            )
        {
            // Values are stored as given; a null factory fails only when its product name is
            // requested.
            _logger = logger;
            _azureRestPluginFactory = azureRestPluginFactory;
            _powerScaleOneFSPluginFactory = powerScaleOneFSPluginFactory;
            _DataDomainPluginFactory = DataDomainPluginFactory;
            _EMCUnityPluginFactory = EMCUnityPluginFactory;
            _CohesityPluginFactory = CohesityPluginFactory;
            _NetAppPluginFactory = NetAppPluginFactory;
            _AWSPluginFactory = AWSPluginFactory;
            _genericStoragePluginFactory = genericStoragePluginFactory;
            _infiniGuardPluginFactory = InfiniGuardPluginFactory;
        }

        /// <summary>
        /// Finds the correct factory and invokes it to get a plugin
        /// </summary>
        /// <param name="productName">The product name the plugin is for</param>
        /// <param name="serverProperties">List of IServerModelProperty for the collection</param>
        private SelrifenPlugin GetPluginInstance(string productName, IEnumerable<IServerModelProperty> serverProperties)
        {
            // A string switch compares ordinally and case-sensitively, so "netapp" matches no
            // case.
            switch (productName)
            {
                case "AzureREST":
                    // Each factory returns object, so the cast throws InvalidCastException if a
                    // factory ever returns a type not derived from SelrifenPlugin.
                    return (SelrifenPlugin)_azureRestPluginFactory.GetPluginInstance(serverProperties);
                case "PowerScaleOneFS":
                    return (SelrifenPlugin)_powerScaleOneFSPluginFactory.GetPluginInstance(serverProperties);
                case "DataDomain":
                    return (SelrifenPlugin)_DataDomainPluginFactory.GetPluginInstance(serverProperties);
                case "EMCUnity":
                    return (SelrifenPlugin)_EMCUnityPluginFactory.GetPluginInstance(serverProperties);
                case "Cohesity":
                    return (SelrifenPlugin)_CohesityPluginFactory.GetPluginInstance(serverProperties);
                case "NetApp":
                    return (SelrifenPlugin)_NetAppPluginFactory.GetPluginInstance(serverProperties);
                case "AwsNative":
                    return (SelrifenPlugin)_AWSPluginFactory.GetPluginInstance(serverProperties);
                // Both names share the generic storage factory, which does not receive the name,
                // so both get the same property handling.
                case "S3 Compatible Storage":
                case "IONOS":
                    return (SelrifenPlugin)_genericStoragePluginFactory.GetPluginInstance(serverProperties);
                case "InfiniBox":
                case "InfiniGuard":
                    // The only factory given the product name, so its plugin knows whether it
                    // serves InfiniBox or InfiniGuard.
                    return (SelrifenPlugin)_infiniGuardPluginFactory.GetPluginInstance(serverProperties, productName);
            }

            // Any other name, including null, which matches no case, ends here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a new IStorageCollectionRequest based on a product name.
        /// </summary>
        /// <param name="productName">The product name the plugin is for</param>
        /// <param name="serverProperties">List of IServerModelProperty for the collection</param>
        /// <returns>An IStorageCollectionRequest.</returns>
        public IStorageCollectionRequest GetStorageCollectionRequest(string productName, IEnumerable<IServerModelProperty> serverProperties)
        {
            // The plugin is built before the request type is chosen, so exceptions for missing or
            // invalid properties surface before any request object exists.
            var plugin = GetPluginInstance(productName, serverProperties);

            switch (productName)
            {
                case "AzureREST":
                    // The cast succeeds only if the factory chosen for the same name returned this
                    // plugin class or a subclass; otherwise it throws InvalidCastException.
                    return new AzureRestStorageCollectionRequest() { Connector = (global::AzureREST.AzureRestPlugin)plugin };
                case "PowerScaleOneFS":
                    return new PowerScaleOneFSStorageCollectionRequest() { Connector = (global::PowerScaleOneFS.PowerScaleOneFSPlugin)plugin };
                case "DataDomain":
                    return new DataDomainStorageCollectionRequest() { Connector = (global::DataDomain.DataDomainPlugin)plugin };
                case "EMCUnity":
                    return new EMCUnityStorageCollectionRequest() { Connector = (global::EMCUnity.EMCUnityPlugin)plugin };
                case "Cohesity":
                    // Cohesity and AwsNative both name their plugin class Plugin, so the namespace
                    // tells them apart.
                    return new CohesityStorageCollectionRequest() { Connector = (global::Cohesity.Plugin)plugin };
                case "NetApp":
                    return new NetAppStorageCollectionRequest() { Connector = (global::NetApp.NetAppPlugin)plugin };
                case "AwsNative":
                    return new AWSStorageCollectionRequest() { Connector = (AwsNative.Plugin)plugin };
                case "S3 Compatible Storage":
                case "IONOS":
                    // Both generic storage names map to one request type, in step with the first
                    // switch.
                    return new GenericStorageStorageCollectionRequest() { Connector = (global::GenericStorage.GenericStoragePlugin)plugin };
                case "InfiniBox":
                case "InfiniGuard":
                    // InfiniBox and InfiniGuard share one request type, as they share one factory
                    // above.
                    return new InfiniGuardStorageCollectionRequest() { Connector = (global::InfiniGuard.InfiniGuardPlugin)plugin };
            }

            // Reached only by a name the first switch accepts but this one lacks, so a new product
            // must be added to both switches.
            throw new NotImplementedException();
        }
    }
}
