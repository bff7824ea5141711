/*
 * Collects Azure backup data for one update type and writes it to the repository.
 * DoCollectBackupLog builds an AzureToPelroRix client, which also sets the capture mode, and
 * resolves the default domain. Unless in playback it validates properties and authenticates, then
 * runs CollectBackupDataFromSubscription for each discovered subscription. With capture off these
 * runs are parallel and bounded by a semaphore; otherwise they run one at a time. Every run
 * appends into shared concurrent bags, which are flattened, filtered and bulk-inserted as tags,
 * extensions, levels and either finished or in-progress jobs with their clients. The tag and
 * extension helpers read id, name and location from any resource type by reflection.
 */
extern alias selrifenAPI;
using AzureREST.Api.Dto;
using AzureREST.Api.Models;
using AzureREST.Exceptions;
using AzureREST.Helper;
using AzureREST.Mappers;
using AzureREST.Services;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using PluginAttribute = Selrifen.ManagedAPI.PluginAttribute;
using System.Text;
using AzureREST.Api;

namespace AzureREST
{
    public partial class AzureRestPlugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection, IMediaInventoryCollector, IPolicyCollector, IStorageCollector
    {
        #region Entry Points
        /// <summary>
        /// Work for collecting BACKUP DATA
        /// </summary>
        private async Task DoCollectBackupLog(AzureRestBackupUpdateType backupUpdateType)
        {
            // The client is built first because building it also initializes the capture settings
            // that later API calls run under.
            var azureToPelroRix = GetAzureToPelroRix(backupUpdateType);

            if (!string.IsNullOrEmpty(PrimaryDomain))
            {
                // DefaultDomain is set through the type, not the instance. A configured primary
                // domain wins, and the tenant is looked up only when it is empty and TenantId is
                // set.
                AzureToPelroRix.DefaultDomain = PrimaryDomain;
            }
            else if (!string.IsNullOrEmpty(TenantId))
            {
                var tenant = await azureToPelroRix.GetTenant(TenantId);
                // A null tenant or domain leaves the default domain empty, which only raises the
                // warning below and does not stop collection.
                AzureToPelroRix.DefaultDomain = tenant?.DefaultDomain ?? string.Empty;
            }
            if (string.IsNullOrEmpty(AzureToPelroRix.DefaultDomain))
            {
                Logger.LogDomWarn(@"Cannot get tenant primary domain. In order to get ""Go To Resource "" link, please set tenant primary domain in server advanced property section.");
            }

            // Playback skips property validation and authentication. In the other modes a missing
            // property throws here, before any authenticated call.
            if (CaptureMode != Capture.Playback)
            {
                CheckServerProperties();

                await azureToPelroRix.Authenticate(AzureManagementUrlValue);
            }

            // Concurrent bags are used because parallel subscription tasks add to them at the same
            // time.
            var combinedClients = new ConcurrentBag<Client>();
            var combinedBackupJobs = new ConcurrentBag<BackupJob>();
            var combinedInProgressBackupJobs = new ConcurrentBag<InProgressBackupJob>();
            var combinedTags = new ConcurrentBag<ClientTag>();
            var combinedClientExtensions = new ConcurrentBag<ClientExtension>();
            var sqlClientsChanged = new ConcurrentBag<SqlClientChanged>();
            var combinedResourceCostDetails = new ConcurrentBag<ResourceCostDetails>();

            // The window start moves back by BackfillHours, or by 4 hours when that is zero or
            // negative. Example: StartDate 10:00 with BackfillHours 12 gives 22:00 the day before;
            // with BackfillHours 0 it gives 06:00.
            var startDateMinusBuffer = StartDate.AddHours((BackfillHours <= 0 ? 4 : BackfillHours) * -1);
            Logger.LogInfo($"Start Date Minus Buffer value: {startDateMinusBuffer}");
            // The window end always moves forward by a fixed 4 hours.
            var endDatePlusBuffer = EndDate.AddHours(4);
            Logger.LogInfo($"End Date Plus Buffer value: {endDatePlusBuffer}");
           
            // Throws when no subscription is found, so the collection below never runs on an empty
            // list.
            var subscriptions = await DiscoverSubscriptionsToCollect(azureToPelroRix);

            if (CaptureMode == Capture.None)
            {
                // Every subscription task starts at once, but only
                // MaximumNumberOfParallelCollections of them get past WaitAsync together.
                var semaphore = new SemaphoreSlim(MaximumNumberOfParallelCollections);
                await Task.WhenAll(subscriptions.Select(async subscription =>
                {
                    await semaphore.WaitAsync();
                    try
                    {
                        await CollectBackupDataFromSubscription(subscription, azureToPelroRix, combinedClients, combinedTags, combinedClientExtensions, combinedBackupJobs, combinedInProgressBackupJobs, sqlClientsChanged, combinedResourceCostDetails, backupUpdateType, startDateMinusBuffer, endDatePlusBuffer);
                    }
                    finally
                    {
                        // Releasing in finally frees the slot even when a subscription fails.
                        // Task.WhenAll then waits for the rest before rethrowing.
                        semaphore.Release();
                    }
                }));
            }
            else
            {
                // In capture and playback modes, subscriptions are processed one at a time in list
                // order.
                foreach (var subscription in subscriptions)
                {
                    await CollectBackupDataFromSubscription(subscription, azureToPelroRix, combinedClients, combinedTags, combinedClientExtensions, combinedBackupJobs, combinedInProgressBackupJobs, sqlClientsChanged, combinedResourceCostDetails, backupUpdateType, startDateMinusBuffer, endDatePlusBuffer);
                }
            }

            // Finalize values.
            var finalizedClients = combinedClients.ToList();
            // These lists are snapshots of the bags, and their order is not defined by
            // ConcurrentBag.
            var finalizedBackupJobs = combinedBackupJobs.ToList();
            var finalizedInProgressBackupJobs = combinedInProgressBackupJobs.ToList();
            var finalizedTags = combinedTags.ToList();
            var finalizedClientExtensions = combinedClientExtensions.ToList();
            var finalizedSqlClientsChanged = sqlClientsChanged.ToList();
            var adhocBackupJobs = combinedResourceCostDetails.ToList();

            // Runs before tags are filtered and written, so it works on the full client and tag
            // lists.
            ProccessSqlClientsChanged(finalizedSqlClientsChanged, finalizedClients, finalizedTags);

            if (finalizedTags.Any())
            {
                // Tags are filtered against the finished backup job list for both update types
                // before the bulk insert.
                finalizedTags = GetTagsByClients(finalizedBackupJobs, finalizedTags);
                Logger.LogDomInfo($"Submitting client tags to repository: {finalizedTags.Count} records");
                Repository.ClientTag.BulkInsert(finalizedTags);
            }

            if (finalizedClientExtensions.Any())
            {
                Logger.LogDomInfo($"Submitting client extensions to repository: {finalizedClientExtensions.Count} records");
                Repository.ClientExtension.BulkInsert(finalizedClientExtensions);
            }

            Logger.LogInfo("Submitting Levels to repository...");
            // Levels are written on every run, whatever the update type, from the mapper's level
            // map values.
            Repository.Level.BulkInsert(AzureToSelrifenMapper.BackupLevelNameMap.Values);

            if (backupUpdateType == AzureRestBackupUpdateType.BackupLog)
            {
                if (finalizedBackupJobs.Any())
                {
                    // DistinctBy keeps the first job for each Key. Jobs lacking a start date or
                    // duration are dropped before submission.
                    finalizedBackupJobs = finalizedBackupJobs.DistinctBy(x => x.Key).Where(x => x.StartDate.HasValue && x.JobDuration.HasValue).ToList();                    
                    Logger.LogDomInfo($"Submitting {finalizedBackupJobs.Count} Backup Jobs to repository...");
                    Repository.SubmitBackupJobs(finalizedBackupJobs);

                    // Clients are deduplicated by exact-case name, keeping the first. They are
                    // then kept only when a submitted job names them, compared in lower case. So a
                    // job for "VM01" keeps client "vm01".
                    finalizedClients = ValidateProprietaryClientType(finalizedClients);
                    finalizedClients = finalizedClients.DistinctBy(x => x.ClientName).ToList();
                    var clientNames = new HashSet<string>();
                    foreach (var backup in finalizedBackupJobs)
                    {
                        clientNames.Add(backup.ClientName.ToLower());
                    }
                    finalizedClients = finalizedClients.Where(x => clientNames.Contains(x.ClientName.ToLower())).ToList();
                    Logger.LogDomInfo($"Submitting {finalizedClients.Count} Backup Clients to repository...");
                    Repository.Client.BulkInsert(finalizedClients);
                }
                // Cost records are written whenever any were collected, even when no backup jobs
                // were found.
                if (adhocBackupJobs.Any())
                {
                    Logger.LogDomInfo($"Submitting backup costs to repository: {combinedResourceCostDetails.Count} records");
                    Repository.ResourceCostDetails.BulkInsert(combinedResourceCostDetails);
                }

                Logger.LogInfo("Setting LCD...");
                // The computed completion date uses the unbuffered StartDate and EndDate window.
                Repository.SetComputedLatestCompletionDate(StartDate, EndDate, null);
        }
            else if (backupUpdateType == AzureRestBackupUpdateType.InProgressJobs)
            {
                if (finalizedInProgressBackupJobs.Any())
                {
                    // In-progress jobs without a start time are dropped. Clients are then filtered
                    // in the same way as in the backup log path.
                    finalizedInProgressBackupJobs = finalizedInProgressBackupJobs.Where(x => x.StartDateTime.HasValue).ToList();
                    Logger.LogDomInfo($"Submitting {finalizedInProgressBackupJobs.Count} In Progress Backup Jobs to repository...");
                    Repository.SubmitInProgressBackupJobs(finalizedInProgressBackupJobs);
                    
                    finalizedClients = ValidateProprietaryClientType(finalizedClients);
                    finalizedClients = finalizedClients.DistinctBy(x => x.ClientName).ToList();
                    var clientNames = new HashSet<string>();
                    foreach (var backup in finalizedInProgressBackupJobs)
                    {
                        clientNames.Add(backup.ClientName.ToLower());
                    }
                    finalizedClients = finalizedClients.Where(x => clientNames.Contains(x.ClientName.ToLower())).ToList();
                    Logger.LogDomInfo($"Submitting {finalizedClients.Count} Backup Clients to repository...");
                    Repository.Client.BulkInsert(finalizedClients);
                }

                // Also runs when the list is empty. The helper then returns null and the
                // completion date is left unchanged.
                var earliestStartDate = GetEarliestStartDate(finalizedInProgressBackupJobs);
                if (earliestStartDate.HasValue)
                {
                    Repository.SetLatestCompletionDate(earliestStartDate.Value, null);
                }
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Get the Subscriptions to Collect
        /// 
        /// in case CollectionMode == CollectionMode.SELECTED_SUBSCRIPTION_CLIENTS we collect based on Subscription Id that user gave
        /// if that subscription don't exist, then exception will raise
        /// 
        /// in case CollectionMode == CollectionMode.ALL_SUBSCRIPTIONS_CLIENTS then will get all the subscriptions under the tenant.
        /// 
        /// </summary>
        private async Task<List<AzureSubscriptionDto>> DiscoverSubscriptionsToCollect(AzureToPelroRix azureToPelroRix)
        {
            // The full tenant list is fetched even in single-subscription mode and filtered
            // afterwards.
            var subscriptions = await azureToPelroRix.GetSubscriptionsList(TenantId);

            if (Helper.CollectionMode.SingleSubscriptionCollection == this.CollectionMode)
            {
                // Matching against SubscriptionId is an exact, case-sensitive string comparison.
                subscriptions = subscriptions.Where(x => x.subscriptionId == this.SubscriptionId).ToList();
                if (!subscriptions.Any())
                {
                    throw new Exception($"Incorrect Tenant Id/Subscription Id values or Subscription is not accessible based on provided credentials. Please check plugin properties and the role as described in the plugin guide. Tenant Id: {this.TenantId}, Subscription Id: {this.SubscriptionId}");
                }
            }

            // This second check covers all-subscriptions mode when the tenant yields nothing.
            if (!subscriptions.Any())
            {
                throw new Exception($"Unable to find Subscriptions under Tenant or subscriptions are not accessible based on provided credentials. Please check plugin properties and the role as described in the plugin guide. Tenant Id: {this.TenantId}.");
            }

            Logger.LogDomInfo($"A collection based on {subscriptions.Count} subscription (s).");
            return subscriptions;
        }

        #region In Progress Collection
        /// <summary>
        /// The minimum StartDateTime is taken as a Selrifen date long. dt stays 0 when no job has a
        /// start time, and a non-positive minimum is also treated as 0.
        /// </summary>
        private DateTime? GetEarliestStartDate(IList<InProgressBackupJob> backupJobs)
        {
            long dt = 0;
            if (backupJobs.Where(x => x.StartDateTime.HasValue).Any())
                dt = backupJobs.Min(bj => (long)bj.StartDateTime);

            long min = 0;
            if (dt > 0)
                min = dt;

            // Returns null when no job has a start time, or when the earliest start is not before
            // StartDate, so the completion date is only moved back to cover jobs still running
            // from before this window. Both sides are compared as Selrifen date longs.
            if (min == 0 || min >= Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(StartDate)) return null;
            return Selrifen.ManagedAPI.SelrifenUtils.FromSelrifenDate(min);
        }
        #endregion

        /// <summary>
        /// Sets the Capture mode in Selrifen.Capture.CaptureUtil
        /// </summary>
        private void InitializeCaptureUtil()
        {
            // Any mode other than Capture or Playback maps to an empty flag string, which is
            // passed to CaptureUtil unchanged.
            var captureMode = CaptureMode switch
            {
                Capture.Capture => "capture",
                Capture.Playback => "playback",
                _ => string.Empty,
            };

            if (captureMode.Equals("capture"))
            {
                Logger.LogDomInfo($"Plugin is running in '{captureMode}' mode");
            }

            if (captureMode.Equals("playback"))
            {
                Logger.LogDomInfo($"Plugin is running in '{captureMode}' mode");
            }

            // Version, directory and flag are set in that order before enabling
            // transaction-grouped writes on the CaptureUtil instance.
            CaptureUtil.SetPluginVersion("AzureRest", Selrifen.Branded.BuildId);
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(captureMode);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Check the server properties that they are filled with correct values
        /// </summary>
        private void CheckServerProperties()
        {
            // Checks run in order, and the first empty property throws a TestConnectionException
            // naming it. SubscriptionId is required only in single-subscription mode.
            if (string.IsNullOrEmpty(TenantId))
            {
                throw new TestConnectionException($"'{nameof(TenantId)}' server property is empty");
            }

            if ((this.CollectionMode == Helper.CollectionMode.SingleSubscriptionCollection) && (string.IsNullOrEmpty(SubscriptionId)))
            {
                throw new TestConnectionException($"'{nameof(SubscriptionId)}' server property is empty");
            }

            if (string.IsNullOrEmpty(ClientId))
            {
                throw new TestConnectionException($"'{nameof(ClientId)}' server property is empty");
            }

            if (string.IsNullOrEmpty(ClientSecret))
            {
                throw new TestConnectionException($"'{nameof(ClientSecret)}' server property is empty");
            }
        }

        /// <summary>
        /// Creates a safe client family (CostManagementClientType) based on the SQL server name configured in Server Properties.
        /// </summary>
        private static string BuildCostManagementClientType(string serverName)
        {
            // Null, empty or whitespace-only server names give the default family name.
            if (string.IsNullOrWhiteSpace(serverName))
            {
                return "SelrifenAzure-Default";
            }

            var safeServerName = new StringBuilder();
            // Letters, digits, '-' and '_' are kept, spaces and dots become '-', and everything
            // else is dropped. For example, " sql.prod 01! " becomes "SelrifenAzure-sql-prod-01".
            foreach (var ch in serverName.Trim())
            {
                if (char.IsLetterOrDigit(ch) || ch == '-' || ch == '_')
                {
                    safeServerName.Append(ch);
                }
                else if (ch == ' ' || ch == '.')
                {
                    safeServerName.Append('-');
                }
            }

            // If no character survives, as with "!!!", the default is returned. Dots and spaces
            // alone still survive as dashes, so "..." gives "SelrifenAzure----".
            var safeName = safeServerName.ToString();
            return string.IsNullOrEmpty(safeName) ? "SelrifenAzure-Default" : $"SelrifenAzure-{safeName}";
        }

        private string BuildCostManagementClientType()
        {
            // Uses the configured Server property.
            return BuildCostManagementClientType(Server);
        }
       
        private AzureToPelroRix GetAzureToPelroRix(AzureRestBackupUpdateType backupUpdateType)
        {
            var settings = AzureRestApiSettings;
            if (backupUpdateType == AzureRestBackupUpdateType.TestConnection)
            {
                // Override setting to captures errors faster during Test Connection
                settings.RetryCount = 2;
                settings.SecondsRetryWaitForCommon = 5;
            }
            // A request manager with the settings and update type is wrapped by the REST client,
            // which is wrapped by the API service.
            var azureApiService = new AzureApiService(new AzureRestApiClient(new AzureRequestManager(settings, backupUpdateType)));
            // Capture settings are re-applied each time a client is built.
            InitializeCaptureUtil();
            return new AzureToPelroRix(azureApiService, Server, backupUpdateType, AzurePortalUrlValue);
        }

        private async Task<List<ClientTag>> CollectTagsByClient<T>(AzureToPelroRix azureToPelroRix, string subscriptionId, IList<T> resources, ConcurrentBag<ClientTag> combinedTags, TagResourceOrigin resourceOrigin)
        {
            var clientsTags = new List<ClientTag>();
            // Returns an empty list when tag collection is not Yes or resources is null. Results
            // are returned, not added to combinedTags here.
            if (CollectTags != YesNoSelection.Yes || resources == null)
            {
                return clientsTags;
            }

            // For loop to go over the resources
            foreach (var resource in resources)
            {
                // The runtime type name of each resource drives the protected-item special cases
                // below.
                string resourceName = resource.GetType()?.Name ?? string.Empty;
                // Protected items are skipped when gathering CMDBClient tags. Their tags are
                // collected under the Client origin instead.
                if (resourceName.Equals("AzureBackupProtectedItemDto") && resourceOrigin == TagResourceOrigin.CMDBClient)
                {
                    continue;
                }

                // The id lookup is a case-sensitive public property. The name lookup ignores case
                // and prefers BackupClientName over name.
                var resourceId = resource.GetType().GetProperty("id")?.GetValue(resource).ToString();

                var nameProperty = resource.GetType().GetProperty("BackupClientName", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                if (nameProperty == null)
                {
                    nameProperty = resource.GetType().GetProperty("name", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                }

                // Names are lower-cased with the invariant culture, so duplicate checks against
                // combinedTags compare lower-case names.
                string clientName = nameProperty?.GetValue(resource).ToString().ToLowerInvariant();

                if (resourceOrigin == TagResourceOrigin.Client && resourceName.Equals("AzureBackupProtectedItemDto", StringComparison.OrdinalIgnoreCase))
                {
                    // Only protected items under the Client origin get their VM name normalized.
                    clientName = CommonMethods.NormalizeVmName(clientName);
                }

                // Resources with no id or name are skipped without calling the tags API.
                if(clientName == null || resourceId == null)
                {
                    continue;
                }

                // Call GetClientTags(resourceId) to get the list of Tags for the Resource.
                var tags = await azureToPelroRix.GetClientTags(subscriptionId, resourceId);

                //Skip if there are no tags
                if (tags == null || tags.Tags == null || !tags.Tags.Any())
                {
                    continue;
                }

                // The list returned has key and a value so they need to seperated out and 
                // assembled as Selrifen ClientTags
                foreach (var tag in tags.Tags)
                {
                    // Build the Tag
                    if (combinedTags.Any(c => c.ClientName == clientName && c.ResourceType == (int)resourceOrigin && c.TagKey.Equals(tag.Key)))
                    {
                        // Skips a key already in combinedTags for the same client and origin, with
                        // a case-sensitive key comparison. Other subscription tasks may be filling
                        // that bag concurrently.
                        continue;
                    }

                    // A null tag value is stored as an empty string.
                    var clientTag = new ClientTag
                    {
                        ClientName = clientName,
                        TagKey = tag.Key,
                        TagValue = tag.Value ?? string.Empty,
                        ResourceType = (int)resourceOrigin
                    };

                    clientsTags.Add(clientTag);
                }
            }

            return clientsTags;
        }

        private List<ClientExtension> CollectExtensionsByClient<T>(AzureToPelroRix azureToPelroRix,
            string subscriptionId, IList<T> resources, ConcurrentBag<ClientExtension> combinedClientExtensions)
        {
            var clientsExtensions = new List<ClientExtension>();

            // Declared outside the loop so the catch block can log it. It keeps the previous
            // resource's id if a later lookup throws before reassignment.
            string resourceId = "";
            // For loop to go over the resources
            foreach (var resource in resources)
            {
                try
                {
                    resourceId = resource.GetType().GetProperty("id")?.GetValue(resource).ToString();

                    var nameProperty = resource.GetType().GetProperty("BackupClientName", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    if (nameProperty == null)
                    {
                        nameProperty = resource.GetType().GetProperty("name", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    }
                    string clientName = nameProperty?.GetValue(resource)?.ToString();

                    // Unlike the tag path, protected items are normalized here regardless of
                    // origin, and names keep their case.
                    if (resource.GetType().Name.Equals("AzureBackupProtectedItemDto", StringComparison.OrdinalIgnoreCase))
                    {
                        clientName = CommonMethods.NormalizeVmName(clientName);
                    }

                    bool extensionAlreadyExists = false;
                    // At most one Region extension per client name. It is skipped when that
                    // exact-case name is already in this call's list or in
                    // combinedClientExtensions.
                    if ((clientName != null && resourceId != null) && !clientsExtensions.Exists(c => c.ClientName == clientName) &&
                        !combinedClientExtensions.Any(c => c.ClientName == clientName))
                    { 
                        string location = resource.GetType().GetProperty("location")?.GetValue(resource)?.ToString();
                        // Only a non-empty location produces an extension.
                        if (location != null && location.Length > 0)
                        {
                            var clientExtension = new ClientExtension
                            {
                                ClientName = clientName,
                                ColumnName = "Region",
                                ColumnValue = location,
                            };

                            extensionAlreadyExists = true;
                            clientsExtensions.Add(clientExtension);
                        }
                    }
                    // The warning also fires for clients skipped as duplicates, since the flag is
                    // set only when an extension is added.
                    if (!extensionAlreadyExists)
                    {
                        Logger.LogWarn($"Could not get client_extension from client {clientName}");
                    }
                }
                catch (Exception e)
                {
                    // A failure on one resource is logged and the loop continues with the next.
                    Logger.LogWarn($"Failed during get clientExtensions of {resourceId}. Exception: {e.ToString()}");
                }
            }

            return clientsExtensions;
        }
 
        #endregion
    }
}
