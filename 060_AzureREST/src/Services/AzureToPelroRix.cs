/*
 * Fetches backup data from Azure through AzureApiService and turns it into backup jobs,
 * in-progress jobs and clients. Every service call goes through ExecuteCapturedMethod, which
 * replays a recorded result or fetches a live one and may record it; the capture set depends on
 * the update type given to the constructor. Vault job and client methods build a mapper bound to
 * the vault name, while other paths use the default mapper. GetRsvBackupClients and
 * GetRsvBackupPolicies append to instance lists that the Log Analytics job methods read later, so
 * those two should run first on the same instance.
 */
namespace AzureREST.Services
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;

    using Api;
    using Api.Dto;
    using Api.ResponseModels;
    using Selrifen.Capture;
    using Selrifen.ManagedAPI;
    using Selrifen.ManagedAPI.Extensions;

    using Helper;
    using Mappers;
    using Factories;

    internal partial class AzureToPelroRix
    {
        /// <summary>
        /// Source of every live Azure call; ExecuteCapturedMethod throws CollectBackupException
        /// when this is null and the tag is not being played back.
        /// </summary>
        private readonly AzureApiService _azureApiService;
        /// <summary>
        /// Mapper built with an empty vault name, used by the paths that are not tied to one
        /// Recovery Services Vault.
        /// </summary>
        private readonly AzureToSelrifenMapper _azureToSelrifenDefaultMapper;
        /// <summary>
        /// Grows with every GetRsvBackupPolicies call on this instance and is never cleared here,
        /// so calling it again for the same vault appends the same policies again. Read by both Log
        /// Analytics job methods.
        /// </summary>
        private List<RsvBackupPolicyDto> _allPolicies;
        /// <summary>
        /// Grows with the deduplicated items of every GetRsvBackupClients call and is read by both
        /// Log Analytics job methods when they map rows to jobs.
        /// </summary>
        private List<AzureBackupProtectedItemDto> _allProtectedItems;
        /// <summary>
        /// Built once from the portal URL; it sets links on Log Analytics rows and on SQL,
        /// Postgres, MySQL and managed instance jobs.
        /// </summary>
        private readonly LinkFactory _linkFactory;

        /// <summary>
        ///     Capture names
        /// </summary>
        private static class CaptureData
        {
            /// <summary>
            /// Capture set names, one per update type; the chosen name is passed to CaptureUtil.Get
            /// on every service call.
            /// </summary>
            public const string CompletedJobsCapture = "CompletedJobsCapture";

            public const string InProgressJobsCapture = "InProgressJobsCapture";

            public const string MediaInventoryCapture = "MediaInventoryCapture";

            public const string PolicyCapture = "PolicyCapture";

            public const string TestConnectionCapture = "TestConnectionCapture";
        }

        /// <summary>
        /// Set once by the constructor from the update type and used by ExecuteCapturedMethod to
        /// look up the capture for each call.
        /// </summary>
        private string CaptureName { get; set; }

        /// <summary>
        /// Passed to every mapper this class creates.
        /// </summary>
        private string ServerName { get; set; }

        /// <summary>
        /// Static, so setting it on any instance affects all of them.
        /// </summary>
        public static string DefaultDomain { get; set; }

        /// <summary>
        /// Picks the capture set from the update type. For example, BackupLog selects
        /// CompletedJobsCapture, so every later call on this instance records to or replays from
        /// that set. The shared policy and item lists start empty.
        /// </summary>
        public AzureToPelroRix(AzureApiService azureApiService, string server, AzureRestBackupUpdateType backupUpdateType, string azurePortalUrl)
        {
            _azureApiService = azureApiService;
            _linkFactory = new LinkFactory(azurePortalUrl);

            this.ServerName = server;

            switch (backupUpdateType)
            {
                case AzureRestBackupUpdateType.BackupLog: this.CaptureName = CaptureData.CompletedJobsCapture; break;

                case AzureRestBackupUpdateType.InProgressJobs: this.CaptureName = CaptureData.InProgressJobsCapture; break;

                case AzureRestBackupUpdateType.MediaInventory: this.CaptureName = CaptureData.MediaInventoryCapture; break;

                case AzureRestBackupUpdateType.Policy: this.CaptureName = CaptureData.PolicyCapture; break;

                case AzureRestBackupUpdateType.TestConnection: this.CaptureName = CaptureData.TestConnectionCapture; break;
            }

            // Vault name left empty; vault-scoped methods create their own mapper with the vault
            // name instead.
            _azureToSelrifenDefaultMapper = new AzureToSelrifenMapper(this.ServerName, "");
            _allPolicies = new List<RsvBackupPolicyDto>();
            _allProtectedItems = new List<AzureBackupProtectedItemDto>();
        }

        /// <summary>
        /// Delegates straight to the service, so unlike the data calls below it is neither recorded
        /// nor replayed.
        /// </summary>
        public async Task<bool> Authenticate(string apiResourceName) => await _azureApiService.Authenticate(apiResourceName);

        public async Task<List<GraphVirtualMachineDataDto>> GetGraphVmResources(string subscriptionId)
        {
            // Resource Graph query over the subscription that keeps four virtual machine resource
            // types, matched case-insensitively by the in~ operator. The types are native Compute
            // VMs and VMs from SCVMM, vSphere and Azure Stack HCI.
            string query = "resources|where type in~ ('microsoft.compute/virtualmachines', 'microsoft.scvmm/virtualmachines', 'microsoft.connectedvmwarevsphere/virtualmachines', 'microsoft.azurestackhci/virtualmachines')";
            return await this.ExecuteCapturedMethod(() => _azureApiService.GetGraphVmResources(subscriptionId, query), MethodBase.GetCurrentMethod().Name);
        }

        public async Task<IList<BackupJob>> GetRsvBackupJobs(string subscriptionId, string resourceGroupName, string vaultName, DateTime startTime, DateTime endTime, IList<AzureBackupProtectedItemDto> clientsDtos, IList<GraphVirtualMachineDataDto> virtualMachinesDtos, IList<RsvBackupPolicyDto> currentRsvBackupPolicies, ConcurrentBag<SqlClientChanged> sqlClientsChanged, Dictionary<string, BackupSecurityInfo> securityCache)
        {
            // The sixth argument is false here and true in GetInProgressJobs; that is the only
            // difference between the two requests.
            IList<AzureBackupJobDto> azureJobs = await this.ExecuteCapturedMethod(() => _azureApiService.GetRsvBackupJobsList(subscriptionId, resourceGroupName, vaultName, startTime, endTime, false, true), MethodBase.GetCurrentMethod().Name);

            // A fresh mapper per call binds this vault's name, which the default mapper does not
            // carry.
            AzureToSelrifenMapper azureToSelrifenCustomMapper = new AzureToSelrifenMapper(this.ServerName, vaultName);
            // Mapping draws on the caller's protected items, VMs, policies and security cache. The
            // thread-safe sqlClientsChanged bag is handed through so the mapper can use it.
            IList<BackupJob> backupJobs = azureToSelrifenCustomMapper.MapAzureJobsToSelrifenJobs(azureJobs, clientsDtos, sqlClientsChanged, virtualMachinesDtos, currentRsvBackupPolicies, securityCache, vaultName);

            return backupJobs;
        }

        public async Task<IList<BackupJob>> GetWebAppsBackupJobs(string subscriptionId, DateTime startTime, DateTime endTime, IList<AzureWebAppsDto> webAppsDtos, Dictionary<string, BackupSecurityInfo> storageSecurityDict)
        {
            // First web app job request, with both flags false; an exception here propagates to
            // the caller.
            IList<AzureBackupJobDto> azureJobs = await this.ExecuteCapturedMethod(() => _azureApiService.GetWebAppsBackupJobsList(subscriptionId, startTime, endTime, webAppsDtos, false, false), MethodBase.GetCurrentMethod().Name);

            IList<AzureBackupJobDto> awzureAppsJobs = new List<AzureBackupJobDto>();
            try
            {
                // Second request with the fifth flag true; the warning below calls these snapshot
                // jobs.
                awzureAppsJobs = await this.ExecuteCapturedMethod(() => _azureApiService.GetWebAppsBackupJobsList(subscriptionId, startTime, endTime, webAppsDtos, true, false), MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                // Any failure of the second request is logged as a warning and treated as no jobs,
                // so the first request's jobs are still returned.
                awzureAppsJobs = new List<AzureBackupJobDto>();
                Selrifen.ManagedAPI.Logger.LogWarn("Error getting snapshots Jobs", ex);
            }

            // A null mapping result becomes an empty list so the merge below has a target.
            // Security data comes from the storage dictionary, with no vault name.
            IList<BackupJob> backupJobs = _azureToSelrifenDefaultMapper.MapAzureJobsToSelrifenJobs(azureJobs, null, null, null, null, storageSecurityDict, "") ?? new List<BackupJob>();
            var webAppsJobsList = _azureToSelrifenDefaultMapper.MapAzureJobsToSelrifenJobs(awzureAppsJobs, null, null, null, null, storageSecurityDict, "");
            if (webAppsJobsList.Any())
            {
                // Appends the second set after the first in order, with no key check between the
                // two sets.
                webAppsJobsList.ForEach(x => backupJobs.Add(x));
            }

            return backupJobs;
        }

        public async Task<IList<BackupJob>> GetSQLTransactionLogJobs(string subscriptionId, DateTime startTime, DateTime endTime, LogAnalyticsCollectionFailure logAnalyticsCollectionFailure, ConcurrentBag<SqlClientChanged> sqlClientsChanged, Dictionary<string, BackupSecurityInfo> vaultSecurityCache)
        {
            List<BackupJob> outJobs = new List<BackupJob>();
            // Workspaces are listed under their own tag, separate from the one used by the
            // standalone GetLogAnalyticsWorkspaces method.
            foreach (LogAnalyticsWorkspaceDto logAnalyticsWorkspace in await this.ExecuteCapturedMethod(() => _azureApiService.GetLogAnalyticsWorkspaces(subscriptionId), "GetLogAnalyticsWorkspaces"))
            {
                // A workspace whose properties or customerId is null or empty is skipped without
                // any query.
                string workspaceId = logAnalyticsWorkspace.properties?.customerId;
                if (!string.IsNullOrEmpty(workspaceId))
                {
                    // The query result arrives as a generic response and is converted to typed
                    // rows on the next line.
                    GetLogAnalyticsDataByQueryRsp logAnalyticsRsp = await this.ExecuteCapturedMethod(() => _azureApiService.GetSQLTransactionLogJobsFromLogAnalyticWorkspace(workspaceId, startTime, endTime, logAnalyticsCollectionFailure), "GetSQLTransactionLogJobsFromLogAnalyticWorkspace");

                    IList<LogAnalyticsAzureBackupJobsDto> logAnalyticsAzureBackupJobs = _azureToSelrifenDefaultMapper.ConvertLogAnalyticsRspToDtoList<LogAnalyticsAzureBackupJobsDto>(logAnalyticsRsp);

                    foreach (var item in logAnalyticsAzureBackupJobs)
                    {
                        // Each row gets its remediation link before mapping, so the link is
                        // already set on the rows the mapper receives.
                        item.RemediateUrl = _linkFactory.Factory(item);
                    }

                    // Uses the items and policies gathered by earlier GetRsvBackupClients and
                    // GetRsvBackupPolicies calls; if those have not run, both lists are empty.
                    IList<BackupJob> backupJobs = _azureToSelrifenDefaultMapper.MapAzureLogJobsToSelrifenJobs(logAnalyticsAzureBackupJobs, _allProtectedItems, _allPolicies, sqlClientsChanged, vaultSecurityCache);

                    outJobs.AddRange(backupJobs);
                }
            }

            // Keeps the first job per Key across all workspaces. For example, if workspace A and
            // then workspace B both yield a job with Key K, only A's copy remains.
            return outJobs.DistinctBy(x => x.Key).ToList();
        }

        public async Task<IList<BackupJob>> GetAllRsvJobsFromLogAnalyticsWorkspaces(string subscriptionId, DateTime startTime, DateTime endTime, LogAnalyticsCollectionFailure logAnalyticsCollectionFailure, ConcurrentBag<SqlClientChanged> sqlClientsChanged, Dictionary<string, BackupSecurityInfo> vaultSecurityCache)
        {
            List<BackupJob> outJobs = new List<BackupJob>();
            // Same flow as GetSQLTransactionLogJobs; only the workspace query differs.
            foreach (LogAnalyticsWorkspaceDto logAnalyticsWorkspace in await this.ExecuteCapturedMethod(() => _azureApiService.GetLogAnalyticsWorkspaces(subscriptionId), "GetLogAnalyticsWorkspaces"))
            {
                string workspaceId = logAnalyticsWorkspace.properties?.customerId;
                if (!string.IsNullOrEmpty(workspaceId))
                {
                    // Queries the workspace for all vault jobs rather than only SQL log jobs.
                    GetLogAnalyticsDataByQueryRsp logAnalyticsRsp = await this.ExecuteCapturedMethod(() => _azureApiService.GetAllRsvJobsFromLogAnalyticsWorkspace(workspaceId, startTime, endTime, logAnalyticsCollectionFailure), "GetSQLTransactionLogJobsFromLogAnalyticWorkspace");

                    IList<LogAnalyticsAzureBackupJobsDto> logAnalyticsAzureBackupJobs = _azureToSelrifenDefaultMapper.ConvertLogAnalyticsRspToDtoList<LogAnalyticsAzureBackupJobsDto>(logAnalyticsRsp);

                    foreach (var item in logAnalyticsAzureBackupJobs)
                    {
                        item.RemediateUrl = _linkFactory.Factory(item);
                    }

                    // Also reads the accumulated items and policies, so it depends on the same
                    // earlier calls.
                    IList<BackupJob> backupJobs = _azureToSelrifenDefaultMapper.MapAzureLogJobsToSelrifenJobs(logAnalyticsAzureBackupJobs, _allProtectedItems, _allPolicies, sqlClientsChanged, vaultSecurityCache);

                    outJobs.AddRange(backupJobs);
                }
            }

            // Same first-wins deduplication by Key.
            return outJobs.DistinctBy(x => x.Key).ToList();
        }

        public async Task<IList<LogAnalyticsWorkspaceDto>> GetLogAnalyticsWorkspaces(string subscriptionId)
        {
            // Uses its own tag, so this recording stays apart from the workspace lists recorded
            // inside the job methods.
            return await this.ExecuteCapturedMethod(() => _azureApiService.GetLogAnalyticsWorkspaces(subscriptionId), "GetLogAnalyticsWorkspacesStandalone");
        }

        public async Task<IList<InProgressBackupJob>> GetInProgressJobs(string subscriptionId, string resourceGroupName, string vaultName, DateTime startTime, DateTime endTime, IList<AzureBackupProtectedItemDto> clientsDtos, IList<GraphVirtualMachineDataDto> virtualMachinesDtos, ConcurrentBag<SqlClientChanged> sqlClientsChanged)
        {
            // Sixth argument true; otherwise the same request as GetRsvBackupJobs.
            IList<AzureBackupJobDto> azureJobs = await this.ExecuteCapturedMethod(() => _azureApiService.GetRsvBackupJobsList(subscriptionId, resourceGroupName, vaultName, startTime, endTime, true, true), MethodBase.GetCurrentMethod().Name);

            AzureToSelrifenMapper azureToSelrifenCustomMapper = new AzureToSelrifenMapper(this.ServerName, vaultName);
            // No policies, security cache or vault name are passed for in-progress mapping.
            IList<BackupJob> backupJobs = azureToSelrifenCustomMapper.MapAzureJobsToSelrifenJobs(azureJobs, clientsDtos, sqlClientsChanged, virtualMachinesDtos, null, null, "");

            // The same vault-bound mapper converts the mapped jobs into in-progress jobs.
            IList<InProgressBackupJob> inProgressBackupJobs = azureToSelrifenCustomMapper.MapBackupJobsToInProgressJobs(backupJobs);

            return inProgressBackupJobs;
        }

        public async Task<IList<InProgressBackupJob>> GetWebAppsInProgressJobs(string subscriptionId, DateTime startTime, DateTime endTime, IList<AzureWebAppsDto> webAppsDtos)
        {
            // Sixth flag true, unlike the completed-jobs requests in GetWebAppsBackupJobs.
            IList<AzureBackupJobDto> azureJobs = await this.ExecuteCapturedMethod(() => _azureApiService.GetWebAppsBackupJobsList(subscriptionId, startTime, endTime, webAppsDtos, false, true), MethodBase.GetCurrentMethod().Name);
            IList<BackupJob> backupJobs = _azureToSelrifenDefaultMapper.MapAzureJobsToSelrifenJobs(azureJobs, null, null, null, null, null, "");
            // A null conversion result is replaced by an empty list.
            return _azureToSelrifenDefaultMapper.MapBackupJobsToInProgressJobs(backupJobs) ?? new List<InProgressBackupJob>();
        }

        /// <summary>
        ///     Gets the protected items of a Recovery Services Vault and maps them to clients.
        /// </summary>
        /// <param name="subscriptionId">Unique identifier of the subscription</param>
        /// <param name="subscriptionName">Subscription name</param>
        /// <param name="resourceGroupName">Resource group Name</param>
        /// <param name="vaultName">Recovery Services Vault name</param>
        /// <param name="getExtendedInfo">The getExtendedInfo flag allows the extended information of the protected item to be included in the response</param>
        public async Task<GetBackupClientsDto> GetRsvBackupClients(string subscriptionId, string subscriptionName, string resourceGroupName, string vaultName, bool getExtendedInfo = false)
        {
            // Extended item details are requested only when getExtendedInfo is true.
            IList<AzureBackupProtectedItemDto> azureBackupProtecteditemsList = await this.ExecuteCapturedMethod(() => _azureApiService.GetRsvBackupProtectedItemsList(subscriptionId, resourceGroupName, vaultName, getExtendedInfo), MethodBase.GetCurrentMethod().Name);
            // Keeps the first item per BackupClientName. For example, items named vm1, vm1, vm2
            // become vm1, vm2, and only those are mapped, returned and stored.
            azureBackupProtecteditemsList = azureBackupProtecteditemsList.DistinctBy(x => x.BackupClientName).ToList();
            AzureToSelrifenMapper azureToSelrifenMapper = new AzureToSelrifenMapper(this.ServerName, vaultName);
            IList<Client> backupClients = azureToSelrifenMapper.MapBackupProtectedItemToSelrifenBackupClients(azureBackupProtecteditemsList, subscriptionName);
            // Appends the deduplicated items to the instance list that the Log Analytics job
            // methods read later.
            _allProtectedItems.AddRange(azureBackupProtecteditemsList.ToList());

            return new GetBackupClientsDto
            {
                AzureBackupProtectedItemDtos = azureBackupProtecteditemsList,
                Clients = backupClients
            };
        }

        public async Task<IList<RsvBackupPolicyDto>> GetRsvBackupPolicies(string subscriptionId, string resourceGroupName, string vaultName)
        {
            IList<RsvBackupPolicyDto> rsvPolicies = await this.ExecuteCapturedMethod(() => _azureApiService.GetRsvBackupPolicies(subscriptionId, resourceGroupName, vaultName), MethodBase.GetCurrentMethod().Name);
            // Recorded for later Log Analytics mapping; the caller also gets the list.
            _allPolicies.AddRange(rsvPolicies.ToList());
            return rsvPolicies;
        }

        public async Task<IList<AzureDiskDto>> GetAzureDisks(string subscriptionId)
        {
            return await this.ExecuteCapturedMethod(() => _azureApiService.GetAzureDisks(subscriptionId), MethodBase.GetCurrentMethod().Name);
        }

        public async Task<GetResourcesDto> GetClientsPerSubscription(string subscriptionId, string subscriptionName)
        {
            // The OData filter passed to the service asks for Microsoft.Compute virtual machines
            // only, a narrower set than the Resource Graph query above.
            var requestParams = new Dictionary<string, string>
            {
                { "$filter", "resourceType eq 'Microsoft.Compute/virtualMachines'" }
            };

            IList<AzureResourceDto> allClientResources = await this.ExecuteCapturedMethod(() => _azureApiService.GetClientResources(subscriptionId, requestParams), MethodBase.GetCurrentMethod().Name);

            // Mapper without a vault; the clients are tagged with the subscription name.
            AzureToSelrifenMapper azureToSelrifenMapper = new AzureToSelrifenMapper(this.ServerName, "");
            IList<Client> backupClients = azureToSelrifenMapper.MapResourceToSelrifenBackupClients(allClientResources, subscriptionName);

            return new GetResourcesDto
            {
                AzureResourceDtos = allClientResources,
                Clients = backupClients
            };
        }

        public async Task<GetRecoveryServicesVaultsDto> GetRecoveryServicesVaults(string subscriptionId)
        {
            IList<AzureRecoveryServicesVaultDto> recoveryServicesVaults = await this.ExecuteCapturedMethod(() => _azureApiService.GetRecoveryServicesVaults(subscriptionId), MethodBase.GetCurrentMethod().Name);

            return new GetRecoveryServicesVaultsDto
            {
                AzureRecoveryServicesVaultDtos = recoveryServicesVaults
            };
        }

        public async Task<AzureRSVaultEncryptionConfigDto> GetRsvVaultEncryptionConfig(string subscriptionId, string resourceGroupName, string vaultName)
        {
            try
            {
                // A failing call logs a short warning plus full detail at debug level and yields a
                // new empty config object instead of an exception.
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetRsvVaultEncryptionConfig(subscriptionId, resourceGroupName, vaultName), MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogDomWarn("Error getting RSV Encryption Configuration.");
                Selrifen.ManagedAPI.Logger.LogDebug($"Error getting RSV Encryption Configuration. {ex}");
                return new AzureRSVaultEncryptionConfigDto();
            }
        }

        public async Task<AzureRecoveryServicesVaultDto> GetVaultProperties(string subscriptionId, string resourceGroupName, string vaultName)
        {
            try
            {
                // Same handling as the encryption config: log, then return an empty vault object.
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetVaultProperties(subscriptionId, resourceGroupName, vaultName), MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogDomWarn("Error getting RSV properties.");
                Selrifen.ManagedAPI.Logger.LogDebug($"Error getting RSV properties. {ex}");
                return new AzureRecoveryServicesVaultDto();
            }
        }

        public async Task<IList<ServerDto>> GetSqlServers(string subscriptionId)
        {
            try
            {
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetSqlServers(subscriptionId), MethodBase.GetCurrentMethod().Name);
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // Running out of playback records for this call means no servers; other exceptions
                // still propagate.
                return new List<ServerDto>();
            }
        }

        public async Task<IList<PostgresServerDto>> GetPostgresServers(string subscriptionId)
        {
            try
            {
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetPostgresServers(subscriptionId), MethodBase.GetCurrentMethod().Name);
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // Exhausted playback yields no Postgres servers; other exceptions propagate.
                return new List<PostgresServerDto>();
            }
        }

        public async Task<IList<MySqlServerDto>> GetMySqlServers(string subscriptionId)
        {
            try
            {
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetMySqlServers(subscriptionId), MethodBase.GetCurrentMethod().Name);
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // Exhausted playback yields no MySQL servers.
                return new List<MySqlServerDto>();
            }
        }

        public async Task<IList<ServerDto>> GetSqlManagedInstances(string subscriptionId)
        {
            try
            {
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetSqlManagedInstances(subscriptionId), MethodBase.GetCurrentMethod().Name);
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // Exhausted playback yields no managed instances.
                return new List<ServerDto>();
            }
        }

        public async Task<IList<DatabaseDto>> GetSqlManagedDatabase(string managedInstanceId)
        {
            try
            {
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetSqlManagedDatabases(managedInstanceId), MethodBase.GetCurrentMethod().Name);
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // Exhausted playback yields no databases, which GetManagedInstanceBackups relies
                // on.
                return new List<DatabaseDto>();
            }
        }

        public async Task<IList<AzureWebAppsDto>> GetWebApps(string subscriptionId)
        {
            try
            {
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetWebApps(subscriptionId), MethodBase.GetCurrentMethod().Name);
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // Exhausted playback yields no web apps.
                return new List<AzureWebAppsDto>();
            }
        }

        public async Task<IList<AzureCosmosDBDto>> GetCosmosDBs(string subscriptionId)
        {
            try
            {
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetCosmosDBs(subscriptionId), MethodBase.GetCurrentMethod().Name);
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // Exhausted playback yields no Cosmos DB accounts.
                return new List<AzureCosmosDBDto>();
            }
        }

        public async Task<IList<BackupJob>> GetSQLBackups(string subscriptionId, ServerDto sqlServer, DateTime startTime, DateTime endTime)
        {
            List<BackupJob> backupJobs = new List<BackupJob>();

            // handle short term recovery history backups
            IList<DatabaseDto> databaseDtos = await this.ExecuteCapturedMethod(() => _azureApiService.GetDatabases(sqlServer), MethodBase.GetCurrentMethod().Name);
            // Each database is checked for short-term retention policies first. A database with
            // none contributes no jobs at all, neither restore points nor long-term backups.
            foreach (DatabaseDto sqlDb in databaseDtos)
            {
                IList<RetentionPolicyDto> retentionPolicies = await this.ExecuteCapturedMethod(() => _azureApiService.GetShortTermRetentionPolicies(sqlDb), MethodBase.GetCurrentMethod().Name);
                if (retentionPolicies.Any())
                {
                    // Restore points are mapped with the retention policies and the server and
                    // database names.
                    IList<RestorePointDto> restorePointsDtos = await this.ExecuteCapturedMethod(() => _azureApiService.GetSQLRestorePoints(sqlDb), MethodBase.GetCurrentMethod().Name);

                    if (restorePointsDtos.Any())
                    {
                        // add str restorepoints to the backup list
                        backupJobs.AddRange(_azureToSelrifenDefaultMapper.MapRestorePointsSQLToSelrifenJobs(restorePointsDtos, retentionPolicies, sqlServer.name, sqlDb.name));
                    }

                    // handle ltr backups
                    IList<SqlBackupDto> ltrBackupsList = await this.ExecuteCapturedMethod(() => _azureApiService.GetLTRSqlBackups(subscriptionId, sqlDb.location, sqlServer.name, sqlDb.name), MethodBase.GetCurrentMethod().Name);

                    // Long-term backups were looked up by subscription, the database's location,
                    // the server name and the database name.
                    if (ltrBackupsList.Any())
                    {
                        // add ltr backups to backup list
                        backupJobs.AddRange(_azureToSelrifenDefaultMapper.MapAzureLTRSqlBackupsToSelrifenJobs(ltrBackupsList, retentionPolicies, sqlServer.name, sqlDb.name));
                    }
                }
            }

            // Add remediation URL to all backup jobs
            string remediateUrl = _linkFactory.Factory(sqlServer);
            // One link built from the server is set on every job, short-term or long-term alike.
            backupJobs.ForEach(x => x.RemediationUrl = remediateUrl);

            return backupJobs;
        }

        public async Task<IList<BackupJob>> GetPostgresBackups(PostgresServerDto postgresServerDto)
        {
            List<BackupJob> backupJobs = new List<BackupJob>();

            // handle short term recovery history backups
            IList<PostgresStrBackupDto> strBackupsDtos = await this.ExecuteCapturedMethod(() => _azureApiService.GetStrPostgresBackups(postgresServerDto.id), MethodBase.GetCurrentMethod().Name);

            // Short-term backups are fetched by server id and mapped with the server DTO.
            if (strBackupsDtos.Any())
            {
                // add str restorepoints to the backup list
                backupJobs.AddRange(_azureToSelrifenDefaultMapper.MapAzurePostgresStrBackupsToSelrifenJobs(strBackupsDtos, postgresServerDto));
            }

            // Long-term backups are added after the short-term ones, so they follow them in the
            // result.
            IList<PostgresLtrBackupDto> ltrBackupDtos = await this.ExecuteCapturedMethod(() => _azureApiService.GetLtrPostgresBackups(postgresServerDto.id), MethodBase.GetCurrentMethod().Name);
            if (ltrBackupDtos.Any())
            {
                // add ltr backups to backup list
                backupJobs.AddRange(_azureToSelrifenDefaultMapper.MapAzurePostgresLtrBackupsToSelrifenJobs(ltrBackupDtos, postgresServerDto));
            }

            // Add remediation URL to all backup jobs
            string remediateUrl = _linkFactory.Factory(postgresServerDto);
            // Every job gets the same server-level link.
            backupJobs.ForEach(x => x.RemediationUrl = remediateUrl);

            return backupJobs;
        }

        public async Task<IList<BackupJob>> GetMySqlBackups(MySqlServerDto mySqlServerDto)
        {
            List<BackupJob> backupJobs = new List<BackupJob>();

            // handle backups
            IList<MySqlBackupDto> mySqlBackupsDtos = await this.ExecuteCapturedMethod(() => _azureApiService.GetMySqlBackups(mySqlServerDto.id), MethodBase.GetCurrentMethod().Name);

            // All MySQL backups come from one call by server id.
            if (mySqlBackupsDtos.Any())
            {
                // add MySql backups to the backup list
                backupJobs.AddRange(_azureToSelrifenDefaultMapper.MapAzureMySqlBackupsToSelrifenJobs(mySqlBackupsDtos, mySqlServerDto));
            }

            // Add remediation URL to all backup jobs
            string remediateUrl = _linkFactory.Factory(mySqlServerDto);
            // Server-level link applied to each MySQL job.
            backupJobs.ForEach(x => x.RemediationUrl = remediateUrl);

            return backupJobs;
        }

        public async Task<IList<BackupJob>> GetManagedInstanceBackups(string subscriptionId, ServerDto SqlManagedInstanceDto, DateTime startTime, DateTime endTime)
        {
            List<BackupJob> backupJobs = new List<BackupJob>();

            // Goes through the public wrapper, so exhausted playback gives an empty database list
            // rather than an exception.
            IList<DatabaseDto> databases = await this.GetSqlManagedDatabase(SqlManagedInstanceDto.id);

            // Long-term backups are listed for the whole instance by subscription, location and
            // instance name.
            IList<SqlBackupDto> longTermBackups = await this.ExecuteCapturedMethod(() => _azureApiService.GetLongTermRetentionManagedInstanceBackups(subscriptionId, SqlManagedInstanceDto.location, SqlManagedInstanceDto.name), MethodBase.GetCurrentMethod().Name);

            // get long term retention backups
            foreach (SqlBackupDto sqlBackupDto in longTermBackups)
            {
                // Policies are fetched once per backup, one service call each, and passed to the
                // mapper with the instance name.
                IList<RetentionPolicyDto> policies = await this.ExecuteCapturedMethod(() => _azureApiService.GetLongTermRetentionPolicieManagedInstance(SqlManagedInstanceDto, sqlBackupDto), MethodBase.GetCurrentMethod().Name);
                BackupJob backupJob = _azureToSelrifenDefaultMapper.MapAzureLTRManagedBackupToSelrifenJob(SqlManagedInstanceDto.name, sqlBackupDto, policies);

                // skip appending if backupjob is null
                if (backupJob is null)
                {
                    // The mapper can return null for a backup; such backups add no job.
                    continue;
                }
                backupJobs.Add(backupJob);
            }

            // get short term retention backups
            foreach (DatabaseDto sqlDb in databases)
            {
                IList<RetentionPolicyDto> retentionPolicies = await this.ExecuteCapturedMethod(() => _azureApiService.GetShortTermRetentionPolicies(sqlDb), MethodBase.GetCurrentMethod().Name);
                // Short-term side yields at most one job per database, built from the database and
                // its policies; null means none.
                BackupJob backupJob = _azureToSelrifenDefaultMapper.MapAzureRestorePointSqlManagedToSelrifenJob(sqlDb, retentionPolicies, SqlManagedInstanceDto.name);

                if (backupJob is null)
                {
                    continue;
                }

                backupJobs.Add(backupJob);
            }

            // Add remediation URL to all backup jobs
            string remediateUrl = _linkFactory.Factory(SqlManagedInstanceDto);
            // The instance link is applied to both long-term and short-term jobs.
            backupJobs.ForEach(x => x.RemediationUrl = remediateUrl);

            return backupJobs;
        }

        public IList<CmdbClient> GetSQLServersAsCmdbClients(IList<ServerDto> SQLserverDtos, string subscriptionName)
        {
            // Third mapper argument false. Conversion uses the shared custom CMDB helper, unlike
            // file shares and web apps, which use the AsCmdbClients extension.
            IList<Client> clients = _azureToSelrifenDefaultMapper.MapSqlServerDtosToClients(SQLserverDtos, subscriptionName, false);
            IList<CmdbClient> cmdbClients = CommonMethods.AsCustomCmdbClients(clients);
            return cmdbClients;
        }

        public IList<CmdbClient> GetFileSharesAsCmdbClients(IList<FileShareDto> fileShareDtos, string subscriptionName)
        {
            IList<Client> clients = _azureToSelrifenDefaultMapper.MapFileSharesDtosToClients(fileShareDtos, subscriptionName);
            // Extension-based conversion, as for web apps.
            IList<CmdbClient> cmdbClients = clients.AsCmdbClients();
            return cmdbClients;
        }

        public IList<Client> GetCosmosDBServers(IList<AzureCosmosDBDto> cosmosDBDtos, string subscriptionName)
        {
            // Builds clients without a mapper: name, type and kind fill name, OS and version. A
            // null or empty subscription name becomes n/a as the contact.
            return cosmosDBDtos.Select(cosmosDBDto => new Client
            {
                ClientName = cosmosDBDto.name,
                ClientOs = cosmosDBDto.type,
                ClientVersion = cosmosDBDto.kind,
                Contact = string.IsNullOrEmpty(subscriptionName) ? "n/a" : subscriptionName,
            })
            .ToList();
        }

        public IList<CmdbClient> GetCosmosDBServersAsCmdbClients(IList<AzureCosmosDBDto> cosmosDBDtos, string subscriptionName)
        {
            // Reuses GetCosmosDBServers, then converts with the custom helper.
            IList<Client> clients = GetCosmosDBServers(cosmosDBDtos, subscriptionName);
            IList<CmdbClient> cmdbClients = CommonMethods.AsCustomCmdbClients(clients);
            return cmdbClients;
        }

        public IList<CmdbClient> GetWebAppsServersAsCmdbClients(IList<AzureWebAppsDto> webAppsDtos, string subscriptionName)
        {
            IList<Client> clients = _azureToSelrifenDefaultMapper.MapWebAppsToClients(webAppsDtos, subscriptionName);
            IList<CmdbClient> cmdbClients = clients.AsCmdbClients();
            return cmdbClients;
        }

        public async Task<List<AzureSubscriptionDto>> GetSubscriptionsList(string tenantId)
        {
            try
            {
                // Exhausted playback yields an empty subscription list.
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetSubscriptionsList(tenantId), MethodBase.GetCurrentMethod().Name);
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                return new List<AzureSubscriptionDto>();
            }
        }

        public async Task<GetFileSharesRsp> GetFileShares(string storageAccountId)
        {
            try
            {
                GetFileSharesRsp fileSharesRsp = await this.ExecuteCapturedMethod(() => _azureApiService.GetFileShares(storageAccountId), MethodBase.GetCurrentMethod().Name);
                return fileSharesRsp;
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // Returns an empty response object rather than null when playback is exhausted.
                return new GetFileSharesRsp();
            }
        }

        public async Task<List<StorageAccountDto>> GetStorageAccounts(string subscriptionId)
        {
            try
            {
                List<StorageAccountDto> storageAccountDtos = await this.ExecuteCapturedMethod(() => _azureApiService.GetStorageAccounts(subscriptionId), MethodBase.GetCurrentMethod().Name);
                return storageAccountDtos;
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // Exhausted playback yields no storage accounts.
                return new List<StorageAccountDto>();
            }
        }

        public async Task<List<MetricsDto>> GetMetrics(MetricsResource resource, string storageAccountId)
        {
            try
            {
                List<MetricsDto> metricsDtos = await this.ExecuteCapturedMethod(() => _azureApiService.GetMetrics(resource, storageAccountId), MethodBase.GetCurrentMethod().Name);
                return metricsDtos;
            }
            catch (NoMoreRecordsToPlaybackException)
            {

                // Exhausted playback yields no metrics.
                return new List<MetricsDto>();
            }
        }

        public async Task<TenantDto> GetTenant(string tenantId)
        {
            try
            {
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetTenant(tenantId), MethodBase.GetCurrentMethod().Name);
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // Returns an empty tenant object when playback is exhausted.
                return new TenantDto();
            }
        }

        public async Task<TagProperties> GetClientTags(string subscriptionId, string resourceId)
        {
            try
            {
                return await this.ExecuteCapturedMethod(() =>  _azureApiService.GetClientTags(subscriptionId, resourceId), MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
				// Any failure is logged at debug level and yields null, so callers must handle a
				// null result.
				Selrifen.ManagedAPI.Logger.LogDebug("Error GetClientTags: " + ex.Message, ex);
				return null;
            }
           
        }

        public async Task<AzureCostQueryPropertiesDto> GetBackupStorageCost(string subscriptionId, DateTime startTime, DateTime endTime)
        {
            try
            {
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetBackupStorageCost(subscriptionId, startTime, endTime), MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                // Any failure yields null after a debug log, so a missing cost must be handled by
                // the caller.
                Selrifen.ManagedAPI.Logger.LogDebug("Error GetBackupStorageCost: " + ex.Message, ex);
                return null;
            }
        }


        /// <summary>
        ///     Executes a Mapper method, either by performing a capture or by doing a playback.
        /// </summary>
        /// <typeparam name="T"> Type of the return value. Should most likely be an object. </typeparam>
        /// <param name="mapperFunc"> Function that executes the call into the API </param>
        /// <param name="tag"> Unique identifier of the captured data. </param>
        /// <returns> Returns an object of Type T. </returns>
        private async Task<T> ExecuteCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag)
        {
            // The capture is looked up on each call by the name the constructor chose.
            CaptureUtil capture = CaptureUtil.Get(this.CaptureName);
            // When this tag is being played back, the recorded data is deserialized and returned,
            // and the service is neither needed nor called.
            if (capture.PlayingBack(tag))
            {
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
            }

            // Checked only after playback, so a null service still works for replay but fails for
            // live calls.
            if (_azureApiService == null)
            {
                throw new CollectBackupException("Azure Api Service was not provided for getting data");
            }

            // Live call; its exceptions propagate, which is why many public methods wrap this in
            // try blocks.
            T rtn = await mapperFunc.Invoke();

            if (capture.Capturing(tag))
            {
                // While recording, the live result is serialized with the data contract serializer
                // and stored under the tag, so a later playback of that tag returns it.
                capture.WriteCapture(tag, capture.DataContractSerializeObject(rtn));
            }

            return rtn;
        }
    }
}
