/*
 * Splits the log messages of one SQL backup session into per-client backup jobs. Each message
 * becomes a backup event, and its client is read from the text by two patterns or from a message
 * parameter. Per-client clones of the session's job collect their own events plus the media size,
 * target and level found in the messages. With more than one client, the clones replace the
 * session's job in _backupJobs; otherwise the single clone's details are copied back onto that
 * job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Selrifen.ManagedAPI;

namespace SpectrumProtectPlus
{
    internal partial class BackupDataCollector
    {

        /// <summary>
        /// Expects _backupJobs to already hold a job under session.id, and each item of lgs to
        /// expose a "logs" collection whose entries carry a "message".
        /// </summary>
        private void CollectSqlLogs(List<dynamic> lgs, Session session)
        {
            // Shared template: clones are built from it, and its level and client name are also
            // updated in place.
            BackupJob job = _backupJobs[session.id];
            // Events per client name, held apart until all logs are read so they can be sorted by
            // date at the end.
            Dictionary<string, List<BackupEvent>> ees = new Dictionary<string, List<BackupEvent>>();
            // One clone per distinct client name, created on the first message that names that
            // client.
            Dictionary<string, BackupJob> jbs = new Dictionary<string, BackupJob>();
            BackupEvent be;
            string log, client;
            Match match = null, m;
            BackupJob clone;
            long mediaSize;
            string targetName;

            foreach (dynamic statuses in lgs)
            {
                foreach (dynamic status in statuses["logs"])
                {
                    log = status["message"];
                    // Version comes from the first message that matches SPPlusVersion and is not
                    // overwritten afterwards.
                    if (string.IsNullOrWhiteSpace(Version))
                    {
                        m = SPPlusVersion.Match(log);
                        if (m != null && m.Success)
                        {
                            Version = m.Groups["version"].Value.Trim();
                        }
                    }
                    be = CreateBackupEvent(status);


                    client = string.Empty;
                    match = null;
                    match = sqlServer.Match(log);
                    // The first pattern counts only when the message begins with '['; otherwise
                    // the second pattern is tried.
                    if (match != null && match.Success && log.IndexOf('[') == 0)
                    {
                        client = match.Groups["client"].Value;
                    }
                    else
                    {
                        match = sqlServer1.Match(log);
                        if (match != null && match.Success)
                        {
                            client = match.Groups["client"].Value;

                        }
                    }

                    if (string.IsNullOrWhiteSpace(client))
                    {
                        // Last resort: the field at index 7 of the message parameters.
                        client = GetLogField(status, "messageParams", 7);
                    }

                    if (!string.IsNullOrWhiteSpace(client))
                    {
                        clone = null;


                        if (!jbs.ContainsKey(client))
                        {
                            // Seeded from the first message seen for this client in input order,
                            // not date order.
                            clone = CloneBackupJob(job, client, GetLogField(status, "messageName"), be.EventDate);
                            jbs.Add(client, clone);
                        }
                        else
                        {
                            clone = jbs[client];
                        }

                        match = mediaSizeSql.Match(log);
                        if (match != null && match.Success)
                        {
                            mediaSize = 0;
                            // Each matching message overwrites ByteCount, so the last parsed size
                            // wins; a failed parse leaves it as it was.
                            if (SelrifenUtils.TryParseFileSize(match.Groups["mediasize"].Value, match.Groups["measure"].Value, out mediaSize))
                            {
                                clone.ByteCount = mediaSize;
                            }
                        }

                        match = backupClientTarget.Match(log);
                        if (match != null && match.Success)
                        {
                             targetName = match.Groups["target"].Value;

                             // The first target replaces the placeholder equal to session.subType;
                             // later ones are appended with no separator, e.g. "db1" then "db2"
                             // gives "db1db2".
                             if (clone.TargetName == session.subType)
                                 clone.TargetName = targetName;
                             else
                                 clone.TargetName += targetName;
                        }

                        // Each clone takes its level from the first message that matches
                        // backupLevel; the shared job takes that level too if it still has the
                        // default.
                        if (clone.LevelName == defaultLevelName)
                        {
                            match = backupLevel.Match(log);
                            if (match != null && match.Success)
                            {
                                clone.LevelName = match.Groups["level"].Value;
                                clone.LevelCode = BackupLevelNameMap[clone.LevelName].LevelCode;
                                clone.CanonicalLevel = BackupLevelNameMap[clone.LevelName].CanonicalName;

                                if (job.LevelName == defaultLevelName)
                                {
                                    job.LevelName = match.Groups["level"].Value;
                                    job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
                                    job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
                                }
                            }
                        }

                        if (!ees.ContainsKey(client))
                        {
                            ees[client] = new List<BackupEvent>();
                        }

                        ees[client].Add(be);

                    } 
                    else
                    {
                        // Messages with no client go straight onto the shared job, which may take
                        // its client name from a replication pattern while it still has noClient.
                        if (job.ClientName == noClient)
                        {
                            match = replicationSource.Match(log);
                            if (match != null && match.Success)
                            { 
                                job.ClientName = match.Groups["client"].Value;
                            }
                            else
                            {
                                match = replicationSource1.Match(log);
                                if (match != null && match.Success)
                                {
                                    job.ClientName = match.Groups["client"].Value;
                                }
                            }
                        }

                        job.BackupEvent.Add(be);

                    }
                    

                }
            }

            // With two or more clients, the shared job is dropped and each clone is stored under
            // its own Key with only its own events.
            if (jbs.Count > 1)
            {
                _backupJobs.Remove(session.id);

                foreach (BackupJob j in jbs.Values)
                {
                    string key = j.ClientName;

                    // Events are numbered from 1 in date order, separately for each client.
                    List<BackupEvent> lst = ees[key].OrderBy(je => je.EventDate).ToList();

                    long ordinal = 0;
                    foreach (BackupEvent evt in lst)
                    {
                        evt.Ordinal = ++ordinal;
                        // Duration ends as the largest gap from the start date; e.g. start 40 and
                        // events at 50, 100, 200 give 10, then 60, then 160.
                        j.JobDuration = (j.JobDuration.HasValue) ? Math.Max((long)j.JobDuration, (long)(evt.EventDate - j.StartDate)) : (evt.EventDate - j.StartDate);
                        evt.BackupJob = j;
                        j.BackupEvent.Add(evt);
                    }

                    _backupJobs.Add(j.Key, j);
                }
            }
            else
            {
                // Runs at most once; with no client found, nothing changes and the shared job
                // keeps the events added to it directly.
                foreach (BackupJob j in jbs.Values)
                {
                    job.ClientName = j.ClientName;
                    job.TargetName = j.TargetName;
                    job.ByteCount = j.ByteCount;
                    List<BackupEvent> lst = ees[j.ClientName].OrderBy(je => je.EventDate).ToList();
                    long ordinal = 0;
                    foreach (BackupEvent evt in lst)
                    {
                        evt.Ordinal = ++ordinal;
                        job.JobDuration = (j.JobDuration.HasValue) ? Math.Max((long)j.JobDuration, (long)(evt.EventDate - j.StartDate)) : (evt.EventDate - j.StartDate);
                        // Events move onto the shared job, which stays in _backupJobs under
                        // session.id.
                        evt.BackupJob = job;
                        job.BackupEvent.Add(evt);
                    }
                }

            }

        }

 

    }

}
