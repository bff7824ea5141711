/*
 * Gathers one Azure subscription's backup clients, tags, extensions, backup jobs, in-progress jobs
 * and cost details into concurrent bags that the caller supplies and shares. Recovery Services
 * vaults are handled first: each vault's encryption and immutability flags go into a name-keyed
 * lookup, and later job calls read that lookup. What runs after the vault loop depends on the
 * update type. A BackupLog run adds SQL servers, managed instances, optional web apps, PostgreSQL,
 * MySQL and cost data, while an InProgressJobs run adds only web-app in-progress jobs. Results are
 * only appended to the bags and never read back here, so several subscriptions can fill the same
 * bags.
 */
using AzureREST.Api.Dto;
using AzureREST.Api.ResponseModels;
using AzureREST.Helper;
using AzureREST.Mappers;
using AzureREST.Services;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using DataRow = System.Collections.Generic.Dictionary<string, string>;
using Result = System.Collections.Generic.IEnumerable<System.Collections.Generic.Dictionary<string, string>>;
using System.Net.Http;

namespace AzureREST
{
    public partial class AzureRestPlugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection, IMediaInventoryCollector, IPolicyCollector, IStorageCollector
    {
        /// <summary>
        /// Fills the bags for a single subscription; results come back only through the bags, and
        /// the two DateTime values are passed unchanged as the window for every job query.
        /// </summary>
        private async Task CollectBackupDataFromSubscription(AzureSubscriptionDto subscription,
            AzureToPelroRix azureToPelroRix,
            ConcurrentBag<Client> combinedClients,
            ConcurrentBag<ClientTag> combinedTags,
            ConcurrentBag<ClientExtension> combinedClientExtensions,
            ConcurrentBag<BackupJob> combinedBackupJobs,
            ConcurrentBag<InProgressBackupJob> combinedInProgressBackupJobs,
            ConcurrentBag<SqlClientChanged> sqlClientsChanged,
            ConcurrentBag<ResourceCostDetails> combinedResourceCostDetails,
            AzureRestBackupUpdateType backupUpdateType,
            DateTime startDateMinusBuffer,
            DateTime endDatePlusBuffer)
        {
            // A null argument is replaced by a local empty bag, so the job calls below always get
            // a non-null bag; in that case the caller never sees the entries those calls add.
            sqlClientsChanged = sqlClientsChanged ?? new ConcurrentBag<SqlClientChanged>();

            // A single mapper instance turns the SQL, managed instance, web app, PostgreSQL and
            // MySQL DTOs into clients later in the method.
            AzureToSelrifenMapper azureToSelrifenMapper = new AzureToSelrifenMapper(Server, "");

            // Vault discovery comes first; if it yields null or an empty list, the whole vault
            // section is skipped and collection continues with the per-subscription sources below.
            var recoveryServicesVaultsDto = await azureToPelroRix.GetRecoveryServicesVaults(subscription.subscriptionId);

            // Read once so that the BackupLog and InProgressJobs branches below both see the same
            // setting.
            bool b_CollectWebAppsData = CollectWebAppsData == YesNoSelection.Yes;
            // Stays false, so the vault client query below never asks for storage clients.
            bool includeStorageClients = false;
            // Maps a lowercased vault name to the distinct client names it protects; it is filled
            // only for vaults that return clients and is consumed only by the cost collection at
            // the end of the BackupLog branch.
            var clientToRsvMap = new Dictionary<string, List<string>>();
            // Vault security flags keyed by vault name, ignoring case; two vaults with the same
            // name in different resource groups share one entry, and the later one wins.
            var storageSecurityByName = new Dictionary<string, BackupSecurityInfo>(StringComparer.OrdinalIgnoreCase);

            // The explicit == true makes a null vault DTO or a null vault list behave like an
            // empty one.
            if (recoveryServicesVaultsDto?.AzureRecoveryServicesVaultDtos?.Any() == true)
            {
                // Fetched once per subscription rather than once per vault, then passed to every
                // vault's job and in-progress query.
                var graphData = await azureToPelroRix.GetGraphVmResources(subscription.subscriptionId);
                foreach (AzureRecoveryServicesVaultDto rsvDto in recoveryServicesVaultsDto.AzureRecoveryServicesVaultDtos)
                {
                    var vaultRg = rsvDto.GetResourceGroupName();
                    var rsvName = rsvDto.name;
                    var encryptionDto = await azureToPelroRix.GetRsvVaultEncryptionConfig(subscription.subscriptionId, vaultRg, rsvName);
                    var rsvDetails = await azureToPelroRix.GetVaultProperties(subscription.subscriptionId, vaultRg, rsvName);
                    // Encryption comes from the vault's encryption config and immutability from
                    // its properties; both are looked up before the jobs, so this vault's entry
                    // exists when its own jobs are requested.
                    var vaultSecurity = new BackupSecurityInfo
                    {
                        Encrypted = BackupSecurityHelper.GetEncryptedFlagFromConfig(encryptionDto),
                        Immutable = BackupSecurityHelper.GetImmutableFlagFromVault(rsvDetails)
                    };
                    // Writes the entry before the job queries; native-API job calls see only the
                    // vaults processed so far, while the Log Analytics call after the loop sees
                    // every vault.
                    storageSecurityByName[rsvName] = vaultSecurity;

                    // Gets this vault's protected clients together with the protected-item DTOs
                    // that the tag, extension and job calls use.
                    GetBackupClientsDto clientDto = await azureToPelroRix.GetRsvBackupClients(subscription.subscriptionId,
                    subscription.displayName, vaultRg, rsvName, includeStorageClients);
                    // Clients, the vault-to-client map, tags and extensions are recorded only when
                    // the vault returned at least one client.
                    if (clientDto != null && clientDto.Clients != null && clientDto.Clients.Any())
                    {
                        combinedClients.AddRange(clientDto.Clients);

                        // Key is lowercased and the names are deduplicated; for example, vault
                        // "Vault-A" with clients vm1, vm1, vm2 becomes "vault-a" mapped to [vm1,
                        // vm2].
                        clientToRsvMap[rsvName.ToLowerInvariant()] = clientDto.Clients.Select(c => c.ClientName).Distinct().ToList();
                        // The shared tag bag is passed in as well as receiving the returned list,
                        // so the helper can see the tags gathered from earlier vaults and sources.
                        List<ClientTag> backupItemTags = await CollectTagsByClient(
                            azureToPelroRix,
                            subscription.subscriptionId,
                            clientDto.AzureBackupProtectedItemDtos,
                            combinedTags,
                            TagResourceOrigin.Client);
                        combinedTags.AddRange(backupItemTags);

                        List<ClientExtension> backupItemExtensions = CollectExtensionsByClient(
                            azureToPelroRix,
                            subscription.subscriptionId,
                            clientDto.AzureBackupProtectedItemDtos,
                            combinedClientExtensions);
                        combinedClientExtensions.AddRange(backupItemExtensions);
                    }

                    // Policies are fetched for every vault, but only the native-API backup job
                    // call below uses them.
                    var policies = await azureToPelroRix.GetRsvBackupPolicies(subscription.subscriptionId, vaultRg, rsvName);

                    // With AzureNativeAPI, jobs come from each vault directly. With LogAnalyticsAPI,
                    // vault jobs are instead gathered once per subscription after this loop.
                    if (RsvDataSource == RsvDataSource.AzureNativeAPI)
                    {
                        // BackupLog and InProgressJobs are mutually exclusive, so each vault adds
                        // either completed jobs or in-progress jobs in one run, never both.
                        if (backupUpdateType == AzureRestBackupUpdateType.BackupLog)
                        {
                            // Protected items, graph data, policies and the security lookup let
                            // the job query link each job to its client and to the vault's flags;
                            // SQL clients that changed are added to the shared bag.
                            var backupJob = await azureToPelroRix.GetRsvBackupJobs(subscription.subscriptionId,
                                                    vaultRg,
                                                    rsvName,
                                                    startDateMinusBuffer,
                                                    endDatePlusBuffer,
                                                    clientDto.AzureBackupProtectedItemDtos,
                                                    graphData,
                                                    policies,
                                                    sqlClientsChanged,
                                                    storageSecurityByName);
                            // A null or empty result leaves the bag untouched.
                            if (backupJob != null && backupJob.Any())
                            {
                                combinedBackupJobs.AddRange(backupJob);
                            }
                        }
                        else if (backupUpdateType == AzureRestBackupUpdateType.InProgressJobs)
                        {
                            // In-progress vault jobs come only from this native-API path; with the
                            // Log Analytics source, an InProgressJobs run collects no vault
                            // in-progress jobs.
                            var inprogressJobs = await azureToPelroRix.GetInProgressJobs(subscription.subscriptionId,
                                                         vaultRg,
                                                         rsvName,
                                                        startDateMinusBuffer,
                                                        endDatePlusBuffer,
                                                         clientDto.AzureBackupProtectedItemDtos,
                                                        graphData,
                                                        sqlClientsChanged);
                            if (inprogressJobs != null && inprogressJobs.Any())
                            {
                                combinedInProgressBackupJobs.AddRange(inprogressJobs);
                            }
                        }
                    }
                }
            }

            // Runs after the vault loop so that the security lookup is complete for every vault of
            // the subscription.
            if (backupUpdateType == AzureRestBackupUpdateType.BackupLog)
            {
                // Log Analytics supplies all vault jobs in one workspace query per subscription
                // and replaces the per-vault job calls skipped inside the loop.
                if (RsvDataSource == RsvDataSource.LogAnalyticsAPI)
                {
                    // The failure setting and the SQL-changed bag are passed through, so how a
                    // workspace error is handled is left to the called method.
                    var logAnalyticsJobs = await azureToPelroRix.GetAllRsvJobsFromLogAnalyticsWorkspaces(
                            subscription.subscriptionId,
                            startDateMinusBuffer,
                            endDatePlusBuffer,
                            LogAnalyticsCollectionFailure,
                            sqlClientsChanged,
                            storageSecurityByName);
                    if (logAnalyticsJobs != null && logAnalyticsJobs.Any())
                    {
                        combinedBackupJobs.AddRange(logAnalyticsJobs);
                    }
                }
                else
                {
                    // With the native API, the per-vault jobs are already collected, and only SQL
                    // transaction log jobs are fetched here, still through the same failure
                    // setting and security lookup.
                    var sqlTransactionJobs = await azureToPelroRix.GetSQLTransactionLogJobs(subscription.subscriptionId,
                                                    startDateMinusBuffer,
                                                    endDatePlusBuffer,
                                                    LogAnalyticsCollectionFailure,
                                                    sqlClientsChanged,
                                                    storageSecurityByName);

                    if (sqlTransactionJobs != null && sqlTransactionJobs.Any())
                    {
                        combinedBackupJobs.AddRange(sqlTransactionJobs);
                    }
                }
            }
            /* Sql DB backups */
            if (backupUpdateType == AzureRestBackupUpdateType.BackupLog)
            {
                // Adds every client the subscription-wide resource query returns, plus their tags
                // and extensions, independent of any vault.
                var resourceData = await azureToPelroRix.GetClientsPerSubscription(subscription.subscriptionId, subscription.displayName);

                combinedClients.AddRange(resourceData.Clients);
                List<ClientTag> sqlResourceTags = await CollectTagsByClient(
                       azureToPelroRix,
                       subscription.subscriptionId,
                       resourceData.AzureResourceDtos,
                       combinedTags,
                       TagResourceOrigin.Client);

                combinedTags.AddRange(sqlResourceTags);

                List<ClientExtension> sqlClientExtensions = CollectExtensionsByClient(
                       azureToPelroRix,
                       subscription.subscriptionId,
                       resourceData.AzureResourceDtos,
                       combinedClientExtensions);
                combinedClientExtensions.AddRange(sqlClientExtensions);

                // Each server adds its backups and only the mapped client whose name equals the
                // server name, so a server with no mapped client adds jobs but no client.
                var sqlDtos = await azureToPelroRix.GetSqlServers(subscription.subscriptionId);

                // Mapped once before the loop; each iteration filters this sequence by server name
                // instead of mapping again.
                IEnumerable<Client> mapSqlDtos = azureToSelrifenMapper.MapSqlServerDtosToClients(sqlDtos, subscription.displayName);
                foreach (ServerDto serverDto in sqlDtos)
                {
                    var jobs = await azureToPelroRix.GetSQLBackups(subscription.subscriptionId, serverDto, startDateMinusBuffer, endDatePlusBuffer);

                    combinedBackupJobs.AddRange(jobs);

                    combinedClients.AddRange(mapSqlDtos.Where(client => client.ClientName == serverDto.name));
                }

                // Tags and extensions are taken only for servers whose elastic pool name is null;
                // servers in a pool get neither here.
                List<ServerDto> serversWithoutElasticPools = sqlDtos.Where(e => e.elasticPoolName == null).ToList();
                var serverTags = await CollectTagsByClient(azureToPelroRix,
                    subscription.subscriptionId,
                    serversWithoutElasticPools,
                    combinedTags,
                    TagResourceOrigin.Client);

                combinedTags.AddRange(serverTags);

                List<ClientExtension> serverExtensions = CollectExtensionsByClient(
                       azureToPelroRix,
                       subscription.subscriptionId,
                       serversWithoutElasticPools,
                       combinedClientExtensions);
                combinedClientExtensions.AddRange(serverExtensions);

                //sql managed instances
                sqlDtos = await azureToPelroRix.GetSqlManagedInstances(subscription.subscriptionId);

                // Reuses the mapper with its last argument set to true for managed instances; the
                // result is filtered per instance in the loop below just as for SQL servers.
                mapSqlDtos = azureToSelrifenMapper.MapSqlServerDtosToClients(sqlDtos, subscription.displayName, true);
                // Tags are collected here for every managed instance, and again further down for
                // the instances with no databases.
                List<ClientTag> sqlManagedInstanceTags = await CollectTagsByClient(
                       azureToPelroRix,
                       subscription.subscriptionId,
                       sqlDtos,
                       combinedTags,
                       TagResourceOrigin.Client);
                combinedTags.AddRange(sqlManagedInstanceTags);

                foreach (ServerDto serverDto in sqlDtos)
                {
                    var jobs = await azureToPelroRix.GetManagedInstanceBackups(subscription.subscriptionId,
                                                                                        serverDto,
                                                                                        startDateMinusBuffer,
                                                                                        endDatePlusBuffer);

                    combinedBackupJobs.AddRange(jobs);

                    combinedClients.AddRange(mapSqlDtos.Where(client => client.ClientName == serverDto.name));
                }

                // Selects instances whose database list is empty; a null database list would throw
                // here.
                List<ServerDto> managedInstancesWithoutDatabases = sqlDtos.Where(e => e.databases.Count == 0).ToList();
                var managedInstanceTags = await CollectTagsByClient(azureToPelroRix,
                    subscription.subscriptionId,
                    managedInstancesWithoutDatabases,
                    combinedTags,
                    TagResourceOrigin.Client);

                combinedTags.AddRange(managedInstanceTags);

                List<ClientExtension> managedInstanceExtensions = CollectExtensionsByClient(
                       azureToPelroRix,
                       subscription.subscriptionId,
                       managedInstancesWithoutDatabases,
                       combinedClientExtensions);
                combinedClientExtensions.AddRange(managedInstanceExtensions);

                /*  WebApps Backups*/
                if (b_CollectWebAppsData == true)
                {
                    var webAppsDtos = await azureToPelroRix.GetWebApps(subscription.subscriptionId);
                    // Web-app backup jobs are matched against the subscription's storage accounts,
                    // so this security lookup is built from storage accounts and not from vaults.
                    var webAppStorageSecurityByName = BackupSecurityHelper.BuildStorageSecurityDictionary(await azureToPelroRix.GetStorageAccounts(subscription.subscriptionId));
                    // Returns the web-app backup jobs that fall in the buffered window, carrying
                    // the storage account flags.
                    var webAppsBackupJobs = await azureToPelroRix.GetWebAppsBackupJobs(subscription.subscriptionId, startDateMinusBuffer, endDatePlusBuffer, webAppsDtos, webAppStorageSecurityByName);

                    IEnumerable<Client> allWebAppClients = azureToSelrifenMapper.MapWebAppsToClients(webAppsDtos, subscription.displayName);
                    combinedBackupJobs.AddRange(webAppsBackupJobs);

                    // A web-app client is added only when at least one of its jobs is in the
                    // window; for example, apps A and B with jobs only for A add client A alone.
                    combinedClients.AddRange(allWebAppClients.Where(client => webAppsBackupJobs.Select(r => r.ClientName).Contains(client.ClientName)));

                    // Keeps the web apps whose name matches no client name the mapper produced,
                    // and these get tags and extensions below.
                    var webAppsWithoutBackup = webAppsDtos.Where(e => !allWebAppClients.Select(c => c.ClientName)
                                                    .Contains(e.name))
                                                    .ToList();
                    var webAppsTags = await CollectTagsByClient(azureToPelroRix,
                                            subscription.subscriptionId,
                                            webAppsWithoutBackup,
                                            combinedTags,
                                            TagResourceOrigin.Client);

                    combinedTags.AddRange(webAppsTags);

                    List<ClientExtension> webAppsExtensions = CollectExtensionsByClient(
                                          azureToPelroRix,
                                          subscription.subscriptionId,
                                          webAppsWithoutBackup,
                                          combinedClientExtensions);
                    combinedClientExtensions.AddRange(webAppsExtensions);
                }

                /* Postgresql collection*/
                var postgreDtos = await azureToPelroRix.GetPostgresServers(subscription.subscriptionId);

                // PostgreSQL and MySQL follow the server pattern: map once, then per server add
                // its backups and the client with the same name; no tags or extensions are
                // collected for them.
                IEnumerable<Client> pgtoClients = azureToSelrifenMapper.MapPostgreSqlDtosToClients(postgreDtos, subscription.displayName);
                foreach (PostgresServerDto postgresServerDto in postgreDtos)
                {
                    var jobs = await azureToPelroRix.GetPostgresBackups(postgresServerDto);
                    combinedBackupJobs.AddRange(jobs);
                    combinedClients.AddRange(pgtoClients.Where(client => client.ClientName == postgresServerDto.name));
                }

                /* mysql collection*/
                var mysqlDtos = await azureToPelroRix.GetMySqlServers(subscription.subscriptionId);

                IEnumerable<Client> mysqltoClients = azureToSelrifenMapper.MapMySqlServerDtosToClients(mysqlDtos, subscription.displayName);
                foreach (MySqlServerDto mySqlServerDto in mysqlDtos)
                {
                    var jobs = await azureToPelroRix.GetMySqlBackups(mySqlServerDto);
                    combinedBackupJobs.AddRange(jobs);
                    combinedClients.AddRange(mysqltoClients.Where(client => client.ClientName == mySqlServerDto.name));
                }

                // Cost collection runs last and uses the vault-to-client map built in the vault
                // loop; vaults that returned no clients do not appear in that map.
                var resourceCostDetails = await CollectBackupCost(azureToPelroRix, subscription, clientToRsvMap, startDateMinusBuffer, endDatePlusBuffer);
                combinedResourceCostDetails.AddRange(resourceCostDetails);
            }
            else if ((backupUpdateType == AzureRestBackupUpdateType.InProgressJobs) && (b_CollectWebAppsData == true))
            {
                //Processing IIS Backup in progress jobs
                var webAppsDtos = await azureToPelroRix.GetWebApps(subscription.subscriptionId);
                // In-progress web-app jobs are added directly, with no null or empty check; an
                // InProgressJobs run with web-app collection off adds nothing after the vault
                // loop.
                combinedInProgressBackupJobs.AddRange(await azureToPelroRix.GetWebAppsInProgressJobs(subscription.subscriptionId, startDateMinusBuffer, endDatePlusBuffer, webAppsDtos));

                // Extensions are collected for every web app here, not only for those without
                // backups as in the BackupLog branch.
                List<ClientExtension> additionalExtensions = CollectExtensionsByClient(
                       azureToPelroRix,
                       subscription.subscriptionId,
                       webAppsDtos,
                       combinedClientExtensions);
                combinedClientExtensions.AddRange(additionalExtensions);
            }
        }
    }
}
