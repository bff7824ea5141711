/*
 * Reads backup inventory and storage figures from a Rubrik cluster through a public and an
 * internal API client, then hands the data to event and host factories. Fileset, SQL database,
 * volume group and VM lists are read page by page, with the offset growing by
 * Constants.RecordLimit until a page reports no more data. The "Dic" variants key results by Id
 * and keep the first entry seen. Storage is assembled in steps: domain summaries, then one stat
 * request per domain through GetStatsSlaDomainIds, then GetSlaDomainStorages. In MediaInventory
 * mode, the event and managed-volume methods return empty collections without calling the API or
 * the factories.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Factories;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Utils;

namespace Selrifen.Rubrik.Mappers
{
	/// <summary>
	/// This class contains all the logic to call to the Rubrik Api to get the Rubrik backups.
	/// </summary>
	internal class RubrikBackupMapperForApi : IRubrikBackupMapper
	{
		/// <summary>
		/// Stores the clients and the mode, and also changes ServicePointManager settings. Those
		/// settings are process-wide, so they affect every HTTP connection in the process, not only
		/// this instance.
		/// </summary>
		public RubrikBackupMapperForApi( IRubrikApiClient api, IRubrikInternalApiClient apiInternal, BackupUpdateType backupUpdateType,
			JobRequestParams jobRequestParams )
		{
			_backupUpdateType = backupUpdateType;
			_api = api;
			_apiInternal = apiInternal;
			_jobRequestParams = jobRequestParams;
			ServicePointManager.UseNagleAlgorithm = true;
			ServicePointManager.Expect100Continue = true;
			// The connection cap is the product of the record limit, the number of load event
			// types and the four parallel-run levels. Changing any of those constants changes the
			// cap for all outbound connections.
			ServicePointManager.DefaultConnectionLimit = Constants.RecordLimit * Constants.LoadEventTypes.Count *
			                                             Constants.EventParallelRunsLevel1 *
			                                             Constants.EventParallelRunsLevel2 *
			                                             Constants.EventParallelRunsLevel3 *
			                                             Constants.EventParallelRunsLevel4;
		}

		/// <summary>
		/// Collects every fileset page into one bag. Any exception is logged at info level and
		/// swallowed, so the caller gets whatever pages arrived before the failure, possibly none.
		/// </summary>
		public ConcurrentBag<FilesetSummary> GetFilesets()
		{
			var filesets = new ConcurrentBag<FilesetSummary>();
			var offset = 0;
			var hasMore = false;
			try
			{
				do
				{
					// Results are sorted by template id in ascending order, so page boundaries
					// stay stable between consecutive requests.
					FilesetSummaryListResponse fsListResponse = _api.FilesetGet( CurrentSessionPrimaryClusterId, default,
						default, default, default, default, Constants.RecordLimit, offset, default, default,
						Sort_by7.TemplateId, Sort_order.Asc );
					hasMore = fsListResponse.HasMore ?? false;
					// The offset moves on before the data check. With a limit of N, the requests
					// ask for offsets 0, N, 2N and so on until HasMore is false.
					offset += Constants.RecordLimit;
					// A page with no data list ends the paging even if HasMore was true.
					if( fsListResponse?.Data == null )
					{
						break;
					}
					filesets.AddRange( fsListResponse.Data );
				} while( hasMore );
			}
			catch( Exception ex )
			{
				Logger.LogInfo( "Rubrik event logic issue:{0}", ex.Message );
			}
			return filesets;
		}

		/// <summary>
		/// Same paging as GetFilesets, but returns a map from fileset Id to summary, for the event
		/// factories to use.
		/// </summary>
		public ConcurrentDictionary<string, FilesetSummary> GetDicFilesets()
		{
			var filesets = new ConcurrentDictionary<string, FilesetSummary>();
			var offset = 0;
			try
			{
				bool hasMore = false;
				do
				{
					FilesetSummaryListResponse fsListResponse = _api.FilesetGet( CurrentSessionPrimaryClusterId, default,
						default, default, default, default, Constants.RecordLimit, offset, default, default,
						Sort_by7.TemplateId, Sort_order.Asc );
					hasMore = fsListResponse.HasMore ?? false;
					offset += Constants.RecordLimit;
					// An empty page also stops the loop here, which the bag variant does not
					// check.
					if( fsListResponse?.Data == null || fsListResponse?.Data?.Count <= 0 )
					{
						break;
					}
					foreach( FilesetSummary fs in fsListResponse.Data )
					{
						// If an Id repeats across pages, the first summary seen is kept and later
						// ones are ignored.
						if( !filesets.ContainsKey( fs.Id ) )
						{
							filesets.TryAdd( fs.Id, fs );
						}
					}
				} while( hasMore );
			}
			catch( Exception ex )
			{
				Logger.LogInfo( "Rubrik event logic issue:{0}", ex.Message );
			}
			return filesets;
		}

		/// <summary>
		/// Pages through SQL Server databases the same way as the filesets, collecting them into a
		/// bag. Failures are logged and the partial result is returned.
		/// </summary>
		public ConcurrentBag<MssqlDbSummary> GetDatabases()
		{
			var databases = new ConcurrentBag<MssqlDbSummary>();
			var offset = 0;
			var hasMore = false;
			try
			{
				do
				{
					MssqlDbSummaryListResponse dbListResponse = _api.MssqlDbGet( default, default, default, CurrentSessionPrimaryClusterId, default, default, default, offset, Constants.RecordLimit );
					hasMore = dbListResponse.HasMore ?? false;
					offset += Constants.RecordLimit;
					if( dbListResponse?.Data == null )
					{
						break;
					}
					databases.AddRange( dbListResponse.Data );
				} while( hasMore );
			}
			catch( Exception ex )
			{
				Logger.LogInfo( "Rubrik event logic issue:{0}", ex.Message );
			}
			return databases;
		}

		/// <summary>
		/// Map variant of GetDatabases keyed by database Id. It stops on a missing or empty page
		/// and keeps the first entry for a duplicate Id.
		/// </summary>
		public ConcurrentDictionary<string, MssqlDbSummary> GetDicDatabases()
		{
			var databases = new ConcurrentDictionary<string, MssqlDbSummary>();
			var offset = 0;
			try
			{
				bool hasMore = false;
				do
				{
					MssqlDbSummaryListResponse dbListResponse = _api.MssqlDbGet( default, default, default, CurrentSessionPrimaryClusterId, default, default, default, offset, Constants.RecordLimit );
					hasMore = dbListResponse.HasMore ?? false;
					offset += Constants.RecordLimit;
					if( dbListResponse?.Data == null || dbListResponse?.Data?.Count <= 0 )
					{
						break;
					}
					foreach( MssqlDbSummary db in dbListResponse?.Data )
					{
						if( !databases.ContainsKey( db.Id ) )
						{
							databases.TryAdd( db.Id, db );
						}
					}
				} while( hasMore );
			}
			catch( Exception ex )
			{
				Logger.LogInfo( "Rubrik event logic issue:{0}", ex.Message );
			}
			return databases;
		}

		/// <summary>
		/// Pages through volume groups sorted by name. Errors are logged at info level, and the
		/// pages gathered so far are returned.
		/// </summary>
		public ConcurrentBag<VolumeGroupSummary> GetVolumes()
		{
			var volumes = new ConcurrentBag<VolumeGroupSummary>();
			var offset = 0;
			var hasMore = false;
			try
			{
				do
				{
					VolumeGroupSummaryListResponse response = _api.VolumeGroupGet( default, CurrentSessionPrimaryClusterId,
						Constants.RecordLimit, offset, default, default, default, Sort_by46.Name, Sort_order27.Asc );
					hasMore = response.HasMore ?? false;
					offset += Constants.RecordLimit;
					if( response?.Data == null )
					{
						break;
					}
					volumes.AddRange( response.Data );
				} while( hasMore );
			}
			catch( Exception ex )
			{
				Logger.LogInfo( "Rubrik event logic issue:{0}", ex.Message );
			}
			return volumes;
		}

		/// <summary>
		/// Map variant of GetVolumes. Unlike the other map methods, it logs failures through
		/// LogDomInfo.
		/// </summary>
		public ConcurrentDictionary<string, VolumeGroupSummary> GetDicVolumes()
		{
			var volumes = new ConcurrentDictionary<string, VolumeGroupSummary>();
			var offset = 0;
			var hasMore = false;
			try
			{
				do
				{
					VolumeGroupSummaryListResponse response = _api.VolumeGroupGet( default, CurrentSessionPrimaryClusterId,
						Constants.RecordLimit, offset, default, default, default, Sort_by46.Name, Sort_order27.Asc );
					hasMore = response?.HasMore ?? false;
					offset += Constants.RecordLimit;
					if( response?.Data == null || response?.Data?.Count <= 0 )
					{
						break;
					}
					foreach( VolumeGroupSummary res in response?.Data )
					{
						if( !volumes.ContainsKey( res.Id ) )
						{
							volumes.TryAdd( res.Id, res );
						}
					}
				} while( hasMore );
			}
			catch( Exception ex )
			{
				Logger.LogDomInfo( "Rubrik event logic issue:{0}", ex.Message );
			}
			return volumes;
		}

		/// <summary>
		/// Makes a single unpaged request with no exception handling. Errors propagate to the
		/// caller, and the response must carry a non-null Data list for the bag constructor.
		/// </summary>
		public ConcurrentBag<FilesetTemplateDetail> GetFilesetTemplates()
		{
			var listResponse = _api.FilesetTemplateGet( CurrentSessionPrimaryClusterId, default, default, default,
				Sort_by8.Name, Sort_order2.Asc );
			return new ConcurrentBag<FilesetTemplateDetail>( listResponse.Data );
		}

		/// <summary>
		/// Makes a single unpaged request for SLA domains sorted by name. Errors propagate, and
		/// Data must be non-null.
		/// </summary>
		public ConcurrentBag<SlaDomainSummary> GetSlaDomainSummaries()
		{
			var listResponse = _api.SlaDomainGet( CurrentSessionPrimaryClusterId, null, Sort_by12.Name, Sort_order6.Asc );
			return new ConcurrentBag<SlaDomainSummary>( listResponse.Data );
		}

		/// <summary>
		/// Returns null when the internal stats call fails. GetSlaDomainStorages stores that null
		/// as is in UsedSlaStorage.
		/// </summary>
		public OfflineStatSummary GetUsedSlaStorage()
		{
			try
			{
				return _apiInternal.StatsSlaDomainStorageGet();
			}
			catch( Exception ex )
			{
				Logger.LogDomWarn( "It was not possible to retrieve the Used Storage summary due to RestApi issues. The used storage will be got from the sla used got by domain. Look the logs for more details.", ex );
				Logger.LogError( "GetUsedSlaStorage  >> failed with exception: {0}.", ex.Message, ex );
				return null;
			}
		}

		/// <summary>
		/// Returns null on failure after logging the message and stack trace.
		/// GetAvailableSlaStorage treats a null value as a signal to query available storage
		/// separately.
		/// </summary>
		public SystemStorageStats GetSystemStorageStats()
		{
			try
			{
				return _apiInternal.StatsSystemStorageGet();
			}
			catch( Exception ex )
			{
				Logger.LogDomWarn( "It was not possible to retrieve the Capacity due to RestApi issues. Look the logs for more details.", ex );
				Logger.LogError( "GetSystemStorageStats >> Unable to get system storage information. " + ex?.Message + ex?.StackTrace, ex );
				return null;
			}
		}

		public OfflineStatSummary GetAvailableSlaStorage( SystemStorageStats systemStorage )
		{
			// The value "-1" is the result returned when no figure can be obtained.
			var outValue = new OfflineStatSummary { Key = "available_storage", Name = "Available Storage", Value = "-1" };
			// Without system stats, the method makes its own internal request. If that request
			// fails, the "-1" placeholder is kept.
			if( systemStorage == null )
			{
				try
				{
					outValue = _apiInternal.StatsAvailableStorageGet();
				}
				catch( Exception ex )
				{
					Logger.LogDomWarn( "It was not possible to retrieve the Available Storage due to RestApi issues. Look the logs for more details.", ex );
					Logger.LogError( "GetAvailableSlaStorage >> failed with exception: {0}.", ex?.Message, ex );
				}
			}
			else
			{
				// When system stats are supplied, their Available figure is reused and no extra
				// request is made. For example, an Available of 500 produces the Value "500".
				outValue.Value = systemStorage.Available.ToString();
			}
			return outValue;
		}

		/// <summary>
		/// Makes one internal request per call with no exception handling.
		/// </summary>
		public OfflineStatSummary GetStatsSlaDomainStorageByIdGet( string domainId )
		{
			return _apiInternal.StatsSlaDomainStorageByIdGet( domainId );
		}

		/// <summary>
		/// For each domain, get the storage by id
		/// </summary>
		public Dictionary<string, OfflineStatSummary> GetStatsSlaDomainIds( ConcurrentBag<SlaDomainSummary> slaDomains )
		{
			var outValues = new Dictionary<string, OfflineStatSummary>();
			foreach( var slaDomain in slaDomains )
			{
				outValues.Add( slaDomain.Id, GetStatsSlaDomainStorageByIdGet( slaDomain.Id ) );
			}
			return outValues;
		}

		/// <summary>
		/// Combines the per-domain map from GetStatsSlaDomainIds with the cluster-wide figures. The
		/// used, system and available values are copied through unchanged, even when they are null.
		/// </summary>
		public SlaStorages GetSlaDomainStorages( ConcurrentBag<SlaDomainSummary> slaDomains,
			Dictionary<string, OfflineStatSummary> slaDomainsById, SystemStorageStats systemStorageStats,
			OfflineStatSummary usedSlaStorage, OfflineStatSummary availableStorage )
		{

			var slaStorages = new SlaStorages
			{
				SlaDomainStorages = new Dictionary<string, OfflineStatSummary>(),
				UsedSlaStorage = usedSlaStorage,
				SystemStorage = systemStorageStats,
				AvailableStorage = availableStorage
			};
			foreach( var slaDomain in slaDomains )
			{
				// A domain that is missing from the map, or whose stat is null, is logged and
				// skipped. The result can therefore hold fewer entries than slaDomains.
				if( !slaDomainsById.TryGetValue( slaDomain.Id, out OfflineStatSummary stat ) || stat == null )
				{
					Logger.LogDomWarn( "GetSlaDomainStorages >> Sla Domain with id {0} not found in the list of sla domains, review the configuration on Rubrik related to the sla domains", slaDomain.Id );
					continue;
				}
				slaStorages.SlaDomainStorages.Add( slaDomain.Id, stat );
			}
			return slaStorages;
		}

		/// <summary>
		/// Returns an empty bag in MediaInventory mode. Factory exceptions are logged and also
		/// turned into an empty bag.
		/// </summary>
		public ConcurrentBag<FilesetEvent> GetFilesetsEvents( ConcurrentDictionary<string, FilesetSummary> filesets, IFilesetEventFactory filesetEventFactory )
		{
			try
			{
				if( _backupUpdateType == BackupUpdateType.MediaInventory )
				{
					return new ConcurrentBag<FilesetEvent>();
				}
				return filesetEventFactory.Factory( filesets );
			}
			catch( Exception ex )
			{
				Logger.LogDomWarn( "Review the configuration on Rubrik related to the databases: " + ex.Message );
				Logger.LogError( "GetFilesetsEvents::Rubrik General Error:{0}. Stack: {1}", ex.Message, ex.StackTrace );
			}
			return new ConcurrentBag<FilesetEvent>();
		}

		/// <summary>
		/// Mirrors GetFilesetsEvents for SQL databases. Both local bags are empty, so every
		/// non-factory exit returns an empty collection.
		/// </summary>
		public ConcurrentBag<MsSqlDbEvent> GetMsdSqlDbEvents( ConcurrentDictionary<string, MssqlDbSummary> databases, IMssqlEventFactory mssqlEventFactory )
		{
			var events = new ConcurrentBag<MsSqlDbEvent>();
			try
			{
				var results = new ConcurrentBag<MsSqlDbEvent>();
				if( _backupUpdateType == BackupUpdateType.MediaInventory )
				{
					return results;
				}
				return mssqlEventFactory.Factory( databases );
			}
			catch( Exception ex )
			{
				Logger.LogDomWarn( "Review the configuration on Rubrik related to the databases: " + ex.Message );
				Logger.LogError( "GetMsdSqlDbEvents::Rubrik General Error:{0}. Stack: {1}", ex.Message, ex.StackTrace );
			}
			return events;
		}

		/// <summary>
		/// Mirrors GetFilesetsEvents for volume groups. Failures yield an empty bag.
		/// </summary>
		public ConcurrentBag<VolumeGroupEvent> GetVolumeGroupEvents( ConcurrentDictionary<string, VolumeGroupSummary> volumes, IVolumeEventFactory volumeEventFactory )
		{
			try
			{
				if( _backupUpdateType == BackupUpdateType.MediaInventory )
				{
					return new ConcurrentBag<VolumeGroupEvent>();
				}
				return volumeEventFactory.Factory( volumes );
			}
			catch( Exception ex )
			{
				Logger.LogDomWarn( "Review the configuration on Rubrik related to the databases: " + ex.Message );
				Logger.LogError( "GetVolumeGroupEvents::Rubrik General Error:{0}. Stack: {1}", ex.Message, ex.StackTrace );
			}
			return new ConcurrentBag<VolumeGroupEvent>();
		}

		/// <summary>
		/// Mirrors GetFilesetsEvents for managed volumes, and also logs the stack trace in the
		/// warning.
		/// </summary>
		public ConcurrentBag<ManagedVolumeEvent> GetMangedVolumeEvents( ConcurrentDictionary<string, ManagedVolumeSummary> managedVolumes, IManagedVolumeEventFactory managedVolumeEventFactory )
		{
			try
			{
				if( _backupUpdateType == BackupUpdateType.MediaInventory )
				{
					return new ConcurrentBag<ManagedVolumeEvent>();
				}
				return managedVolumeEventFactory.Factory( managedVolumes );
			}
			catch( Exception ex )
			{
				Logger.LogDomWarn( "Review the configuration on Rubrik related to the databases: " + ex.Message + ex.StackTrace );
				Logger.LogError( "GetMangedVolumeEvents::Rubrik General Error:{0}. Stack: {1}", ex.Message, ex.StackTrace );
			}
			return new ConcurrentBag<ManagedVolumeEvent>();
		}

		/// <summary>
		/// Skips the request entirely in MediaInventory mode. Otherwise it makes one unpaged
		/// internal request for the managed volumes sorted by name.
		/// </summary>
		public ConcurrentBag<ManagedVolumeSummary> GetManagedVolumes()
		{
			if( _backupUpdateType == BackupUpdateType.MediaInventory )
			{
				return new ConcurrentBag<ManagedVolumeSummary>();
			}
			ICollection<ManagedVolumeSummary> response = _apiInternal.ManagedVolumeGet( default, CurrentSessionPrimaryClusterId,
				default, default, Sort_by26.Name, Sort_order14.Asc )?.Data;
			return new ConcurrentBag<ManagedVolumeSummary>( response );
		}

		/// <summary>
		/// Builds an Id-keyed map from a single unpaged request. A null or empty list gives an
		/// empty map, and for duplicate Ids the first entry is kept.
		/// </summary>
		public ConcurrentDictionary<string, ManagedVolumeSummary> GetDicManagedVolumes()
		{
			if( _backupUpdateType == BackupUpdateType.MediaInventory )
			{
				return new ConcurrentDictionary<string, ManagedVolumeSummary>();
			}
			ICollection<ManagedVolumeSummary> volumes = _apiInternal.ManagedVolumeGet( default,
				CurrentSessionPrimaryClusterId, default, default, Sort_by26.Name, Sort_order14.Asc )?.Data;
			var uniqueVolumes = new ConcurrentDictionary<string, ManagedVolumeSummary>();
			if( volumes == null || ( volumes != null && volumes.Count == 0 ) )
			{
				return uniqueVolumes;
			}
			foreach( ManagedVolumeSummary item in volumes )
			{
				if( !uniqueVolumes.ContainsKey( item.Id ) )
				{
					uniqueVolumes.TryAdd( item.Id, item );
				}
			}
			return uniqueVolumes;
		}

		/// <summary>
		/// Unlike the other event methods, this one has no exception handling, so failures in the
		/// VM factory reach the caller.
		/// </summary>
		public ConcurrentBag<VmEvent> GetVmEvents( ConcurrentDictionary<string, VirtualMachineSummary> machines, IVmEventFactory vmEventFactory )
		{
			var events = new ConcurrentBag<VmEvent>();
			if( _backupUpdateType == BackupUpdateType.MediaInventory )
			{
				return events;
			}
			return vmEventFactory.Factory( machines );
		}

		/// <summary>
		/// Passes cluster info, which is requested on first use and cached, together with the job
		/// parameters to the host factory.
		/// </summary>
		public ConcurrentBag<ClientHostData> GetHostsData( ClientHostDataFactory clientHostDataFactory )
		{
			return clientHostDataFactory.Factory( GetClusterInfo(), _jobRequestParams );
		}

		/// <summary>
		/// Lists host shares without the cluster id used by the other queries. There is no paging
		/// or error handling, and Data must be non-null.
		/// </summary>
		public ConcurrentBag<HostShareDetail> GetShares()
		{
			HostShareDetailListResponse res = _apiInternal.HostShareGet( default, default, default );
			return new ConcurrentBag<HostShareDetail>( res.Data );
		}

		/// <summary>
		/// Pages through VMware VMs sorted by Moid. Errors are logged and the partial bag is
		/// returned.
		/// </summary>
		public ConcurrentBag<VirtualMachineSummary> GetVirtualMachines()
		{
			var machines = new ConcurrentBag<VirtualMachineSummary>();
			var offset = 0;
			var hasMore = false;
			try
			{
				do
				{
					VirtualMachineSummaryListResponse response = _api.VmwareVmGet( default, CurrentSessionPrimaryClusterId,
						Constants.RecordLimit, offset, default, default, default, default, Sort_by13.Moid, Sort_order7.Asc );
					hasMore = response.HasMore ?? false;
					offset += Constants.RecordLimit;
					if( response?.Data == null )
					{
						break;
					}
					machines.AddRange( response.Data );
				} while( hasMore );
			}
			catch( Exception ex )
			{
				Logger.LogInfo( "Rubrik event logic issue:{0}", ex.Message );
			}
			return machines;
		}

		/// <summary>
		/// Map variant of GetVirtualMachines keyed by VM Id, and the VM map that GetVmEvents passes
		/// to its factory. It stops on a missing or empty page and keeps the first entry for a
		/// duplicate Id.
		/// </summary>
		public ConcurrentDictionary<string, VirtualMachineSummary> GetDicVirtualMachines()
		{
			var machines = new ConcurrentDictionary<string, VirtualMachineSummary>();
			var offset = 0;
			try
			{
				bool hasMore = false;
				do
				{
					VirtualMachineSummaryListResponse response = _api.VmwareVmGet( default, CurrentSessionPrimaryClusterId,
						Constants.RecordLimit, offset, default, default, default, default, Sort_by13.Moid, Sort_order7.Asc );
					hasMore = response.HasMore ?? false;
					offset += Constants.RecordLimit;
					if( response?.Data == null || response?.Data?.Count <= 0 )
					{
						break;
					}
					foreach( VirtualMachineSummary machine in response.Data )
					{
						if( !machines.ContainsKey( machine.Id ) )
						{
							machines.TryAdd( machine.Id, machine );
						}
					}
				} while( hasMore );
			}
			catch( Exception ex )
			{
				Logger.LogInfo( "Rubrik event logic issue:{0}", ex.Message );
			}
			return machines;
		}

		/// <summary>
		/// Get the cluster information.
		/// </summary>
		public ClusterInfo GetClusterInfo()
		{
			// Returns the cached value once a non-null result is stored. A null response leaves
			// the cache empty, so the next call requests it again.
			if( _clusterInfo != null )
			{
				return _clusterInfo;
			}
			_clusterInfo = _api.ClusterByIdGet( "me" );
			return _clusterInfo;
		}

		#region private fields

		/// <summary>
		/// Passed as the cluster id to every filtered listing and stats call in this class.
		/// </summary>
		private const string CurrentSessionPrimaryClusterId = "local";
		private readonly BackupUpdateType _backupUpdateType;
		private readonly IRubrikApiClient _api;
		private readonly IRubrikInternalApiClient _apiInternal;
		private readonly JobRequestParams _jobRequestParams;
		/// <summary>
		/// Filled lazily by GetClusterInfo and reused for the lifetime of the instance.
		/// </summary>
		private ClusterInfo _clusterInfo;

		#endregion
	}
}
