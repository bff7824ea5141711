/*
 * When switched on, demotes listed RMAN error events on archivelog-level jobs to informational
 * ones, along with their related Oracle errors. It then clears the job's errors if the job wrote
 * bytes. For each such job it scans both the run-wide server event list and the job's own
 * BackupEvent list. A related Oracle code is demoted only when a listed RMAN code matched in the
 * same list.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;
using System.Linq;

namespace OracleRman.Strategies
{
	class NonZeroArchiveJobsAlwaysSuccessStrategy
	{

		private bool active;

		public NonZeroArchiveJobsAlwaysSuccessStrategy(string strActive)
		{
			// Null and any text other than "true", in any letter case, leave the strategy off.
			this.active = strActive != null && strActive.ToLower().CompareTo("true") == 0;
		}

		/// <summary>
		/// Maps each RMAN code to the Oracle codes that are demoted with it. RMAN-8139 has none, so
		/// only that code itself is demoted.
		/// </summary>
		private static Dictionary<string, string[]> RMANIgnoredErrorsByOracleRelated = new Dictionary<string, string[]> {
				 {"RMAN-6820", new string [] { "ORA-17629", "ORA-17627" } }
				,{"RMAN-8139", new string [] { } }
		};
		internal void Execute(List<BackupJob> backupJobs, List<ServerEvent> backupJobEvents)
		{
			if (!this.active)
			{
				return;
			}

			Logger.LogDomInfo("RMAN: NonZeroArchiveJobsAlwaysSuccessStrategy is activated");
			// Only jobs whose nullable LevelCode equals the archivelog level are examined.
			long? levelArchiveLog = BackupJobHelper.LevelDict["archivelog"].LevelCode;
			for (int i = 0; i < backupJobs.Count; i++)
			{
				var backupJob = backupJobs[i];
				if (backupJob.LevelCode == levelArchiveLog)
				{
					var modify = false;

					foreach (var ignored in RMANIgnoredErrorsByOracleRelated.Keys)
					{
						// The query is lazy, so Any on the next line runs before any demotion.
						// Demoted events gain the _info suffix and a zero count, so the run-wide
						// list matches only for the first archivelog job that reaches them.
						var events = backupJobEvents.Where(jobEvent => jobEvent.ProprietaryErrorCode != null && jobEvent.ErrorCount > 0 && jobEvent.ProprietaryErrorCode.CompareTo(ignored) == 0);
						var apply = events != null && events.Any();
						foreach (var rmanEvent in events)
						{
							errorDemonition(rmanEvent);
							if (!modify)
							{
								modify = true;
							}
						}

						if (apply)
						{
							var oracleToBeIgnored = RMANIgnoredErrorsByOracleRelated[ignored];
							if (oracleToBeIgnored != null && oracleToBeIgnored.Length != 0)
							{
								// Contains needs an exact match, so codes that already carry the
								// _info suffix are skipped.
								var events2 = backupJobEvents
									     .Where(jobEvent => jobEvent.ProprietaryErrorCode != null && jobEvent.ErrorCount > 0 && oracleToBeIgnored.Contains(jobEvent.ProprietaryErrorCode));
								foreach (var rmanEvent in events2)
								{
									errorDemonition(rmanEvent);
									if (!modify)
									{
										modify = true;
									}
								}
							}
						}
					}

					foreach (var ignored in RMANIgnoredErrorsByOracleRelated.Keys)
					{
						// The same pass repeated over the job's own events. For later archivelog
						// jobs this pass alone can set modify.
						var events = backupJob.BackupEvent.Where(jobEvent => jobEvent.ProprietaryErrorCode != null && jobEvent.ErrorCount > 0 && jobEvent.ProprietaryErrorCode.CompareTo(ignored) == 0);
						var apply = events != null && events.Any();
						foreach (var rmanEvent in events)
						{
							errorDemonition(rmanEvent);
							if (!modify)
							{
								modify = true;
							}
						}
						if (apply)
						{
							var oracleToBeIgnored = RMANIgnoredErrorsByOracleRelated[ignored];
							if (oracleToBeIgnored != null && oracleToBeIgnored.Length != 0)
							{
								var events2 = backupJob.BackupEvent
									     .Where(jobEvent => jobEvent.ProprietaryErrorCode != null && jobEvent.ErrorCount > 0 && oracleToBeIgnored.Contains(jobEvent.ProprietaryErrorCode));
								foreach (var rmanEvent in events2)
								{
									errorDemonition(rmanEvent);
									if (!modify)
									{
										modify = true;
									}
								}
							}
						}
					}

					if (modify)
					{
						// first condition !=null:
						if (backupJob.ByteCount > 0 && backupJob.ErrorCount != null && backupJob.ErrorCount > 0)
						{
							backupJob.ErrorCount = 0;
							backupJob.ErrorSet = 0;
							// update the job...
							backupJobs[i] = backupJob;
						}
					}
				}
			}
		}

		/// <summary>
		/// Zeroes the error set and count and appends _info to a non-empty code, so RMAN-6820
		/// becomes RMAN-6820_info and no longer matches the list.
		/// </summary>
		private static void errorDemonition(ServerEvent serverEvent)
		{
			serverEvent.ErrorSet = 0;
			serverEvent.ErrorCount = 0;
			if (serverEvent.ProprietaryErrorCode != null && serverEvent.ProprietaryErrorCode.Length > 0)
			{
				serverEvent.ProprietaryErrorCode = serverEvent.ProprietaryErrorCode + "_info";
			}
		}

		/// <summary>
		/// Does the same demotion for a job's own BackupEvent entries.
		/// </summary>
		private static void errorDemonition(BackupEvent serverEvent)
		{
			serverEvent.ErrorSet = 0;
			serverEvent.ErrorCount = 0;
			if (serverEvent.ProprietaryErrorCode != null && serverEvent.ProprietaryErrorCode.Length > 0)
			{
				serverEvent.ProprietaryErrorCode = serverEvent.ProprietaryErrorCode + "_info";
			}
		}
	}
}
