/*
 * Holds the constants for the Azure REST collection code. These include default settings, and path
 * segments and provider paths that join into management request URLs. There are also per-endpoint
 * API versions, base address and format templates, and retry and timeout values. Job, policy and
 * backup type strings sit alongside display labels. ClientTypeMap maps every PropClientType member
 * onto a CanClientType, and MetricNames lists storage metrics per service. Several strings are
 * composite format templates with {n} placeholders, meant for string.Format.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace AzureREST.Helper
{
    public static class Const
    {
        /// <summary>
        /// The backfill default is in hours and is a ushort, so configured values range from 0 to
        /// 65535.
        /// </summary>
        public const ushort BackfillHoursDefault = 4;
        /// <summary>
        /// Default upper bound on collections run in parallel.
        /// </summary>
        public const ushort MaximumNumberOfParallelCollectionsDefault = 10;

        /// <summary>
        /// Subtype labels for the four storage services. Their casing differs ("BLOB" against
        /// "Table"), so exact comparisons must use the text exactly as written here.
        /// </summary>
        public const string BlobSubtype = "BLOB";
        public const string TableSubtype = "Table";
        public const string QueueSubtype = "Queue";
        public const string FileShareSubtype = "File Share";

        public const string SQLInAzureVM = "SQL in Azure VM";

        /// <summary>
        /// Unlike the other segments it has no leading slash, so it fits directly after a base
        /// address that ends in "/".
        /// </summary>
        public const string SubscriptionsPath = "subscriptions";
        /// <summary>
        /// These segments start with "/" so they chain by plain concatenation. For example,
        /// SubscriptionsPath + "/" + sub + ResourceGroupsPath + "/" + rg +
        /// RecoveryServicesProvidersPath + VaultsPath gives
        /// "subscriptions/sub/resourceGroups/rg/providers/Microsoft.RecoveryServices/vaults".
        /// </summary>
        public const string ResourceGroupsPath = "/resourceGroups";
        public const string VirtualMachinesPath = "/virtualMachines";
        public const string VaultsPath = "/vaults";
        public const string DisksPath = "/disks";
        public const string SitesPath = "/sites";
        public const string DatabaseAccounts = "/databaseAccounts";
        /// <summary>
        /// Holds several segments at once and is appended after a site path.
        /// </summary>
        public const string WebAppConfigBackups = "/config/backup/list";
        public const string Backups = "/backups";
        public const string Snapshots = "/snapshots";
        public const string TagPath = "/tags/default";
        public const string StorageAccounts = "/storageAccounts";
        public const string BackupJobsPath = "/backupJobs";
        /// <summary>
        /// Also a multi-segment path, unlike most entries here.
        /// </summary>
        public const string EventTypesPath = "/eventtypes/management/values";
        public const string BackupProtectedItemsPath = "/backupProtectedItems";
        public const string BackupPoliciesPath = "/backupPolicies";
        public const string MicrosoftComputeProvidersPath = "/providers/Microsoft.Compute";
        public const string RecoveryServicesProvidersPath = "/providers/Microsoft.RecoveryServices";
        public const string MicrosoftWebAppProvidersPath = "/providers/Microsoft.Web";
        public const string MicrosoftCosmosDBProvidersPath = "/providers/Microsoft.DocumentDB";

        //Added for Resource Graph
        public const string MicrosoftResourceGraphProviderPath = "/providers/Microsoft.ResourceGraph";


        public const string WorkspacesPath = "/workspaces";
        public const string MicrosoftOperationalInsightsProvidersPath = "/providers/Microsoft.OperationalInsights";
        /// <summary>
        /// Written in lowercase, unlike the other provider paths.
        /// </summary>
        public const string MicrosoftInsightsProvidersPath = "/providers/microsoft.insights";
        public const string MicrosoftStorageAccountProvidersPath = "/providers/Microsoft.Storage";
        public const string MicrosoftResourcesProvidersPath = "/providers/Microsoft.Resources";
        public const string MicrosoftCostManagementProviderPath = "/providers/Microsoft.CostManagement";

        /// <summary>
        /// Includes the fixed name of the encryption config resource, so it addresses one item
        /// rather than a collection.
        /// </summary>
        public const string BackupEncryptionConfigsPath = "/backupEncryptionConfigs/backupResourceEncryptionConfig";

        public const string ResourcesPath = "/resources";
        public const string SqlProvidersPath = "/providers/Microsoft.Sql";
        public const string ServersPath = "/servers";


        /// <summary>
        /// PostgreSQL and MySQL each have their own constants, although the server segment
        /// "/flexibleServers" is the same text for both.
        /// </summary>
        public const string PostgresProvidersPath = "/providers/Microsoft.DBforPostgreSQL";
        public const string PostgresServersPath = "/flexibleServers";
        /// <summary>
        /// {0} takes a server path. For example, string.Format(PostgresStrBackupsPath, "/s1") gives
        /// "/s1/backups".
        /// </summary>
        public const string PostgresStrBackupsPath = "{0}/backups";
        public const string PostgresLtrBackupsPath = "{0}/ltrBackupOperations";


        public const string MySqlProvidersPath = "/providers/Microsoft.DBforMySQL";
        public const string MySqlServersPath = "/flexibleServers";
        public const string MySqlBackupsPath = "{0}/backups";

        /// <summary>
        /// No leading slash here, unlike the neighbouring segments.
        /// </summary>
        public const string ManagedInstances = "managedInstances";
        public const string DatabasesPath = "/databases";
        public const string RestorePointsPath = "/restorePoints";
        public const string MetricsPath = "/metrics";
        public const string CostQueryPath = "/query";
        public const string BackupShortTermRetentionPoliciesPath = "/backupShortTermRetentionPolicies"; 
        /// <summary>
        /// {0} takes the database name.
        /// </summary>
        public const string BackupLongTermRetentionPoliciesPath = "/databases/{0}/backupLongTermRetentionPolicies"; 
        public const string TenantPath = "/tenants";
        public const string FileSharePath = "/fileServices/default/shares";
        /// <summary>
        /// Absolute path starting with "/" and filled with four values in this order: subscription,
        /// location, server and database.
        /// </summary>
        public const string SqlBackupPath = "/subscriptions/{0}/providers/Microsoft.Sql/locations/{1}/longTermRetentionServers/{2}/longTermRetentionDatabases/{3}/longTermRetentionBackups";
        /// <summary>
        /// Takes three values: subscription, location and managed instance.
        /// </summary>
        public const string SqlManagedBackupPath = "/subscriptions/{0}/providers/Microsoft.Sql/locations/{1}/longTermRetentionManagedInstances/{2}/longTermRetentionManagedInstanceBackups";

        /// <summary>
        /// One is a query parameter name and the other a request header name.
        /// </summary>
        public const string ApiVersionParamName = "api-version";
        public const string MsVersionParamName = "x-ms-version";
        /// <summary>
        /// Status values used to pick in-progress jobs; the Cosmos DB variant uses a different
        /// word.
        /// </summary>
        public const string InProgressJobsParamName = "InProgress";
        public const string AzureComosDBInProgressJobsParamName = "Started";

        /// <summary>
        /// Each endpoint has its own version constant even where the values are equal, so changing
        /// one does not affect another.
        /// </summary>
        public const string GetVirtualMachineListApiVersion = "2019-07-01";
        public const string GetBackupJobsListApiVersion = "2019-05-13";
        public const string GetJobDetailsApiVersion = "2019-05-13";
        public const string GetBackupProtectedItemsListApiVersion = "2019-05-13";
        public const string GetBackupProtectedItemDetailsApiVersion = "2019-05-13";
        public const string GetAzureDisksApiVersion = "2020-06-30";
        public const string GetAzureResourcesApiVersion = "2020-07-01";
        public const string GetAzureRecoveryServicesApiVersion = "2025-08-01";
        public const string GetAzureSqlApiVersion = "2020-11-01-preview";
        public const string GetAzurePostgresApiVersion = "2025-08-01";
        public const string GetAzureMySqlApiVersion = "2024-12-30";
        public const string GetAzureSqlManagedApiVersion = "2021-11-01";
        public const string GetLogAnalyticsWorkspacesListApiVersion = "2020-08-01";
        public const string GetSubscriptionsListApiVersion = "2020-01-01";
        public const string GetAzureWebAppsVersion = "2021-02-01";
        public const string GetAzureCosmosDBVersion = "2021-10-15";
        public const string GetAzureWebAppsBackupJobsVersion = "2021-02-01";
        public const string StorageAccountApiVersion = "2021-04-01";
        public const string MetricsApiVersion = "2019-07-01";
        public const string GetTenantListApiVersion = "2020-01-01";
        public const string GetTagsApiVersion = "2021-04-01";
        public const string GetBackupPoliciesApiVersion = "2024-10-01";
        public const string CostManagementApiVersion = "2025-03-01";
        public const string GetBackupEncryptionConfigsApiVersion = "2025-01-01";
        public const string GetVaultPropertiesApiVersion = "2025-02-01";

        /// <summary>
        /// JSON property names of paged list responses: the items sit under "value", and the link
        /// to the next page sits under "nextLink".
        /// </summary>
        public const string ValuePropetyName = "value";
        public const string NextLinkPropertyName = "nextLink";

        /// <summary>
        /// Uses a 12-hour clock with an AM/PM designator, so 13:05 becomes "01:05:00 PM". The
        /// designator text depends on the culture used for formatting.
        /// </summary>
        public const string AzureDateTimeFormat = "yyyy-MM-dd hh:mm:ss tt";
        /// <summary>
        /// Uses a 24-hour clock with a literal Z, but the format itself does no conversion, so the
        /// value must already be in UTC.
        /// </summary>
        public const string AzureDateTimeFormatUTC = "yyyy-MM-ddTHH:mm:ssZ";
        /// <summary>
        /// FFF drops trailing zeros: .120 prints as ".12", and a zero fraction prints nothing,
        /// including the dot.
        /// </summary>
        public const string AzureDateTimeFormatUTCWithMilliseconds = "yyyy-MM-ddTHH:mm:ss.FFFZ";
        /// <summary>
        /// The single quotes are part of the value, ready to be placed inside a query expression.
        /// </summary>
        public const string TimeGrainDuration = "duration'PT5M'";
        public const string DataSize = "'Data Size'";

        /// <summary>
        /// Base addresses end in "/" so relative paths without a leading slash append directly. The
        /// storage formats take the account name as {0}.
        /// </summary>
        public const string ManagementApiBaseAddressStr = "https://management.azure.com/";
        public const string LogAnalyticsApiBaseAddressStr = "https://api.loganalytics.io/";
        public const string AzurePortalApiBaseAddressStr = "https://portal.azure.com/";
        public const string BlobBaseAddressStr = "https://{0}.blob.core.windows.net/";
        public const string FileBaseAddressStr = "https://{0}.file.core.windows.net/";

        /// <summary>
        /// OAuth 2.0 client-credentials grant, with the token sent under the Bearer scheme.
        /// </summary>
        public const string ApiGrantType = "client_credentials";
        public const string TokenType = "Bearer";

        public const string GetTokenBaseAddress = "https://login.microsoftonline.com/";
        /// <summary>
        /// {0} is the leading path segment placed in front of "/oauth2/token", resolved against
        /// GetTokenBaseAddress.
        /// </summary>
        public const string GetTokenUrlFormat = "{0}/oauth2/token";

        public const string ReasonText429 = "Too Many Requests (429)";
        /// <summary>
        /// Response header names read when requests are throttled or rate limited.
        /// </summary>
        public const string RetryAfterHeaderName = "x-ms-user-quota-resets-after";
        public const string CostManagementRateLimitHeaderPrefix = "x-ms-ratelimit-microsoft.costmanagement-";
        public const string CostManagementClientTypeHeaderName = "ClientType";
        /// <summary>
        /// The client-type prefix and its default value share the same leading text.
        /// </summary>
        public const string CostManagementClientTypePrefix = "SelrifenAzure-";
        public const string DefaultCostManagementClientType = "SelrifenAzure-Default";
        /// <summary>
        /// Wait values are in seconds. A 429 response defaults to a 300-second wait, other failures
        /// to 30 seconds and authentication failures to 5 seconds, with up to 5 retries.
        /// </summary>
        public const int RetryAfterBufferSeconds = 2;
        public const int DefaultRetryCount = 5;
        public const int DefaultSecondsRetryWaitFor429 = 300;
        public const int DefaultSecondsRetryWaitForCommon = 30;
        public const int DefaultSecondsRetryWaitForAuth = 5;
        /// <summary>
        /// HTTP client timeout, in seconds.
        /// </summary>
        public const int HttpClientTimeoutSeconds = 180;
        /// <summary>
        /// HTTP status codes kept as ints for direct comparison with numeric status values.
        /// </summary>
        public const int TooManyRequestsCode = 429;
        public const int Forbidden = 403;
        public const int Unauthorized = 401;

        public const string SQLManagedInstance = "SQL Managed Instances";
        /// <summary>
        /// The name is spelled as shown; references must use it exactly.
        /// </summary>
        public const string AzureBackubJobType = "Azure Cloud";
        public const string NotAvailableString = "n/a";
        public const string FunctionApp = "functionapp";
        /// <summary>
        /// Job type strings compared against the job type values returned by the backup API.
        /// </summary>
        public const string AzureVmJobType = "AzureIaaSVMJob";
        public const string AzureStorageJobType = "AzureStorageJob";
        public const string AzureWorkloadJobType = "AzureWorkloadJob";
        public const string AzureDpmJobType = "DpmJob";
        public const string AzureMabJobType = "MabJob";
        public const string AzureLogJobType = "Log";
        public const string PITR = "PITR";
        public const string LongTermRetention = "LTR";
        public const string ShortTermRetention = "STR";

        public const string OtherLevelName = "Other";
        public const string TransactionLogLevelName = "Transaction Log";
        public const string DifferentialLevelName = "Differential";

        /// <summary>
        /// Unavailable (-1) is a sentinel meaning no value; UsecsInMsec is the number of
        /// microseconds in one millisecond.
        /// </summary>
        public const int Unavailable = -1;
        public const int UsecsInMsec = 1000;
        /// <summary>
        /// The text that precedes the protected item name in a backup task description.
        /// </summary>
        public const string AzureJobBackupTaskMarker = "Backup of ";
        /// <summary>
        /// Labels for the parts of an error report.
        /// </summary>
        public const string ErrorCodeStr = "ERROR CODE";
        public const string ErrorMessageStr = "ERROR MESSAGE";
        public const string ErrorContextStr = "ERROR CONTEXT";
        public const string AdditionalErrorMessageStr = "ADDITIONAL ERROR MESSAGE";
        public const string RecommendedActionStr = "RECOMMENDED ACTION";
        /// <summary>
        /// Job status strings compared against status values returned by the API.
        /// </summary>
        public const string AzureFailedStatusStr = "Failed";
        public const string AzureCompletedWithWarningsStatusStr = "CompletedWithWarnings";
        public const string UnknownErrorCode = "Unknown";
        /// <summary>
        /// The same code in two forms: plain, and with the "AZR_" prefix, so either spelling can be
        /// matched.
        /// </summary>
        public const string LogChainBrokenErrorCode = "520157";
        public const string LogChainBrokenErrorCodePrefixed = "AZR_520157";
        public const string LogChainBrokenMessage = "Log chain is broken";
        public const string Continuous = "CONTINUOUS";
        /// <summary>
        /// Backup level labels shown for jobs.
        /// </summary>
        public const string FullBackup = "Backup (Full)";
        public const string DifferentialBackup = "Backup (Differential)";
        /// <summary>
        /// Workload and backup management type values compared against API fields.
        /// </summary>
        public const string SqlDatabaseWorkloadType = "SQLDataBase";
        public const string AzureVmBackupManagementType = "IaaSVM";
        public const string AzureStorageBackupManagementType = "AzureStorage";
        /// <summary>
        /// Display labels for policy and backup types.
        /// </summary>
        public const string VmBackupPolicyType = "VM Backup";
        public const string VmImageBackupType = "VM Image";
        public const string SqlBackupType = "MSSQL Backup";
        public const string SqlPolicyType = "SQL Backup";
        public const string PostgresBackupType = "PostgreSQL Backup";
        public const string MySqlBackupType = "MySQL Backup";
        public const string WebAppPolicyType = "Azure WebApp";
        public const string WebAppBackupType = "Application Backup";
        public const string FileBackupBackupType = "File Backup";
        public const string FileBackupPolicyType = "File Backup";
        /// <summary>
        /// Parent type strings used to tell SQL availability groups from SQL instances inside VMs.
        /// </summary>
        public const string AvailabilityGroupParentType = "AzureVmWorkloadSQLAvailabilityGroup";
        public const string SqlInAzureVmParentType = "AzureVmWorkloadSQLInstance";
        /// <summary>
        /// Resource type strings for web app backup and snapshot jobs.
        /// </summary>
        public const string WebAppBackupJobs = "Microsoft.Web/sites/backups";
        public const string WebAppSnapshotJobs = "Microsoft.Web/sites/snapshots";
        /// <summary>
        /// Schedule labels shown for on-demand runs and web app snapshots.
        /// </summary>
        public const string OnDemandSchedule = "On Demand";
        public const string WebAppSnapshotSchedule = "Every 1 hour";
        public const string Automatic = "Automatic";
        public const string Custom = "Custom";

        /// <summary>
        /// Schedule policy type discriminators, plus the schedule frequency names that follow.
        /// </summary>
        public const string SimpleSchedulePolicy = "SimpleSchedulePolicy";
        public const string LogSchedulePolicy = "LogSchedulePolicy";
        public const string LongTermSchedulePolicy = "LongTermSchedulePolicy";
        public const string SimpleSchedulePolicyV2 = "SimpleSchedulePolicyV2";
        public const string Hourly = "Hourly";
        public const string Daily = "Daily";
        public const string Weekly = "Weekly";
        public const string Monthly = "Monthly";
        public const string Yearly = "Yearly";
        /// <summary>
        /// Field and value names used to build cost queries.
        /// </summary>
        public const string DimensionTag = "Dimension";
        public const string CostAmountType = "ActualCost";
        public const string PreTaxCostTag = "PreTaxCost";
        public const string SumTag = "Sum";
        public const string BackupTag = "Backup";
        public const string ServiceNameTag = "ServiceName";
        public const string InOperatorTag = "In";
        public const string ResourceDimensionTag = "ResourceId";
        public const string ResourceLocationDimensionTag = "ResourceLocation";
        public const string MeterDimensionTag = "Meter";
        public const string UsageDateColumn = "UsageDate";

        /// <summary>
        /// Every PropClientType member has exactly one entry, so indexing with any declared member
        /// succeeds. A member added without an entry makes the indexer throw KeyNotFoundException.
        /// Several keys share a target: AzureSqlDb, SQLDB and SQLDataBase map to CloudSQLDatabase,
        /// and VM and VMwareVM both map to CloudVM.
        /// </summary>
        public static readonly Dictionary<PropClientType, CanClientType> ClientTypeMap = new Dictionary<PropClientType, CanClientType>
        {
            { PropClientType.AzureFileShare, CanClientType.CloudFileShare },
            { PropClientType.AzureSqlDb, CanClientType.CloudSQLDatabase },
            { PropClientType.SqlAgInAzureVM, CanClientType.CloudSQL },
            { PropClientType.Client, CanClientType.CloudClient },
            { PropClientType.Exchange, CanClientType.CloudExchange },
            { PropClientType.FileFolder, CanClientType.CloudFileFolder },
            { PropClientType.GenericDataSource, CanClientType.CloudDataSource },
            { PropClientType.Invalid, CanClientType.CloudInvalid },
            { PropClientType.SAPAseDatabase, CanClientType.CloudSAPAseDatabase },
            { PropClientType.SAPHanaDBInstance, CanClientType.CloudSAPHanaDBInstance },
            { PropClientType.SAPHanaDatabase, CanClientType.CloudSAPHanaDatabase },
            { PropClientType.SQLDB, CanClientType.CloudSQLDatabase },
            { PropClientType.SQLDataBase, CanClientType.CloudSQLDatabase },
            { PropClientType.Sharepoint, CanClientType.CloudSharepoint },
            { PropClientType.SystemState, CanClientType.CloudSystemState },
            { PropClientType.VM, CanClientType.CloudVM },
            { PropClientType.VMwareVM, CanClientType.CloudVM },
            { PropClientType.SQLServer, CanClientType.SQLServer },
            { PropClientType.PostgreSQL, CanClientType.PostgreSql },
            { PropClientType.MySql, CanClientType.MySql },
            { PropClientType.SQLManagedInstance, CanClientType.CloudManagedInstance },
            { PropClientType.CloudAppServices, CanClientType.AzureWebApp },
            { PropClientType.LogicApp, CanClientType.CloudLogicApp},
            { PropClientType.CosmosDB, CanClientType.CloudCosmosDB},
            { PropClientType.DataLakeStore, CanClientType.CloudDataLakeStore},
            { PropClientType.FunctionApp, CanClientType.CloudFunctionApp},
            { PropClientType.KeyVault, CanClientType.CloudKeyVault},
            { PropClientType.EventGrid, CanClientType.CloudEventGrid},
            { PropClientType.ServiceBus, CanClientType.CloudServiceBus},
            { PropClientType.AzureDatabricks, CanClientType.CloudDatabricks},
            { PropClientType.AzureAnalysisServices, CanClientType.CloudAnalysisServices},
            { PropClientType.AzureKubernetesService, CanClientType.CloudKubernetes},
            { PropClientType.SQLInAzureVM, CanClientType.CloudSQLInAzureMV},
            { PropClientType.Other, CanClientType.Other }
        };

        /// <summary>
        /// Display text lives in the Description attributes and is read through reflection. Numeric
        /// values follow declaration order from 0, so reordering members changes any stored
        /// integers.
        /// </summary>
        public enum CanClientType
        {
            [Description("Other")]
            Other,
            [Description("Cloud File Share")]
            CloudFileShare,
            [Description("Cloud SQL in VM")]
            CloudSQLDatabase,
            [Description("Cloud SQL")]
            CloudSQL,
            [Description("Cloud Client")]
            CloudClient,
            [Description("Cloud Exchange")]
            CloudExchange,
            [Description("Cloud File Folder")]
            CloudFileFolder,
            [Description("Cloud Data Source")]
            CloudDataSource,
            [Description("Cloud Invalid")]
            CloudInvalid,
            [Description("Cloud SAP Ase Database")]
            CloudSAPAseDatabase,
            [Description("Cloud SAP Hana Database")]
            CloudSAPHanaDatabase,
            [Description("Cloud SAP Hana DB Instance")]
            CloudSAPHanaDBInstance,
            [Description("Cloud Sharepoint")]
            CloudSharepoint,
            [Description("Cloud System State")]
            CloudSystemState,
            [Description("Cloud VM")]
            CloudVM,
            [Description("Cloud SQL Server")]
            SQLServer,
            [Description("Cloud SQL Server")]
            PostgreSql,
            [Description("Cloud SQL Server")]
            MySql,
            [Description("Cloud SQL in VM")]
            CloudSQLInAzureMV,
            [Description("Cloud Managed Instance")]
            CloudManagedInstance,
            [Description("Azure Web App")]
            AzureWebApp,
            [Description("Cloud Logic App")]
            CloudLogicApp,
            [Description("Cloud Cosmos DB")]
            CloudCosmosDB,
            [Description("Cloud Data Lake Store")]
            CloudDataLakeStore,
            [Description("Cloud Function App")]
            CloudFunctionApp,
            [Description("Cloud Key Vault")]
            CloudKeyVault,
            [Description("Cloud Event Grid")]
            CloudEventGrid,
            [Description("Cloud Service Bus")]
            CloudServiceBus,
            [Description("Cloud Databricks")]
            CloudDatabricks,
            [Description("Cloud Analysis Services")]
            CloudAnalysisServices,
            [Description("Cloud Kubernetes")]
            CloudKubernetes
        }

        /// <summary>
        /// Source side of ClientTypeMap; numeric values follow declaration order from 0, as with
        /// CanClientType.
        /// </summary>
        public enum PropClientType
        {
            [Description("Other")]
            Other,
            [Description("AzureFileShare")]
            AzureFileShare,
            [Description("SQL in Azure VM")]
            AzureSqlDb,
            [Description("SQL AG in Azure VM")]
            SqlAgInAzureVM,
            [Description("Client")]
            Client,
            [Description("Exchange")]
            Exchange,
            [Description("FileFolder")]
            FileFolder,
            [Description("GenericDataSource")]
            GenericDataSource,
            [Description("Invalid")]
            Invalid,
            [Description("SAPAseDatabase")]
            SAPAseDatabase,
            [Description("SAPHanaDBInstance")]
            SAPHanaDBInstance,
            [Description("SAPHanaDatabase")]
            SAPHanaDatabase,
            [Description("SQLDB")]
            SQLDB,
            [Description("SQL in Azure VM")]
            SQLDataBase,
            [Description("Sharepoint")]
            Sharepoint,
            [Description("SystemState")]
            SystemState,
            [Description("Azure Virtual Machine")]
            VM,
            [Description("Other")]
            VMwareVM,
            [Description("Azure MSSQL")]
            SQLServer,
            [Description("Azure PostgreSQL")]
            PostgreSQL,
            [Description("Azure MySQL")]
            MySql,
            [Description("SQL in Azure VM")]
            SQLInAzureVM,
            [Description("SQL Managed Instance")]
            SQLManagedInstance,
            [Description("Cloud App Services")]
            CloudAppServices,
            [Description("Logic App")]
            LogicApp,
            [Description("Cosmos DB")]
            CosmosDB,
            [Description("Data Lake Store")]
            DataLakeStore,
            [Description("Function App")]
            FunctionApp,
            [Description("Key Vault")]
            KeyVault,
            [Description("Event Grid")]
            EventGrid,
            [Description("Service Bus")]
            ServiceBus,
            [Description("Azure Databricks")]
            AzureDatabricks,
            [Description("Azure Analysis Services")]
            AzureAnalysisServices,
            [Description("Azure Kubernetes Service")]
            AzureKubernetesService
        }

        /// <summary>
        /// Each value is a single comma-separated string holding three metric names for one storage
        /// service.
        /// </summary>
        public static readonly Dictionary<MetricsResource, string> MetricNames = new Dictionary<MetricsResource, string>()
        {
            { MetricsResource.blobServices, "ContainerCount,BlobCount,BlobCapacity" },
            { MetricsResource.fileServices, "FileShareCount,FileCount,FileCapacity" },
            { MetricsResource.queueServices, "QueueCount,QueueMessageCount,QueueCapacity"},
            { MetricsResource.tableServices, "TableCount,TableEntityCount,TableCapacity" }
        };

        /// <summary>
        /// Five values joined by "@". For example, formatting with "a" through "e" gives
        /// "a@b@c@d@e", so values that contain "@" can produce colliding keys.
        /// </summary>
        public const string dictionaryKeyForCost = "{0}@{1}@{2}@{3}@{4}";
        /// <summary>
        /// How many days of cost data to look back over.
        /// </summary>
        public const int costDataDaysLookback = 4;

        /// <summary>
        /// Job status values in this list are excluded. List.Contains compares case-sensitively
        /// with the default comparer and scans the list linearly.
        /// </summary>
        public static readonly List<string> FitleredOutJobStatus = new List<string>
        {
            "Created",
            "DeleteFailed",
            "DeleteInProgress",
            "Deleted",
            "Skipped"
        };
    }
}
