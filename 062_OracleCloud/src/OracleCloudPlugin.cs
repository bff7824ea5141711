/*
 * Connects to Oracle Cloud Infrastructure, collects backup jobs, backup clients and client tags,
 * plus inventory (CMDB) clients and tags, and submits them to the Selrifen repository. Each entry
 * point first sets up capture/playback and a dependency-injection container. It then resolves the
 * compartments to scan and passes that one list to the backup or inventory services. Finally it
 * removes duplicates and bulk-inserts the results. The service provider is built on the first call
 * and then shared by all later calls, so InitializeDI must run before GetCompartments or any
 * service lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Selrifen;
using Selrifen.Capture;
using OracleCloud.Common;
using OracleCloud.Dal.Common;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Oci.CoreService.Models;
using Oci.DatabaseService.Models;
using Oci.IdentityService.Models;
using OracleCloud.Bll;
using OracleCloud.Dal;
using OracleCloud.IoC.Repositories;
using OracleCloud.IoC.Services;
using System.IO;

namespace OracleCloud
{
    [Plugin(pluginName:"OracleCloud", version:"1.0", vendor:"Oracle", revision:"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class OracleCloudPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IPolicyCollector
    {
        /// <summary>
        /// Stays null until InitializeDI runs and is never rebuilt after that, so any property
        /// changes made after the first call do not reach the options already registered.
        /// </summary>
        private ServiceProvider? _serviceProvider;

        #region Server Properties

        /// <summary>
        /// Decides which of the following properties are shown and which CheckServerProperties
        /// requires: Simple needs PrivateKeyPath, UserId and a known Region, while ConfigFile needs
        /// ConfigFilePath and Profile.
        /// </summary>
        [PluginProperty(Description = "Authentication type", Default = AuthenticationDetailsProviderType.Simple)]
        [Required]
        public AuthenticationDetailsProviderType AuthProviderType { get; set; }

        [PluginProperty(Description = "Private key path", MasterPropertyId = nameof(AuthProviderType), VisibleIfEqualToValue = new object[] { AuthenticationDetailsProviderType.Simple })]
        public string? PrivateKeyPath { get; set; }

        [PluginProperty(Description = "Tenant id")]
        public string? TenantId { get; set; }

        [PluginProperty(Description = "User id", MasterPropertyId = nameof(AuthProviderType), VisibleIfEqualToValue = new object[] { AuthenticationDetailsProviderType.Simple })]
        public string? UserId { get; set; }

        [PluginProperty(Description = "Configuration file path", MasterPropertyId = nameof(AuthProviderType), VisibleIfEqualToValue = new object[] { AuthenticationDetailsProviderType.ConfigFile })]
        public string? ConfigFilePath { get; set; }

        [PluginProperty(Description = "Profile id", Default = "DEFAULT", MasterPropertyId = nameof(AuthProviderType), VisibleIfEqualToValue = new object[] { AuthenticationDetailsProviderType.ConfigFile })]
        public string? Profile { get; set; }

        /// <summary>
        /// DefineCompartmentsToCollect reads compartment ids from CompartmentListFilePath, and
        /// CollectInAllCompartments walks the tenancy given by TenantId.
        /// </summary>
        [PluginProperty(Description = "Compartment Mode", Default = CompartmentMode.DefineCompartmentsToCollect)]
        public CompartmentMode CompartmentMode { get; set; }

        [PluginProperty(Description = "Compartment List File (.txt)", MasterPropertyId = nameof(CompartmentMode), VisibleIfEqualToValue = new object[] { CompartmentMode.DefineCompartmentsToCollect })]
        public string? CompartmentListFilePath { get; set; }

        [PluginProperty(Description = "Region", MasterPropertyId = nameof(AuthProviderType), VisibleIfEqualToValue = new object[] { AuthenticationDetailsProviderType.Simple })]
        public string? Region { get; set; }

        [PluginProperty(Description = "Advanced OCI SDK Logs", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection AdvancedOciSdkLogs { get; set; } = YesNoSelection.No;

        /// <summary>
        /// In Capture mode InitializeDI forces collections to run one at a time, and
        /// InitializeCaptureUtil uses this value to choose the capture directory flag.
        /// </summary>
        [PluginProperty(Description = "Capture Mode", Default = Capture.None, IsHidden = true)]
        public Capture Capture { get; set; }

        /// <summary>
        /// This and the following numeric settings are kept as strings and parsed in InitializeDI.
        /// For example, an unparsable value such as "abc" parses to 0 and is then replaced by the
        /// default, here 30.
        /// </summary>
        [PluginProperty(Description = "Request timeout (in seconds)", Default = 30, IsHidden = true)]
        public string? RequestTimeoutInSeconds { get; set; }

        [PluginProperty(Description = "Retry delay (in seconds)", Default = 5, IsHidden = true)]
        public string? RetryDelayInSeconds { get; set; }

        [PluginProperty(Description = "Retry max attempts", Default = 3, IsHidden = true)]
        public string? RetryMaxAttempts { get; set; }

        [PluginProperty(Description = "Page size limit", Default = 10, IsHidden = true)]
        public string? PageSizeLimit { get; set; }

        [PluginProperty(Description = "Maximum Number of Parallel Collections", Default = 10, IsHidden = true)]
        public string? MaximumNumberOfParallelCollections { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Steps run in a fixed order: validate the properties, set up capture, build the
        /// container, then query the root compartment. Every exception, including the empty-result
        /// one thrown here, is handed to HandleTestConnectionException.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                CheckServerProperties();
                InitializeCaptureUtil();
                InitializeDI();

                var compartmentService = _serviceProvider.GetService<ICompartmentService>();

                // The test reads the root compartment (the tenancy) only.
                var result = compartmentService.FindCompartments(TenantId!, isTestConn: true).ConfigureAwait(false).GetAwaiter().GetResult();

                // A null result and an empty list are both treated as a failed connection.
                if (result == null || result.Count == 0)
                {
                    throw new CollectBackupException("No compartments were found.");
                }
                
                Utils.LogDomInfo($"Test connection successful.");
            }
            catch (Exception e)
            {
                CommonPluginHelper.HandleTestConnectionException(e);
            }
        }

        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Blocks on the async work, and GetAwaiter().GetResult() rethrows the original
        /// CollectBackupException instead of an AggregateException.
        /// </summary>
        public void CollectBackupLog()
        {
            CollectBackupLogAsync().GetAwaiter().GetResult();
        }

        private async Task CollectBackupLogAsync()
        {
            try
            {
                Utils.LogInfo("CollectBackupLog managed plugin entry point...");

                // Set before validation, so it is recorded even when a property check fails
                // afterwards.
                Repository.SetServerVersion("SaaS");

                CheckServerProperties();

                Utils.LogInfo("Initializing DI...");
                InitializeDI();

                Utils.LogInfo("Initializing Capture Util...");
                InitializeCaptureUtil();

                // The services run one after another in this array order. Each one's clients and
                // tags are read right after its own CollectBackupJobs call.
                IBackupJobService[] services =
                {
                    _serviceProvider.GetService<IVolumeBackupService>(),
                    _serviceProvider.GetService<IBootVolumeBackupService>(),
                    _serviceProvider.GetService<IVolumeGroupBackupService>(),
                    _serviceProvider.GetService<IMySqlBackupService>(),
                    _serviceProvider.GetService<IAutonomousDbService>(),
                };
                
                // Compartments are resolved once and the same list is given to every service.
                var compartments = await GetCompartments();

                var backupJobs = new List<BackupJob>();
                var backupClients = new List<Client>();
                var clientTags = new List<ClientTag>();
                foreach (var service in services)
                {
                    backupJobs.AddRange(await service.CollectBackupJobs(compartments, StartDate, EndDate));
                    backupClients.AddRange(service.GetClients());
                    clientTags.AddRange(service.GetClientTags());
                }

                // Clients are inserted before jobs, and each empty list skips its insert.
                if (backupClients.Any())
                {
                    Utils.LogDomInfo($"Submitting backup clients to repository: {backupClients.Count} records");
                    Repository.Client.BulkInsert(backupClients);
                }

                // The latest completion date is computed only when there are jobs, and it uses the
                // same StartDate/EndDate window that was collected.
                if (backupJobs.Any())
                {
                    backupJobs = ClearDuplicatedKeyJobs(backupJobs);

                    Utils.LogDomInfo($"Submitting backup jobs to repository: {backupJobs.Count} records");
                    Repository.SubmitBackupJobs(backupJobs);

                    Utils.LogInfo("Setting LCD...");
                    Repository.SetComputedLatestCompletionDate(StartDate, EndDate);
                }

                if (clientTags.Any())
                {
                    // Keeps the first tag for each (ClientName, TagKey) pair in service order. For
                    // example, if two services report key "env" for client "a", the value from the
                    // earlier service wins.
                    var finalTags = clientTags
                        .GroupBy(x => new { x.ClientName, x.TagKey })
                        .Select(g => g.First())
                        .ToList();

                    Utils.LogDomInfo($"Submitting client tags to repository: {finalTags.Count} records");
                    Repository.ClientTag.BulkInsert(finalTags);
                }
            }
            catch (Exception e)
            {
                // Any failure is logged with its full exception, then rethrown as a
                // CollectBackupException that keeps the original message and inner exception.
                Utils.LogDomError("Error while collecting backup data. Please review log for more details.{0}Error: {1}", Environment.NewLine, e);

                throw new CollectBackupException(e.Message, e);
            }
        }

        /// <summary>
        /// Works on a copy so the input list is not changed. Jobs that do not share a key keep
        /// their original relative order. For example, three jobs with key K and PolicyName "n/a",
        /// "Daily", "Weekly" are reduced to the "Daily" job.
        /// </summary>
        private List<BackupJob> ClearDuplicatedKeyJobs(List<BackupJob> backupJobs)
        {
            var uniqueBackupJobs = new List<BackupJob>();
            uniqueBackupJobs.AddRange(backupJobs);

            // Groups by an anonymous type wrapping Key, so keys are compared with Key's own
            // equality. Only jobs in groups of two or more are kept here.
            var duplicatedList = backupJobs
                .GroupBy(x => new { x.Key })
                .Where(g => g.Count() > 1)
                .SelectMany(g => g)
                .ToList();

            if (duplicatedList == null || !duplicatedList.Any())
            {
                // With no shared keys the original list is returned unchanged.
                return backupJobs;
            }

            // For each shared key, one job is kept: the first whose PolicyName is not "n/a", or
            // the first job with that key if all of them are "n/a". The others are removed.
            foreach (var job in duplicatedList)
            {
                // A key can appear several times in duplicatedList, so the same selection may run
                // more than once; after the first run only the kept job remains, so repeating it
                // changes nothing.
                var sameKeyJobs = uniqueBackupJobs.Where(x => x.Key.Equals(job.Key)).ToList();
                var keptJob = sameKeyJobs.FirstOrDefault(x => x.PolicyName != "n/a") ?? sameKeyJobs.First();
                foreach (var backupJob in sameKeyJobs)
                {
                    // Reference comparison keeps the exact selected instance even if other jobs
                    // with the same key compare equal to it.
                    if (!ReferenceEquals(backupJob, keptJob))
                    {
                        uniqueBackupJobs.Remove(backupJob);
                    }
                }
            }

            return uniqueBackupJobs;
        }

        /// <summary>
        /// Unlike CollectBackupLog, this path does not call CheckServerProperties or set the server
        /// version. It also initializes capture before building the container.
        /// </summary>
        public void CollectPolicy()
        {
            CollectPolicyAsync().GetAwaiter().GetResult();
        }

        private async Task CollectPolicyAsync()
        {
            try
            {
                Utils.LogInfo("CollectPolicy managed plugin entry point...");

                InitializeCaptureUtil();

                Utils.LogInfo("Initializing DI...");
                InitializeDI();

                var cmdbClients = new List<CmdbClient>();
                var clientTags = new List<ClientTag>();
                
                var compartments = await GetCompartments();

                IInventoryService inventoryService = _serviceProvider.GetService<IInventoryService>();

                cmdbClients.AddRange(await inventoryService.CollectCmdbClients(compartments));
                clientTags.AddRange(inventoryService.GetClientTags());

                // Keeps the first client for each CmdbClientRecordId. Inventory tags are not
                // deduplicated the way backup tags are.
                cmdbClients = cmdbClients.DistinctBy(x => x.CmdbClientRecordId).ToList();

                Utils.LogDomInfo($"Submitting {cmdbClients.Count} Inventory Clients to repository...");
                // Inserted even when the list is empty. Only the tag insert is guarded.
                Repository.CmdbClient.BulkInsert(cmdbClients);

                if (clientTags.Any())
                {
                    Utils.LogDomInfo($"Submitting {clientTags.Count} Inventory Clients Tags to repository...");
                    Repository.ClientTag.BulkInsert(clientTags);
                }
            }
            catch (Exception e)
            {
                Utils.LogDomError("Error while collecting policy data. Please review log for more details.{0}Error: {1}", Environment.NewLine, e);

                throw new CollectBackupException(e.Message, e);
            }
        }

        #endregion

        #region Private Methods
        
        /// <summary>
        /// Does its work only on the first call. Each numeric setting that fails to parse or parses
        /// to 0 falls back to its default, while a negative value such as "-1" parses and is kept
        /// as it is.
        /// </summary>
        public void InitializeDI()
        {
            if (_serviceProvider == null)
            {
                var serviceCollection = new ServiceCollection();

                int.TryParse(RetryDelayInSeconds, out var retryDelayInSeconds);
                if (retryDelayInSeconds == 0)
                {
                    retryDelayInSeconds = 5;
                }
                
                int.TryParse(RetryMaxAttempts, out var retryMaxAttempts);
                if (retryMaxAttempts == 0)
                {
                    retryMaxAttempts = 3;
                }

                int.TryParse(RequestTimeoutInSeconds, out var requestTimeoutInSeconds);
                if (requestTimeoutInSeconds == 0)
                {
                    requestTimeoutInSeconds = 30;
                }

                int.TryParse(PageSizeLimit, out var pageSizeLimit);
                if (pageSizeLimit == 0)
                {
                    pageSizeLimit = 10;
                }

                // Parsed as ushort, so a negative value or one above 65535 fails to parse, becomes
                // 0 and then falls back to 10.
                ushort.TryParse(MaximumNumberOfParallelCollections, out var maxParallelCollections);
                if (maxParallelCollections == 0)
                {
                    maxParallelCollections = 10;
                }

                // Capture mode overrides any configured value and collects one compartment set at
                // a time.
                if (Capture == Capture.Capture)
                {
                    maxParallelCollections = 1;
                }

                // The authentication provider is built once from this plugin's current properties
                // and then reused for the provider's lifetime.
                serviceCollection.AddSingleton(new ApiRepositoryOptions
                {
                    AuthenticationDetailsProvider = AuthenticationDetailsProviderFactory.CreateAuthenticationDetailsProvider(this),
                    Capture = Capture,
                    RequestTimeoutInSeconds = requestTimeoutInSeconds,
                    PageSizeLimit = pageSizeLimit,
                    RetryDelayInSeconds = retryDelayInSeconds,
                    RetryMaxAttempts = retryMaxAttempts,
                    AdvancedOciSdkLogs = AdvancedOciSdkLogs == YesNoSelection.Yes
                });
                // Scoped registrations resolved straight from the root provider with GetService
                // return the same instance on every call while this provider lives.
                serviceCollection.AddScoped<IApiRepository, ApiRepository>();

                serviceCollection.AddSingleton(new BackupJobServiceOptions
                {
                    MaxParallelCollections = maxParallelCollections
                });
                
                serviceCollection.AddScoped<ICompartmentService, CompartmentService>();
                serviceCollection.AddScoped<IVolumeBackupService, BlockVolumeBackupService>();
                serviceCollection.AddScoped<IBootVolumeBackupService, BootVolumeBackupService>();
                serviceCollection.AddScoped<IVolumeGroupBackupService, VolumeGroupBackupService>();
                serviceCollection.AddScoped<IMySqlBackupService, MySqlBackupService>();
                serviceCollection.AddScoped<IAutonomousDbService, AutonomousDbService>();
                serviceCollection.AddScoped<IInventoryService, InventoryService>();

                _serviceProvider = serviceCollection.BuildServiceProvider();
            }
        }

        /// <summary>
        /// Check required server properties. Throws if any required ones are missing.
        /// </summary>
        private void CheckServerProperties()
        {
            // TenantId is required for every authentication type. Any type other than Simple or
            // ConfigFile skips both branch checks.
            if (string.IsNullOrEmpty(TenantId))
            {
                throw new CollectBackupException($"'Tenant Id' server property is empty");
            }

            if (AuthProviderType == AuthenticationDetailsProviderType.Simple)
            {
                if (string.IsNullOrEmpty(PrivateKeyPath))
                {
                    throw new CollectBackupException($"'Private Key Path' server property is empty");
                }
                
                if (string.IsNullOrEmpty(UserId))
                {
                    throw new CollectBackupException($"'User Id' server property is empty");
                }
                
                // Region must match an entry in Constants.Regions.
                if (!Constants.Regions.Contains(Region!))
                {   
                    throw new CollectBackupException($"'Region' server property is not valid");
                }
            }
            else if (AuthProviderType == AuthenticationDetailsProviderType.ConfigFile)
            {
                if (string.IsNullOrEmpty(ConfigFilePath))
                {
                    throw new CollectBackupException($"'Configuration File Path' server property is empty");
                }

                if (string.IsNullOrEmpty(Profile))
                {
                    throw new CollectBackupException($"'Profile' server property is empty");
                }
            }

            // Only checks that a path is set. A missing file surfaces later, when GetCompartments
            // reads it.
            if (CompartmentMode == CompartmentMode.DefineCompartmentsToCollect && string.IsNullOrEmpty(CompartmentListFilePath))
            {
                throw new CollectBackupException($"'Compartment List File (.txt)' server property is empty");
            }
        }

        /// <summary>
        /// Setups CaptureUtil using the managed plugin properties.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            // None, or any other value, gives an empty flag, so no mode is logged and the empty
            // string is what reaches SetCaptureFlag.
            string captureDir = Capture switch
            {
                Capture.Capture => "capture",
                Capture.Playback => "playback",
                _ => ""
            };

            if (!string.IsNullOrEmpty(captureDir))
            {
                Utils.LogDomInfo($"Plugin is running in '{Path.GetFileName(captureDir)}' mode");
            }

            // Uses the same build string that GetBuildFromManagedPlugin returns.
            CaptureUtil.SetPluginVersion("OracleCloud", "26E34708");
            // Captured data is written to, or played back from, the repository's working
            // directory.
            CaptureUtil.SetCaptureDirectory(Repository.WorkingDir);
            CaptureUtil.SetCaptureFlag(captureDir);
            CaptureUtil.Get().GroupWritesInTransactions(false);
            CaptureUtil.SetSerializationSettingsKnownTypes(GetAdditionalOciTypesForSerialization());
        }

        /// <summary>
        /// Collects every type whose namespace starts with the given prefix, from the assemblies
        /// holding BootVolume and OracleManagedKeyDetails. Because StartsWith is used, nested
        /// namespaces are included. Types with no namespace are skipped.
        /// </summary>
        private static List<Type> GetAdditionalOciTypesForSerialization()
        {
            List<Type> GetTypesInNamespace(Assembly assembly, string nameSpace)
            {
                return assembly.GetTypes().Where(t => t.Namespace != null && t.Namespace.StartsWith(nameSpace)).ToList();
            }

            var knownTypes = new List<Type>();
            knownTypes.AddRange(GetTypesInNamespace(typeof(BootVolume).Assembly, "Oci.CoreService.Models"));
            knownTypes.AddRange(GetTypesInNamespace(typeof(OracleManagedKeyDetails).Assembly, "Oci.DatabaseService.Models"));
            return knownTypes;
        }

        /// <summary>
        /// Needs _serviceProvider to be built first, so callers run InitializeDI before it.
        /// </summary>
        private async Task<List<Compartment>> GetCompartments()
        {
            var compartments = new List<Compartment>();

            ICompartmentService compartmentService = _serviceProvider.GetService<ICompartmentService>();
            
            if (CompartmentMode == CompartmentMode.CollectInAllCompartments)
            {
                // In all-compartments mode the tenancy and every compartment under it are collected.
                compartments = await compartmentService.FindCompartments(TenantId, isTestConn: false);
            }
            else
            {
                // Ids may be separated by line breaks of any style or by commas, and are then
                // trimmed and made distinct. For example, "a\r\nb, a" splits into "a", "b", " a"
                // and ends up as "a", "b".
                var compartmentIds = File.ReadAllText(path: CompartmentListFilePath)
                    .Split(new string[]{"\r\n", "\r", "\n", ","}, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Distinct()
                    .ToList();

                // Lookups run one at a time, in the order the ids appear in the file.
                foreach (var compartmentId in compartmentIds)
                {
                    var compartment = await compartmentService.GetCompartmentById(compartmentId);

                    compartments.Add(compartment);
                }
            }

            // An empty list file, or a tenancy lookup that returns nothing, stops the collection
            // here.
            if (compartments == null || compartments.Count == 0)
            {
                throw new CollectBackupException("No compartments were found. Review the connector properties.");
            }

            return compartments;
        }

        #endregion
    }
}
