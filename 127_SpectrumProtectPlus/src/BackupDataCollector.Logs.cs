/*
 * Turns a session's log entries into backup events and attaches each one either to the session's
 * parent job or to per-VM child jobs cloned from it. SQL sessions that are not at the replication
 * level are handed to CollectSqlLogs. For every other session, a message that names a VM goes to a
 * child job keyed by that name, which is created the first time the name appears. A message that
 * only mentions a known VM fills in that child's size and level. Any other message goes to the
 * parent, and while no child exists it may also set the parent's size, target, client and level.
 * At the end, any children replace the parent in _backupJobs.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SpectrumProtectPlus
{
  internal partial class BackupDataCollector
  {
    /// <summary>
    /// Error set given, together with an ErrorCount of 1, to events whose VM name came from the
    /// backupVM1 or backupVM2 pattern rather than from backupVM.
    /// </summary>
    private const long SkippedVmErrorSet = 2;

    /// <summary>
    /// The session.id indexer needs an existing entry in _backupJobs. Each item of lgs must expose
    /// a "logs" collection whose entries carry a "message" string.
    /// </summary>
    private void CollectLogs(List<dynamic> lgs, Session session)
    {
      BackupJob backupJob = _backupJobs[session.id];
      if (session.subType == "sql" && backupJob.LevelName != BackupDataCollector.replication)
      {
        Logger.LogInfo("CollectLogs: Getting SqlLogs");
        this.CollectSqlLogs(lgs, session);
        Logger.LogInfo("CollectLogs: Finished SqlLogs");
      }
      else
      {
        // Maps a VM name to its cloned job and to the date of the most recent event processed for
        // it.
        Dictionary<string, ChildJob> dictionary = new Dictionary<string, ChildJob>();
        foreach (dynamic lg in lgs)
        {
          foreach (dynamic id in lg["logs"])
          {
            string logMessage = (string) id["message"];
            Logger.LogInfo("CollectLogs: Checking the LogMessage: " + logMessage);
            // The version is taken from the first matching message and is not looked for again
            // once set.
            if (string.IsNullOrWhiteSpace(this.Version))
            {
              Match match = BackupDataCollector.SPPlusVersion.Match(logMessage);
              if (match != null && match.Success)
              {
                Logger.LogInfo("CollectLogs: Getting Version from Log");
                this.Version = match.Groups["version"].Value.Trim();
                Logger.LogInfo("CollectLogs: Finished to collect Version from Log");
              }
            }
            Logger.LogInfo("CollectLogs: Creating BackupEvent from Log");
            BackupEvent backupEvent = this.CreateBackupEvent(id);
            string messageName = this.GetLogField(id, "messageName");
            string logField = string.Empty;
            // messageParams is used as the VM name only for INCREMENTAL_BACKUP_VM messages; for
            // other messages the name must come from the message text.
            if (messageName == "INCREMENTAL_BACKUP_VM")
              logField = this.GetLogField(id, "messageParams");
            Logger.LogInfo("CollectLogs: Getting VmName: " + logField);
            // -1 when the marker is absent, which rules out the substring branch below.
            int findValueIndex = logMessage.IndexOf(BackupDataCollector.findValue);
            Match match1 = null;
            // The VM patterns are tried only when neither messageParams nor the marker gave a
            // name; otherwise match1 stays null.
            if (string.IsNullOrWhiteSpace(logField) && findValueIndex < 0)
            {
              match1 = BackupDataCollector.backupVM.Match(logMessage);
              if (match1 == null || !match1.Success)
              {
                match1 = BackupDataCollector.backupVM1.Match(logMessage);
                if (match1 != null && match1.Success)
                {
                  backupEvent.ErrorCount = 1L;
                  backupEvent.ErrorSet = SkippedVmErrorSet;
                }
                else
                {
                  match1 = BackupDataCollector.backupVM2.Match(logMessage);
                  if (match1 != null && match1.Success)
                  {
                    backupEvent.ErrorCount = 1L;
                    backupEvent.ErrorSet = SkippedVmErrorSet;
                  }
                }
              }
            }
            // && binds tighter than ||, so the pattern route counts only when match1 exists and
            // succeeded.
            if (!string.IsNullOrWhiteSpace(logField) || findValueIndex >= 0 || match1 != null && match1.Success)
            {
              if (string.IsNullOrWhiteSpace(logField))
                logField = findValueIndex >= 0 ? logMessage.Substring(findValueIndex + BackupDataCollector.findValue.Length + 1) : match1.Groups["client"].Value;

              BackupJob vmJob = null;
              // The first event seen for a VM clones the parent job with that event's date; later
              // events reuse the same child.
              if (!dictionary.ContainsKey(logField))
              {
                Logger.LogInfo("CollectLogs: Cloning BackupJob to add for the VM: " + logField);
                vmJob = this.CloneBackupJob(backupJob, logField, messageName, backupEvent.EventDate);
                ChildJob childJob = new ChildJob();
                childJob.EndDate = backupEvent.EventDate;
                childJob.Job = vmJob;
                dictionary.Add(logField, childJob);
              }
              else
              {
                vmJob = dictionary[logField].Job;
                // EndDate follows the processing order, so it ends as the date of the last event
                // handled for this VM.
                dictionary[logField].EndDate = backupEvent.EventDate;
              }
              vmJob.BackupEvent.Add(backupEvent);
            }
            else
            {
              bool addToParent = true;
              // A message with no VM name is given to the first child whose key occurs in the
              // text, and the loop stops there, so one event is never added to two jobs.
              foreach (string key in dictionary.Keys)
              {
                Logger.LogInfo("CollectLogs: Checking the Backupjob key: " + key);
                if (logMessage.Contains(key))
                {
                  addToParent = false;
                  dictionary[key].EndDate = backupEvent.EventDate;
                  BackupJob job = dictionary[key].Job;
                  // The size is set at most once per child; mediaSize is tried first and
                  // mediaSize1 only if it fails.
                  if (!job.ByteCount.HasValue)
                  {
                    Match match2 = BackupDataCollector.mediaSize.Match(logMessage);
                    if (match2 == null || !match2.Success)
                      match2 = BackupDataCollector.mediaSize1.Match(logMessage);
                    if (match2 != null && match2.Success)
                    {
                      long result = 0;
                      if (SelrifenUtils.TryParseFileSize(match2.Groups["mediasize"].Value, match2.Groups["measure"].Value, out result))
                        job.ByteCount = result;
                    }
                  }
                  // The level is refined only while it is still the default. The parent is also
                  // updated if it has no level yet, so it ends with the same level as its first
                  // refined child.
                  if (job.LevelName == this.defaultLevelName)
                  {
                    Logger.LogInfo("CollectLogs: Job.LevelName matches with the default");
                    Match match2 = BackupDataCollector.backupLevel.Match(logMessage);
                    if (match2 != null && match2.Success)
                    {
                      job.LevelName = match2.Groups["level"].Value;
                      job.LevelCode = BackupDataCollector.BackupLevelNameMap[job.LevelName].LevelCode;
                      job.CanonicalLevel = BackupDataCollector.BackupLevelNameMap[job.LevelName].CanonicalName;
                      if (backupJob.LevelName == this.defaultLevelName)
                      {
                        Logger.LogInfo("CollectLogs: BJob.LevelName matches with the default, so update the parenjob");
                        backupJob.LevelName = match2.Groups["level"].Value;
                        backupJob.LevelCode = BackupDataCollector.BackupLevelNameMap[backupJob.LevelName].LevelCode;
                        backupJob.CanonicalLevel = BackupDataCollector.BackupLevelNameMap[backupJob.LevelName].CanonicalName;
                      }
                    }
                  }
                  job.BackupEvent.Add(backupEvent);
                  break;
                }
              }
              if (addToParent)
              {
                Logger.LogInfo("CollectLogs: Adding the Backupjob to the parent one");
                backupJob.BackupEvent.Add(backupEvent);
                // Parent-level parsing runs only until the first child job exists; after that,
                // unmatched messages are just added as events.
                if (dictionary.Count == 0)
                {
                  // The SQL size overwrites ByteCount, and the Oracle size below is then added to
                  // it.
                  match1 = BackupDataCollector.mediaSizeSql.Match(logMessage);
                  if (match1 != null && match1.Success)
                  {
                    long result = 0;
                    if (SelrifenUtils.TryParseFileSize(match1.Groups["mediasize"].Value, match1.Groups["measure"].Value, out result))
                      backupJob.ByteCount = result;
                  }
                  match1 = BackupDataCollector.mediaSizeOracle.Match(logMessage);
                  if (match1 != null && match1.Success)
                  {
                    double result = 0.0;
                    // The Oracle value is truncated when cast. For example, an existing 1000 plus
                    // a parsed 2.7 gives 1002.
                    if (double.TryParse(match1.Groups["mediasize"].Value, out result))
                    {
                      if (backupJob.ByteCount.HasValue)
                        backupJob.ByteCount += (long) result;
                      else
                        backupJob.ByteCount = (long) result;
                    }
                  }
                  match1 = BackupDataCollector.backupClientTarget.Match(logMessage);
                  if (match1 != null && match1.Success)
                  {
                    string target = match1.Groups["target"].Value;
                    // The target replaces TargetName while TargetName still equals the session
                    // subtype. Otherwise it is appended with no separator, so each further match
                    // lengthens the name.
                    if (backupJob.TargetName == session.subType)
                      backupJob.TargetName = target;
                    else
                      backupJob.TargetName += target;
                    string client = match1.Groups["client"].Value;
                    backupJob.ClientName = client.Trim();
                  }
                  else
                  {
                    // The replication source patterns are tried only when the client/target
                    // pattern fails.
                    match1 = BackupDataCollector.replicationSource.Match(logMessage);
                    if (match1 != null && match1.Success)
                    {
                      backupJob.ClientName = match1.Groups["client"].Value;
                    }
                    else
                    {
                      match1 = BackupDataCollector.replicationSource1.Match(logMessage);
                      if (match1 != null && match1.Success)
                        backupJob.ClientName = match1.Groups["client"].Value;
                    }
                  }
                  // A restore client match overrides any client name set above for this message.
                  match1 = BackupDataCollector.restoreClient.Match(logMessage);
                  if (match1 != null && match1.Success)
                  {
                    string restoreClientName = match1.Groups["client"].Value;
                    backupJob.ClientName = restoreClientName.Trim();
                  }
                  // The generic client pattern is used only as a fallback while no client has been
                  // found.
                  if (backupJob.ClientName == BackupDataCollector.noClient)
                  {
                    match1 = BackupDataCollector.backupClient.Match(logMessage);
                    if (match1 != null && match1.Success)
                      backupJob.ClientName = match1.Groups["client"].Value;
                  }
                  // For catalog targets, a catalog client match takes precedence over the client
                  // set earlier.
                  if (backupJob.TargetName == "catalog")
                  {
                    match1 = BackupDataCollector.catalogClient.Match(logMessage);
                    if (match1 != null && match1.Success)
                    {
                      string catalogClientName = match1.Groups["client"].Value;
                      backupJob.ClientName = catalogClientName.Trim();
                    }
                  }
                  // A replication size overwrites any size set above, including a summed Oracle
                  // value.
                  match1 = BackupDataCollector.mediaSizeReplication.Match(logMessage);
                  if (match1 != null && match1.Success)
                  {
                    long result = 0;
                    if (SelrifenUtils.TryParseFileSize(match1.Groups["mediasize"].Value, match1.Groups["measure"].Value, out result))
                      backupJob.ByteCount = result;
                  }
                  if (backupJob.LevelName == this.defaultLevelName)
                  {
                    // backupLevel2 is tried only when backupLevel1 fails.
                    match1 = BackupDataCollector.backupLevel1.Match(logMessage);
                    if (match1 == null || !match1.Success)
                      match1 = BackupDataCollector.backupLevel2.Match(logMessage);
                    if (match1 != null && match1.Success)
                    {
                      // Lowercased before lookup, unlike the child-level path above, so the
                      // map keys must match this casing.
                      backupJob.LevelName = match1.Groups["level"].Value.ToLower();
                      backupJob.LevelCode = BackupDataCollector.BackupLevelNameMap[backupJob.LevelName].LevelCode;
                      backupJob.CanonicalLevel = BackupDataCollector.BackupLevelNameMap[backupJob.LevelName].CanonicalName;
                    }
                  }
                }
              }
            }
          }
        }
        Logger.LogInfo(string.Format("CollectLogs: Collected {0} jobs before checking for vm backups", dictionary?.Count));
        // The parent is dropped only when children exist, so a session with no VM names keeps its
        // single parent job.
        if (dictionary.Count > 0)
          this._backupJobs.Remove(session.id);
        foreach (ChildJob childJob in dictionary?.Values)
        {
          BackupJob job = childJob.Job;
          // Duration runs from the child's start to the date of the last event processed for it.
          job.JobDuration = childJob.EndDate - childJob.Job.StartDate;
          this._backupJobs.Add(childJob.Job.Key, childJob.Job);
        }
        Logger.LogInfo(string.Format("CollectLogs: Collected {0} jobs after checking for vm backups", dictionary?.Count));
      }
    }
  }
}
