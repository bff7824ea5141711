/*
 * Converts the "sessions" array of a parsed job-sessions payload into Session objects and
 * BackupJob records. Each session that is not running has its timing, link and storage workflow
 * fields copied. It is kept when it falls inside the collection window or playback is on. A kept
 * session is appended to the caller's list, registered in the shared _backupJobs map, and may
 * advance _latestCompletionDate.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using Microsoft.Win32;

using Selrifen;
using Selrifen.ManagedAPI;

namespace SpectrumProtectPlus
{
    partial class BackupDataCollector
    {
		/// <summary>
		/// Turns each finished session that falls inside the collection window, or any when isPlayback
		/// is set, into a Session added to sessions and a backup record keyed by session id.
		/// </summary>
		private void CollectSessions(dynamic jobsessions, ProtectionJob job, ref List<Session> sessions, bool isPlayback = false)
		{
			foreach (dynamic session in jobsessions["sessions"])
			{
				// The comparison ignores case, so "running" or "Running" is also skipped.
				if (String.Compare(session["status"], "RUNNING", true) == 0) //do not insert if running
				{
					continue;
				}

				Session newSession = new Session();

				newSession.id = session["id"];
				newSession.subType = session["subType"];
				newSession.start = Convert.ToInt64(session["start"]);
				newSession.end = Convert.ToInt64(session["end"]);
				newSession.duration = Convert.ToInt64(session["duration"]);
				newSession.expirationTime = Convert.ToInt64(session["expirationTime"]);
				try
				{
					// If several storage workflows are listed, each overwrites the previous one,
					// so the last one wins.
					foreach (dynamic storageworkflow in session["policySnapshot"]["spec"]["storageworkflow"])
					{
						newSession.storageworkflowId = storageworkflow["id"];
						newSession.storageworkflowName = storageworkflow["name"];
						newSession.storageworkflowHref = storageworkflow["href"];
					}
				}
				catch (Exception) // Some data collected does not contain the policy snapshot and storage workflow
				{
				}

				// These links are read without a guard, unlike the policy snapshot above.
				newSession.statistics = session["links"]["statistics"]["href"];
				newSession.log = session["links"]["log"]["href"];
				newSession.csv = session["links"]["csv"]["href"];

				// && binds tighter than ||, so playback skips the window check entirely; both
				// window bounds are inclusive.
				if (isPlayback || newSession.start >= StartTime && newSession.end <= EndTime)
				{
					sessions.Add(newSession);
					BackupJob backup = new BackupJob();
					backup.Key = newSession.id;
					// A replication sub-policy type takes precedence; otherwise type "recovery"
					// maps to "restore", and anything else gets defaultLevelName.
					backup.LevelName = String.Compare(session["subPolicyType"], replication, true) == 0 ? replication : session["type"] == "recovery" ? "restore" : defaultLevelName;
					backup.LevelCode = BackupLevelNameMap[backup.LevelName].LevelCode;
					backup.CanonicalLevel = BackupLevelNameMap[backup.LevelName].CanonicalName;
					backup.Description = job.description;
					backup.ClientName = noClient;
					backup.TargetName = job.subType;
					backup.StartDate = newSession.start;
					backup.ExpirationDate = newSession.expirationTime;
					backup.JobDuration = newSession.duration;
					backup.GroupDate = newSession.start;
					backup.GroupDuration = backup.JobDuration;
					backup.GroupName = job.name;
					backup.GroupSession = newSession.id;
					backup.PolicyName = newSession.storageworkflowName;
					backup.ProprietaryType = "Disk";
					backup.CanonicalType = "Disk";

					// A repeated session id keeps its first BackupJob, though the session itself
					// is still added to the list above.
					if (!_backupJobs.ContainsKey(backup.Key))
					{
						_backupJobs.Add(backup.Key, backup);
					}

					// Completion is start plus duration, so start 1000 with duration 500 gives
					// 1500 before conversion.
					DateTime completion = SelrifenUtils.FromSelrifenDate(newSession.start + newSession.duration);
					if (completion > _latestCompletionDate)
					{
						Logger.LogInfo("Updating LCD (latestcompletiondate) to: {0}", completion);
						_latestCompletionDate = completion;
					}
				}
			}
		}
    }
}
