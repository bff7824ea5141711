/*
 * Collects RMAN backup jobs and their messages from a recovery catalog, turns them into server
 * events and backup jobs, and submits them to the repository. Both collection entry points run the
 * same CollectBackupData path, which differs only by JobQueryType. That path first sets up
 * CaptureUtil and builds a fresh RecoveryCatalogManager in _rcManager. It then reads job rows,
 * removes duplicates, reads and parses each job's messages, and submits the results. Every read
 * goes through a wrapper that either replays recorded data or queries the catalog and, in capture
 * mode, records the reply, so InitializeCaptureUtil must run before any wrapper.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using CAP = Selrifen.Capture.CaptureUtil;
using ProcessAttribute = Selrifen.ManagedAPI.PluginAttribute;

namespace OracleRman
{
	[Plugin("Oracle RMAN", "9.0", "ORACLE", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>", NoFactory = false)]
	public class Plugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection
	{
		/// <summary>
		/// Replaced at the start of each collection run. The live branch of
		/// GetJobMessagesWithCapture reads it, so it must be set before that method runs.
		/// </summary>
		private RecoveryCatalogManager _rcManager = null;

		#region plugin properties

		[PluginProperty(Description = "Catalog host")]
		public string CatalogHost { get; set; }
		[PluginProperty(Description = "Recovery Catalog")]
		public string RecoveryCatalog { get; set; }
		[PluginProperty(Description = "Recovery user name")]
		public string RecoveryUser { get; set; }

		[PluginProperty(Description = "Recovery password", IsPassword = true)]
		public string RecoveryPassword { get; set; }
        
		[PluginProperty(Description = "Oracle Listener Port", Default = "1521", IsHidden = true)]
        public string OracleListenerPort { get; set; }
        
		[PluginProperty(Description = "Schema Owner" ,Default = "" , IsHidden = true)]
		public string SchemaOwner { get; set; }

		[PluginProperty(Description = "Target database instances", IsHidden = true)]
		public string TargetDatabaseInstances { get; set; }

		/// <summary>
		/// Only Capture and Playback set a flag in InitializeCaptureUtil. Any other value,
		/// including the default None, leaves the flag unset.
		/// </summary>
		[PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
		public Capture CaptureMode { get; set; }

		/// <summary>
		/// Kept as text. The strategy turns on only when this equals "true" in any letter case, and
		/// null or any other text leaves it off.
		/// </summary>
		[PluginProperty(Description = "Nonzero archive jobs always success", Default = "false", IsHidden = true)]
		public string nonZeroArchiveJobsAlwaysSuccess { get; set; }

		/// <summary>
		/// Passed to BackupJobHelper.GetBackupJobs, which runs only on the completed-jobs path.
		/// </summary>
		[PluginProperty(Description = "Backup Job Events", Default = BackupJobEventsSelection.DefaultAll, IsHidden = true)]
		public BackupJobEventsSelection BackupJobEvents { get; set; }

		/// <summary>
		/// Capture files live in the repository's working directory. The cast throws if Repository
		/// is not a SelrifenDataContext.
		/// </summary>
		private string CapturePathActual { get => ((SelrifenDataContext)Repository).WorkingDir; }
		#endregion

		#region public interface
		/// <summary>
		/// Entry point called by Collection Service via plugin DLL
		/// </summary>
		public void CollectBackupLog()
		{
			Logger.LogInfo($"RMAN managed plugin entry point, CollectBackupLog");

			CollectBackupData(JobQueryType.Completed);
		}

		public void CollectInProgressJobs()
		{
			Logger.LogInfo($"RMAN managed plugin entry point, CollectInProgressJobs");

			CollectBackupData(JobQueryType.InProgress);
		}

		public void TestConnection()
		{
			// Builds its own manager with the Completed query type and leaves _rcManager
			// untouched.
			RecoveryCatalogManager rcMgr = new RecoveryCatalogManager(CatalogHost, OracleListenerPort, RecoveryCatalog, SchemaOwner, RecoveryUser, RecoveryPassword, TargetDatabaseInstances, JobQueryType.Completed);

			try
			{
				Logger.LogInfo($"RMAN: Testing backup connection");
				
				rcMgr.TestConnection();
				Logger.LogDomInfo($"RNAN: Backup test connection successful");

			}
			catch (Exception e)
			{
				Logger.LogDomError(e.Message);
				throw e;
			}
		}

		/// <summary>
		/// Returns the same build string that InitializeCaptureUtil records as the capture plugin
		/// version.
		/// </summary>
		public string GetBuildFromManagedPlugin() => "26E34708";
		#endregion

		#region private methods
		/// <summary>
		/// The collection method for backup jobs
		/// </summary>
		private void CollectBackupData(JobQueryType jobQueryType)
		{

			// Must come first, because both capture wrappers below read the capture flag and
			// directory set here.
			InitializeCaptureUtil();

			_rcManager = new RecoveryCatalogManager(CatalogHost, OracleListenerPort, RecoveryCatalog, SchemaOwner, RecoveryUser, RecoveryPassword, TargetDatabaseInstances, jobQueryType);

			var backupJobData = GetBackupJobDataWithCapture(CaptureData.JobDataTag, jobQueryType);
			// The count is taken before deduplication so the difference can be logged. For
			// example, 12 fetched and 10 kept logs 2 skipped.
			var fetchedJobDataCount = backupJobData.Count;
			// Deduplicating before the message loop means each job's messages are fetched and
			// parsed only once.
			backupJobData = DeduplicateBackupJobData(backupJobData);

			Logger.LogInfo("{0} job records fetched from Recovery Catalog", fetchedJobDataCount);
			if (backupJobData.Count != fetchedJobDataCount)
			{
				Logger.LogInfo("RMAN: skipped {0} duplicate job records before fetching job messages", fetchedJobDataCount - backupJobData.Count);
			}

			var allMessageData = new List<MessageData>();

			foreach (var jobData in backupJobData)
			{

				// In playback the keys are not used: each call reads the next recorded message
				// record. Jobs must therefore come in the same order as when the capture was made.
				var parser = new LogParser(GetJobMessagesWithCapture(CaptureData.MessageDataTag, jobData.DbKey, jobData.RcRmanStatusJobKey, jobQueryType), jobData);

				parser.Parse();

				allMessageData.AddRange(parser.GetServerEventMessageData());

			}

			var serverEvents = new List<ServerEvent>();

			foreach (var messageData in allMessageData)
			{
				// Each parsed message becomes one server event, with times in the plugin's
				// TimeZone.
				serverEvents.Add(BackupJobHelper.CreateServerEventFromMessageData(messageData, TimeZone));
			}


			// On the completed path the strategy runs before submission, so its changes to events
			// and jobs are what get submitted.
			if (jobQueryType == JobQueryType.Completed)
			{
				var backupJobs = BackupJobHelper.GetBackupJobs(backupJobData, TimeZone, CatalogHost, BackupJobEvents);
				var nonZeroArchiveJobsAlwaysSuccessStrategy = new Strategies.NonZeroArchiveJobsAlwaysSuccessStrategy(nonZeroArchiveJobsAlwaysSuccess);
				nonZeroArchiveJobsAlwaysSuccessStrategy.Execute(backupJobs, serverEvents);

				Repository.SubmitServerEvents(serverEvents);
				Repository.SubmitBackupJobs(backupJobs);

				// Only completed runs set the computed latest completion date, and only after the
				// jobs are submitted.
				Repository.SetComputedLatestCompletionDate(StartDate, EndDate, null);
			}
			else
			{
				// The in-progress path skips the archive strategy, the events limit and the
				// completion date.
				Repository.SubmitServerEvents(serverEvents);

				var inProgressBackupJobs = BackupJobHelper.GetInProgressBackupJobs(backupJobData, TimeZone);

				Repository.SubmitInProgressBackupJobs(inProgressBackupJobs);
			}
		}

		/// <summary>
		/// The capture name follows the query type, so completed and in-progress recordings stay
		/// separate. PlayingBack is checked before Capturing, so playback wins when both apply.
		/// </summary>
		private List<string> GetJobMessagesWithCapture(string tag, decimal dbKey, decimal jobKey, JobQueryType jobQueryType)
		{
			var captureName = jobQueryType == JobQueryType.Completed ? CaptureData.CompletedJobsCapture : CaptureData.InProgressJobsCapture;

			var messages = new List<string>();
			if (CaptureUtil.Get(captureName).PlayingBack(tag))
			{
				messages = CaptureUtil.Get(captureName).DataContractDeserializeObject<string[]>(CaptureUtil.Get(captureName).ReadPlayback(tag)).ToList();
			}
			else
			{
				// Not playing back.
				messages = _rcManager.GetJobMessages(dbKey, jobKey);

				// If capturing, write it out.
				if (CaptureUtil.Get(captureName).Capturing(tag))
				{
					// Records exactly what the live query returned, including an empty list.
					CaptureUtil.Get(captureName).WriteCapture(tag, CaptureUtil.Get(captureName).DataContractSerializeObject(messages));
				}
			}
			return messages;
		}

		private List<BackupJobData> GetBackupJobDataWithCapture(string tag, JobQueryType jobQueryType)
		{
			var captureName = jobQueryType == JobQueryType.Completed ? CaptureData.CompletedJobsCapture : CaptureData.InProgressJobsCapture;

			var backJobData = new List<BackupJobData>();

			// Playback skips CheckServerProperties, so a replay runs without catalog credentials.
			if (CaptureUtil.Get(captureName).PlayingBack(tag))
			{
				backJobData = ReadBackupJobPlaybackSkippingEmptyCaptures(captureName, tag);
			}
			else
			{
				// Not playing back.
				CheckServerProperties();
				// StartDate and EndDate are treated as UTC and converted to the plugin's local
				// TimeZone for the catalog query. For example, 10:00 UTC at UTC+2 becomes 12:00.
				DateTime startLocal = TimeZoneInfo.ConvertTimeFromUtc(StartDate, TimeZone);
				DateTime endLocal = TimeZoneInfo.ConvertTimeFromUtc(EndDate, TimeZone);

				backJobData = _rcManager.GetBackupJobData(startLocal, endLocal);

				if (CaptureUtil.Get(captureName).Capturing(tag))
				{
					CaptureUtil.Get(captureName).WriteCapture(tag, CaptureUtil.Get(captureName).DataContractSerializeObject(backJobData));
				}
			}
			return backJobData;
		}

		/// <summary>
		/// Reads successive records under the tag until one holds at least one job. Records [], []
		/// and then 3 jobs log two skips and return the 3 jobs. When records run out, it returns an
		/// empty list instead of throwing.
		/// </summary>
		private List<BackupJobData> ReadBackupJobPlaybackSkippingEmptyCaptures(string captureName, string tag)
		{
			while (true)
			{
				try
				{
					var backupJobData = CaptureUtil.Get(captureName)
						.DataContractDeserializeObject<BackupJobData[]>(CaptureUtil.Get(captureName).ReadPlayback(tag))
						.ToList();

					if (backupJobData.Count > 0)
					{
						return backupJobData;
					}

					Logger.LogInfo("RMAN playback: skipping empty {0} record in {1}.", tag, captureName);
				}
				catch (NoMoreRecordsToPlaybackException)
				{
					Logger.LogInfo("RMAN playback: no non-empty {0} records found in {1}.", tag, captureName);
					return new List<BackupJobData>();
				}
			}
		}

		/// <summary>
		/// Keeps the first row for each DbKey, RcRmanStatusJobKey and DbId triple and preserves the
		/// input order. Two rows keyed 1:5:77 leave only the first.
		/// </summary>
		private List<BackupJobData> DeduplicateBackupJobData(IEnumerable<BackupJobData> backupJobData)
		{
			var deduplicated = new List<BackupJobData>();
			var seenJobs = new HashSet<string>();

			foreach (var jobData in backupJobData)
			{
				var jobKey = string.Format("{0}:{1}:{2}", jobData.DbKey, jobData.RcRmanStatusJobKey, jobData.DbId);
				if (seenJobs.Add(jobKey))
				{
					deduplicated.Add(jobData);
				}
			}

			return deduplicated;
		}

		/// <summary>
		/// Raise Exceptions in case of empty needed properties.
		/// </summary>
		private void CheckServerProperties()
		{
			// Only these three properties are checked, in this order, so only the first empty one
			// is reported.
			if (string.IsNullOrEmpty(RecoveryCatalog))
			{
				throw new CollectBackupException("'Recovery database' server property is empty");
			}
			if (string.IsNullOrEmpty(RecoveryUser))
			{
				throw new CollectBackupException("'Recovery user name' server property is empty");
			}
			if (string.IsNullOrEmpty(RecoveryPassword))
			{
				throw new CollectBackupException("'Recovery password' server property is empty");
			}
		}

		private void InitializeCaptureUtil()
		{
			var captureFlag = "";

			// There is no default branch, so any other mode keeps the initial flag.
			switch (CaptureMode)
			{
				case Capture.Capture:
					captureFlag = "capture";
					Logger.LogDomInfo("Plugin is running in 'capture' mode");
					break;
				case Capture.Playback:
					captureFlag = "playback";
					Logger.LogDomInfo("Plugin is running in 'playback' mode");
					break;
			}


			// Version, directory and flag are set on CaptureUtil before any capture instance is
			// used.
			CaptureUtil.SetPluginVersion("Oracle RMAN", "26E34708");
			CaptureUtil.SetCaptureDirectory(CapturePathActual);
			CaptureUtil.SetCaptureFlag(captureFlag);

			// CAP is an alias of CaptureUtil. This turns on grouped writes for the instance Get()
			// returns when called without a name.
			CAP.Get().GroupWritesInTransactions(true);

		}

		#endregion
	}
}
