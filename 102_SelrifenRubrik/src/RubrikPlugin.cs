/*
 * Pulls backup history, in-progress jobs and media inventory from a backup cluster's REST API,
 * writes them into the host repository, and offers a connection test. Each collect entry point
 * first sets up the capture utility from CaptureMode and the repository working directory. It then
 * builds RestApiProperties from the plugin properties and wires the API clients, strategies,
 * factories and mappers by hand. Backup history goes to RestBackupLogCollector; in-progress jobs
 * and inventory are fetched, mapped and bulk-inserted here, after the cluster version is parsed
 * and stored on the repository. AggregateException messages are flattened into one text before
 * errors are rethrown.
 */
namespace Selrifen.Rubrik
{
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.Text;
    using System.Text.RegularExpressions;

    using ManagedAPI;
    using ManagedAPI.Extensions;

    using Newtonsoft.Json;

    using Models;

    using Api;
    using Api.Model;
    using Api.Internal;

    using Factories;

    using Mappers;
    using Mappers.Model;

    using Services;


    using Strategies;

    using Collector;

    using Utils;

    /// <summary>
    /// Rubrik plugin entry point.
    /// </summary>
    [Plugin("Rubrik", "1.0", "Rubrik", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class RubrikPlugin : SelrifenPlugin, IBackupCollector, IMediaInventoryCollector, ITestConnection
    {
        /// <summary>
        /// Selects the credential scheme, and the credential properties below show or hide on its
        /// value through MasterPropertyId. It also picks the branch that CheckServerProperties
        /// validates and is passed to every API client built here.
        /// </summary>
        [PluginProperty(Description = "Authentication Type", Default = RestApiProperties.AuthenticationType.RSCServiceAccount)]
        public RestApiProperties.AuthenticationType Authentication { get; set; }

        /// <summary>
        /// Copied into RestApiProperties.RSCEndpoint. It is required by CheckServerProperties only
        /// when the RSC service account scheme is selected.
        /// </summary>
        [PluginProperty(Description = "RSC Hostname or IP", MasterPropertyId = "Authentication", VisibleIfEqualToValue = new object[] { RestApiProperties.AuthenticationType.RSCServiceAccount })]
        public string RSCHostname { get; set; }

        /// <summary>
        /// Must be non-empty under the RSC service account scheme, where CheckServerProperties
        /// checks it second, after RSCHostname.
        /// </summary>
        [PluginProperty(Description = "Cluster UUID", MasterPropertyId = "Authentication", VisibleIfEqualToValue = new object[] { RestApiProperties.AuthenticationType.RSCServiceAccount })]
        public string ClusterUUID { get; set; }

        /// <summary>
        /// Checked after ClusterUUID under the RSC service account scheme. IsPassword marks it for
        /// masked entry, like ClientSecret.
        /// </summary>
        [PluginProperty(Description = "Client Id", IsPassword = true, MasterPropertyId = "Authentication", VisibleIfEqualToValue = new object[] { RestApiProperties.AuthenticationType.RSCServiceAccount })]
        public string ClientId { get; set; }

        [PluginProperty(Description = "Client Secret", IsPassword = true, MasterPropertyId = "Authentication", VisibleIfEqualToValue = new object[] { RestApiProperties.AuthenticationType.RSCServiceAccount })]
        public string ClientSecret { get; set; }

        /// <summary>
        /// Shown for both Bearer and Basic schemes. It is also copied into
        /// JobRequestParams.RbsUserName, with null turned into an empty string.
        /// </summary>
        [PluginProperty(Description = "User name", MasterPropertyId = "Authentication", VisibleIfEqualToValue = new object[]{RestApiProperties.AuthenticationType.Bearer, RestApiProperties.AuthenticationType.Basic })]
        public string UserName { get; set; }

        /// <summary>
        /// Required with UserName in the non-token, non-RSC branch of CheckServerProperties, and
        /// copied into JobRequestParams.RbsPassword as well as RestApiProperties.
        /// </summary>
        [PluginProperty(Description = "Password", IsPassword = true, MasterPropertyId = "Authentication", VisibleIfEqualToValue = new object[] { RestApiProperties.AuthenticationType.Bearer, RestApiProperties.AuthenticationType.Basic })]
        public string Password { get; set; }

        /// <summary>
        /// Required only when RestApiProperties.IsAPIToken() is true.
        /// </summary>
        [PluginProperty(Description = "ApiToken", IsPassword = true, MasterPropertyId = "Authentication", VisibleIfEqualToValue = new object[] { RestApiProperties.AuthenticationType.ApiToken })]
        public string ApiToken { get; set; }

        /// <summary>
        /// When null or empty, GetRestApiProperties falls back to the Server property for BaseUrl.
        /// When set, it overrides Server as the API address, but Server must still be non-empty for
        /// TestConnection to pass.
        /// </summary>
        [PluginProperty(Description = "CDM Hostname or IP", IsHidden = true)]
        public string ApiHostname { get; set; }
        
        /// <summary>
        /// InitializeCaptureUtil maps this to the capture flag, and it is also handed to every
        /// ExecutionStrategy, mapper factory and RestApiProperties built here.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }
        [PluginProperty(Description = "ArchiveSelection", Default = Selrifen.ManagedAPI.ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }
                
        /// <summary>
        /// Editable drop-down with an empty default and hidden from the user.
        /// </summary>
        [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
        public string ArchivePath { get; set; }
        /// <summary>
        /// Passed to RestBackupLogCollector and RubrikBackupJobMapper; its first member, No, is the
        /// default.
        /// </summary>
        [PluginProperty(Description = "Last Protected Snapshot", Default = LastProtectedSnapshotType.No, IsHidden = true)]
        public LastProtectedSnapshotType LastProtectedSnapshot { get; set; }

        /// <summary>
        /// Copied into JobRequestParams.CacheMode for every collection, with CacheDirectoryPath set
        /// to the repository working directory.
        /// </summary>
        [PluginProperty(Description = "Cache Mode Type", Default = CacheModeType.SqliteAndInMemory, IsHidden = true)]
        public CacheModeType CacheMode { get; set; }

        /// <summary>
        /// When On, CollectBackupLog widens its start time back by 48 hours. The value is also
        /// forwarded to the collector and the job mapper.
        /// </summary>
        [PluginProperty(Description = "Date Window Interval Delta", Default = DateWindowIntervalDeltaType.Off, IsHidden = true)]
        public DateWindowIntervalDeltaType DateWindowIntervalDelta { get; set; }

        /// <summary>
        /// Forwarded through JobRequestParams and to RestBackupLogCollector. The in-progress path
        /// builds the Deep event factories whatever this is set to.
        /// </summary>
        [PluginProperty(Description = "Data Mining Algorithm", Default = DataMiningAlgorithmType.DeepSearch, IsHidden = true)]
        public DataMiningAlgorithmType DataMiningAlgorithm { get; set; }

        [PluginProperty(Description = "Multithread Execution Type", Default = MultithreadExecutionType.Low, IsHidden = true)]
        public MultithreadExecutionType MultithreadExecution { get; set; }

        /// <summary>
        /// Upper bound forwarded to the backup-log collector and the in-progress job mapper; the
        /// default is 1.
        /// </summary>
        [PluginProperty(Description = "Maximum Number of Parallel DB Backup Process", Default = 1, IsHidden = true)]
        public int MaxParallelDBBackupProcesses { get; set; }

        [PluginProperty(Description = "Maximum Number of Parallel DB Event Process", Default = 1, IsHidden = true)]
        public int MaxParallelDBEventProcesses { get; set; }

        /// <summary>
        /// Converted to an int with GetDefaultValue&lt;ConnectionTimeouts, int&gt;() each time an
        /// API client is created.
        /// </summary>
        [PluginProperty(Description = "Connection Timeout", Default = ConnectionTimeouts.timeout_Default, IsHidden = true)]
        public ConnectionTimeouts ConnectionTimeout { get; set; }

        /// <summary>
        /// These three YesNoSelection switches default to Yes. They are forwarded to the collector,
        /// and the first two also go to the context factory and job mapper.
        /// </summary>
        [PluginProperty(Description = "Ignore/skip SQL Transaction logs", Default = YesNoSelection.Yes, IsHidden = true)]
        public YesNoSelection IgnoreSQLTransactionLogs { get; set; }

        [PluginProperty(Description = "Ignore/skip SQL Replication Jobs", Default = YesNoSelection.Yes, IsHidden = true)]
        public YesNoSelection IgnoreSQLReplicationJobs { get; set; }

        [PluginProperty(Description = "Ignore/skip SQL Archive Jobs", Default = YesNoSelection.Yes, IsHidden = true)]
        public YesNoSelection IgnoreSQLArchiveJobs { get; set; }

        /// <summary>
        /// Passed as raw text to the collector and job mapper, which decide how it is split and
        /// matched.
        /// </summary>
        [PluginProperty(Description = "Status Event Messages to Be Ignored", Default = "", IsHidden = true)]
        public string StatusEventMessagesToIgnore { get; set; }

        /// <summary>
        /// Defaults to OnlyNoSuccess and also reaches BackupJobDatabaseFactory in the in-progress
        /// path.
        /// </summary>
        [PluginProperty(Description = "Analyze events to set error messages", Default = AnalyzeEvents.OnlyNoSuccess, IsHidden = true)]
        public AnalyzeEvents AnalyzeEventMessages { get; set; }

        [PluginProperty(Description = "Analyze events to get error codes", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection AnalyzeEventGetErrorCodes { get; set; }

        /// <summary>
        /// Working directory of the repository, used as both the capture directory and the cache
        /// directory. The cast throws InvalidCastException if Repository is not that data-context
        /// type.
        /// </summary>
        private string CapturePathActual
        {
            get { return ((SelrifenDataContext)Repository).WorkingDir; }
        }
        
        /// <summary>
        /// Entry point for backup history between StartDate and EndDate, delegated wholly to
        /// RestBackupLogCollector. Statistics are logged whether collection succeeds, ends early or
        /// fails.
        /// </summary>
        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            // Must run before any client is built so that capture or playback is configured for
            // the API traffic that follows.
            InitializeCaptureUtil();

            var statistics = new StatisticsStopwatch();

            try
            {
                var startTimeToUse = StartDate;
                // Moves the window start back 48 hours: a StartDate of 12:00 becomes 12:00 two
                // days earlier, while EndDate is unchanged.
                if(DateWindowIntervalDelta == DateWindowIntervalDeltaType.On)
                {
                    startTimeToUse = StartDate.AddHours(-48);
                }
                
                var rubrikService = new RepositoryService(Repository);
                // A null or empty UserName or Password becomes an empty string here, so the job
                // parameters never carry null credentials.
                var jobParams = new JobRequestParams
                {
                    StartTime = startTimeToUse,
                    EndTime = EndDate,
                    RbsPassword = !string.IsNullOrEmpty(Password) ? Password : string.Empty,
                    RbsUserName = !string.IsNullOrEmpty(UserName) ? UserName : string.Empty,
                    BackupUpdate = BackupUpdateType.BackupLog,
                    DataMiningAlgorithm = DataMiningAlgorithm,
                    CacheMode = CacheMode,
                    CacheDirectoryPath = CapturePathActual,
                    MultithreadExecution = MultithreadExecution
                };

                var constantsStrategy = new ConstantsStrategy();
                // The strategy is loaded from the job parameters before the collector that
                // receives those same parameters is created.
                constantsStrategy.Load(jobParams);

                var errorTreatmentStrategy = new ErrorTreatmentStrategy();
                var executionStrategy = new ExecutionStrategy(CaptureMode);

                // Capture name and path tag the recorded API traffic for this entry point. The
                // path comes from the repository service rather than from CapturePathActual.
                var restApiProperties = GetRestApiProperties(Rubrik.Models.RubrikConstants.CollectBackupLogCaptureName, rubrikService.CapturePathActual);

                var hostCacheServiceFactory = new HostCacheServiceFactory(restApiProperties);

                var collector = new RestBackupLogCollector(CaptureMode, Authentication, ConnectionTimeout, LastProtectedSnapshot, jobParams, restApiProperties, rubrikService, executionStrategy, errorTreatmentStrategy, statistics, DataMiningAlgorithm, hostCacheServiceFactory, IgnoreSQLTransactionLogs, IgnoreSQLReplicationJobs, IgnoreSQLArchiveJobs, AnalyzeEventMessages, MaxParallelDBBackupProcesses, MaxParallelDBEventProcesses, AnalyzeEventGetErrorCodes, DateWindowIntervalDelta, StatusEventMessagesToIgnore);
                collector.Execute();
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                return;
            }
            catch (Exception ex)
            {
                // AggregateException gets all nested messages joined; any other exception
                // contributes only its own Message.
                var error = string.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}", Environment.NewLine, ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message);

                Logger.LogDomError(error);
                // The plain log also gets the stack trace, while the user-facing log gets only the
                // message. The thrown CollectBackupException carries just the message text.
                Logger.LogError(string.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}. Stacktrace: {2}", Environment.NewLine, ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message, ex.StackTrace));

                throw new CollectBackupException(error);
            }
            finally
            {
                foreach (var line in statistics.Statistics(nameof(CollectBackupLog)))
                {
                    Logger.LogInfo(line);
                }
            }
        }

        /// <summary>
        /// Entry point for jobs still running. Unlike CollectBackupLog it has no
        /// NoMoreRecordsToPlaybackException handler, so in playback that exception is wrapped in
        /// CollectBackupException like any other.
        /// </summary>
        public void CollectInProgressJobs()
        {
            Logger.LogInfo("CollectInProgressJobs managed plugin entry point...");
            InitializeCaptureUtil();

            try
            {
                DoCollectBackupLogInProgress();
            }
            catch (Exception ex)
            {
                var error = string.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}", Environment.NewLine, ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message);

                Logger.LogDomError(error);

                throw new CollectBackupException(error);
            }
        }

        /// <summary>
        /// Checks that the required properties are present and then calls the API with the
        /// configured scheme. Any failure, including a missing property reported as
        /// CollectBackupException, is rethrown as TestConnectionException with the original kept as
        /// the inner exception.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                // Empty capture name and path, because InitializeCaptureUtil is not called on this
                // path.
                var restApiProperties = GetRestApiProperties(string.Empty, string.Empty);
                CheckServerProperties(restApiProperties);

                var client = new RubrikApiClient(restApiProperties, ConnectionTimeout.GetDefaultValue<ConnectionTimeouts,int>(), Authentication);

                client.TestConnection();
                
                Logger.LogDomInfo("Test connection successful");
            }
            catch (Exception e)
            {
                throw new TestConnectionException(e is AggregateException ? GetAggregateExceptionMessage(e as AggregateException) : e.Message, e);
            }
        }

        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Entry point for storage inventory. Any exception from DoCollectStorage is rethrown
        /// unchanged with its original stack trace.
        /// </summary>
        public void CollectMediaInventory()
        {
            Logger.LogInfo("CollectMediaActivity managed plugin entry point...");

            InitializeCaptureUtil();

            try
            {
                DoCollectStorage();
            }
            catch (Exception ex)
            {
                var error = string.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}", Environment.NewLine, ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message);

                throw;
            }
        }


        /// <summary>
        /// Builds one RestApiProperties object holding every credential field, whatever the scheme.
        /// The Authentication value tells the clients which fields to use.
        /// </summary>
        private RestApiProperties GetRestApiProperties(string captureName, string capturePathActual)
        {
            return new RestApiProperties
            {
                BaseUrl = string.IsNullOrEmpty(ApiHostname) ? Server : ApiHostname,
                Username = UserName,
                Password = Password,
                ApiToken = ApiToken,
                RSCEndpoint = RSCHostname,
                ClientId = ClientId,
                ClientSecret = ClientSecret,
                ClusterUUID = ClusterUUID,
                Authentication = Authentication,
                CaptureMode = CaptureMode,
                CaptureName = captureName,
                CapturePath = capturePathActual
            };
        }

        /// <summary>
        /// Collects running jobs for the window from StartDate to the current UTC time. It fetches
        /// events per workload, maps them to InProgressBackupJob records and submits them together
        /// with the clients and VMs.
        /// </summary>
        private void DoCollectBackupLogInProgress()
        {
            var rubrikService = new RepositoryService(Repository);
            var jobParams = new JobRequestParams
            {
                StartTime = this.StartDate,
                EndTime = DateTime.UtcNow,
                RbsPassword = !string.IsNullOrEmpty(Password) ? Password : string.Empty,
                RbsUserName = !string.IsNullOrEmpty(UserName) ? UserName : string.Empty,
                BackupUpdate = BackupUpdateType.InProgressJobs,
                DataMiningAlgorithm = DataMiningAlgorithm,
                CacheMode = CacheMode,
                CacheDirectoryPath = CapturePathActual,
                MultithreadExecution = MultithreadExecution
            };

            var restApiProperties = GetRestApiProperties(Rubrik.Models.RubrikConstants.CollectInProgressJobsCaptureName, rubrikService.CapturePathActual);

            var statistics = new StatisticsStopwatch();

            // This single cache instance is shared by every event factory and by the job mapper
            // below. hostCacheServiceFactory is used only by the client host data factory.
            ICacheService hostCacheService = new FakeCacheService();

            var rubrikBackupMapperFactory = new RubrikBackupMapperFactory();
            var rubrikApiClient = new RubrikApiClient(restApiProperties, ConnectionTimeout.GetDefaultValue<ConnectionTimeouts, int>(), Authentication);
            var rubrikInternalApiClient = new RubrikInternalApiClient(restApiProperties, ConnectionTimeout.GetDefaultValue<ConnectionTimeouts, int>(), Authentication);
            var retryStrategy = new RetryStrategy();
            var rubrikService2 = new RubrikService(rubrikApiClient, rubrikInternalApiClient);
            var executionStrategy = new ExecutionStrategy(CaptureMode);
            var vmSnapshotDetailFactory = new VmSnapshotDetailFactory();
            var errorTreatmentStrategy = new ErrorTreatmentStrategy();
            var hostCacheServiceFactory = new HostCacheServiceFactory(restApiProperties);
            var recoveryErrorTreatmentStrategy = new RecoveryErrorTreatmentStrategy();
            var filesetSnapshotDetailFactory = new FilesetSnapshotDetailFactory();

            try
            {
                var clientHostDataFactory = new ClientHostDataFactory(retryStrategy, rubrikApiClient, executionStrategy, errorTreatmentStrategy, statistics, hostCacheServiceFactory);
                // Mapper in InProgressJobs mode, used for the event fetches below.
                var rubrikBackupMapper = rubrikBackupMapperFactory.Factory(CaptureMode, rubrikApiClient, rubrikInternalApiClient, jobParams, BackupUpdateType.InProgressJobs);

                var vmEventItemFactory = new VmEventItemFactory(rubrikApiClient, rubrikInternalApiClient, BackupUpdateType.InProgressJobs, jobParams, hostCacheService, executionStrategy, errorTreatmentStrategy, rubrikService2, vmSnapshotDetailFactory, retryStrategy);
                IVmEventFactory vmEventFactory = new VmEventDeepFactory(jobParams, executionStrategy, BackupUpdateType.InProgressJobs, rubrikService2, rubrikApiClient, vmSnapshotDetailFactory, hostCacheService);
                IFilesetEventFactory filesetEventFactory = new FilesetEventDeepFactory(jobParams, executionStrategy, BackupUpdateType.InProgressJobs, rubrikService2, rubrikApiClient, filesetSnapshotDetailFactory, hostCacheService, errorTreatmentStrategy);
                var mssqlSnapshotDetailFactory = new MssqlSnapshotDetailFactory();
                IMssqlEventFactory mssqlDbEventFactory = new MssqlDbEventDeepFactory(jobParams, executionStrategy, jobParams.BackupUpdate, rubrikService2, rubrikApiClient, mssqlSnapshotDetailFactory, hostCacheService);
                var volumeSnapshotDetailFactory = new VolumeSnapshotDetailFactory();
                var managedVolumeSnapshotDetailFactory = new ManagedVolumeSnapshotDetailFactory();
                IVolumeEventFactory volumeEventFactory = new VolumeEventDeepFactory(jobParams, executionStrategy, jobParams.BackupUpdate, rubrikService2, rubrikApiClient, volumeSnapshotDetailFactory, hostCacheService, recoveryErrorTreatmentStrategy);
                IManagedVolumeEventFactory managedVolumeEventFactory = new ManagedVolumeEventDeepFactory(jobParams, executionStrategy, jobParams.BackupUpdate, rubrikService2, rubrikApiClient, rubrikInternalApiClient, managedVolumeSnapshotDetailFactory, hostCacheService, recoveryErrorTreatmentStrategy);

                var stopWatchGetDataSources = statistics.Start("DoCollectBackupLogInProgress::Getting data");

                // A second mapper in BackupLog mode feeds only the context factory, which supplies
                // cluster info, clients and related data to the job mapper.
                var rubrikBackupMapperBackupLog = rubrikBackupMapperFactory.Factory(CaptureMode, rubrikApiClient, rubrikInternalApiClient, jobParams, BackupUpdateType.BackupLog);
                var executionStrategyInProgress = new ExecutionStrategy(CaptureMode);
                var rubrikContextFactory = new RubrikContextFactory(rubrikBackupMapperBackupLog, rubrikService, new ClientHostDataFactory(retryStrategy, rubrikApiClient, executionStrategyInProgress, recoveryErrorTreatmentStrategy, statistics, hostCacheServiceFactory), statistics);
                var rubrikContext = rubrikContextFactory.Factory(BackupUpdateType.InProgressJobs, IgnoreSQLTransactionLogs, IgnoreSQLReplicationJobs);
                // Runs before any event fetch. An unparseable cluster version throws here and
                // aborts the collection before anything is submitted.
                SetServerVersion(rubrikContext.ClusterInfo);

                var volumeGroupEvents = rubrikBackupMapper.GetVolumeGroupEvents(rubrikBackupMapper.GetDicVolumes(), volumeEventFactory);
                Logger.LogInfo(string.Format("{0} volume groups events fetched", volumeGroupEvents.Count));

                var managedVolumesEvents = rubrikBackupMapper.GetMangedVolumeEvents(rubrikBackupMapper.GetDicManagedVolumes(), managedVolumeEventFactory);
                Logger.LogInfo(string.Format("{0} managed volumes events fetched", managedVolumesEvents.Count));

                var databasesEvents = rubrikBackupMapper.GetMsdSqlDbEvents(rubrikBackupMapper.GetDicDatabases(), mssqlDbEventFactory);
                Logger.LogInfo(string.Format("{0} database events fetched", databasesEvents.Count));

                // Kept in its own variable because its values are needed again to insert VMs after
                // the jobs are submitted.
                var dicVirtualMachines = rubrikBackupMapper.GetDicVirtualMachines();
                var vmEvents = rubrikBackupMapper.GetVmEvents(dicVirtualMachines, vmEventFactory);
                Logger.LogInfo(string.Format("{0} VM events fetched", vmEvents.Count));

                var filesetsEvents = rubrikBackupMapper.GetFilesetsEvents(rubrikBackupMapper.GetDicFilesets(), filesetEventFactory);
                Logger.LogInfo(string.Format("{0} filesets events fetched", filesetsEvents.Count));

                // The stopwatch started above covers the context build and all five event fetches,
                // but not the mapping or the repository writes.
                stopWatchGetDataSources.Stop();

                var jobCacheItemFactory = new JobCacheItemFactory();
                var errorEventMessageFactory = new ErrorEventMessageFactory();
                var backupJobDatabaseFactory = new BackupJobDatabaseFactory(hostCacheService, jobCacheItemFactory, rubrikService2, errorEventMessageFactory, executionStrategy, AnalyzeEventMessages);
                // The mapper's window is StartDate to a fresh UtcNow, which can be slightly later
                // than the EndTime already fixed in jobParams.
                var rubrikBackupJobMapper = new RubrikBackupJobMapper(rubrikContext, LastProtectedSnapshot, hostCacheService, StartDate, DateTime.UtcNow, statistics, backupJobDatabaseFactory, IgnoreSQLTransactionLogs, IgnoreSQLReplicationJobs, AnalyzeEventMessages, MaxParallelDBBackupProcesses, MaxParallelDBEventProcesses, AnalyzeEventGetErrorCodes, DateWindowIntervalDelta, StatusEventMessagesToIgnore);

                Logger.LogInfo("Converting filesets runs to in progress backup jobs...");
                // Collects the jobs converted from all five event sets, not only filesets. Bag
                // order follows no fetch order.
                var inProgressBackupJobs = new ConcurrentBag<InProgressBackupJob>();

                inProgressBackupJobs.AddRange(rubrikBackupJobMapper.GetVolumeGroupsInProgressJobs(volumeGroupEvents));
                inProgressBackupJobs.AddRange(rubrikBackupJobMapper.GetManagedVolumesInProgressJobs(managedVolumesEvents));
                inProgressBackupJobs.AddRange(rubrikBackupJobMapper.GetFilesetsInprogressJobs(filesetsEvents));
                inProgressBackupJobs.AddRange(rubrikBackupJobMapper.GetVMsInprogressJobs(vmEvents));
                inProgressBackupJobs.AddRange(rubrikBackupJobMapper.GetDatabasesInprogressJobs(databasesEvents));

                Logger.LogInfo("Submitting in progress backup jobs to repository...");
                // Jobs are submitted first, then the context's clients, then the VMs, all in this
                // one call chain, so a failure part-way leaves earlier writes in place.
                Repository.SubmitInProgressBackupJobs(inProgressBackupJobs);

                Logger.LogInfo("Submitting clients in progress backup jobs to repository...");
                Repository.Client.BulkInsert(rubrikContext.Clients);

                Logger.LogInfo("Submitting VMs to repository...");
                Repository.VMachine.BulkInsert(rubrikBackupJobMapper.GetVMachines(dicVirtualMachines.Values));
            }
            finally
            {
                // Logged even when a fetch or insert throws; the exception still propagates to
                // CollectInProgressJobs.
                statistics.LogAll("DoCollectBackupLogInProgress");
            }
        }

        /// <summary>
        /// Gathers the cluster's hosts, shares, workloads and SLA domains with their storage usage,
        /// maps them to inventory rows and bulk-inserts them in seven steps.
        /// </summary>
        private void DoCollectStorage()
        {
            var restApiProperties = GetRestApiProperties(Rubrik.Models.RubrikConstants.CollectStorageCaptureName, CapturePathActual);

            var rubrikApiClient = new RubrikApiClient(restApiProperties, ConnectionTimeout.GetDefaultValue<ConnectionTimeouts, int>(), Authentication);
            var rubrikApiInternalClient = new RubrikInternalApiClient(restApiProperties, ConnectionTimeout.GetDefaultValue<ConnectionTimeouts, int>(), Authentication);
            // StartTime is left at its default, because inventory is a snapshot up to now rather
            // than a time window.
            var jobParams = new JobRequestParams
            {
                EndTime = DateTime.UtcNow,
                RbsPassword = !string.IsNullOrEmpty(Password) ? Password : string.Empty,
                RbsUserName = !string.IsNullOrEmpty(UserName) ? UserName : string.Empty,
                BackupUpdate = BackupUpdateType.MediaInventory,
                DataMiningAlgorithm = DataMiningAlgorithm,
                CacheMode = CacheMode,
                CacheDirectoryPath = CapturePathActual,
                MultithreadExecution = MultithreadExecution
            };

            var rubrikBackupMapperFactory = new RubrikBackupMapperFactory();
            var errorTreatmentStrategy = new ErrorTreatmentStrategy();
            var statistics = new StatisticsStopwatch();
            var rubrikBackupMapper = rubrikBackupMapperFactory.Factory(CaptureMode, rubrikApiClient, rubrikApiInternalClient, jobParams, BackupUpdateType.MediaInventory);
            // Cluster info is read first, so the repository has the server version before any
            // inventory is fetched; a parse failure stops the method here.
            var clusterInfo = rubrikBackupMapper.GetClusterInfo();
            SetServerVersion(clusterInfo);
            
            var hostCacheServiceFactory = new HostCacheServiceFactory(restApiProperties);

            var clientHostDataFactory = new ClientHostDataFactory(new RetryStrategy(), rubrikApiClient, new ExecutionStrategy(CaptureMode), errorTreatmentStrategy, statistics, hostCacheServiceFactory);
            var hostsData = rubrikBackupMapper.GetHostsData(clientHostDataFactory);
            Logger.LogInfo(string.Format("{0} hosts fetched", hostsData.Count));
           
            var hostShareDetails = rubrikBackupMapper.GetShares();
            Logger.LogInfo(string.Format("{0} host shares fetched", hostShareDetails.Count));

            var virtualMachineSummaries = rubrikBackupMapper.GetVirtualMachines();
            Logger.LogInfo(string.Format("{0} virtual machines fetched", virtualMachineSummaries.Count));

            var filesetSummaries = rubrikBackupMapper.GetFilesets();
            Logger.LogInfo(string.Format("{0} filesets fetched", filesetSummaries.Count));

            var databaseSummaries = rubrikBackupMapper.GetDatabases();
            Logger.LogInfo(String.Format("{0} databases fetched", databaseSummaries.Count));

            var slaDomains = rubrikBackupMapper.GetSlaDomainSummaries();
            Logger.LogInfo(String.Format("{0} sla's fetched", slaDomains.Count));

            // The SLA storage figures combine the SLA list, per-SLA offline stats, the system
            // storage stats (read once and reused for available storage) and the used SLA storage.
            var offlineStats = rubrikBackupMapper.GetStatsSlaDomainIds(slaDomains);
            var systemStorageStats = rubrikBackupMapper.GetSystemStorageStats();
            var slaDomainStorages = rubrikBackupMapper.GetSlaDomainStorages(slaDomains, offlineStats, systemStorageStats, rubrikBackupMapper.GetUsedSlaStorage(), rubrikBackupMapper.GetAvailableSlaStorage(systemStorageStats));
            Logger.LogInfo(String.Format("{0} sla's storages fetched",slaDomainStorages.SlaDomainStorages.Count));

            // Receives the Server property rather than ApiHostname, together with everything
            // fetched above. All rows below come from this single mapper.
            var rubrikMediaInventoryMapper = new RubrikMediaInventoryMapper(Server, clusterInfo, hostsData, hostShareDetails, virtualMachineSummaries, filesetSummaries, databaseSummaries, slaDomains, slaDomainStorages);
            var clients = rubrikMediaInventoryMapper.GetClients();
            // Inserts run in dependency order: clients, pools and their records, volumes and their
            // records, then images and their records.
            Repository.Client.BulkInsert(clients);

            var mediaPoolInventories = rubrikMediaInventoryMapper.GetMediaPoolInventory();
            Repository.MediaPoolInventory.BulkInsert(mediaPoolInventories);

            var mediaPoolInventoryRecords = rubrikMediaInventoryMapper.GetMediaPoolInventoryRecords();
            Repository.MediaPoolInventoryRecord.BulkInsert(mediaPoolInventoryRecords);

            var mediaVolumeInventories = rubrikMediaInventoryMapper.GetMediaVolumeInventory();
            Repository.MediaVolumeInventory.BulkInsert(mediaVolumeInventories);

            var mediaVolumeInventoryRecords = rubrikMediaInventoryMapper.GetMediaVolumeInventoryRecords();
            Repository.MediaVolumeInventoryRecord.BulkInsert(mediaVolumeInventoryRecords);

            var mediaImageInventories = rubrikMediaInventoryMapper.GetMediaImageInventory();
            Repository.MediaImageInventory.BulkInsert(mediaImageInventories);

            var mediaImageInventoryRecords = rubrikMediaInventoryMapper.GetMediaImageInventoryRecords();
            Repository.MediaImageInventoryRecord.BulkInsert(mediaImageInventoryRecords);
        }

        /// <summary>
        /// Flattens nested aggregates, then walks each inner exception's InnerException chain and
        /// appends every non-empty message on its own line. For example, one inner IOException "a"
        /// wrapping TimeoutException "b" yields "a", newline, "b", newline. An aggregate with no
        /// inner exceptions yields an empty string.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            var error = new StringBuilder();

            foreach (var ex in aggEx.Flatten().InnerExceptions)
            {
                var currentEx = ex;
                while (currentEx != null)
                {
                    if (!string.IsNullOrEmpty(currentEx.Message))
                        error.AppendLine(currentEx.Message);
                    currentEx = currentEx.InnerException;
                }
            }

            return error.ToString();
        }

