/*
 * Plugin that collects storage data for one server through a REST API and writes it into the host
 * repository. Both entry points, TestConnection and CollectStorage, first call InitializeDI, which
 * builds a container once from the configured properties. That container supplies the options, one
 * shared HttpClient, the API repository and the collection service. CollectStorage blocks on the
 * asynchronous collection, bulk-inserts units and then attributes, and records the success time.
 * TestConnection only calls the system endpoint and reports any failure as a
 * TestConnectionException.
 */
using Selrifen.ManagedAPI;
using DataDomain.Bll;
using DataDomain.Common;
using static DataDomain.Common.Constants;
using DataDomain.Dal;
using DataDomain.Dto.Storage;
using DataDomain.IoC.Repositories;
using DataDomain.IoC.Services;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Net.Http;

namespace DataDomain.Cyrorix
{
    [Plugin("DataDomain", "7.4", "EMC",
        "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class DataDomainPlugin : SelrifenPlugin, ITestConnection, IStorageCollector
    {
        /// <summary>
        /// Null until the first InitializeDI call and kept afterwards, so property changes made
        /// later do not reach the options or the HttpClient.
        /// </summary>
        private ServiceProvider _serviceProvider;

        #region PluginProperties

        //General 
        #region Storage Properties
        [PluginProperty(Description = "Connection Method", Default = StorageConnectionMethod.REST_API, CollectionType = CollectionType.Storage)]
        public StorageConnectionMethod Storage_ConnectionMethod { get; set; }
        [PluginProperty(Description = "User Name", MasterPropertyId = nameof(Storage_ConnectionMethod), MasterEqualToValueThisSetToValue = new object[] { StorageConnectionMethod.REST_API }, VisibleIfNotEqualToValue = new object[] { false })]
        public string REST_Username { get; set; }
        [PluginProperty(Description = "User Password", IsPassword = true, MasterPropertyId = nameof(Storage_ConnectionMethod), MasterEqualToValueThisSetToValue = new object[] { StorageConnectionMethod.REST_API }, VisibleIfNotEqualToValue = new object[] { false })]
        public string REST_Password { get; set; }
        [PluginProperty(Description = "SSL Certificate Installed", IsHidden = true, Default = true)]
        public bool SSLCertificateInstalled { get; set; }
        /// <summary>
        /// Always appended to the host, even when Server already carries a scheme.
        /// </summary>
        [PluginProperty(Description = "API Port", Default = 3009, IsHidden = true)]
        public int ApiUrlPort { get; set; }
        [PluginProperty(Description = "API Retry wait time (seconds)", Default = 30, IsHidden = true)]
        public int ApiRetryTimeOutSeconds { get; set; }
        /// <summary>
        /// Total attempts per call in ExecuteWithRetryAsync, and each failure is followed by an
        /// ApiRetryTimeOutSeconds wait.
        /// </summary>
        [PluginProperty(Description = "API Max Retries", Default = 5, IsHidden = true)]
        public int ApiMaxRetry { get; set; }
        [PluginProperty(Description = "API Page Size", Default = 20, IsHidden = true)]
        public int ApiPageSize { get; set; }
        #endregion
        #endregion

        public int ServerId { get; set; }

        private void InitializeDI()
        {
            if (_serviceProvider is null)
            {
                var serviceCollection = new ServiceCollection();
                // The chosen scheme is used only when Server has no "http" in it.
                var protocol = SSLCertificateInstalled ? "https://" : "http://";
                var trimmedServer = Server.TrimEnd('/');
                var apiURLFinal = new Uri((trimmedServer.Contains("http") ? "" : protocol) + trimmedServer + ":" + ApiUrlPort.ToString()).ToString();

                //Register shared dependencies
                serviceCollection.AddSingleton(
                new ApiRepositoryOptions
                {
                    Username = this.REST_Username,
                    Password = this.REST_Password,
                    ApiUrl = apiURLFinal,
                    ApiMaxRetry = this.ApiMaxRetry,
                    ApiRetryTimeOutSeconds = this.ApiRetryTimeOutSeconds,
                    ApiPageSize = ApiPageSize
                });

                // Allow for untrusted or self-signed certificates to be use
                var handler = new HttpClientHandler
                {
                    ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator
                };
                // One client for the container's lifetime; the one-hour timeout bounds each single
                // request, not a whole retry sequence.
                var httpClient = new HttpClient(handler)
                {
                    BaseAddress = new Uri(apiURLFinal),
                    Timeout = TimeSpan.FromHours(1)
                };
                httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                httpClient.DefaultRequestHeaders.Add("cache-control", "no-cache");
                // Registered as a singleton, so the auth token header that ApiRepository writes
                // into DefaultRequestHeaders is shared by every user of this client.
                serviceCollection.AddSingleton(httpClient);

                // These scoped services are resolved straight from the root provider without
                // creating a scope, so each GetService call returns the same instance and the
                // cached token survives between calls.
                serviceCollection.AddScoped<IApiRepository, ApiRepository>();
                serviceCollection.AddScoped<IStorageCollectionService, StorageCollectionService>();

                _serviceProvider = serviceCollection.BuildServiceProvider();
            }
        }

        public void CollectStorage()
        {
            try
            {
                InitializeDI();
                var storageCollector = _serviceProvider.GetService<IStorageCollectionService>();
                // GetAwaiter().GetResult() blocks and rethrows the original exception rather than
                // an AggregateException.
                var (storageUnits, storageUnitAttributes) = storageCollector.Collect(ServerId).GetAwaiter().GetResult();

                // Keys are stored as strings in the host tables.
                Repository.StorageUnit.BulkInsert(storageUnits.Select(u => new Selrifen.ManagedAPI.Repository.TbStorageUnit
                {
                    StorageUnitKey = u.StorageUnitKey.ToString(),
                    ServerId = u.ServerId,
                    Capacity = u.Capacity,
                    Used = u.Used,
                    ObjectCount = u.ObjectCount,
                    LastPulledDate = u.LastPulledDate
                }));

                // Boolean flags become 1 or 0 for the host table.
                Repository.StorageUnitAttribute.BulkInsert(storageUnitAttributes
                    .Select(ua => new Selrifen.ManagedAPI.Repository.TbStorageUnitAttribute
                    {
                        StorageUnitKey = ua.StorageUnitKey.ToString(),
                        Name = ua.Name,
                        Value = ua.Value,
                        Tier = ua.Tier,
                        IsAttribute = ua.IsAttribute ? 1 : 0,
                        IsVisible = ua.IsVisible ? 1 : 0
                    }));

                // Reached only when collection and both inserts succeed.
                Repository.SetLastSuccesfulStorageUpdate(DateTime.UtcNow);
            }
            catch (Exception ex)
            {
                Logger.LogDomError("Error while collecting storage data. Please review log for more details.{0}Error: {1}", Environment.NewLine, ex);
                throw; //This is to honor the error handling of the base implementation.
            }
        }

        public string GetBuildFromManagedPlugin()
        {
            return Selrifen.Branded.BuildId;
        }

        public void TestConnection()
        {
            try
            {
                InitializeDI();
                // A successful system call, which authenticates first, is the whole test; its
                // result is discarded.
                _serviceProvider.GetService<IApiRepository>().GetSystem().GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Logger.LogDomError($"Test connection failed. {ex.Message}");
                // Only the message is carried over; the original exception is not attached as an
                // inner exception.
                throw new TestConnectionException(ex.Message);
            }

        }
    }
}
