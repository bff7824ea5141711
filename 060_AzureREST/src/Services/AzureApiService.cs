/*
 * Wraps an Azure REST API client with one async method per query, covering backup jobs, protected
 * items, policies, vaults, SQL, Postgres and MySQL servers and backups, web apps, storage,
 * metrics, Log Analytics, subscriptions, tenants, tags and costs. The injected client is the only
 * state, and each method forwards its arguments to one client call, or in two cases a list call
 * followed by per-item detail calls. Most methods turn a null result into an empty list or a new
 * empty DTO, so callers can iterate without null checks. Failures are rethrown as a plain
 * Exception whose message names the operation and carries the original and inner messages. A few
 * methods return a fallback instead of throwing: vault listing on a disallowed subscription, the
 * two Log Analytics queries in Warn mode, and the tag and cost lookups.
 */
using AzureREST.Api;
using AzureREST.Api.Dto;
using AzureREST.Api.ResponseModels;
using AzureREST.Factories;
using AzureREST.Helper;
using Selrifen.ManagedAPI;

namespace AzureREST.Services
{
    internal partial class AzureApiService
    {
        /// <summary>
        /// The only field: every method goes through this one client, and the service keeps no
        /// cache or state of its own beyond it.
        /// </summary>
        private readonly AzureRestApiClient _restApiClient;

        /// <summary>
        /// The client is stored as given, with no null check, so a null client shows up only on the
        /// first call, as a NullReferenceException wrapped by that method's catch block.
        /// </summary>
        public AzureApiService(AzureRestApiClient restApiClient)
        {
            _restApiClient = restApiClient;
        }

