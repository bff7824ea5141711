/*
 * Wraps an AzureRestApiClient so that callers get non-null results and uniformly worded exceptions
 * for Azure resource, backup, database, Log Analytics, tenant and cost queries. Most methods
 * forward one client call and replace a null result with an empty list or a new DTO. On failure
 * they throw a new Exception that joins a context phrase, the original message and the inner
 * exception's message, and keep the original exception as InnerException. Some methods differ.
 * Backup jobs and protected items can be enriched one by one with detail calls. Vault listing
 * turns a DisallowedOperation error into an empty list. Log Analytics queries can log a warning
 * and return an empty response. Tags and storage cost log at debug level and return null.
 */
using AzureREST.Api;
using AzureREST.Api.Dto;
using AzureREST.Api.ResponseModels;
using AzureREST.Factories;
using AzureREST.Helper;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace AzureREST.Services
{
	/// <summary>
	/// Holds no state except the injected client, so every method depends only on its arguments and
	/// on whatever state that client keeps between calls.
	/// </summary>
	internal class AzureApiService
	{
		/// <summary>
		/// The single client every call goes through. It is set once in the constructor and never
		/// replaced.
		/// </summary>
		private readonly AzureRestApiClient _restApiClient;

		public AzureApiService(AzureRestApiClient restApiClient)
		{
			// The client is stored as given, with no null check, so a null client only fails on
			// the first method call.
			_restApiClient = restApiClient;
		}

		/// <summary>
		/// Returns the client's authentication result unchanged. Only the failure path is altered.
		/// </summary>
		public async Task<bool> Authenticate(string apiResourceName)
		{
			try
			{
				return await _restApiClient.Authenticate(apiResourceName);
			}
			catch (Exception e)
			{
				// The wrapped message uses the same shape as every other method here. If e.Message
				// is "timeout" and there is no inner exception, the ?. yields null and
				// concatenation treats it as empty, so the text ends in " Inner Exception: "
				// followed by a newline.
				throw new Exception("Azure REST API Authentication issue: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		public async Task<List<GraphVirtualMachineDataDto>> GetGraphVmResources(string subscriptionId, string query)
		{
			try
			{
				// Returns a concrete List rather than IList, with an empty list in place of a null
				// client result.
				return await _restApiClient.GetGraphVmResources(subscriptionId, query) ?? new List<GraphVirtualMachineDataDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Graph VM Resources: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Lists a vault's backup jobs for a time window. By default it then replaces each job with
		/// its detailed form and attaches a portal link. isInProgressCollection goes to the list
		/// call only; getExtendedInfo is handled entirely here.
		/// </summary>
		public async Task<IList<AzureBackupJobDto>> GetRsvBackupJobsList(string subscriptionId, string resourceGroupName, string vaultName, DateTime startTime, DateTime endTime, bool isInProgressCollection, bool getExtendedInfo = true)
		{
			try
			{
				// The ?? makes sure the enrichment below always works on a list, even when the
				// client returns null.
				var jobs = await _restApiClient.GetRsvBackupJobsList(subscriptionId, resourceGroupName, vaultName, startTime, endTime, isInProgressCollection) ?? new List<AzureBackupJobDto>();
				// Enrichment runs only when it is requested and at least one job came back.
				// Otherwise the summary list is returned as listed.
				if (getExtendedInfo && jobs != null && jobs.Any())
				{
					// An index loop is used because entries are replaced in place, which a foreach
					// cannot do. With N named jobs this makes N detail calls, each awaited before
					// the next, and order is kept.
					for (var i = 0; i < jobs.Count; i++)
					{
						var jobName = jobs[i].name;
						// A job with no name cannot be looked up, so it stays as its summary entry
						// and gets no RemediateUrl.
						if (string.IsNullOrEmpty(jobName))
							continue;
						// The detail result replaces the summary object entirely. If any detail
						// call throws, the whole method fails through the catch below and no
						// partial list is returned.
						jobs[i] = await _restApiClient.GetJobDetails(subscriptionId, resourceGroupName, vaultName, jobName);
						// A new LinkFactory is built for each job from the client's portal URL. It
						// runs after the replacement, so the link is attached to the detailed
						// object.
						jobs[i].RemediateUrl = new LinkFactory(_restApiClient.GetAzurePortalUrl()).Factory(jobs[i]);
					}
				}

				return jobs;
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Backup Jobs List: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		public async Task<IList<AzureBackupJobDto>> GetWebAppsBackupJobsList(string subscriptionId, DateTime startTime, DateTime endTime, IList<AzureWebAppsDto> webAppsDtos, bool getSnapshots, bool isInProgressCollection)
		{
			try
			{
				return await _restApiClient.GetWebAppsBackupJobsList(subscriptionId, startTime, endTime, webAppsDtos, getSnapshots, isInProgressCollection) ?? new List<AzureBackupJobDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting WebApps Backup Jobs List: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Unlike the jobs method, extended info defaults to off here, and no links are attached.
		/// </summary>
		public async Task<IList<AzureBackupProtectedItemDto>> GetRsvBackupProtectedItemsList(string subscriptionId, string resourceGroupName, string vaultName, bool getExtendedInfo = false)
		{
			try
			{
				var protectedItems = await _restApiClient.GetBackupProtectedItemsList(subscriptionId, resourceGroupName, vaultName) ?? new List<AzureBackupProtectedItemDto>();
				if (getExtendedInfo && protectedItems?.Any() == true)
				{
					for (var i = 0; i < protectedItems.Count; i++)
					{
						// Details are fetched by the item's resource id alone, not by the
						// subscription, group and vault arguments, so an item without an id stays
						// in its summary form.
						var id = protectedItems[i].id;
						if (string.IsNullOrEmpty(id))
							continue;
						// Replaced in place. One failing detail call fails the whole method, as
						// with backup jobs.
						protectedItems[i] = await _restApiClient.GetRsvBackupProtectedItemDetails(id);
					}
				}

				return protectedItems;
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Backup Protected Items: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		public async Task<IList<RsvBackupPolicyDto>> GetRsvBackupPolicies(string subscriptionId, string resourceGroupName, string vaultName)
		{
			try
			{
				return await _restApiClient.GetRsvBackupPoliciesList(subscriptionId, resourceGroupName, vaultName) ?? new List<RsvBackupPolicyDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Backup Policies for RSV: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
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
				throw new Exception("Azure REST API issue while getting Disks: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// requestParams is passed through to the client untouched. How it filters the results is
		/// decided there.
		/// </summary>
		public async Task<IList<AzureResourceDto>> GetClientResources(string subscriptionId, IDictionary<string, string> requestParams)
		{
			try
			{
				return await _restApiClient.GetAllResources(subscriptionId, requestParams) ?? new List<AzureResourceDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting client resources: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		public async Task<IList<AzureRecoveryServicesVaultDto>> GetRecoveryServicesVaults(string subscriptionId)
		{
			try
			{
				// A null result becomes an empty list, the same value returned below for
				// disallowed subscriptions.
				return await _restApiClient.GetRecoveryServicesVaults(subscriptionId) ?? new List<AzureRecoveryServicesVaultDto>();
			}
			catch (Exception e)
			{
				// Only the outer message is searched, for the JSON fragment
				// "code":"DisallowedOperation", ignoring case. Such a subscription is logged as
				// information and yields no vaults instead of failing the caller. Any other error
				// is wrapped and rethrown.
				if (e.Message.Contains("\"code\":\"DisallowedOperation\"", StringComparison.InvariantCultureIgnoreCase))
				{
					Logger.LogDomInfo($"The subscription with ID {subscriptionId} has a type that is not permitted to perform reading data through REST API." + Environment.NewLine + e.Message);
					return new List<AzureRecoveryServicesVaultDto>();
				}
				throw new Exception("Azure REST API issue while getting recovery services vaults: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		public async Task<AzureRSVaultEncryptionConfigDto> GetRsvVaultEncryptionConfig(string subscriptionId, string resourceGroupName, string vaultName)
		{
			try
			{
				// Returns a new empty config object instead of null, so callers always get an
				// instance whose properties may still be unset.
				return await _restApiClient.GetRsvVaultEncryptionConfig(subscriptionId, resourceGroupName, vaultName) ?? new AzureRSVaultEncryptionConfigDto();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting recovery services vault encryption configuration: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		public async Task<AzureRecoveryServicesVaultDto> GetVaultProperties(string subscriptionId, string resourceGroupName, string vaultName)
		{
			try
			{
				// As with the encryption config, a null result becomes a default vault DTO, not
				// null.
				return await _restApiClient.GetVaultProperties(subscriptionId, resourceGroupName, vaultName) ?? new AzureRecoveryServicesVaultDto();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting recovery services vault properties: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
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
				throw new Exception("Azure REST API issue while getting SQL servers: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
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
				throw new Exception("Azure REST API issue while getting Postgres servers: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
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
				throw new Exception("Azure REST API issue while getting MySQL servers: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		public async Task<IList<ServerDto>> GetSqlManagedInstances(string subscriptionId)
		{
			try
			{
				return await _restApiClient.GetSqlManagedInstances(subscriptionId) ?? new List<ServerDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting SQL Managed Instances: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Takes the managed instance's id rather than a subscription id. Each instance's databases
		/// need a separate call.
		/// </summary>
		public async Task<IList<DatabaseDto>> GetSqlManagedDatabases(string managedInstanceId)
		{
			try
			{
				return await _restApiClient.GetSqlManagedDatabases(managedInstanceId) ?? new List<DatabaseDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting SQL Managed Databases: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Takes the whole server DTO. The client decides which of its fields form the request.
		/// </summary>
		public async Task<IList<DatabaseDto>> GetDatabases(ServerDto sqlServer)
		{
			try
			{
				return await _restApiClient.GetDatabases(sqlServer) ?? new List<DatabaseDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Databases: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		public async Task<IList<AzureWebAppsDto>> GetWebApps(string subscriptionId)
		{
			try
			{
				return await _restApiClient.GetWebAppsList(subscriptionId) ?? new List<AzureWebAppsDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting WebApps: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// The parameter name is spelled as shown and passed straight to the client's Cosmos DB
		/// list call.
		/// </summary>
		public async Task<IList<AzureCosmosDBDto>> GetCosmosDBs(string subsriptionId)
		{
			try
			{
				return await _restApiClient.GetCosmosDBsList(subsriptionId) ?? new List<AzureCosmosDBDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Cosmos Databases: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Restore points are fetched per database DTO, so listing them for a server needs one call
		/// per database.
		/// </summary>
		public async Task<IList<RestorePointDto>> GetSQLRestorePoints(DatabaseDto sqlDb)
		{
			try
			{
				return await _restApiClient.GetSQLRestorePoints(sqlDb) ?? new List<RestorePointDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting SQL Restore Points: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Long-term retention backups are addressed by subscription, location, server name and
		/// database name, not by a resource id.
		/// </summary>
		public async Task<IList<SqlBackupDto>> GetLTRSqlBackups(string subscriptionId, string location, string sqlServer, string sqlDb)
		{
			try
			{
				return await _restApiClient.GetLTRSqlBackups(subscriptionId, location, sqlServer, sqlDb) ?? new List<SqlBackupDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting SQL Backups: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Short-term Postgres backups, addressed by server id. The long-term variant below uses
		/// the same wrapper message.
		/// </summary>
		public async Task<IList<PostgresStrBackupDto>> GetStrPostgresBackups(string serverId)
		{
			try
			{
				return await _restApiClient.GetStrPostgresBackups(serverId) ?? new List<PostgresStrBackupDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Postgres Backups: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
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
				throw new Exception("Azure REST API issue while getting Postgres Backups: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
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
				throw new Exception("Azure REST API issue while getting MySql Backups: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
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
				throw new Exception("Azure REST API issue while getting Long TermRetention Managed Instance Backups: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Takes the managed instance and one of its long-term backups. The client combines the two
		/// to address the policy.
		/// </summary>
		public async Task<IList<RetentionPolicyDto>> GetLongTermRetentionPolicieManagedInstance(ServerDto managedInstance, SqlBackupDto sqlDb)
		{
			try
			{
				return await _restApiClient.GetLongTermRetentionPolicieManagedInstance(managedInstance, sqlDb) ?? new List<RetentionPolicyDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Long Term Retention Policie Managed Instance: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Short-term retention policies are fetched per database DTO.
		/// </summary>
		public async Task<IList<RetentionPolicyDto>> GetShortTermRetentionPolicies(DatabaseDto sqlDb)
		{
			try
			{
				return await _restApiClient.GetShortTermRetentionPolicies(sqlDb) ?? new List<RetentionPolicyDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Short Term Retention Policies: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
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
				throw new Exception("Azure REST API issue while getting Log Analytics Workspaces: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Queries one workspace for SQL log backup jobs started within the inclusive window
		/// [fromTime, toTime], newest first. The failure mode decides whether an error stops the
		/// caller or is only reported.
		/// </summary>
		public async Task<GetLogAnalyticsDataByQueryRsp> GetSQLTransactionLogJobsFromLogAnalyticWorkspace(string workspaceId, DateTime fromTime, DateTime toTime, LogAnalyticsCollectionFailure logAnalyticsCollectionFailure)
		{
			try
			{
				// The bounds use a 24-hour clock under a fixed en-US culture,
				// so the query text comes out the same on any machine locale. With "HH", 01:00
				// and 13:00 print as "01:00:00" and "13:00:00", so the window keeps its
				// hours. For example, 2:05 PM prints as "2024-03-01 14:05:00".
				var query = "AddonAzureBackupJobs | where OperationName == \"Job\" | where JobOperationSubType == \"Log\" | where JobStartDateTime >= datetime(" + fromTime.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US")) + ") | where JobStartDateTime <= datetime(" + toTime.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US")) + ") | sort by JobStartDateTime desc";
				// Unlike most methods, the client result is returned as is, with no null fallback.
				return await _restApiClient.GetLogAnalyticsDataByQuery(workspaceId, query);
			}
			catch (Exception e)
			{
				// The message is built before the mode check because both branches use it: it is
				// logged in Warn mode and thrown otherwise.
				var exceptionMsg = "Azure REST API issue while getting Log Analytics Data By Query: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine;

				// In Warn mode a failing workspace does not stop collection. A DOM warning names
				// the workspace, the full error goes to the error log, and an empty response
				// object is returned. Any other mode rethrows with the original exception inside.
				if (logAnalyticsCollectionFailure == LogAnalyticsCollectionFailure.Warn)
				{
					Logger.LogDomWarn(GetLogAnalyticsWarn(workspaceId));
					Logger.LogError(exceptionMsg);
					return new GetLogAnalyticsDataByQueryRsp();
				}
				throw new Exception(exceptionMsg, e);
			}
		}

		public async Task<GetLogAnalyticsDataByQueryRsp> GetAllRsvJobsFromLogAnalyticsWorkspace(string workspaceId, DateTime fromTime, DateTime toTime, LogAnalyticsCollectionFailure logAnalyticsCollectionFailure)
		{
			try
			{
				// Same window, date format and newest-first order as the SQL log query above, but
				// without the JobOperationSubType filter, so jobs of every subtype are returned.
				var query = "AddonAzureBackupJobs | where OperationName == \"Job\" | where JobStartDateTime >= datetime(" + fromTime.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US")) + ") | where JobStartDateTime <= datetime(" + toTime.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US")) + ") | sort by JobStartDateTime desc";
				return await _restApiClient.GetLogAnalyticsDataByQuery(workspaceId, query);
			}
			catch (Exception e)
			{
				var exceptionMsg = "Azure REST API issue while getting Log Analytics Job Data By Query: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine;
				// Same Warn-or-throw handling as the SQL log query, using the same DOM warning
				// text for the workspace.
				if (logAnalyticsCollectionFailure == LogAnalyticsCollectionFailure.Warn)
				{
					Logger.LogDomWarn(GetLogAnalyticsWarn(workspaceId));
					Logger.LogError(exceptionMsg);
					return new GetLogAnalyticsDataByQueryRsp();
				}
				throw new Exception(exceptionMsg, e);
			}
		}

		/// <summary>
		/// Subscriptions are listed per tenant id and returned as a concrete List, empty instead of
		/// null.
		/// </summary>
		public async Task<List<AzureSubscriptionDto>> GetSubscriptionsList(string tenantId)
		{
			try
			{
				return await _restApiClient.GetSubscriptionsList(tenantId) ?? new List<AzureSubscriptionDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Subscriptions List: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		public async Task<GetFileSharesRsp> GetFileShares(string storageAccountId)
		{
			try
			{
				// Addressed by storage account id. A null result becomes a new empty response
				// object.
				return await _restApiClient.GetFileShares(storageAccountId) ?? new GetFileSharesRsp();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Storage Accounts: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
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
				throw new Exception("Azure REST API issue while getting Storage Accounts: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		public async Task<List<MetricsDto>> GetMetrics(MetricsResource resource, string storageAccountId)
		{
			try
			{
				// Both the metrics resource kind and the storage account id are passed through.
				// The client builds the request from them.
				return await _restApiClient.GetMetrics(resource, storageAccountId) ?? new List<MetricsDto>();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Metrics: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		public async Task<TenantDto> GetTenant(string tenantId)
		{
			try
			{
				// A null result becomes a new empty TenantDto, so callers must check its fields,
				// not the reference.
				return await _restApiClient.GetTenant(tenantId) ?? new TenantDto();
			}
			catch (Exception e)
			{
				throw new Exception("Azure REST API issue while getting Tenant: " + e.Message + " " + Environment.NewLine + " Inner Exception: " + e.InnerException?.Message + Environment.NewLine, e);
			}
		}

		/// <summary>
		/// Unlike most methods, this one never throws. Any failure is logged at debug level and
		/// yields null, so a missing tag read does not stop collection and callers must handle
		/// null.
		/// </summary>
		public async Task<TagProperties> GetClientTags(string subscriptionId, string resourceId)
		{
			try
			{
				// When the client returns null, the properties of a new empty DTO are returned.
				// This may itself be null, depending on how that DTO initialises its properties.
				var clientTags = await _restApiClient.GetClientTagsList(subscriptionId, resourceId) ?? new AzureTagsResourceDto();

				// Only the properties part of the tags resource is returned.
				return clientTags.properties;
			}
			catch (Exception e)
			{
				Logger.LogDebug("Azure REST API issue while getting Tags for resource " + resourceId + " : " + e.Message + " ", e);
				return null;
			}
		}

		/// <summary>
		/// Cost for the window is read from the client. As with tags, any failure is logged at
		/// debug level and returns null instead of throwing.
		/// </summary>
		public async Task<AzureCostQueryPropertiesDto> GetBackupStorageCost(string subscriptionId, DateTime startTime, DateTime endTime)
		{
			try
			{
				var storageCost = await _restApiClient.GetBackupStorageCost(subscriptionId, startTime, endTime) ?? new AzureCostQueryResultDto();

				// Returns only the Properties of the query result. An empty fallback result yields
				// whatever its Properties holds.
				return storageCost?.Properties;
			}
			catch (Exception e)
			{
				Logger.LogDebug("Azure REST API issue while getting Backup Storage Cost : " + e.Message + " ", e);
				return null;
			}
		}
		/// <summary>
		/// Builds the DOM warning text used by both Log Analytics methods in Warn mode, with the
		/// workspace id placed into a fixed sentence.
		/// </summary>
		private string GetLogAnalyticsWarn(string workspaceId)
		{
			return "Failed to connect to Log Analytics Workspace " + workspaceId + ".SQL Transaction Log backups for Azure VMs with SQL Server will not be collected from this workspace.";
		}
	}
}
