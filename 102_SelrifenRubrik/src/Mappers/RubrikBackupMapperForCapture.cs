/*
 * Wraps another IRubrikBackupMapper so that each Rubrik data query can be recorded to, or replayed
 * from, a named capture. The constructor picks the capture name from the backup update type. Most
 * query methods pass a lambda that calls the inner mapper, together with a data tag, to
 * ExecuteCapturedMethod. That helper returns stored data when the tag is being played back;
 * otherwise it calls the inner mapper and writes the serialized result when the tag is being
 * captured. A few storage queries add fallbacks on failure, and the SLA storage combination goes
 * straight to the inner mapper.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Factories;
using Selrifen.Rubrik.Mappers.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Selrifen.Rubrik.Mappers
{
	/// <summary>
	/// Implements the same interface as the mapper it wraps, so callers can use it in place of the
	/// inner mapper without knowing whether data comes live or from playback.
	/// </summary>
	class RubrikBackupMapperForCapture : IRubrikBackupMapper
	{
		private readonly BackupUpdateType _backupUpdateType;
		private readonly IRubrikBackupMapper _internalMapper;
		/// <summary>
		/// Name of the capture looked up through CaptureUtil on every captured call; it is set once
		/// in the constructor.
		/// </summary>
		private readonly string _captureName;

		public string GetCaptureName() => _captureName;

		/// <summary>
		/// Tag strings key individual saved entries inside a capture, while the names ending in
		/// Capture select the capture itself. Changing a value means that data stored under the old
		/// string is no longer found.
		/// </summary>
		private static class CaptureData
		{
			public const string HostsDataTag = "HostsTag";
			public const string ClientHostsTag = "ClientHostsTag";
			public const string SharesDataTag = "SharesTag";
			public const string FilesetsDataTag = "FilesetsTag";
			public const string MsSqlDbDataTag = "MsSqlDbTag";
			public const string BackupFilesetsEventsDataTag = "BackupEventsTag";
			public const string BackupVmEventsDataTag = "BackupVmEventsTag";
			public const string BackupMangedVolumeEventsDataTag = "BackupMangedVolumeEventsTag";
			public const string BackupVolumeGroupEventsDataTag = "BackupVolumeGroupEventsTag";
			public const string BackupMsSqlDbEventsDataTag = "BackupMsSqlDbEventsTag";
			public const string BackupVmDataTag = "BackupVmTag";
			public const string FilesetTemplatesDataTag = "FilesetTemplatesTag";
			public const string SlaDomainSummariesDataTag = "SlaDomainSummariesTag";
			public const string SlaDomainStoragesDataTag = "SlaDomainStoragesTag";
			public const string UsedSlaStorageDataTag = "UsedSlaStorageTag";
			public const string SystemStorageStatsDataTag = "SystemStorageStatsTag";
			public const string AvailableStorageDataTag = "AvailableStorageTag";
			public const string StatsSlaDomainStorageByIdDataTag = "StatsSlaDomainStorageByIdTag";

			public const string CompletedJobsCapture = "CompletedJobsCapture";
			public const string InProgressJobsCapture = "InProgressJobsCapture";
			public const string MediaInventoryCapture = "MediaInventoryCapture";

			public const string ProtectionRunDataTag = "BackupJobsTag";
			public const string RestoreTaskDataTag = "RestoreJobsTag";
			public const string ProtectionJobDataTag = "ProtectionJobsTag";
			public const string ProtectionSourceObjectDataTag = "ProtectionSourceObjectsTag";
			public const string MediaPoolInventoryTag = "MediaPoolInventoryTag";
			public const string ClusterInfoTag = "ClusterInfoTag";
		}

		/// <summary>
		/// BackupLog, InProgressJobs and MediaInventory each map to their own capture name; any
		/// other update type leaves _captureName null. The inner mapper may be null, in which case
		/// only tags that are being played back can be served.
		/// </summary>
		public RubrikBackupMapperForCapture(BackupUpdateType backupUpdateType, IRubrikBackupMapper internalMapper)
		{
			_backupUpdateType = backupUpdateType;
			switch (backupUpdateType)
			{
				case BackupUpdateType.BackupLog:
					_captureName = CaptureData.CompletedJobsCapture;
					break;
				case BackupUpdateType.InProgressJobs:
					_captureName = CaptureData.InProgressJobsCapture;
					break;
				case BackupUpdateType.MediaInventory:
					_captureName = CaptureData.MediaInventoryCapture;
					break;
			}
			_internalMapper = internalMapper;
		}

		public ConcurrentBag<FilesetTemplateDetail> GetFilesetTemplates() =>
			ExecuteCapturedMethod<ConcurrentBag<FilesetTemplateDetail>>(() => _internalMapper.GetFilesetTemplates(),
				CaptureData.FilesetTemplatesDataTag);


		public ConcurrentBag<FilesetEvent> GetFilesetsEvents(ConcurrentDictionary<string, FilesetSummary> filesets, IFilesetEventFactory filesetEventFactory) =>
			ExecuteCapturedMethod<ConcurrentBag<FilesetEvent>>(() => _internalMapper.GetFilesetsEvents(filesets, filesetEventFactory),
				CaptureData.BackupFilesetsEventsDataTag);

		public ClusterInfo GetClusterInfo() => 
			ExecuteCapturedMethod<ClusterInfo>(() => _internalMapper.GetClusterInfo(),
				CaptureData.ClusterInfoTag);

		/// <summary>
		/// First tries the client host data under ClientHostsTag. If that throws for any reason, a
		/// HostsDataTag entry being played back is read as HostSummary items, and each is wrapped
		/// in a new ClientHostData. This lets captures that hold only plain host summaries still
		/// replay.
		/// </summary>
		public ConcurrentBag<ClientHostData> GetHostsData(ClientHostDataFactory clientHostDataFactory)
		{
			try
			{
				return ExecuteCapturedMethod<ConcurrentBag<ClientHostData>>(() => _internalMapper.GetHostsData(clientHostDataFactory), CaptureData.ClientHostsTag);
			}
			catch
			{
				var capture = CaptureUtil.Get(_captureName);
				if (capture.PlayingBack(CaptureData.HostsDataTag))
				{
					var hosts = capture.DataContractDeserializeObject<ConcurrentBag<HostSummary>>(capture.ReadPlayback(CaptureData.HostsDataTag));

					return new ConcurrentBag<ClientHostData>(hosts?.Select(h => new ClientHostData {HostData = h}));
				}

				// Rethrows with the original stack trace when there is no HostsDataTag playback to
				// fall back on.
				throw;
			}
		}

		public ConcurrentBag<SlaDomainSummary> GetSlaDomainSummaries() => 
			ExecuteCapturedMethod<ConcurrentBag<SlaDomainSummary>>(() => _internalMapper.GetSlaDomainSummaries(),
				CaptureData.SlaDomainSummariesDataTag);

		/// <summary>
		/// Failures are logged as both a warning and an error and turned into null. The warning
		/// text says used storage is then taken from the per-domain SLA figures instead.
		/// </summary>
		public OfflineStatSummary GetUsedSlaStorage()
		{
			try
			{
				return ExecuteCapturedMethod<OfflineStatSummary>(() => _internalMapper.GetUsedSlaStorage(),
					CaptureData.UsedSlaStorageDataTag);
			}
			catch (Exception ex)
			{
				Logger.LogDomWarn("It was not possible to retrieve the Used Storage summary due to RestApi issues. The used storage will be got from the sla used got by domain. Look the logs for more details.", ex);
				Logger.LogError("GetUsedSlaStorage  >> failed with exception: {0}.", ex.Message, ex);
				return null;
			}
		}

		/// <summary>
		/// Returns null when the stats cannot be read, whether the failure came from the live call
		/// or from playback.
		/// </summary>
		public SystemStorageStats GetSystemStorageStats()
		{
			try
			{
				return ExecuteCapturedMethod<SystemStorageStats>(() => _internalMapper.GetSystemStorageStats(),
				CaptureData.SystemStorageStatsDataTag);
			}
			catch (Exception ex)
			{
				Logger.LogDomWarn("It was not possible to retrieve the Capacity due to RestApi issues. Look the logs for more details.", ex);
				Logger.LogError("GetSystemStorageStats >> failed with exception: {0}.", ex?.Message, ex);
				return null;
			}
		}

		/// <summary>
		/// Unlike the used-storage query, failure here yields a summary with key available_storage
		/// and Value "-1" rather than null, so the caller receives an object on this path too.
		/// </summary>
		public OfflineStatSummary GetAvailableSlaStorage(SystemStorageStats systemStorage)
		{
			try
			{
				return ExecuteCapturedMethod<OfflineStatSummary>(() => _internalMapper.GetAvailableSlaStorage(systemStorage),
					CaptureData.AvailableStorageDataTag);
			}
			catch (Exception ex)
			{
				Logger.LogDomWarn("It was not possible to retrieve the Available Storage due to RestApi issues. Look the logs for more details.", ex);
				Logger.LogError("GetAvailableSlaStorage >> failed with exception: {0}.", ex?.Message, ex);
				var storage = new OfflineStatSummary {Key = "available_storage", Name = "Available Storage", Value = "-1"};
				return storage;
			}
		}


		public OfflineStatSummary GetStatsSlaDomainStorageByIdGet(string domainId) =>
			ExecuteCapturedMethod<OfflineStatSummary>(() => _internalMapper.GetStatsSlaDomainStorageByIdGet(domainId),
				CaptureData.StatsSlaDomainStorageByIdDataTag);

		/// <summary>
		/// Builds a map from domain Id to storage summary by calling the captured per-domain query
		/// once for each domain in the bag. For example, domains with Ids a and b give two entries,
		/// each from its own GetStatsSlaDomainStorageByIdGet call. Dictionary.Add throws if two
		/// domains share an Id, and a null bag throws when enumerated.
		/// </summary>
		public Dictionary<string, OfflineStatSummary> GetStatsSlaDomainIds(ConcurrentBag<SlaDomainSummary> slaDomains)
		{
			var usedStorages = new Dictionary<string, OfflineStatSummary>();
			foreach (var d in slaDomains) { usedStorages.Add(d.Id, GetStatsSlaDomainStorageByIdGet(d.Id)); }
			return usedStorages;
		}

		/// <summary>
		/// Not routed through capture: the inner mapper combines the already collected inputs
		/// directly, so this step calls _internalMapper even while other tags are being played
		/// back.
		/// </summary>
		public SlaStorages GetSlaDomainStorages(ConcurrentBag<SlaDomainSummary> slaDomains, Dictionary<string, OfflineStatSummary> slaDomainsById, SystemStorageStats systemStorageStats, OfflineStatSummary usedSlaStorage, OfflineStatSummary availableStorage) => 
			_internalMapper.GetSlaDomainStorages(slaDomains, slaDomainsById, systemStorageStats, usedSlaStorage, availableStorage);

		/// <summary>
		/// The type argument is inferred from the lambda here, whereas the neighbouring getters
		/// state it explicitly.
		/// </summary>
		public ConcurrentBag<VmEvent> GetVmEvents(ConcurrentDictionary<string, VirtualMachineSummary> machines,
			IVmEventFactory vmEventFactory) =>
			ExecuteCapturedMethod(() => _internalMapper.GetVmEvents(machines, vmEventFactory),
				CaptureData.BackupVmEventsDataTag);

		public ConcurrentBag<VolumeGroupEvent> GetVolumeGroupEvents(ConcurrentDictionary<string, VolumeGroupSummary> volumes,
			IVolumeEventFactory volumeEventFactory) =>
			ExecuteCapturedMethod(() => _internalMapper.GetVolumeGroupEvents(volumes, volumeEventFactory),
				CaptureData.BackupVolumeGroupEventsDataTag);

		public ConcurrentBag<ManagedVolumeEvent> GetMangedVolumeEvents(ConcurrentDictionary<string, ManagedVolumeSummary> managedVolumes,
			IManagedVolumeEventFactory managedVolumeEventFactory) =>
			ExecuteCapturedMethod(() => _internalMapper.GetMangedVolumeEvents(managedVolumes, managedVolumeEventFactory),
				CaptureData.BackupMangedVolumeEventsDataTag);

		public ConcurrentBag<ManagedVolumeSummary> GetManagedVolumes() => 
			ExecuteCapturedMethod<ConcurrentBag<ManagedVolumeSummary>>(() => _internalMapper.GetManagedVolumes(), CaptureData.BackupVmDataTag);

		public ConcurrentDictionary<string, ManagedVolumeSummary> GetDicManagedVolumes() =>
			ExecuteCapturedMethod<ConcurrentDictionary<string, ManagedVolumeSummary>>(() => _internalMapper.GetDicManagedVolumes(), CaptureData.BackupVmDataTag);

		public ConcurrentBag<VirtualMachineSummary> GetVirtualMachines() => 
			ExecuteCapturedMethod<ConcurrentBag<VirtualMachineSummary>>(() => _internalMapper.GetVirtualMachines(), CaptureData.BackupVmDataTag);

		public ConcurrentDictionary<string, VirtualMachineSummary> GetDicVirtualMachines() => 
			ExecuteCapturedMethod<ConcurrentDictionary<string, VirtualMachineSummary>>(() => _internalMapper.GetDicVirtualMachines(), CaptureData.BackupVmDataTag);

		public ConcurrentBag<HostShareDetail> GetShares() => 
			ExecuteCapturedMethod<ConcurrentBag<HostShareDetail>>(() => _internalMapper.GetShares(), CaptureData.SharesDataTag);

		public ConcurrentBag<MsSqlDbEvent> GetMsdSqlDbEvents(ConcurrentDictionary<string, MssqlDbSummary> databases,
			IMssqlEventFactory mssqlEventFactory) => 
			ExecuteCapturedMethod(() => _internalMapper.GetMsdSqlDbEvents(databases, mssqlEventFactory),
				CaptureData.BackupMsSqlDbEventsDataTag);

		public ConcurrentBag<FilesetSummary> GetFilesets() => 
			ExecuteCapturedMethod<ConcurrentBag<FilesetSummary>>(()=> _internalMapper.GetFilesets(),
				CaptureData.FilesetsDataTag);

		public ConcurrentDictionary<string, FilesetSummary> GetDicFilesets() => 
			ExecuteCapturedMethod<ConcurrentDictionary<string, FilesetSummary>>(()=> _internalMapper.GetDicFilesets(),
				CaptureData.FilesetsDataTag);

		public ConcurrentBag<MssqlDbSummary> GetDatabases() => 
			ExecuteCapturedMethod<ConcurrentBag<MssqlDbSummary>>(() => _internalMapper.GetDatabases(),
				CaptureData.MsSqlDbDataTag);

		public ConcurrentDictionary<string, MssqlDbSummary> GetDicDatabases() => 
			ExecuteCapturedMethod<ConcurrentDictionary<string, MssqlDbSummary>>(() => _internalMapper.GetDicDatabases(),
				CaptureData.MsSqlDbDataTag);

		public ConcurrentBag<VolumeGroupSummary> GetVolumes() =>
			ExecuteCapturedMethod<ConcurrentBag<VolumeGroupSummary>>(() => _internalMapper.GetVolumes(),
				CaptureData.MsSqlDbDataTag);

		public ConcurrentDictionary<string, VolumeGroupSummary> GetDicVolumes() =>
			ExecuteCapturedMethod<ConcurrentDictionary<string, VolumeGroupSummary>>(() => _internalMapper.GetDicVolumes(),
				CaptureData.MsSqlDbDataTag);

		/// <summary>
		/// Playback takes priority. When the tag is being played back, the stored text is
		/// deserialized and returned, and mapperFunc is never invoked. The inner mapper is needed
		/// only without playback; if it is null, a CollectBackupException naming the capture and
		/// tag is raised.
		/// </summary>
		private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
		{
			// The capture is fetched by name on each call rather than held in a field.
			var capture = CaptureUtil.Get(_captureName);
			if (capture.PlayingBack(tag))
			{
				return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
			}

			if (_internalMapper == null)
				throw new CollectBackupException($"Capture {_captureName} does not have saved data with tag {tag}");
			
			// Any exception from the inner mapper propagates before the capture check, so a failed
			// query writes no entry for its tag.
			var mapperResult = mapperFunc.Invoke();
			if (capture.Capturing(tag))
			{
				// Capturing and playing back are checked separately, so a result recorded here in
				// a live run can later be served by the playback branch under the same tag string.
				capture.WriteCapture(tag, capture.DataContractSerializeObject(mapperResult));
			}
			return mapperResult;
		}
	}
}