        /// <summary>
        /// Returns the client's flag unchanged, with no fallback value, so false comes only from
        /// the client itself; any exception is rethrown wrapped.
        /// </summary>
        public async Task<bool> Authenticate(string apiResourceName)
        {
            try
            {
                return await _restApiClient.Authenticate(apiResourceName);
            }
            catch (Exception e)
            {
                // This is the pattern every wrapper uses. The message names the operation and
                // inlines e.Message and the inner exception's message, which is empty text when
                // there is none because a null interpolates as nothing. e itself is kept as
                // InnerException, so the original stack trace stays reachable.
                throw new Exception($"Azure REST API Authentication issue: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// Returns a List rather than an IList, passes the query text through untouched, and turns
        /// a null from the client into a new empty list.
        /// </summary>
        public async Task<List<GraphVirtualMachineDataDto>> GetGraphVmResources(string subscriptionId, string query)
        {
            try
            {
                return await _restApiClient.GetGraphVmResources(subscriptionId, query) ?? new List<GraphVirtualMachineDataDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Graph VM Resources: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// Fetches the summary job list, then, when getExtendedInfo is true (the default), replaces
        /// each job in place with its detailed record and attaches a portal link. The detail calls
        /// are awaited one after another, so three named jobs cost one list request plus three
        /// detail requests in sequence. isInProgressCollection reaches only the list call.
        /// </summary>
        public async Task<IList<AzureBackupJobDto>> GetRsvBackupJobsList(string subscriptionId, string resourceGroupName, string vaultName, DateTime startTime, DateTime endTime, bool isInProgressCollection, bool getExtendedInfo = true)
        {
            try
            {
                var jobs = await _restApiClient.GetRsvBackupJobsList(subscriptionId, resourceGroupName, vaultName, startTime, endTime, isInProgressCollection) ?? new List<AzureBackupJobDto>();

                // An empty list skips the loop, so an empty result costs a single request.
                if (getExtendedInfo && jobs != null && jobs.Any())
                    for (var i = 0; i < jobs.Count; i++)
                    {
                        var jobName = jobs[i].name;
                        // A job without a name cannot be looked up, so it stays as the summary
                        // record and gets no RemediateUrl.
                        if (!string.IsNullOrEmpty(jobName))
                        {
                            // The detail record replaces the summary object entirely, so a field
                            // set only on the summary is not carried over.
                            jobs[i] = await _restApiClient.GetJobDetails(subscriptionId, resourceGroupName, vaultName, jobName);
                            // This must come after the replacement above, because the link is
                            // built from, and set on, the detailed record. A new LinkFactory is
                            // made for each job from the client's portal URL.
                            jobs[i].RemediateUrl = new LinkFactory(_restApiClient.GetAzurePortalUrl()).Factory(jobs[i]);
                        }
                    }
                return jobs;
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Backup Jobs List: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// All arguments pass straight through to the client, including the web apps list from
        /// GetWebApps and the getSnapshots and isInProgressCollection flags.
        /// </summary>
        public async Task<IList<AzureBackupJobDto>> GetWebAppsBackupJobsList(string subscriptionId, DateTime startTime, DateTime endTime, IList<AzureWebAppsDto> webAppsDtos, bool getSnapshots, bool isInProgressCollection)
        {
            try
            {
                return await _restApiClient.GetWebAppsBackupJobsList(subscriptionId, startTime, endTime, webAppsDtos, getSnapshots, isInProgressCollection) ?? new List<AzureBackupJobDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting WebApps Backup Jobs List: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// getExtendedInfo defaults to false here, the opposite of the jobs method, so by default
        /// only the list request is made.
        /// </summary>
        public async Task<IList<AzureBackupProtectedItemDto>> GetRsvBackupProtectedItemsList(string subscriptionId, string resourceGroupName, string vaultName, bool getExtendedInfo = false)
        {
            try
            {
                // A null list becomes empty, which also makes the detail loop below skip.
                var protectedItems = await _restApiClient.GetBackupProtectedItemsList(subscriptionId, resourceGroupName, vaultName) ?? new List<AzureBackupProtectedItemDto>();

                if (getExtendedInfo && protectedItems?.Any() == true)
                    for (var i = 0; i < protectedItems.Count; i++)
                    {
                        var itemId = protectedItems[i].id;
                        // Items without an id keep their list record. The others are swapped for a
                        // detail record fetched by id alone, without subscription, group or vault,
                        // and awaited one at a time.
                        if (!string.IsNullOrEmpty(itemId))
                            protectedItems[i] = await _restApiClient.GetRsvBackupProtectedItemDetails(itemId);
                    }

                return protectedItems;
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Backup Protected Items: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// Policies for one vault, addressed by subscription, resource group and vault name like
        /// the other per-vault calls.
        /// </summary>
        public async Task<IList<RsvBackupPolicyDto>> GetRsvBackupPolicies(string subscriptionId, string resourceGroupName, string vaultName)
        {
            try
            {
                return await _restApiClient.GetRsvBackupPoliciesList(subscriptionId, resourceGroupName, vaultName) ?? new List<RsvBackupPolicyDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Backup Policies for RSV: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<IList<AzureDiskDto>> GetAzureDisks(string subscriptionId)
        {
            try
            {
                return await _restApiClient.GetAzureDisks(subscriptionId) ?? new List<AzureDiskDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Disks: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<IList<AzureResourceDto>> GetClientResources(string subscriptionId, IDictionary<string, string> requestParams)
        {
            try
            {
                return await _restApiClient.GetAllResources(subscriptionId, requestParams) ?? new List<AzureResourceDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting client resources: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// Unlike the plain wrappers, one kind of failure here gives an empty result instead of an
        /// exception.
        /// </summary>
        public async Task<IList<AzureRecoveryServicesVaultDto>> GetRecoveryServicesVaults(string subscriptionId)
        {
            try
            {
                return await _restApiClient.GetRecoveryServicesVaults(subscriptionId) ?? new List<AzureRecoveryServicesVaultDto>();
            }
            catch (Exception e)
            {
                // Only the message text is checked: it must contain this compact JSON fragment,
                // ignoring case. For example, a message holding "code": "DisallowedOperation" with
                // a space after the colon does not match, so the wrapped exception is thrown.
                if (e.Message.Contains("\"code\":\"DisallowedOperation\"", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The subscription id and the full message go to the info log, and the caller
                    // receives an empty vault list rather than an exception.
                    Logger.LogDomInfo($"The subscription with ID {subscriptionId} has a type that is not permitted to perform reading data through REST API.{Environment.NewLine}{e.Message}");
                    return new List<AzureRecoveryServicesVaultDto>();
                }

                throw new Exception($"Azure REST API issue while getting recovery services vaults: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<AzureRSVaultEncryptionConfigDto> GetRsvVaultEncryptionConfig(string subscriptionId, string resourceGroupName, string vaultName)
        {
            try
            {
                // A null result becomes a new empty DTO, so callers cannot tell by reference
                // whether a configuration was missing or empty. GetVaultProperties and GetTenant
                // behave the same way.
                return await _restApiClient.GetRsvVaultEncryptionConfig(subscriptionId, resourceGroupName, vaultName) ?? new AzureRSVaultEncryptionConfigDto();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting recovery services vault encryption configuration: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<AzureRecoveryServicesVaultDto> GetVaultProperties(string subscriptionId, string resourceGroupName, string vaultName)
        {
            try
            {
                return await _restApiClient.GetVaultProperties(subscriptionId, resourceGroupName, vaultName) ?? new AzureRecoveryServicesVaultDto();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting recovery services vault properties: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<IList<ServerDto>> GetSqlServers(string subscriptionId)
        {
            try
            {
                return await _restApiClient.GetSqlServers(subscriptionId) ?? new List<ServerDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting SQL servers: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<IList<PostgresServerDto>> GetPostgresServers(string subscriptionId)
        {
            try
            {
                return await _restApiClient.GetPostgresServers(subscriptionId) ?? new List<PostgresServerDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Postgres servers: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<IList<MySqlServerDto>> GetMySqlServers(string subscriptionId)
        {
            try
            {
                return await _restApiClient.GetMySqlServers(subscriptionId) ?? new List<MySqlServerDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting MySQL servers: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }
        
        /// <summary>
        /// Managed instances come back as the same ServerDto type as SQL servers, so an instance
        /// can be passed wherever a ServerDto is taken.
        /// </summary>
        public async Task<IList<ServerDto>> GetSqlManagedInstances(string subscriptionId)
        {
            try
            {
                return await _restApiClient.GetSqlManagedInstances(subscriptionId) ?? new List<ServerDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting SQL Managed Instances: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }
        
        /// <summary>
        /// Takes the managed instance's identifier rather than a subscription. The result shares
        /// DatabaseDto with GetDatabases, so either list can be handed to GetSQLRestorePoints or
        /// GetShortTermRetentionPolicies.
        /// </summary>
        public async Task<IList<DatabaseDto>> GetSqlManagedDatabases(string managedInstanceId)
        {
            try
            {
                return await _restApiClient.GetSqlManagedDatabases(managedInstanceId) ?? new List<DatabaseDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting SQL Managed Databases: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// Takes the whole server DTO and leaves the choice of fields that build the request to the
        /// client.
        /// </summary>
        public async Task<IList<DatabaseDto>> GetDatabases(ServerDto sqlServer)
        {
            try
            {
                return await _restApiClient.GetDatabases(sqlServer) ?? new List<DatabaseDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Databases: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// The list returned here has the type that GetWebAppsBackupJobsList takes as webAppsDtos.
        /// </summary>
        public async Task<IList<AzureWebAppsDto>> GetWebApps(string subscriptionId)
        {
            try
            {
                return await _restApiClient.GetWebAppsList(subscriptionId) ?? new List<AzureWebAppsDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting WebApps: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<IList<AzureCosmosDBDto>> GetCosmosDBs(string subsriptionId)
        {
            try
            {
                return await _restApiClient.GetCosmosDBsList(subsriptionId) ?? new List<AzureCosmosDBDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Cosmos Databases: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }
        
        /// <summary>
        /// Restore points are requested per database DTO, one call for each database.
        /// </summary>
        public async Task<IList<RestorePointDto>> GetSQLRestorePoints(DatabaseDto sqlDb)
        {
            try
            {
                return await _restApiClient.GetSQLRestorePoints(sqlDb) ?? new List<RestorePointDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting SQL Restore Points: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// Long-term retention backups are addressed by plain strings for subscription, location,
        /// server name and database name, not by DTOs.
        /// </summary>
        public async Task<IList<SqlBackupDto>> GetLTRSqlBackups(string subscriptionId, string location, string sqlServer, string sqlDb)
        {
            try
            {
                return await _restApiClient.GetLTRSqlBackups(subscriptionId, location, sqlServer, sqlDb) ?? new List<SqlBackupDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting SQL Backups: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// The short-term and long-term Postgres backup calls both report failure with the same
        /// message text, so the InnerException stack trace is what tells them apart.
        /// </summary>
        public async Task<IList<PostgresStrBackupDto>> GetStrPostgresBackups(string serverId)
        {
            try
            {
                return await _restApiClient.GetStrPostgresBackups(serverId) ?? new List<PostgresStrBackupDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Postgres Backups: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }
        
        public async Task<IList<PostgresLtrBackupDto>> GetLtrPostgresBackups(string serverId)
        {
            try
            {
                return await _restApiClient.GetLtrPostgresBackups(serverId) ?? new List<PostgresLtrBackupDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Postgres Backups: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<IList<MySqlBackupDto>> GetMySqlBackups(string serverId)
        {
            try
            {
                return await _restApiClient.GetMySqlBackups(serverId) ?? new List<MySqlBackupDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting MySql Backups: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<IList<SqlBackupDto>> GetLongTermRetentionManagedInstanceBackups(string subscriptionId, string location, string managedInstanceName)
        {
            try
            {
                return await _restApiClient.GetLongTermRetentionManagedInstanceBackups(subscriptionId, location, managedInstanceName) ?? new List<SqlBackupDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Long TermRetention Managed Instance Backups: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// sqlDb is a SqlBackupDto, the type returned by GetLongTermRetentionManagedInstanceBackups
        /// and GetLTRSqlBackups, paired here with the managed instance it belongs to.
        /// </summary>
        public async Task<IList<RetentionPolicyDto>> GetLongTermRetentionPolicieManagedInstance(ServerDto managedInstance, SqlBackupDto sqlDb)
        {
            try
            {
                return await _restApiClient.GetLongTermRetentionPolicieManagedInstance(managedInstance, sqlDb) ?? new List<RetentionPolicyDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Long Term Retention Policie Managed Instance: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// Short-term policies are fetched per database DTO, unlike the long-term calls, which use
        /// names or backup records.
        /// </summary>
        public async Task<IList<RetentionPolicyDto>> GetShortTermRetentionPolicies(DatabaseDto sqlDb)
        {
            try
            {
                return await _restApiClient.GetShortTermRetentionPolicies(sqlDb) ?? new List<RetentionPolicyDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Short Term Retention Policies: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<IList<LogAnalyticsWorkspaceDto>> GetLogAnalyticsWorkspaces(string subscriptionId)
        {
            try
            {
                return await _restApiClient.GetLogAnalyticsWorkspacesList(subscriptionId) ?? new List<LogAnalyticsWorkspaceDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Log Analytics Workspaces: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// Queries one workspace's AddonAzureBackupJobs table for Job rows of subtype Log that
        /// start within the range. The failure mode picks the error path: Warn logs and returns an
        /// empty response, and any other value throws. There is no null fallback, so a null from
        /// the client reaches the caller. The DateTime fields are written as they are, with no
        /// time-zone conversion, whatever the value's Kind.
        /// </summary>
        public async Task<GetLogAnalyticsDataByQueryRsp> GetSQLTransactionLogJobsFromLogAnalyticWorkspace(string workspaceId, DateTime fromTime, DateTime toTime, LogAnalyticsCollectionFailure logAnalyticsCollectionFailure)
        {
            try
            {
                // The datetime bounds use a 24-hour clock under en-US culture, so the text stays
                // the same whatever the machine's culture is and the query language parses it.
                // For example, 2:05 PM on the 3rd of March 2024 is written as
                // "2024-03-03 14:05:00". Both bounds are inclusive, and rows come back newest
                // first.
                string query = $"AddonAzureBackupJobs | where OperationName == \"Job\" | where JobOperationSubType == \"Log\" " +
                               $"| where JobStartDateTime >= datetime({fromTime.ToString("yyyy-MM-dd HH:mm:ss", new System.Globalization.CultureInfo("en-US"))}) " +
                               $"| where JobStartDateTime <= datetime({toTime.ToString("yyyy-MM-dd HH:mm:ss", new System.Globalization.CultureInfo("en-US"))}) | sort by JobStartDateTime desc";

                return await _restApiClient.GetLogAnalyticsDataByQuery(workspaceId, query);
            }
            catch (Exception e)
            {
                string customError = $"Azure REST API issue while getting Log Analytics Data By Query: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}";
                // Warn mode logs twice: a short message naming the workspace at domain-warning
                // level, then the full error text at error level. It then returns an empty
                // response, so the caller gets no rows instead of an exception.
                if (logAnalyticsCollectionFailure == LogAnalyticsCollectionFailure.Warn)
                {
                    Logger.LogDomWarn(GetLogAnalyticsWarn(workspaceId));
                    Logger.LogError(customError);
                    return new GetLogAnalyticsDataByQueryRsp();
                }
                else
                    throw new Exception(customError, e);

            }
        }

        /// <summary>
        /// This is the transaction-log query without the JobOperationSubType filter, so every job
        /// subtype in the range comes back. With both bounds set to the same instant, only jobs
        /// starting at exactly that second match.
        /// </summary>
        public async Task<GetLogAnalyticsDataByQueryRsp> GetAllRsvJobsFromLogAnalyticsWorkspace(string workspaceId, DateTime fromTime, DateTime toTime, LogAnalyticsCollectionFailure logAnalyticsCollectionFailure)
        {
            try
            {
                string query = $"AddonAzureBackupJobs | where OperationName == \"Job\" " +
                               $"| where JobStartDateTime >= datetime({fromTime.ToString("yyyy-MM-dd HH:mm:ss", new System.Globalization.CultureInfo("en-US"))}) " +
                               $"| where JobStartDateTime <= datetime({toTime.ToString("yyyy-MM-dd HH:mm:ss", new System.Globalization.CultureInfo("en-US"))}) | sort by JobStartDateTime desc";
                return await _restApiClient.GetLogAnalyticsDataByQuery(workspaceId, query);
            }
            catch (Exception e)
            {
                string customError = $"Azure REST API issue while getting Log Analytics Job Data By Query: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}";
                if (logAnalyticsCollectionFailure == LogAnalyticsCollectionFailure.Warn)
                {
                    // The warning text comes from GetLogAnalyticsWarn, the same text the
                    // transaction-log query uses on this path.
                    Logger.LogDomWarn(this.GetLogAnalyticsWarn(workspaceId));
                    Logger.LogError(customError);
                    return new GetLogAnalyticsDataByQueryRsp();
                }
                else
                    throw new Exception(customError, e);

            }
        }

        /// <summary>
        /// Lists the subscriptions of one tenant and returns a List; a null becomes a new empty
        /// list.
        /// </summary>
        public async Task<List<AzureSubscriptionDto>> GetSubscriptionsList(string tenantId)
        {
            try
            {
                return await _restApiClient.GetSubscriptionsList(tenantId) ?? new List<AzureSubscriptionDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Subscriptions List: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// A null here becomes a new empty response object rather than an empty list, so callers
        /// read its contents from that object.
        /// </summary>
        public async Task<GetFileSharesRsp> GetFileShares(string storageAccountId)
        {
            try
            {
                return await _restApiClient.GetFileShares(storageAccountId) ?? new GetFileSharesRsp();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Storage Accounts: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<List<StorageAccountDto>> GetStorageAccounts(string subscriptionId)
        {
            try
            {
                return await _restApiClient.GetStorageAccounts(subscriptionId) ?? new List<StorageAccountDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Storage Accounts: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// Metrics are requested for the chosen MetricsResource within one storage account, and a
        /// null becomes a new empty list.
        /// </summary>
        public async Task<List<MetricsDto>> GetMetrics(MetricsResource resource, string storageAccountId)
        {
            try
            {
                return await _restApiClient.GetMetrics(resource, storageAccountId) ?? new List<MetricsDto>();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Metrics: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<TenantDto> GetTenant(string tenantId)
        {
            try
            {
                return await _restApiClient.GetTenant(tenantId) ?? new TenantDto();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Tenant: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        /// <summary>
        /// Returns only the properties part of the tags DTO. A null result gives the properties of
        /// a newly built AzureTagsResourceDto, which is whatever that type starts with. Any
        /// exception is logged at debug level with the resource id, and null is returned, so a
        /// failed tag lookup never reaches the caller as an exception.
        /// </summary>
        public async Task<TagProperties?> GetClientTags(string subscriptionId, string resourceId)
        {
            try
            {
                return (await _restApiClient.GetClientTagsList(subscriptionId, resourceId) ?? new AzureTagsResourceDto()).properties;
            }
            catch (Exception e)
            {
                Logger.LogDebug($"Azure REST API issue while getting Tags for resource {resourceId} : {e.Message} ", e);
                return null;
            }

        }

        public async Task<AzureCostQueryPropertiesDto?> GetBackupStorageCost(string subscriptionId, DateTime startTime, DateTime endTime)
        {
            try
            {
                // As with tags, a null result is replaced by a new empty DTO, and only its
                // Properties are returned.
                var costQueryResult = await _restApiClient.GetBackupStorageCost(subscriptionId, startTime, endTime) ?? new AzureCostQueryResultDto();
                return costQueryResult?.Properties;
            }
            catch (Exception e)
            {
                // Failures are logged at debug level and become null, so a caller cannot tell a
                // failed cost query from one whose Properties is null.
                Logger.LogDebug($"Azure REST API issue while getting Backup Storage Cost : {e.Message} ", e);
                return null;
            }
        }

        /// <summary>
        /// Builds the warning used by both Log Analytics methods on the Warn path; the workspace id
        /// is its only variable part.
        /// </summary>
        private string GetLogAnalyticsWarn(string workspaceId)
        {
            return $"Failed to connect to Log Analytics Workspace {workspaceId}." +
                   $"SQL Transaction Log backups for Azure VMs with SQL Server will not be collected from this workspace.";
        }
    }
}
