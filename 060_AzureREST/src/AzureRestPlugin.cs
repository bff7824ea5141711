/*
 * Collects Azure backup data over REST and writes it into the Selrifen repository: backup logs,
 * in-progress jobs, media inventory and policy, plus a connection test. Each public entry point is
 * synchronous, blocks on an async worker, and rewraps any failure in its own exception type and
 * message. Connection and retry settings are rebuilt from the plugin properties each time
 * AzureRestApiSettings is read. Media inventory first discovers the subscriptions to collect. For
 * each one it reads disks, recovery services vaults with their protected items, and storage
 * containers, gathers the mapped records in concurrent bags, and bulk-inserts them at the end. In
 * Capture mode subscriptions run in parallel under a semaphore; in any other mode they run one
 * after another with a single client.
 */
using AzureREST.Api.Dto;
using AzureREST.Api.Models;
using AzureREST.Helper;
using AzureREST.Mappers;
using AzureREST.Services;
using Selrifen;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static Selrifen.ManagedAPI.MediaBucketInventory;

namespace AzureREST
{

    [Plugin("AzureREST", "1.0", "Microsoft", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public partial class AzureRestPlugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection, IMediaInventoryCollector, IPolicyCollector, IStorageCollector
    {
        #region "  Plugin Properties  "

        [PluginProperty(Description = "Tenant Id")]
        public string TenantId { get; set; }

        [PluginProperty(Description = "Client Id")]
        public string ClientId { get; set; }

        [PluginProperty(Description = "Client Secret", IsPassword = true)]
        public string ClientSecret { get; set; }

        /// <summary>
        /// When this is SingleSubscriptionCollection, SubscriptionId becomes visible and
        /// TestConnection also queries the vaults of that one subscription.
        /// </summary>
        [PluginProperty(Description = "Collection Mode", Default = CollectionMode.MultipleSubscriptionCollection)]
        public CollectionMode CollectionMode { get; set; }

        [PluginProperty(Description = "Subscription Id", MasterPropertyId = nameof(CollectionMode), VisibleIfNotEqualToValue = CollectionMode.MultipleSubscriptionCollection)]
        public string SubscriptionId { get; set; }

        [PluginProperty(Description = "Capture mode", Default = Capture.Capture, IsHidden = true)]
        public Capture CaptureMode { get; set; }

        [PluginProperty(Description = "Login URL", Default = "https://login.microsoftonline.com", IsHidden = true)]
        public string LoginUrl { get; set; }

        public string LoginUrlValue
        {
            // The literal fallback is used only when AddTrailingSlash yields null, and it ends in
            // a slash. The other *Value properties below follow the same pattern.
            get => LoginUrl.AddTrailingSlash() ?? "https://login.microsoftonline.com/";
        }

        [PluginProperty(Description = "Azure Management URL", Default = "https://management.azure.com", IsHidden = true)]
        public string AzureManagementUrl { get; set; }

        public string AzureManagementUrlValue
        {
            get => AzureManagementUrl.AddTrailingSlash() ?? "https://management.azure.com/";
        }

        [PluginProperty(Description = "Azure Portal URL", Default = "https://portal.azure.com", IsHidden = true)]
        public string AzurePortalUrl { get; set; }

        public string AzurePortalUrlValue
        {
            get => AzurePortalUrl.AddTrailingSlash() ?? "https://portal.azure.com/";
        }

        [PluginProperty(Description = "Log Analytics URL", Default = "https://api.loganalytics.io", IsHidden = true)]
        public string LogAnalyticsUrl { get; set; }

        public string LogAnalyticsUrlValue
        {
            get => LogAnalyticsUrl.AddTrailingSlash() ?? "https://api.loganalytics.io/";
        }

        [PluginProperty(Description = "Blob URL", Default = "https://{0}.blob.core.windows.net", IsHidden = true)]
        public string BlobUrl { get; set; }

        public string BlobUrlValue
        {
            // The {0} in this template is a format placeholder that stays unfilled here; the file
            // URL template below has the same shape.
            get => BlobUrl.AddTrailingSlash() ?? "https://{0}.blob.core.windows.net/";
        }

        [PluginProperty(Description = "File URL", Default = "https://{0}.file.core.windows.net", IsHidden = true)]
        public string FileUrl { get; set; }
        public string FileUrlValue
        {
            get => FileUrl.AddTrailingSlash() ?? "https://{0}.file.core.windows.net/";
        }

        [PluginProperty(Description = "Storage Container Details", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection StorageContainerDetails { get; set; }

        [PluginProperty(Description = "Azure common retry wait time (seconds)", Default = 30, IsHidden = true)] //default = 30 sec
        public int SecondsRetryWaitForCommon { get; set; }

        /// <summary>
        /// Unlike its neighbours, this has no PluginProperty attribute, so it is not a configurable
        /// setting. When it is zero or negative, AzureRestApiSettings substitutes 300.
        /// </summary>
        public int SecondsRetryWaitFor429 { get; set; }

        [PluginProperty(Description = "Azure retry count", Default = 5, IsHidden = true)]
        public int RetryCount { get; set; }

        [PluginProperty(Description = "Backfill hours", Default = (ushort)4, IsHidden = true)]
        public ushort BackfillHours { get; set; }

        [PluginProperty(Description = "Log Analytics Collection Failure", Default = LogAnalyticsCollectionFailure.Fail, IsHidden = true)]
        public LogAnalyticsCollectionFailure LogAnalyticsCollectionFailure { get; set; }

        [PluginProperty(Description = "Tenant Primary Domain", Default = "", IsHidden = true)]
        public string PrimaryDomain { get; set; }

        [PluginProperty(Description = "Collect Tags", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectTags { get; set; }

        [PluginProperty(Description = "Collect Backup Costs", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectBackupCosts { get; set; }

        [PluginProperty(Description = "Skip failed API endpoints with warnings", Default = BoolWithDefaultNoEnum.No, IsHidden = true)]
        public BoolWithDefaultNoEnum SkipFailedApiEndpointsWithWarnings { get; set; }

        /// <summary>
        /// This is the raw configured value; read it through MaximumNumberOfParallelCollections so
        /// that 0 becomes the default. It is hidden when CollectionMode is
        /// SingleSubscriptionCollection.
        /// </summary>
        [PluginProperty(Description = "Maximum Number of Parallel Collections", Default = (ushort)10, IsHidden = true, MasterPropertyId = nameof(CollectionMode), VisibleIfNotEqualToValue = CollectionMode.SingleSubscriptionCollection)]
        public ushort _maximumNumberOfParallelCollections { get; set; }

        [PluginProperty(Description = "RSV Jobs Data Source", Default = RsvDataSource.AzureNativeAPI, IsHidden = true)]
        public RsvDataSource RsvDataSource { get; set; }

        [PluginProperty(Description = "Collect Web Apps data", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectWebAppsData { get; set; }

        #endregion

        /// <summary>
        /// The working directory comes from casting the repository to SelrifenDataContext, which
        /// throws if the repository is of another type.
        /// </summary>
        private string CapturePathActual => ((SelrifenDataContext)this.Repository).WorkingDir;

        /// <summary>
        /// Maximum number of parallel collections, default value is 10
        /// </summary>
        private ushort MaximumNumberOfParallelCollections
        {
            get
            {
                // A ushort cannot be negative, so this only catches 0. An unset or zero value
                // gives 10, and 4 stays 4.
                if (this._maximumNumberOfParallelCollections <= 0)
                {
                    return 10;
                }

                return this._maximumNumberOfParallelCollections;
            }
        }

        /// <summary>
        /// Each read builds a fresh settings object from the current property values, so later
        /// property changes show up on the next read. The private setter discards anything assigned
        /// to it.
        /// </summary>
        public AzureRequestManagerSettings AzureRestApiSettings
        {
            // Retry waits are normalised here. A non-positive 429 wait becomes 300 seconds, and a
            // non-positive common wait becomes null instead of a number. For example, a common
            // wait of 0 gives null, while 45 stays 45.
            get => new AzureRequestManagerSettings
            {
                LoginUrl = this.LoginUrlValue,
                AzureManagementUrl = this.AzureManagementUrlValue,
                AzurePortalUrl = this.AzurePortalUrlValue,
                LogAnalyticsUrl = this.LogAnalyticsUrlValue,
                TenantId = this.TenantId,
                ClientId = this.ClientId,
                ClientSecret = this.ClientSecret,
                RetryCount = this.RetryCount,
                SecondsRetryWaitFor429 = (this.SecondsRetryWaitFor429 > 0 ? this.SecondsRetryWaitFor429 : 300),
                SecondsRetryWaitForCommon = (this.SecondsRetryWaitForCommon > 0 ? this.SecondsRetryWaitForCommon : (int?)null),
                SkipFailedApiEndpointsWithWarnings = this.SkipFailedApiEndpointsWithWarnings,
                CostManagementClientType = this.BuildCostManagementClientType()
            };

            private set { }
        }

        /// <summary>
        /// The steps run in order: check the server properties, authenticate against both the
        /// management and Log Analytics endpoints, and optionally read the vaults. Then discover
        /// subscriptions and list the workspaces of the first one. Any step that throws skips the
        /// rest and goes to HandleTestConnectionException.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                CheckServerProperties();

                // AzureRestBackupUpdateType.TestConnection is passed, so this client is built for
                // the test path, not a collection run.
                var azureToPelroRix = (this.GetAzureToPelroRix(AzureRestBackupUpdateType.TestConnection));
                azureToPelroRix.Authenticate(this.AzureManagementUrlValue).GetAwaiter().GetResult();
                azureToPelroRix.Authenticate(this.LogAnalyticsUrlValue).GetAwaiter().GetResult();

                // Only single-subscription mode probes the configured SubscriptionId directly. The
                // vault result is not used; the call only has to succeed.
                if (this.CollectionMode == CollectionMode.SingleSubscriptionCollection)
                {
                    // fetch recovery services
                    var recoveryServicesVaults = azureToPelroRix.GetRecoveryServicesVaults(this.SubscriptionId).Result;
                }

                // First() throws if discovery returns no subscriptions, and that exception is
                // caught below like any other failure.
                var subscriptions = this.DiscoverSubscriptionsToCollect(azureToPelroRix).Result;
                var firstSubscription = subscriptions.First();

                // The workspace list is discarded; the call only checks that Log Analytics can be
                // queried for the first subscription.
                var workspaces = azureToPelroRix.GetLogAnalyticsWorkspaces(firstSubscription.subscriptionId).Result;
            }
            catch (Exception ex)
            {
                CommonPluginHelper.HandleTestConnectionException(ex);
            }

            Logger.LogDomInfo("Test connection successful.");
        }

        /// <summary>
        /// Returns Branded.BuildId unchanged.
        /// </summary>
        public string GetBuildFromManagedPlugin() => Branded.BuildId;

        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            try
            {
                // BackupLog and InProgressJobs share DoCollectBackupLog and differ only in the
                // update type they pass.
                DoCollectBackupLog(AzureRestBackupUpdateType.BackupLog).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Logger.LogError("Error while collecting backup data. Please review log for more details.{0}Error: {1}", Environment.NewLine, ex);
                // The original exception is kept as the inner exception, so callers see the full
                // cause.
                throw new CollectBackupException(ex.Message, ex);
            }
        }

        public void CollectInProgressJobs()
        {
            Logger.LogInfo("CollectInProgressJobs managed plugin entry point...");

            try
            {
                DoCollectBackupLog(AzureRestBackupUpdateType.InProgressJobs).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                // Only the formatted message is carried over; the original exception is not
                // attached as an inner exception.
                throw new CollectBackupException(CommonMethods.GetDefaultExceptionMessage(ex, "InProgress Collection Error"));
            }
        }

        public void CollectMediaInventory()
        {
            Logger.LogInfo("CollectMediaActivity managed plugin entry point...");
            // This runs before the try, so a failure here is thrown as is instead of being wrapped
            // as a media inventory error.
            this.InitializeCaptureUtil();

            try
            {
                // Server property checks are skipped in Playback, where data is replayed instead
                // of fetched live.
                if (this.CaptureMode != Capture.Playback)
                {
                    CheckServerProperties();
                }

                this.DoCollectMediaInventory().GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                // The new exception carries only the formatted message, not the original
                // exception.
                throw new Exception(CommonMethods.GetDefaultExceptionMessage(ex, "Media Inventory Collection Error"));
            }
        }

        public void CollectPolicy()
        {
            Logger.LogInfo("CollectPolicy managed plugin entry point...");
            this.InitializeCaptureUtil();

            try
            {
                // Policy collection also calls InitializeCaptureUtil first, but, unlike media
                // inventory, it never calls CheckServerProperties.
                this.DoCollectPolicy().GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                throw new Exception(CommonMethods.GetDefaultExceptionMessage(ex, "Policy Collection Error"));
            }
        }

        public void CollectStorage()
        {
            // The interface is implemented, but every call throws, so the host receives
            // NotSupportedException.
            throw new NotSupportedException("Storage collection is not supported.");
        }

        private async Task DoCollectMediaInventory()
        {
            // In the sequential branch this single client serves every subscription. In the
            // parallel branch it is used only for subscription discovery.
            var azureToPelroRix = this.GetAzureToPelroRix(AzureRestBackupUpdateType.MediaInventory);

            // clear old media info
            var mapper = new AzureToSelrifenMapper(this.Server, "");

            // Concurrent bags are used because the parallel branch adds records from several tasks
            // at once.
            var combinedPoolInventoryRecords = new ConcurrentBag<MediaPoolInventoryRecord>();
            var combinedVolumeInventoryRecords = new ConcurrentBag<MediaVolumeInventoryRecord>();
            var combinedImageInventoryRecords = new ConcurrentBag<MediaImageInventoryRecord>();
            var bucketInventory = new ConcurrentBag<MediaBucketInventory>();

            var subscriptionsToCollect = await this.DiscoverSubscriptionsToCollect(azureToPelroRix);

            // Parallel collection happens only in Capture mode; Playback and any other mode take
            // the sequential branch below.
            if (this.CaptureMode == Capture.Capture)
            {
                // collect Subscription in parallel
                using (var semaphore = new SemaphoreSlim((int)this.MaximumNumberOfParallelCollections))
                {
                    // Every subscription starts a task at once, but each task waits on the
                    // semaphore, so at most MaximumNumberOfParallelCollections run their API calls
                    // together. The semaphore is disposed only after WhenAll completes.
                    await Task.WhenAll(subscriptionsToCollect.Select(async subscription =>
                    {
                        // Azure Management API calls shouldn't be used during replay
                        // there's logic below involving Azure APIs that will be skipped in replay
                        // even if we skip the Azure Management API calls later logic would run in replay and break

                        await semaphore.WaitAsync(); // Limit concurrency (number of concurrent Subscription collection)

                        try
                        {
                            // Each parallel task builds its own client instead of sharing the one
                            // created above.
                            var azureToSelrifenMediaService = this.GetAzureToPelroRix(AzureRestBackupUpdateType.MediaInventory);

                            var disks = await azureToSelrifenMediaService.GetAzureDisks(subscription.subscriptionId);

                            // get vaults
                            GetRecoveryServicesVaultsDto vaults = null;

                            // A null result or null vault list skips the vault step, but storage
                            // accounts are still collected for the subscription.
                            vaults = await azureToSelrifenMediaService.GetRecoveryServicesVaults(subscription.subscriptionId);

                            if (vaults?.AzureRecoveryServicesVaultDtos != null)
                            {
                                foreach (var vault in vaults.AzureRecoveryServicesVaultDtos)
                                {
                                    var resourceGroupName = vault.GetResourceGroupName();
                                    var recoveryServicesVaultName = vault.name;

                                    // Protected items are fetched per vault, and the same list is
                                    // fed to all three mapping calls below together with the
                                    // subscription's disks.
                                    var clients = await azureToSelrifenMediaService.GetRsvBackupClients(subscription.subscriptionId, string.Empty, resourceGroupName, recoveryServicesVaultName, true);

                                    // A new mapper per vault carries that vault's name into the
                                    // records it maps.
                                    mapper = new AzureToSelrifenMapper(this.Server, recoveryServicesVaultName);

                                    // Selrifen repo pre insert mapper - MediaPoolInventoryRecord
                                    mapper.MapMediaPoolInventoryRecords(clients.AzureBackupProtectedItemDtos, disks).ForEach(x => combinedPoolInventoryRecords.Add(x));

                                    // Selrifen repo pre insert mapper - MediaVolumeInventoryRecord
                                    mapper.MapMediaVolumeInventoryRecords(clients.AzureBackupProtectedItemDtos, disks).ForEach(x => combinedVolumeInventoryRecords.Add(x));

                                    // Selrifen repo pre insert mapper - MediaImageInventoryRecord
                                    mapper.MapMediaImageInventoryRecords(clients.AzureBackupProtectedItemDtos, disks, resourceGroupName).ForEach(x => combinedImageInventoryRecords.Add(x));
                                }
                            }

                            //get bucket inventory
                            (await CollectStorageAccount(subscription)).ForEach(x => bucketInventory.Add(x));
                        }
                        finally
                        {
                            // Releasing in finally frees the slot even when a subscription throws;
                            // that exception then surfaces from Task.WhenAll.
                            semaphore.Release(); // Release semaphore
                        }
                    }));
                }
            }
            else
            {
                // This is the same per-subscription work as the parallel branch, run one
                // subscription at a time.
                foreach (var subscription in subscriptionsToCollect)
                {
                    var disks = await azureToPelroRix.GetAzureDisks(subscription.subscriptionId);

                    // get vaults
                    GetRecoveryServicesVaultsDto vaults = await azureToPelroRix.GetRecoveryServicesVaults(subscription.subscriptionId);
                    if (vaults?.AzureRecoveryServicesVaultDtos != null)
                    {
                        foreach (var vault in vaults.AzureRecoveryServicesVaultDtos)
                        {
                            var resourceGroupName = vault.GetResourceGroupName();
                            var recoveryServicesVaultName = vault.name;

                            var clients = await azureToPelroRix.GetRsvBackupClients(subscription.subscriptionId, string.Empty, resourceGroupName, recoveryServicesVaultName, true);

                            mapper = new AzureToSelrifenMapper(this.Server, recoveryServicesVaultName);

                            // Selrifen repo pre insert mapper - MediaPoolInventoryRecord
                            mapper.MapMediaPoolInventoryRecords(clients.AzureBackupProtectedItemDtos, disks).ForEach(x => combinedPoolInventoryRecords.Add(x));

                            // Selrifen repo pre insert mapper - MediaVolumeInventoryRecord
                            mapper.MapMediaVolumeInventoryRecords(clients.AzureBackupProtectedItemDtos, disks).ForEach(x => combinedVolumeInventoryRecords.Add(x));

                            // Selrifen repo pre insert mapper - MediaImageInventoryRecord
                            mapper.MapMediaImageInventoryRecords(clients.AzureBackupProtectedItemDtos, disks, resourceGroupName).ForEach(x => combinedImageInventoryRecords.Add(x));
                        }
                    }

                    //get bucket inventory
                    (await this.CollectStorageAccount(subscription)).ForEach(x => bucketInventory.Add(x));
                }
            }

            //Save media pool data
            var mediaPoolInventories = mapper.GetMediaPoolInventory();
            // The three inventories read from mapper are inserted first. They come from the last
            // assigned mapper only, unlike the record bags, which hold results from every vault
            // and subscription.
            base.Repository.MediaPoolInventory.BulkInsert(mediaPoolInventories);

            //Save media volume data
            var mediaVolumeInventories = mapper.GetMediaVolumeInventory();
            base.Repository.MediaVolumeInventory.BulkInsert(mediaVolumeInventories);

            //Save media image data
            var mediaImageInventories = mapper.GetMediaImageInventory();
            // After these inserts, the record bags are deduplicated by PoolName, VolumeName and
            // ClientName. DistinctBy keeps the first occurrence in bag enumeration order, so two
            // vaults that both map pool "X" produce one pool record. Bucket inventory is inserted
            // without deduplication.
            base.Repository.MediaImageInventory.BulkInsert(mediaImageInventories);

            //Save pool inventory records
            base.Repository.MediaPoolInventoryRecord.BulkInsert(combinedPoolInventoryRecords.DistinctBy(x => x.PoolName));

            //Save volume inventory records
            base.Repository.MediaVolumeInventoryRecord.BulkInsert(combinedVolumeInventoryRecords.DistinctBy(x => x.VolumeName));

            //Save vault inventory records
            base.Repository.MediaImageInventoryRecord.BulkInsert(combinedImageInventoryRecords.DistinctBy(x => x.ClientName));

            // save Bucket inventory
            base.Repository.MediaBucketInventory.BulkInsert(bucketInventory);
        }

        /// <summary>
        /// Builds bucket inventory for one subscription: one mapping call per storage container,
        /// optionally enriched with SAS URIs. It returns an empty list when no storage accounts
        /// come back.
        /// </summary>
        private async Task<IEnumerable<MediaBucketInventory>> CollectStorageAccount(AzureSubscriptionDto subscription)
        {
            // This mapper is built from tenant and client ids instead of a vault name.
            var mapper = new AzureToSelrifenMapper(this.Server, this.TenantId, this.ClientId);

            //get all storageaccounts
            var storageAccountDtos = await GetContainerDetails(subscription);
            var bucketInventory = new List<MediaBucketInventory>();

            if (storageAccountDtos?.AzureStorageAccountDtos != null)
            {
                foreach (var storageAccountDto in storageAccountDtos?.AzureStorageAccountDtos)
                {
                    var resourceGroupName = storageAccountDto.GetResourceGroupName();

                    // The match ignores case and also hits substrings, so a resource group named
                    // "rg-fabricstorageaccounts-01" is skipped along with an exact match.
                    if (resourceGroupName.EqualsOrContainsIgnoreCase("FabricStorageAccounts"))
                        continue;

                    if (storageAccountDto?.AzureStorageContainerDto?.AzureStorageContainers != null)
                    {
                        foreach (var container in storageAccountDto?.AzureStorageContainerDto?.AzureStorageContainers)
                        {
                            // Each container is wrapped in a one-element DTO, so the mapper sees
                            // one container per call and First() below refers to that container.
                            var containerDto = new AzureStorageContainerDto { value = new AzureStorageContainerItemDto[] { container } };

                            // SAS URIs are requested only when StorageContainerDetails is not No,
                            // which means one extra call per container.
                            if (this.StorageContainerDetails != YesNoSelection.No)
                            {
                                var storageContainerSasUriDto = await GetStorageContainerSASUri(subscription, resourceGroupName, storageAccountDto, containerDto);

                                // Both URIs are copied only when the container URI is non-empty;
                                // otherwise the container is mapped without them.
                                if (storageContainerSasUriDto != null && !string.IsNullOrEmpty(storageContainerSasUriDto.StorageContainerUri))
                                {
                                    containerDto.value.First().ContainerSasUri = storageContainerSasUriDto.StorageContainerUri;
                                    containerDto.value.First().AccountSasUri = storageContainerSasUriDto.StorageAccountUri;
                                }
                            }

                            mapper.MapMediaBucketInventories(storageAccountDto, containerDto).ForEach(x => bucketInventory.Add(x));
                        }
                    }
                }
            }

            // Results from every non-skipped account and container are gathered into one list.
            return bucketInventory;
        }

    }
}
