/*
 * Collects Rubrik backup activity for a time window and turns it into backup jobs in the
 * repository. The constructor builds two API clients, a cache service, a backup mapper, a context
 * factory and one event factory for each object type, picking breadth or deep variants from the
 * data-mining setting. Execute builds a RubrikContext, opens the cache, runs DoCollectBackupLog,
 * then persists and closes the cache; when capture is disabled it reopens the cache to recheck
 * unfinished jobs. DoCollectBackupLog runs the per-type Collect methods in a fixed order, merges
 * their jobs and submits them to the repository.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Factories;
using Selrifen.Rubrik.Mappers;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Strategies;
using Selrifen.Rubrik.Streams;
using Selrifen.Rubrik.Utils;
using static Selrifen.Rubrik.RubrikPlugin;

#endregion

namespace Selrifen.Rubrik.Collector
{
	/// <summary>
	///     Retrieves a list of Backup Jobs (or backups) from the repository. To mine a Backup Job, collect with backup.log.
	/// </summary>
	internal class RestBackupLogCollector
	{
		/// <summary>
		/// Public REST client, shared by the mapper, the host data factory, the service and every
		/// event factory built in the constructor.
		/// </summary>
		private RubrikApiClient _api;

		/// <summary>
		/// Internal-API client built from the same properties, timeout and authentication type as
		/// _api.
		/// </summary>
		private RubrikInternalApiClient _apiInternal;
		/// <summary>
		/// Lists each object type and fetches its events; the recheck strategy in Execute also uses
		/// it.
		/// </summary>
		private IRubrikBackupMapper _apiMapper;

		private RubrikContextFactory _rubrikContextFactory;

		/// <summary>
		/// Job cache: opened by Init and closed by Close in Execute, flushed between object types
		/// and persisted after a successful collection.
		/// </summary>
		private ICacheService _cacheService;

		private ExecutionStrategy _executionStrategy;
		private StatisticsStopwatch _statisticsStopwatch;
		private IVmEventFactory _vmEventFactory;
		private IFilesetEventFactory _filesetEventFactory;
		private IMssqlEventFactory _mssqlEventFactory;
		private IVolumeEventFactory _volumeEventFactory;
		private IManagedVolumeEventFactory _managedVolumeEventFactory;
		private RubrikService _rubrikService;

		private ErrorEventMessageFactory _errorEventMessageFactory;
		private JobCacheItemFactory _jobCacheItemFactory;

		/// <summary>
		/// Builds the whole object graph once; no API call is made here, because collection only
		/// starts in Execute.
		/// </summary>
		public RestBackupLogCollector(
			Capture.Capture captureMode,
			RestApiProperties.AuthenticationType authentication,
			ConnectionTimeouts connectionTimeout,
			LastProtectedSnapshotType lastProtectedSnapshot,
			JobRequestParams jobRequestParams,
			RestApiProperties restApiProperties,
			RepositoryService repositoryService,
			ExecutionStrategy executionStrategy,
			ErrorTreatmentStrategy errorTreatmentStrategy,
			StatisticsStopwatch statisticsStopwatch,
			DataMiningAlgorithmType dataMiningAlgorithm,
			HostCacheServiceFactory hostCacheServiceFactory,
			YesNoSelection ignoreSqlTrasactionLogs,
			YesNoSelection ignoreSqlReplicationJobs,
			YesNoSelection ignoreSqlArchiveJobs,
			AnalyzeEvents analyzeEventMessages,
			int maxParallelDBBackupProcesses,
			int maxParallelDBEventProcesses,
			YesNoSelection analyzeEventGetErrorCodes,
			DateWindowIntervalDeltaType dateWindowIntervalDelta,
			string statusEventMessagesToIgnore)
		{
			// RestApiProperties has to be assigned before the cache service is created, because
			// the cache factory reads the property rather than the parameter.
			Authentication = authentication;
			ConnectionTimeout = connectionTimeout;
			LastProtectedSnapshot = lastProtectedSnapshot;
			JobRequestParams = jobRequestParams;
			RestApiProperties = restApiProperties;
			RepositoryService = repositoryService;

			_executionStrategy = executionStrategy;
			_statisticsStopwatch = statisticsStopwatch;

			IgnoreSQLTransactionLogs = ignoreSqlTrasactionLogs;
			IgnoreSQLReplicationJobs = ignoreSqlReplicationJobs;
			IgnoreSQLArchiveJobs = ignoreSqlArchiveJobs;
			AnalyzeEventMessages = analyzeEventMessages;
			// A non-positive parallelism falls back to 1. For example, 0 or -3 become 1, while 4
			// stays 4.
			MaxParallelDBBackupProcesses = maxParallelDBBackupProcesses <= 0 ? 1 : maxParallelDBBackupProcesses;
			MaxParallelDBEventProcesses = maxParallelDBEventProcesses <= 0 ? 1 : maxParallelDBEventProcesses;
			AnalyzeEventGetErrorCodes = analyzeEventGetErrorCodes;

			DateWindowIntervalDelta = dateWindowIntervalDelta;
			StatusEventMessagesToIgnore = statusEventMessagesToIgnore;

			// Both clients get the same timeout from ConnectionTimeout.GetDefaultValue, with 0
			// passed as the default, and the same authentication type.
			_api = new RubrikApiClient(restApiProperties, ConnectionTimeout.GetDefaultValue<ConnectionTimeouts, int>(0), Authentication);
			_apiInternal = new RubrikInternalApiClient(restApiProperties, ConnectionTimeout.GetDefaultValue<ConnectionTimeouts, int>(0), Authentication);


			var jobCacheFactory = new JobCacheFactory();
			// This one cache service instance is handed to the item factories, the deep factories
			// and, through DoCollectBackupLog, the job mapper.
			_cacheService = new CacheServiceFactory(jobCacheFactory).Factory(RestApiProperties);

			var backupMatcherFactory = new RubrikBackupMapperFactory();
			// The mapper is created for BackupUpdateType.BackupLog, which is also the update type
			// given to each of the five event item factories below.
			_apiMapper = backupMatcherFactory.Factory(
				captureMode,
				_api,
				_apiInternal,
				jobRequestParams,
				BackupUpdateType.BackupLog);

			// One recovery strategy and one RetryStrategy are shared by the host data factory and
			// every breadth factory; the errorTreatmentStrategy parameter reaches only the SQL
			// item factory.
			IErrorTreatmentStrategy recoveryErrorTreatmentStrategy = new RecoveryErrorTreatmentStrategy();
			var retryStrategy = new RetryStrategy();
			_rubrikContextFactory = new RubrikContextFactory(
				_apiMapper,
				repositoryService,
				new ClientHostDataFactory(
					retryStrategy,
					_api,
					_executionStrategy,
					recoveryErrorTreatmentStrategy,
					statisticsStopwatch,
					hostCacheServiceFactory),
					statisticsStopwatch);
			_rubrikService = new RubrikService(_api, _apiInternal);
			// A single event stream is given to all five item factories, so they share its
			// RubrikService and request parameters.
			var rubrikEventGetStream = new RubrikEventGetStream(_api, jobRequestParams, _rubrikService);

			var vmSnapshotDetailFactory = new VmSnapshotDetailFactory();
			var vmEventItemFactory = new VmEventItemFactoryV2(
				BackupUpdateType.BackupLog,
				_cacheService,
				_rubrikService,
				rubrikEventGetStream);

			// Any setting other than BreathSearch selects the deep factory. Only BreathSearch
			// selects the breadth factory, and only the breadth factory uses the item factory
			// built just above. The cast gives both branches the interface type.
			_vmEventFactory = dataMiningAlgorithm != DataMiningAlgorithmType.BreathSearch
				? new VmEventDeepFactory(
					jobRequestParams,
					executionStrategy,
					jobRequestParams.BackupUpdate,
					_rubrikService,
					_api,
					vmSnapshotDetailFactory,
					_cacheService)
				: (IVmEventFactory)new VmEventBreathFactory(
					_api,
					executionStrategy,
					_rubrikService,
					vmSnapshotDetailFactory,
					vmEventItemFactory,
					retryStrategy,
					recoveryErrorTreatmentStrategy,
					_statisticsStopwatch);

			var mssqlSnapshotDetailFactory = new MssqlSnapshotDetailFactory();
			// Besides the shared stream and cache, the SQL item factory carries the replication
			// and archive ignore settings and the caller's error treatment strategy.
			var mssqlDbEventItemFactory = new MssqlDbEventItemFactory(
				BackupUpdateType.BackupLog,
				_cacheService,
				errorTreatmentStrategy,
				_rubrikService,
				rubrikEventGetStream,
				IgnoreSQLReplicationJobs,
				IgnoreSQLArchiveJobs);

			// Same choice rule as for VMs; only the breadth variant also receives the internal
			// client.
			_mssqlEventFactory = dataMiningAlgorithm != DataMiningAlgorithmType.BreathSearch
				? new MssqlDbEventDeepFactory(
					jobRequestParams,
					executionStrategy,
					jobRequestParams.BackupUpdate,
					_rubrikService,
					_api,
					mssqlSnapshotDetailFactory,
					_cacheService)
				: (IMssqlEventFactory)new MssqlDbEventBreathFactory(
					_api,
					_apiInternal,
					executionStrategy,
					_rubrikService,
					mssqlSnapshotDetailFactory,
					mssqlDbEventItemFactory,
					retryStrategy,
					recoveryErrorTreatmentStrategy,
					_statisticsStopwatch);

			var filesetSnapshotDetailFactory = new FilesetSnapshotDetailFactory();
			var filesetEventItemFactory = new FilesetEventItemFactory(
				BackupUpdateType.BackupLog,
				_cacheService,
				_rubrikService,
				rubrikEventGetStream);

			// Unlike the VM and SQL deep factories, the fileset deep factory also takes the
			// recovery error treatment strategy.
			_filesetEventFactory = dataMiningAlgorithm != DataMiningAlgorithmType.BreathSearch
				? new FilesetEventDeepFactory(
					jobRequestParams,
					executionStrategy,
					jobRequestParams.BackupUpdate,
					_rubrikService,
					_api,
					filesetSnapshotDetailFactory,
					_cacheService,
					recoveryErrorTreatmentStrategy)
				: (IFilesetEventFactory)new FilesetEventBreathFactory(
					_api,
					_apiInternal,
					executionStrategy,
					_rubrikService,
					filesetSnapshotDetailFactory,
					filesetEventItemFactory,
					retryStrategy,
					recoveryErrorTreatmentStrategy,
					_statisticsStopwatch);

			var volumeSnapshotDetailFactory = new VolumeSnapshotDetailFactory();
			// The volume item factory is the first one to take jobRequestParams in addition to the
			// shared cache, service and stream.
			var volumeEventItemFactory = new VolumeEventItemFactory(
				BackupUpdateType.BackupLog,
				jobRequestParams,
				_cacheService,
				_rubrikService,
				rubrikEventGetStream);

			_volumeEventFactory = dataMiningAlgorithm != DataMiningAlgorithmType.BreathSearch
				? new VolumeEventDeepFactory(
					jobRequestParams,
					executionStrategy,
					jobRequestParams.BackupUpdate,
					_rubrikService,
					_api,
					volumeSnapshotDetailFactory,
					_cacheService,
					recoveryErrorTreatmentStrategy)
				: (IVolumeEventFactory)new VolumeEventBreathFactory(
					_api,
					_apiInternal,
					executionStrategy,
					_rubrikService,
					volumeSnapshotDetailFactory,
					volumeEventItemFactory,
					retryStrategy,
					recoveryErrorTreatmentStrategy,
					_statisticsStopwatch);

			var managedVolumeSnapshotDetailFactory = new ManagedVolumeSnapshotDetailFactory();
			var managedVolumeEventItemFactory = new ManagedVolumeEventItemFactory(
				BackupUpdateType.BackupLog,
				jobRequestParams,
				_cacheService,
				recoveryErrorTreatmentStrategy,
				_rubrikService,
				rubrikEventGetStream);

			// This is the only deep factory that is given the internal API client.
			_managedVolumeEventFactory = dataMiningAlgorithm != DataMiningAlgorithmType.BreathSearch
				? new ManagedVolumeEventDeepFactory(
					jobRequestParams,
					executionStrategy,
					jobRequestParams.BackupUpdate,
					_rubrikService,
					_api,
					_apiInternal,
					managedVolumeSnapshotDetailFactory,
					_cacheService,
					recoveryErrorTreatmentStrategy)
				: (IManagedVolumeEventFactory)new ManagedVolumeEventBreathFactory(
					_api,
					_apiInternal,
					executionStrategy,
					_rubrikService,
					managedVolumeSnapshotDetailFactory,
					managedVolumeEventItemFactory,
					retryStrategy,
					recoveryErrorTreatmentStrategy,
					_statisticsStopwatch);

			// Reused by the BackupJobDatabaseFactory that each DoCollectBackupLog call creates.
			_errorEventMessageFactory = new ErrorEventMessageFactory();
			_jobCacheItemFactory = new JobCacheItemFactory();
		}

		public RestApiProperties.AuthenticationType Authentication { get; set; }

		public ConnectionTimeouts ConnectionTimeout { get; set; }

		public LastProtectedSnapshotType LastProtectedSnapshot { get; set; }

		public RepositoryService RepositoryService { get; set; }

		public RestApiProperties RestApiProperties { get; set; }

		public JobRequestParams JobRequestParams { get; set; }

		public YesNoSelection IgnoreSQLTransactionLogs { get; set; }

		public YesNoSelection IgnoreSQLReplicationJobs { get; set; }

		public YesNoSelection IgnoreSQLArchiveJobs { get; set; }

		/// <summary>
		/// The constructor clamps this to at least 1, but the setter accepts any value afterwards.
		/// </summary>
		public int MaxParallelDBBackupProcesses { get; set; }

		public int MaxParallelDBEventProcesses { get; set; }

		public YesNoSelection AnalyzeEventGetErrorCodes { get; set; }

		public DateWindowIntervalDeltaType DateWindowIntervalDelta { get; set; }

		public string StatusEventMessagesToIgnore { get; set; }

		public AnalyzeEvents AnalyzeEventMessages { get; set; }
	
		/// <summary>
		/// Runs one collection pass. The context is built before the cache is opened, so if context
		/// building fails the cache is never initialised.
		/// </summary>
		public void Execute()
		{
			Logger.LogDomInfo("Running Collect Backup Job...");

			var collectSw = _statisticsStopwatch.Start("RestBackupLogCollector::Start...");
			try
			{
				var factorySw = _statisticsStopwatch.Start("RestBackupLogCollector::RubrikContextFactory.Factory");
				// The context is built once and serves both the main collection and the later
				// recheck of unfinished jobs.
				var rubrikContext = _rubrikContextFactory.Factory(
					JobRequestParams.BackupUpdate,
					IgnoreSQLTransactionLogs,
					IgnoreSQLReplicationJobs);
				factorySw.Stop();

				try
				{
					// Init must come before DoCollectBackupLog, because the collectors flush
					// through this cache and Persist relies on what they put there.
					_cacheService.Init(JobRequestParams);

					var doCollectSw =
						_statisticsStopwatch.Start("RestBackupLogCollector::DoCollectBackupLog");
					DoCollectBackupLog(_cacheService, rubrikContext);
					doCollectSw.Stop();

					var persistSw = _statisticsStopwatch.Start("RestBackupLogCollector::CacheService::Persist");
					// Persist runs only when collection completes. An exception skips it, is
					// logged to both logs and rethrown, and the finally block still closes the
					// cache.
					_cacheService.Persist();
					persistSw.Stop();
				}
				catch (Exception ex)
				{
					Logger.LogDomError($"Collect Backup Job Error: {ex}");
					Logger.LogError($"Collect Backup Job Error: {ex} {ex.StackTrace}");
					throw;
				}
				finally
				{
					_cacheService.Close();
				}

				Logger.LogDomInfo("Finished Collect Backup Job");

				//In case the capture is disabled recheck the unfinished jobs
				if (RestApiProperties.IsCaptureDisabled())
				{
					Logger.LogDomInfo("Running RecheckUnfinishedTargetItemsStrategy...");
					try
					{
						var recheckUnfinishedJobsSw =
							_statisticsStopwatch.Start("RestBackupLogCollector::RecheckUnfinishedJobsStrategy");
						// The cache was closed after collection, so it is initialised again before
						// the recheck strategy uses it, and it is closed again in the finally
						// block.
						_cacheService.Init(JobRequestParams);

						var recheckUnfinishedJobsStrategy = new RecheckUnfinishedJobsStrategy(
							_api,
							_apiInternal,
							_apiMapper,
							_cacheService,
							RepositoryService.Repository,
							_executionStrategy);

						recheckUnfinishedJobsStrategy.Execute(rubrikContext);
						_cacheService.Persist();
						recheckUnfinishedJobsSw.Stop();
					}
					catch (Exception ex)
					{
						Logger.LogDomWarn($"RecheckUnfinishedTargetItemsStrategy Error: {ex}");
						Logger.LogError($"RecheckUnfinishedTargetItemsStrategy Error: {ex} {ex.StackTrace}");
					}
					finally
					{
						_cacheService.Close();
					}

					Logger.LogDomInfo("Finished RecheckUnfinishedTargetItemsStrategy");
				}
			}
			finally
			{
				// Runs on every path, including a failure in context building or collection, so
				// the overall timing entry is always closed.
				collectSw.Stop();
			}
		}

		/// <summary>
		///     Mine the backup jobs, or backups.
		/// </summary>
		private void DoCollectBackupLog(ICacheService _jobCacheService, RubrikContext rubrikContext)
		{
			// The server version is recorded from the cluster info before anything is mapped or
			// submitted.
			RepositoryService.SetServerVersion(rubrikContext.ClusterInfo);

			// The BackupJobDatabaseFactory combines the job cache, the cache-item factory, the
			// service and the error-message factory, and is passed to the job mapper.
			var errorEventMessageFactory = new BackupJobDatabaseFactory(
				_jobCacheService,
				_jobCacheItemFactory,
				_rubrikService,
				_errorEventMessageFactory,
				_executionStrategy,
				AnalyzeEventMessages);

			// The job mapper takes the collection window and all filtering, parallelism and
			// event-analysis settings; one instance serves all five object types.
			var backupJobMapper = new RubrikBackupJobMapper(
				rubrikContext,
				LastProtectedSnapshot,
				_jobCacheService,
				JobRequestParams.StartTime,
				JobRequestParams.EndTime,
				_statisticsStopwatch,
				errorEventMessageFactory,
				IgnoreSQLTransactionLogs,
				IgnoreSQLReplicationJobs,
				AnalyzeEventMessages,
				MaxParallelDBBackupProcesses,
				MaxParallelDBEventProcesses,
				AnalyzeEventGetErrorCodes,
				DateWindowIntervalDelta,
				StatusEventMessagesToIgnore);

			Logger.LogDomInfo("Converting filesets runs to backup jobs...");
			var getBackupJobsSw = _statisticsStopwatch.Start("GetBackupJobs");
			Logger.LogDomInfo("Collecting CollectVolumes...");
			// Volumes are collected first, and their bag becomes the accumulator. Every Collect
			// method returns an empty bag rather than null, so each later result is appended to
			// it.
			var backupJobsS = CollectVolumes(backupJobMapper);

			// The cache is flushed after each of the five types, in the order volumes, managed
			// volumes, filesets, VMs, databases.
			_jobCacheService.Flush();

			Logger.LogDomInfo("Collecting CollectManagedVolume...");
			var backupJobs = CollectManagedVolume(backupJobMapper);
			if (backupJobs != null && backupJobsS != null)
			{
				backupJobsS.AddRange(backupJobs);
			}

			_jobCacheService.Flush();

			Logger.LogDomInfo("Collecting CollectFilesets...");
			backupJobs = CollectFilesets(backupJobMapper);
			if (backupJobs != null && backupJobsS != null)
			{
				backupJobsS.AddRange(backupJobs);
			}

			_jobCacheService.Flush();

			Logger.LogDomInfo("Collecting CollectVMs...");
			backupJobs = CollectVMs(backupJobMapper);
			if (backupJobs != null && backupJobsS != null)
			{
				backupJobsS.AddRange(backupJobs);
			}

			_jobCacheService.Flush();

			Logger.LogDomInfo("Collecting CollectDatabases...");
			backupJobs = CollectDatabases(
				rubrikContext,
				JobRequestParams.DataMiningAlgorithm,
				backupJobMapper);
			if (backupJobs != null && backupJobsS != null)
			{
				backupJobsS.AddRange(backupJobs);
			}

			_jobCacheService.Flush();
			getBackupJobsSw.Stop();

			Logger.LogDomInfo("Submitting backup jobs to repository...");
			var submitSw = _statisticsStopwatch.Start("SubmitBackupJobs");
			// All merged jobs are submitted in one call after every type has been collected, so an
			// exception in any Collect method means no jobs are submitted.
			RepositoryService.Repository.SubmitBackupJobs(backupJobsS);
			submitSw.Stop();

			//Update clients in repository
			var getClientsSw = _statisticsStopwatch.Start("BulkInsert::GetClients");
			Logger.LogDomInfo("Submitting clients to repository...");
			// Clients held by the context are inserted in bulk after the jobs.
			RepositoryService.Repository.Client.BulkInsert(rubrikContext.Clients);
			getClientsSw.Stop();

			Logger.LogDomInfo("Submitting VMs to repository...");
			// VM records are bulk-inserted inside CollectVMs; here a timing entry under this name
			// is only started and stopped.
			_statisticsStopwatch.Start("BulkInsert::GetVMachines").Stop();

			Logger.LogInfo("Setting LCD...");
			// The computed latest completion date is set for the same start and end time used for
			// collection, with null as the third argument.
			RepositoryService.Repository.SetComputedLatestCompletionDate(
				JobRequestParams.StartTime,
				JobRequestParams.EndTime,
				null);
		}

		/// <summary>
		/// Fetches the database dictionary, expands it into events with the SQL event factory and
		/// maps those events to jobs; a null mapping result becomes an empty bag.
		/// </summary>
		private ConcurrentBag<BackupJob> CollectDatabases(
			RubrikContext rubrikContext,
			DataMiningAlgorithmType dataMiningAlgorithm,
			RubrikBackupJobMapper backupJobMapper)
		{
			Logger.LogDomInfo($"{DateTime.UtcNow:o}: Collecting GetMsdSqlDbEvents...");
			var getMsdSqlDbEventsSw = _statisticsStopwatch.Start("CollectDatabases::GetMsdSqlDbEvents");
			var msSqlDbEvents = _apiMapper.GetMsdSqlDbEvents(
				_apiMapper.GetDicDatabases(),
				_mssqlEventFactory);
			getMsdSqlDbEventsSw.Stop();

			// With a null event collection, ?.Count prints nothing, giving "Mapping
			// GetDatabasesBackupJobs () to jobs...".
			Logger.LogDomInfo(
				$"{DateTime.UtcNow:o}: Mapping GetDatabasesBackupJobs " +
				$"({msSqlDbEvents?.Count}) to jobs...");
			var getDatabasesBackupJobsSw =
				_statisticsStopwatch.Start("CollectDatabases::GetDatabasesBackupJobs");
			// Of the mapper calls, only the database one also receives the context and the
			// data-mining algorithm.
			var backupJobs = backupJobMapper.GetDatabasesBackupJobs(
				rubrikContext,
				dataMiningAlgorithm,
				msSqlDbEvents);
			getDatabasesBackupJobsSw.Stop();

			if (backupJobs == null)
			{
				backupJobs = new ConcurrentBag<BackupJob>();
			}

			return backupJobs;
		}

		/// <summary>
		/// Fetches the volume dictionary, expands it into volume group events and maps those events
		/// to backup jobs.
		/// </summary>
		private ConcurrentBag<BackupJob> CollectVolumes(RubrikBackupJobMapper rubrikBackupJobMapper)
		{
			var getVolumeGroupEventsSw =
			_statisticsStopwatch.Start("CollectVolumes::GetVolumeGroupEvents");
			Logger.LogDomInfo("Collect Volumes::GetVolumeGroupEvents");
			var volumeGroupEvents = _apiMapper.GetVolumeGroupEvents(
				_apiMapper.GetDicVolumes(),
				_volumeEventFactory);
			getVolumeGroupEventsSw.Stop();

			var getVolumeGroupsBackupJobsSw =
				_statisticsStopwatch.Start("CollectVolumes::GetVolumeGroupsBackupJobs");
			Logger.LogDomInfo("Collect Volumes::GetVolumeGroupsBackupJobs ");
			var backupJobs = rubrikBackupJobMapper.GetVolumeGroupsBackupJobs(volumeGroupEvents);
			getVolumeGroupsBackupJobsSw.Stop();

			Logger.LogDomInfo($"{volumeGroupEvents?.Count} volume groups events fetched");

			// A null mapping result becomes an empty bag, which DoCollectBackupLog relies on
			// because this bag collects all later results.
			return backupJobs ?? new ConcurrentBag<BackupJob>();
		}

		/// <summary>
		/// Same fetch, expand and map sequence as the volume collector, using the managed-volume
		/// event factory.
		/// </summary>
		private ConcurrentBag<BackupJob> CollectManagedVolume(RubrikBackupJobMapper rubrikBackupJobMapper)
		{
			var getManagedSw =
				_statisticsStopwatch.Start("CollectManagedVolume::GetMangedVolumeEvents");
			Logger.LogDomInfo("CollectManagedVolume::GetMangedVolumeEvents");
			var manageVolumeEvents = _apiMapper.GetMangedVolumeEvents(
				_apiMapper.GetDicManagedVolumes(),
				_managedVolumeEventFactory);
			getManagedSw.Stop();

			var getManagedVolumesBackupJobsSw =
				_statisticsStopwatch.Start("CollectManagedVolume::GetManagedVolumesBackupJobs");
			Logger.LogDomInfo("CollectManagedVolume::GetManagedVolumesBackupJobs");
			var backupJobs = rubrikBackupJobMapper.GetManagedVolumesBackupJobs(manageVolumeEvents);
			getManagedVolumesBackupJobsSw.Stop();

			Logger.LogDomInfo($"Managed volume events fetched {manageVolumeEvents?.Count}");

			return backupJobs ?? new ConcurrentBag<BackupJob>();
		}

		/// <summary>
		/// Same fetch, expand and map sequence, using the fileset event factory.
		/// </summary>
		private ConcurrentBag<BackupJob> CollectFilesets(RubrikBackupJobMapper rubrikBackupJobMapper)
		{
			var gettingFilesetEvents =
				_statisticsStopwatch.Start("CollectFilesets::GetFilesetsEvents");
			Logger.LogDomInfo("CollectFilesets::GetFilesetsEvents");
			var filesetEvents = _apiMapper.GetFilesetsEvents(
				_apiMapper.GetDicFilesets(),
				_filesetEventFactory);
			gettingFilesetEvents.Stop();

			var gettingBackupJobs =
				_statisticsStopwatch.Start("CollectFilesets::GetFilesetsBackupJobs");
			Logger.LogDomInfo("CollectFilesets::GetFilesetsBackupJobs");
			var backupJobs = rubrikBackupJobMapper.GetFilesetsBackupJobs(filesetEvents);
			gettingBackupJobs.Stop();

			Logger.LogDomInfo($"filesets events fetched {filesetEvents?.Count}");

			return backupJobs ?? new ConcurrentBag<BackupJob>();
		}

		/// <summary>
		/// Unlike the other collectors, the VM dictionary is kept in a local variable, so it can
		/// feed both the event fetch and the VM insert.
		/// </summary>
		private ConcurrentBag<BackupJob> CollectVMs(RubrikBackupJobMapper rubrikBackupJobMapper)
		{
			Logger.LogDomInfo("CollectVMs::GetVirtualMachines");
			var gettingVirtualMachines =
				_statisticsStopwatch.Start("CollectVMs::GetVirtualMachines");
			var dictVms = _apiMapper.GetDicVirtualMachines();
			gettingVirtualMachines.Stop();

			Logger.LogDomInfo("CollectVMs::GetVmEvents");
			var gettingVirtualEvents = _statisticsStopwatch.Start("CollectVMs::GetVmEvents");
			var vmEvents = _apiMapper.GetVmEvents(dictVms, _vmEventFactory);
			gettingVirtualEvents.Stop();

			Logger.LogDomInfo("CollectVMs::GetVMsBackupJobs");
			var getVMsBackupJobsSw = _statisticsStopwatch.Start("CollectVMs::GetVMsBackupJobs");
			var backupJobs = rubrikBackupJobMapper.GetVMsBackupJobs(vmEvents);
			getVMsBackupJobsSw.Stop();

			// VM records are inserted only when the dictionary is non-null and non-empty, and they
			// are written here, before DoCollectBackupLog submits any jobs.
			if (dictVms != null && dictVms.Count > 0)
			{
				RepositoryService.Repository.VMachine.BulkInsert(rubrikBackupJobMapper.GetVMachines(dictVms.Values));
			}

			Logger.LogDomInfo($"VMs events fetched {vmEvents?.Count}");

			return backupJobs ?? new ConcurrentBag<BackupJob>();
		}
	}
}