        /// <summary>
        /// Capture maps to "capture" and Playback to "playback"; None or any other value leaves the
        /// flag empty. The plugin version, the repository working directory and grouped
        /// transactional writes are set in every case.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            var modeString = string.Empty;
            switch (CaptureMode)
            {
                case Selrifen.Capture.Capture.Capture:
                    modeString = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case Selrifen.Capture.Capture.Playback:
                    modeString = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
            }
            Selrifen.Capture.CaptureUtil.SetPluginVersion("Rubrik", "26E34708");
            Selrifen.Capture.CaptureUtil.SetCaptureDirectory(CapturePathActual);
            Selrifen.Capture.CaptureUtil.SetCaptureFlag(modeString);
            Selrifen.Capture.CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Checks run in order and the first missing value throws, so only one problem is reported
        /// per call. For example, RSC mode with an empty ClusterUUID reports that field and never
        /// checks ClientId. Server is required in every scheme, even when ApiHostname overrides it.
        /// </summary>
        private void CheckServerProperties(RestApiProperties restApiProperties)
        {
            if (string.IsNullOrEmpty(Server))
            {
                throw new CollectBackupException("'Server' server property is empty");
            }

            if (restApiProperties.IsAPIToken())
            {
                if (string.IsNullOrEmpty(ApiToken))
                {
                    throw new CollectBackupException("'ApiToken' property is empty");
                }
            }
            else if (restApiProperties.ISRSCServiceAccount())
            {
                if (string.IsNullOrEmpty(RSCHostname))
                {
                    throw new CollectBackupException("'RSC Host Name' property is empty");
                }
                if (string.IsNullOrEmpty(ClusterUUID))
                {
                    throw new CollectBackupException("'Cluster UUID' property is empty");
                }
                if (string.IsNullOrEmpty(ClientId))
                {
                    throw new CollectBackupException("'Client Id' property is empty");
                }
                if (string.IsNullOrEmpty(ClientSecret))
                {
                    throw new CollectBackupException("'Client Secret' property is empty");
                }
            }
            else
            {
                if (string.IsNullOrEmpty(UserName))
                {
                    throw new CollectBackupException("'User Name' server property is empty");
                }
                if (string.IsNullOrEmpty(Password))
                {
                    throw new CollectBackupException("'Password' server property is empty");
                }
            }
        }

