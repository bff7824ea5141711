/*
 * Builds BackupJob records for one storage server from its clusters, protected paths, protection
 * policies, replication restore points and snapshots. These are read either live from the REST API
 * (CollectBackupData) or from files saved earlier by WriteCapture (PlaybackCapture). Both readers
 * first fill the path and policy lookups, because each AddJob overload resolves its record's
 * protected path and policy there and throws if either is absent. Jobs, the latest completion date
 * and clients live in instance fields and are never cleared, so repeated collection adds to, or
 * replaces keys in, the same dictionary. GetClients and GetLatestCompletionDate report on whatever
 * has been collected so far.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace VAST
{
	class BackupDataCollector
	{
		private RequestManager _requestManager;
		private string _serverName;
		/// <summary>
		/// Jobs keyed by restore point or snapshot id as a string; both collection methods return
		/// this same dictionary object.
		/// </summary>
		private Dictionary<string, BackupJob> _backupJobs;

		/// <summary>
		/// Inclusive window used by CollectBackupData only and compared with UTC dates;
		/// PlaybackCapture ignores it. Left at its default, EndTime is DateTime.MinValue, so
		/// records are skipped as later than EndTime and no job is collected.
		/// </summary>
		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }
		/// <summary>
		/// sw_version of the first cluster returned, set by both collection methods.
		/// </summary>
		public string Version { get; set; }


		public BackupDataCollector(string serverName)
		{
			_backupJobs = new Dictionary<string, BackupJob>();
			// Starts at the minimum so that any real completion time of the first added job
			// replaces it.
			_latestCompletionDate = DateTime.MinValue.ToUniversalTime();
			_clients = new Dictionary<string, Selrifen.ManagedAPI.Client>();
			_requestManager = new RequestManager(serverName);
			_serverName = serverName;
		}

		public BackupDataCollector(string serverName, string userName, string password)
		{
			_backupJobs = new Dictionary<string, BackupJob>();
			_latestCompletionDate = DateTime.MinValue.ToUniversalTime();
			_clients = new Dictionary<string, Selrifen.ManagedAPI.Client>();
			_requestManager = new RequestManager(serverName, userName, password);
			// Only this constructor authenticates; the one-argument constructor leaves the request
			// manager unauthenticated. A refused login (no access token) fails here.
			if (!_requestManager.Authenticate())
				throw new ApplicationException("Authentication to " + serverName + " failed: HTTP " + (int)_requestManager.statusCode + ".");
			_serverName = serverName;
		}

		/// <summary>
		/// Values double as indexes into BackupLevels, so its entries must stay in this order.
		/// </summary>
		public enum BackupLevel
		{
			LevelFull = 0,
			LevelCopy = 1,
			LevelIncremental = 2,
			LevelReplication = 3,
			LevelDifferential = 4,
			LevelUnknown = 5,
			LevelRestore = 6
		}

		/// <summary>
		/// All entries carry LevelCode -1; for example BackupLevel.LevelRestore is 6, so
		/// BackupLevelNameMap["restore"] is the seventh entry.
		/// </summary>
		private static readonly List<Selrifen.ManagedAPI.Level> BackupLevels = new List<Selrifen.ManagedAPI.Level> {
			new Selrifen.ManagedAPI.Level() { LevelCode = -1, LevelName = "full", CanonicalName = "Full" },
			new Selrifen.ManagedAPI.Level() { LevelCode = -1, LevelName = "copy", CanonicalName = "Copy" },
			new Selrifen.ManagedAPI.Level() { LevelCode = -1, LevelName = "incremental", CanonicalName = "Incremental" },
			new Selrifen.ManagedAPI.Level() { LevelCode = -1, LevelName = "replication", CanonicalName = "Replication Write" },
			new Selrifen.ManagedAPI.Level() { LevelCode = -1, LevelName = "differential", CanonicalName = "Differential" },
			new Selrifen.ManagedAPI.Level() { LevelCode = -1, LevelName = "Unknown", CanonicalName = "Unknown" },
			new Selrifen.ManagedAPI.Level() { LevelCode = -1, LevelName = "restore", CanonicalName = "Restore" }
		};

		/// <summary>
		/// Maps a policy's clone_type to CanonicalType; any other clone_type makes the AddJob
		/// lookups throw KeyNotFoundException.
		/// </summary>
		private static readonly IDictionary<string, string> CanonicalTypeMappings = new Dictionary<string, string>
		{
			{ "NATIVE_REPLICATION", "VAST" },
			{ "LOCAL", "VAST" },
			{ "CLOUD_REPLICATION", "Cloud" },
		};

		/// <summary>
		/// Keys repeat each entry's LevelName, so the snapshot path can look up "incremental" and
		/// read CanonicalName "Incremental".
		/// </summary>
		public static readonly Dictionary<String, Selrifen.ManagedAPI.Level> BackupLevelNameMap = new Dictionary<String, Selrifen.ManagedAPI.Level>()
		{
			{ "Unknown", BackupLevels[(int)BackupLevel.LevelUnknown]},
			{ "full", BackupLevels[(int)BackupLevel.LevelFull]},
			{ "copy", BackupLevels[(int)BackupLevel.LevelCopy]},
			{ "differential", BackupLevels[(int)BackupLevel.LevelDifferential]},
			{ "incremental", BackupLevels[(int)BackupLevel.LevelIncremental]},
			{ "replication", BackupLevels[(int)BackupLevel.LevelReplication]},
			{ "restore", BackupLevels[(int)BackupLevel.LevelRestore]},
		};

		/// <summary>
		/// Shared by WriteCapture and PlaybackCapture so a saved capture directory is read back
		/// under the same names.
		/// </summary>
		public static string clustersFileName = "clusters.txt";
		public static string protectedpathsFileName = "protectedpaths.txt";
		public static string protectionpoliciesFileName = "protectionpolicies.txt";
		public static string restorepointsFileName = "restorepoints.txt";
		public static string snapshotsFileName = "snapshots.txt";
		public static string fullLevelName = "full";
		public static string incrementalLevelName = "incremental";
		public static string replication = "replication";
		public static string Unknown = "Unknown";
		/// <summary>
		/// Canonical levels for replication roles; repWrite equals the CanonicalName of the
		/// replication entry in BackupLevels.
		/// </summary>
		private string repRead = "Replication Read";
		private string repWrite = "Replication Write";
		/// <summary>
		/// Protected paths by id, filled before restore points are read because AddJob resolves
		/// stream_index here.
		/// </summary>
		private Dictionary<int, ProtectedPath> idToProtectedPath = new Dictionary<int, ProtectedPath>();
		/// <summary>
		/// Protected paths by source_dir, then by protection policy id, since one directory can be
		/// protected under several policies; a later path with the same pair replaces the earlier
		/// one.
		/// </summary>
		private Dictionary<string, Dictionary<int, ProtectedPath>> pathToProtectedPath = new Dictionary<string, Dictionary<int, ProtectedPath>>();
		/// <summary>
		/// Policies by id, the source of retention frames and clone_type for every job.
		/// </summary>
		private Dictionary<int, ProtectionPolicy> idToProtectionPolicy = new Dictionary<int, ProtectionPolicy>();
		private DateTime _latestCompletionDate;
		private Dictionary<string, Selrifen.ManagedAPI.Client> _clients;

		/// <summary>
		/// Builds one job from a completed replication restore point whose endTime the caller has
		/// already converted to UTC. The stream_index must name a loaded protected path and that
		/// path's policy must be loaded, otherwise the dictionary lookups throw.
		/// </summary>
		private void AddJob(Restorepoint restorepoint, DateTime endTime)
		{
			ProtectedPath path = idToProtectedPath[restorepoint.stream_index];
			ProtectionPolicy policy = idToProtectionPolicy[path.protection_policy_id];
			BackupJob job = new BackupJob
			{
				Key = restorepoint.id.ToString(),
				Description = restorepoint.name,
				ClientName = _serverName,
				TargetName = path.source_dir,
				GroupName = restorepoint.stream_name,
				LevelName = "Replication ",
				PolicyName = path.protection_policy_name,
				ScheduleName = path.protection_policy_name,
				ByteCount = restorepoint.physical_size,
				StartDate = SelrifenUtils.ToSelrifenDate(TimeZoneInfo.ConvertTimeToUtc(restorepoint.created)),
			};
			job.GroupDate = job.StartDate;
			job.GroupSession = restorepoint.id.ToString();
			// StartDate was converted to UTC from restorepoint.created and endTime arrives already
			// converted, so both sides share the same basis before subtracting.
			job.JobDuration = SelrifenUtils.ToSelrifenDate(endTime) - job.StartDate;
			job.GroupDuration = job.JobDuration;
			// Only Destination and Source roles complete LevelName and set CanonicalLevel; any
			// other role leaves LevelName as "Replication " and CanonicalLevel unset.
			switch (path.role)
			{
				case "Destination":
					job.CanonicalLevel = repWrite;
					job.LevelName += path.role;
					break;
				case "Source":
					job.CanonicalLevel = repRead;
					job.LevelName += path.role;
					break;
			}
			job.LevelCode = -1;
			// Expiration comes from the first retention frame's KeepLocal only. No frames, no
			// match, an unparsable count or a unit other than d, h or m leaves ExpirationDate
			// unset. Example: duration 7 with measure d gives the UTC creation time plus 7 days.
			if (policy.frames.Count > 0)
			{
				var frame = policy.frames.FirstOrDefault();
				var retentionMatchResult = Constants.retentionTime.Match(frame.KeepLocal);
				if (retentionMatchResult != null && retentionMatchResult.Success)
				{
					var duration = 0;
					var units = retentionMatchResult.Groups["measure"].Value.Trim();
					if (int.TryParse(retentionMatchResult.Groups["duration"].Value.Trim(), out duration))
					{
						switch (units)
						{
							case "d":
								job.ExpirationDate = SelrifenUtils.ToSelrifenDate(TimeZoneInfo.ConvertTimeToUtc(restorepoint.created).AddDays(duration));
								break;
							case "h":
								job.ExpirationDate = SelrifenUtils.ToSelrifenDate(TimeZoneInfo.ConvertTimeToUtc(restorepoint.created).AddHours(duration));
								break;
							case "m":
								job.ExpirationDate = SelrifenUtils.ToSelrifenDate(TimeZoneInfo.ConvertTimeToUtc(restorepoint.created).AddMinutes(duration));
								break;
						};
					}
				}
			}
			job.ProprietaryType = policy.clone_type;
			// Throws KeyNotFoundException for a clone_type outside CanonicalTypeMappings.
			job.CanonicalType = CanonicalTypeMappings[job.ProprietaryType];

			BackupEvent _event = new BackupEvent();
			_event.EventDate = job.StartDate;
			_event.MessageText = "Replication " + restorepoint.state;
			// Case-insensitive, so "complete" also counts as success; any other state records one
			// backup-software error on the job.
			if (string.Compare(restorepoint.state, "COMPLETE", true) == 0)
			{
				_event.ErrorCount = 0;
				_event.ErrorSet = 0;
			}
			else
			{
				_event.ErrorCount = 1;
				_event.ErrorSet = (int)ErrorSet.BACKUP_SOFTWARE_ERROR;
			}

			job.BackupEvent.Add(_event);
			// Indexer assignment, not Add: a record whose id was already collected replaces the
			// earlier job instead of throwing.
			_backupJobs[job.Key] = job;
			// Keeps the maximum endTime over all jobs added, exposed by GetLatestCompletionDate.
			if (endTime > _latestCompletionDate)
			{
				_latestCompletionDate = endTime;
			}
		}

		/// <summary>
		/// Builds one job from a snapshot the caller has already matched to its protected path; the
		/// snapshot's protection_policy_id must be non-null and loaded in idToProtectionPolicy.
		/// </summary>
		private void AddJob(Snapshot snapshot, string trimedPath, ProtectedPath path, DateTime endTime)
		{
			ProtectionPolicy policy = idToProtectionPolicy[snapshot.protection_policy_id.Value];

			BackupJob job = new BackupJob
			{
				Key = snapshot.id.ToString(),
				Description = snapshot.name,
				ClientName = _serverName,
				TargetName = path.source_dir,
				GroupName = path.name,
				LevelName = "Replication ",
				PolicyName = snapshot.protection_policy,
				ScheduleName = snapshot.protection_policy,
				StartDate = SelrifenUtils.ToSelrifenDate(TimeZoneInfo.ConvertTimeToUtc(snapshot.created)),
			};
			job.GroupDate = job.StartDate;
			job.GroupSession = snapshot.id.ToString();
			job.GroupDuration = job.JobDuration;
			// Destination snapshots become replication writes and Local ones become incremental
			// backups via BackupLevelNameMap; other roles keep LevelName "Replication " with no
			// CanonicalLevel.
			switch (path.role)
			{
				case "Destination":
					job.CanonicalLevel = repWrite;
					job.LevelName += path.role;
					break;
				case "Local":
					job.LevelName = incrementalLevelName;
					job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
					break;
			}
			job.LevelCode = -1;
			// Unlike restore points, expiration is taken straight from the snapshot rather than
			// from policy frames.
			job.ExpirationDate = SelrifenUtils.ToSelrifenDate(TimeZoneInfo.ConvertTimeToUtc(snapshot.expiration_time));
			job.ProprietaryType = policy.clone_type;
			job.CanonicalType = CanonicalTypeMappings[job.ProprietaryType];

			BackupEvent _event = new BackupEvent();
			long jobDate = job.StartDate.Value;
			_event.EventDate = jobDate;
			_event.MessageText = "Job " + snapshot.state;
			// Exact, case-sensitive match, unlike the restore point state check.
			if (snapshot.state == "SUCCEED")
			{
				_event.ErrorCount = 0;
				_event.ErrorSet = 0;
			}
			else
			{
				_event.ErrorCount = 1;
				_event.ErrorSet = (int)ErrorSet.BACKUP_SOFTWARE_ERROR;
			}

			job.BackupEvent.Add(_event);
			_backupJobs[job.Key] = job;
			if (endTime > _latestCompletionDate)
			{
				_latestCompletionDate = endTime;
			}
		}

		/// <summary>
		/// Requests run in a fixed order: clusters first, then paths and policies to fill the
		/// lookups, then restore points and snapshots that depend on them. An empty cluster list
		/// makes FirstOrDefault return null, and reading sw_version then throws.
		/// </summary>
		public Dictionary<string, BackupJob> CollectBackupData()
		{
			string uri = "/api/clusters/";
			var clusters = _requestManager.ExecuteGetRequest<List<Cluster>>(uri);
			Version = clusters.FirstOrDefault().sw_version;

			uri = "/api/protectedpaths/";
			foreach (ProtectedPath protectedpath in _requestManager.ExecuteGetRequest<List<ProtectedPath>>(uri))
			{
				idToProtectedPath[protectedpath.id] = protectedpath;
				if (!pathToProtectedPath.ContainsKey(protectedpath.source_dir))
				{
					pathToProtectedPath[protectedpath.source_dir] = new Dictionary<int, ProtectedPath>();
				}
				pathToProtectedPath[protectedpath.source_dir][protectedpath.protection_policy_id] = protectedpath;
			}

			uri = "/api/protectionpolicies/";
			foreach (ProtectionPolicy policy in _requestManager.ExecuteGetRequest<List<ProtectionPolicy>>(uri))
			{
				idToProtectionPolicy[policy.id] = policy;
			}

			uri = "/api/replicationrestorepoints/";
			foreach (Restorepoint restorepoint in _requestManager.ExecuteGetRequest<List<Restorepoint>>(uri))
			{
				// Only completed restore points are considered; other states are neither added nor
				// used to stop the loop.
				if (string.Compare(restorepoint.state, "COMPLETE", true) == 0)
				{
					// Completion is the later of upload finish and start, in UTC: start 10:00 and
					// finish 10:30 give 10:30, while a finish not after the start falls back to
					// the start.
					DateTime jobCompletionDate = restorepoint.upload_finish_time > restorepoint.upload_start_time ? TimeZoneInfo.ConvertTimeToUtc(restorepoint.upload_finish_time) : TimeZoneInfo.ConvertTimeToUtc(restorepoint.upload_start_time);
					// The first record before StartTime stops the whole loop, not just that
					// record, while records after EndTime are skipped. Later records are therefore
					// dropped even if in range; this works only when the API returns records
					// ordered accordingly.
					if (jobCompletionDate < StartTime)
					{
						break;
					}
					if (jobCompletionDate > EndTime)
					{
						continue;
					}
					AddJob(restorepoint, jobCompletionDate);
				}
			}

			uri = "/api/snapshots/";
			foreach (Snapshot snapshot in _requestManager.ExecuteGetRequest<List<Snapshot>>(uri))
			{
				DateTime jobCompletionDate = TimeZoneInfo.ConvertTimeToUtc(snapshot.created);
				// Same early stop and skip as for restore points, applied here to the snapshot's
				// creation time.
				if (jobCompletionDate < StartTime)
				{
					break;
				}
				if (jobCompletionDate > EndTime)
				{
					continue;
				}
				// Snapshots without a protection policy produce no job.
				if (snapshot.protection_policy_id != null)
				{
					// Trailing slashes are dropped so "/data/a/" matches a protected source_dir
					// "/data/a"; a path and policy pair that is not loaded throws
					// KeyNotFoundException.
					string trimedPath = snapshot.path.TrimEnd('/');
					var path = pathToProtectedPath[trimedPath][snapshot.protection_policy_id.Value];
					// Source-side snapshots are left out, so only Destination, Local and other
					// roles reach AddJob.
					if (path.role == "Source")
					{
						continue;
					}
					AddJob(snapshot, trimedPath, path, jobCompletionDate);
				}
			}
			return _backupJobs;
		}

		/// <summary>
		/// Saves the raw JSON of the same five endpoints for later PlaybackCapture, one file per
		/// endpoint, each overwritten when a response is written.
		/// </summary>
		public void WriteCapture(string path)
		{
			string filePath = Path.Combine(path, clustersFileName);
			string uri = "/api/clusters/";
			string jsonResponse = _requestManager.ExecuteGetRequest(uri);
			// An empty response writes nothing and leaves any earlier file of that name in place.
			if (!string.IsNullOrEmpty(jsonResponse))
			{
				using (StreamWriter sw = new StreamWriter(filePath, false))
				{
					// PlaybackCapture reads just the first line of each file, so the JSON must fit
					// on one line; only CRLF pairs are removed here.
					sw.WriteLine(jsonResponse.Replace("\r\n", ""));
				}
			}

			filePath = Path.Combine(path, protectedpathsFileName);
			uri = "/api/protectedpaths/";
			jsonResponse = _requestManager.ExecuteGetRequest(uri);
			if (!string.IsNullOrEmpty(jsonResponse))
			{
				using (StreamWriter sw = new StreamWriter(filePath, false))
				{
					sw.WriteLine(jsonResponse.Replace("\r\n", ""));
				}
			};

			filePath = Path.Combine(path, protectionpoliciesFileName);
			uri = "/api/protectionpolicies/";
			jsonResponse = _requestManager.ExecuteGetRequest(uri);
			if (!string.IsNullOrEmpty(jsonResponse))
			{
				using (StreamWriter sw = new StreamWriter(filePath, false))
				{
					sw.WriteLine(jsonResponse.Replace("\r\n", ""));
				}
			}

			filePath = Path.Combine(path, restorepointsFileName);
			uri = "/api/replicationrestorepoints/";
			jsonResponse = _requestManager.ExecuteGetRequest(uri);
			if (!string.IsNullOrEmpty(jsonResponse))
			{
				using (StreamWriter sw = new StreamWriter(filePath, false))
				{
					sw.WriteLine(jsonResponse.Replace("\r\n", ""));
				}
			}

			filePath = Path.Combine(path, snapshotsFileName);
			uri = "/api/snapshots/";
			jsonResponse = _requestManager.ExecuteGetRequest(uri);
			if (!string.IsNullOrEmpty(jsonResponse))
			{
				using (StreamWriter sw = new StreamWriter(filePath, false))
				{
					sw.WriteLine(jsonResponse.Replace("\r\n", ""));
				}
			}
		}

		/// <summary>
		/// Replays a directory written by WriteCapture through the same lookups and AddJob
		/// overloads as CollectBackupData, but with no StartTime or EndTime window. Every completed
		/// restore point and every policy-bearing, non-Source snapshot becomes a job. Each file
		/// must exist, or StreamReader throws FileNotFoundException.
		/// </summary>
		public Dictionary<string, BackupJob> PlaybackCapture(string path)
		{
			string filePath = Path.Combine(path, clustersFileName);
			string line = string.Empty;
			using (StreamReader sr = new StreamReader(filePath))
			{
				// Only the first line is parsed, matching the single line WriteCapture writes.
				line = sr.ReadLine();
				var clusters = _requestManager.ParseJson<List<Cluster>>(line);
				Version = clusters.FirstOrDefault().sw_version;
			}

			filePath = Path.Combine(path, protectedpathsFileName);
			using (StreamReader sr = new StreamReader(filePath))
			{
				line = sr.ReadLine();
				foreach (ProtectedPath protectedpath in _requestManager.ParseJson<List<ProtectedPath>>(line))
				{
					idToProtectedPath[protectedpath.id] = protectedpath;
					if (!pathToProtectedPath.ContainsKey(protectedpath.source_dir))
					{
						pathToProtectedPath[protectedpath.source_dir] = new Dictionary<int, ProtectedPath>();
					}
					pathToProtectedPath[protectedpath.source_dir][protectedpath.protection_policy_id] = protectedpath;
				}
			}

			filePath = Path.Combine(path, protectionpoliciesFileName);
			using (StreamReader sr = new StreamReader(filePath))
			{
				line = sr.ReadLine();
				foreach (ProtectionPolicy policy in _requestManager.ParseJson<List<ProtectionPolicy>>(line))
				{
					idToProtectionPolicy[policy.id] = policy;
				}
			}

			filePath = Path.Combine(path, restorepointsFileName);
			using (StreamReader sr = new StreamReader(filePath))
			{
				line = sr.ReadLine();
				foreach (Restorepoint restorepoint in _requestManager.ParseJson<List<Restorepoint>>(line))
				{
					DateTime jobCompletionDate = restorepoint.upload_finish_time > restorepoint.upload_start_time ? TimeZoneInfo.ConvertTimeToUtc(restorepoint.upload_finish_time) : TimeZoneInfo.ConvertTimeToUtc(restorepoint.upload_start_time);
					if (string.Compare(restorepoint.state, "COMPLETE", true) == 0)
					{
						AddJob(restorepoint, jobCompletionDate);
					}
				}
			}

			filePath = Path.Combine(path, snapshotsFileName);
			using (StreamReader sr = new StreamReader(filePath))
			{
				line = sr.ReadLine();
				foreach (Snapshot snapshot in _requestManager.ParseJson<List<Snapshot>>(line))
				{
					DateTime jobCompletionDate = TimeZoneInfo.ConvertTimeToUtc(snapshot.created);
					if (snapshot.protection_policy_id != null)
					{
						string trimedPath = snapshot.path.TrimEnd('/');
						var protectedPath = pathToProtectedPath[trimedPath][snapshot.protection_policy_id.Value];
						if (protectedPath.role == "Source")
						{
							continue;
						}
						AddJob(snapshot, trimedPath, protectedPath, jobCompletionDate);
					}
				}
			}
			return _backupJobs;
		}

		/// <summary>
		/// Stays at DateTime.MinValue in UTC until a job is added.
		/// </summary>
		public DateTime GetLatestCompletionDate()
		{
			return _latestCompletionDate;
		}

		/// <summary>
		/// Adds one client per distinct ClientName among collected jobs, keeping clients from
		/// earlier calls. Both AddJob overloads set ClientName to the server name, so at most one
		/// client exists, described by whichever job is enumerated first. With no jobs, the result
		/// is an empty list.
		/// </summary>
		public List<Selrifen.ManagedAPI.Client> GetClients()
		{
			foreach (var job in _backupJobs.Values)
			{
				if (!_clients.ContainsKey(job.ClientName))
				{
					var client = new Selrifen.ManagedAPI.Client();
					client.ClientName = job.ClientName;
					client.ClientDescription = job.Description;
					_clients.Add(job.ClientName, client);
				}
			}
			return _clients.Values.ToList();
		}
	}
}
