/*
 * Gathers backup-management data through an API client and an AWS collector for the
 * ICPMAwsBackupMapper contract. Accounts and policies are read straight from the client, and each
 * policy is paired with its targets. Backup and recovery events are fetched page by page from the
 * last page backwards and kept only if they fall in the job's time window and have a status chosen
 * by the update type. The kept events then get their logs, and for backups their snapshots, loaded
 * in parallel. Region details are passed to the collector by region system name.
 */
using Amazon;
using Selrifen.CPMAws.Api;
using Selrifen.CPMAws.Api.Aws;
using Selrifen.CPMAws.Api.Model;
using Selrifen.CPMAws.Aws.Model;
using Selrifen.CPMAws.Mappers.Model;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Selrifen.CPMAws.Mappers
{
	internal class CPMAwsBackupMapperForApi : ICPMAwsBackupMapper
	{
		/// <summary>
		/// Page size for the backup and recovery list requests.
		/// </summary>
		private const int RecordLimit = 10;
		private const int RecordLimitAll = 2048;
		/// <summary>
		/// Upper bound on concurrent per-event enrichment calls within one page.
		/// </summary>
		private const int EventParallelRuns = 16;

		private readonly BackupUpdateType _backupUpdateType;
		private readonly CPMAwsApiClient _api;
		private readonly CpmAwsBackupDataCollector _awsCollector;
		private readonly JobRequestParams _jobRequestParams;

		public CPMAwsBackupMapperForApi(CPMAwsApiClient api, CpmAwsBackupDataCollector awsCollector, BackupUpdateType backupUpdateType, JobRequestParams jobRequestParams)
		{
			Logger.LogInfo("CPMAwsBackupMapperForApi...");

			_backupUpdateType = backupUpdateType;
			_api = api;
			_awsCollector = awsCollector;
			_jobRequestParams = jobRequestParams;

			// These ServicePointManager settings apply to the whole process, not just this client;
			// the high connection limit keeps parallel per-event requests from queueing behind the
			// per-host default.
			System.Net.ServicePointManager.UseNagleAlgorithm = true;
			System.Net.ServicePointManager.Expect100Continue = true;
			System.Net.ServicePointManager.DefaultConnectionLimit = 65536;
		}

		public List<CpmAccount> GetCpmAccounts()
		{
			Logger.LogInfo("GetCpmAccounts...");

			return _api.GetAccountsList();
		}

		public Dictionary<long, CpmPolicyData> GetPoliciesData()
		{
			Logger.LogInfo("GetPoliciesData...");

			var result = new Dictionary<long, CpmPolicyData>();

			var policies = _api.GetPoliciesList();
			foreach (var policy in policies)
			{
				var policyData = new CpmPolicyData { Policy = policy };

				policyData.Targets = _api.GetPolicyTargetList(policy.Id);

				// Dictionary.Add throws if two policies share an Id.
				result.Add(policyData.Policy.Id, policyData);
			}

			return result;
		}

		public List<CpmBackupEvent> GetBackupEvents()
		{
			Logger.LogInfo("GetBackupEvents...");

			var result = new List<CpmBackupEvent>();

			var hasrecords = true;
			try
			{
				// A one-record request is made only to read the total Count.
				var totalcount = _api.GetBackupsList(1, 1).Count;
				// Index of the last 0-based page: 25 records gives 2 (page 3 holds 5), 30 gives
				// 3-1=2, and 0 gives -1, so the loop never runs.
				var maxpage = totalcount / RecordLimit;
				if (totalcount % RecordLimit == 0)
					maxpage--;

				// Walks pages from last to first and stops at the first page with no backup ending
				// at or after StartTime, so earlier pages are never requested.
				while (maxpage >= 0 && totalcount > 0 && hasrecords)
				{
					hasrecords = false;
					var eventslist = _api.GetBackupsList(RecordLimit, maxpage + 1).Results
						.Where(backup => backup.EndTime >= _jobRequestParams.StartTime)
						.ToList();
					// Checked before the EndTime filter, so a page whose backups all ended after
					// EndTime still keeps the walk going.
					hasrecords = eventslist.Any();
					eventslist = eventslist
						.Where(backup => backup.EndTime <= _jobRequestParams.EndTime)
						.ToList();
					if (eventslist.Any())
						Parallel.ForEach(eventslist, new ParallelOptions { MaxDegreeOfParallelism = EventParallelRuns }, (backup) =>
						{
							// BackupLog keeps finished statuses, InProgressJobs keeps running
							// ones, and any other type keeps nothing.
							switch (_backupUpdateType)
							{
								case BackupUpdateType.BackupLog:
									if (!ResultJobStatus.HasResultStatus(backup.Status))
										return;
									break;

								case BackupUpdateType.InProgressJobs:
									if (!InProgressJobStatus.HasProgressStatus(backup.Status))
										return;
									break;

								default:
									return;
							}

							var backupEvent = new CpmBackupEvent { BackupObject = backup };
							backupEvent.Logs = _api.GetBackupLogList(backup.Id);
							backupEvent.BackupSnapshot = _api.GetBackupSnapshotsList(backup.Id);
							// List is not thread-safe, so adds are serialized; result order does
							// not follow page order.
							lock (result)
								result.Add(backupEvent);
						});

					maxpage--;
				}
			}
			catch (Exception ex)
			{
				Logger.LogInfo("CPM backup event logic issue:{0}", ex.Message);
				// Only the message is logged; partial results are dropped and the caller gets the
				// exception.
				throw;
			}
			return result;
		}

		public List<CpmRecoveryEvent> GetRecoveryEvents()
		{
			Logger.LogInfo("GetRecoveryEvents...");

			var result = new List<CpmRecoveryEvent>();

			var hasrecords = true;
			try
			{
				// Same paging scheme as GetBackupEvents, keyed on RecoveryTime instead of EndTime.
				var totalcount = _api.GetRecoveriesList(1, 1).Count;
				var maxpage = totalcount / RecordLimit;
				if (totalcount % RecordLimit == 0)
					maxpage--;

				while (maxpage >= 0 && totalcount > 0 && hasrecords)
				{
					hasrecords = false;
					var resultlist = _api.GetRecoveriesList(RecordLimit, maxpage + 1).Results
						.Where(recovery => recovery.RecoveryTime >= _jobRequestParams.StartTime)
						.ToList();

					hasrecords = resultlist.Any();
					resultlist = resultlist
						.Where(recovery => recovery.RecoveryTime <= _jobRequestParams.EndTime)
						.ToList();
					if (resultlist.Any())
						Parallel.ForEach(resultlist, new ParallelOptions { MaxDegreeOfParallelism = EventParallelRuns }, recovery =>
						{
							switch (_backupUpdateType)
							{
								case BackupUpdateType.BackupLog:
									if (!ResultRecoveryStatus.HasResultStatus(recovery.Status))
										return;
									break;

								case BackupUpdateType.InProgressJobs:
									// Unlike backups, in-progress recoveries are any without a
									// result status rather than ones matching a progress status
									// list.
									if (ResultRecoveryStatus.HasResultStatus(recovery.Status))
										return;
									break;

								default:
									return;
							}
							
							var recoveryEvent = new CpmRecoveryEvent
							{
								RecoveryObject = recovery
							};

							// Recoveries load logs only; no snapshot call is made.
							recoveryEvent.Logs = _api.GetRecoveryLogList(recovery.Id);
							lock (result)
								result.Add(recoveryEvent);
						});

					maxpage--;
				}
			}
			catch (Exception ex)
			{
				Logger.LogInfo("CPM recovery event logic issue:{0}", ex.Message);
				throw;
			}

			return result;
		}

		public Dictionary<string, AwsRegionData> GetAwsInformation(IList<RegionEndpoint> regionEndpoints)
		{
			Logger.LogInfo("GetAwsInformation...");

			// The collector takes region system names such as "us-east-1", not RegionEndpoint
			// objects.
			var regionsList = regionEndpoints.Select(r => r.SystemName).ToList();

			return _awsCollector.CollectAwsInformation(regionsList);
		}
	}
}