        /// <summary>
        /// Parses the cluster's version text and stores the result on the repository. An
        /// unparseable value throws ApplicationException from the parse.
        /// </summary>
        private void SetServerVersion(ClusterInfo clusterInfo)
        {
            var serverVersion = ParseClusterSoftwareVersion(clusterInfo.Version);
            Repository.SetServerVersion(serverVersion);
        }

        public static string ParseClusterSoftwareVersion(string clusterSoftwareVersion)
        {
            // Captures the first run of digit.digit.digit plus any trailing word characters that
            // is followed by a hyphen. Each component is one or more digits, so "5.3.1-p2-12345"
            // yields "5.3.1" and "10.0.1-123" yields "10.0.1".
            // A string with no hyphen after the numbers, such as "5.3.1", does not match and
            // throws.
            var regex = new Regex($@"(?<{"version"}>\d+\.\d+\.\d+[\w]*)-");
            var matches = regex.Match(clusterSoftwareVersion);

            if (matches != null && matches.Success && matches.Groups != null)
            {
                // Only the named group is returned, so the hyphen and anything after it are
                // dropped.
                var version = matches.Groups["version"].Value;

                Logger.LogDomInfo($"Rubrik version number is {version} of cluster software {clusterSoftwareVersion}");

                return version;
            }

            throw new ApplicationException(string.Format("Could not parse version string: {0}", clusterSoftwareVersion));
        }

        /// <summary>
        /// The StringValue texts are the labels shown for each choice. The first member is the zero
        /// value and matches the property defaults above.
        /// </summary>
        public enum AnalyzeEvents
        {
            [StringValue("Only unsuccessful events (default)")]
            OnlyNoSuccess,
            [StringValue("All")]
            AllEvents
         }
        
        public enum LastProtectedSnapshotType
        {
            [StringValue("Default: No")]
            No,
            [StringValue("Yes")]
            Yes
        }

        public enum CacheModeType
        {
            [StringValue("Default: Sqlite and In-memory")]
            SqliteAndInMemory,
            [StringValue("Sqlite Asynchronous")]
            SqliteAsynchronous
        }

        public enum DataMiningAlgorithmType
        {            
            [StringValue("Default: Deep Search")]
            DeepSearch,
            [StringValue("Breath Search")]
            BreathSearch
        }

        /// <summary>
        /// On is the 48-hour widening applied in CollectBackupLog.
        /// </summary>
        public enum DateWindowIntervalDeltaType
        {
            [StringValue("Default: Off")]
            Off,
            [StringValue("On: 48 hours")]
            On
        }

        /// <summary>
        /// Only forwarded through JobRequestParams; the thread counts each level stands for are
        /// decided by the code that reads it.
        /// </summary>
        public enum MultithreadExecutionType
        {
            [StringValue("Default: Low")]
            Low,
            [StringValue("Medium")]
            Medium,
            [StringValue("High")]
            High,
            [StringValue("Highest")]
            Highest,
            [StringValue("Ultrahigh")]
            Ultrahigh,
            [StringValue("Lightning")]
            Lightning
        }        
    }
}
