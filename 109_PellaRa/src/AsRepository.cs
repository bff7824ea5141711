/*
 * Mines backup history from a DbLinq data context over the PellaRa job, job map, session and log
 * tables, and turns it into Selrifen backup jobs, media operations and server events. MineData
 * fills the shared dictionaries in a fixed order. It first loads the job records in the date
 * window and their master jobs, then builds one backup job per session row. It then replays log
 * records per job through a small state machine that attaches each message to the current session
 * or to a per-client default job, and finally supplies defaults for whatever is still missing.
 * SubmitChanges streams the jobs and server events to a Selrifen repository, reports the window
 * MineData stored and clears all state, so it must come after MineData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DbLinq.Data.Linq;
using DbLinq.Vendor;
using Selrifen.ManagedAPI;

namespace PellaRa
{
    /// <summary>
    /// A data context whose table properties query the PellaRa tables; the mining methods keep
    /// their results in the instance fields below between MineData and SubmitChanges.
    /// </summary>
    public class AsRepository : SelrifenDataContext
    {
        /// <summary>
        /// Maps each selected job id to the job record that supplies its group fields: its master
        /// job when AsJobMap links it to one, otherwise the job itself. It holds the same keys as
        /// PellaRaJobs.
        /// </summary>
        Dictionary<int, AsJob> MasterJobs = new Dictionary<int, AsJob>();
        /// <summary>
        /// Selected job records keyed by Id; each one's SelrifenJobs dictionary collects the backup
        /// jobs built from sessions, log records and defaults, and is what EnumerateBackupJobs
        /// yields.
        /// </summary>
        Dictionary<int, AsJob> PellaRaJobs = new Dictionary<int, AsJob>();

        /// <summary>
        /// Window and retention policy stored by MineData; SubmitChanges reports the same window
        /// and GetBackupExpiration reads Expiration.
        /// </summary>
        private DateTime StartDate;
        private DateTime EndDate;
        private BackupExpiration Expiration;

        /// <summary>
        /// Server events built from log records of unselected jobs, in the order they were read;
        /// each event's Ordinal equals its index here.
        /// </summary>
        List<ServerEvent> serverEvents = new List<ServerEvent>();

        public void SubmitChanges(Selrifen.ManagedAPI.Repository repos)
        {
            
            // Both sequences are lazy iterators, so they are read during these calls; the Clear
            // calls below must stay after them or nothing would be submitted. Enumerating the jobs
            // also fills in missing level fields.
            repos.SubmitBackupJobs(this.EnumerateBackupJobs());
            repos.SubmitServerEvents(this.SelectServerEvents());

            repos.SetComputedLatestCompletionDate(StartDate, EndDate, null);
            // Clearing lets the same instance mine another window without carrying old jobs or
            // events over.
            MasterJobs.Clear();
            PellaRaJobs.Clear();
            serverEvents.Clear();
        }

        public void MineData(DateTime startDate, DateTime endDate, BackupExpiration expiration)
        {
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.Expiration = expiration;

            Selrifen.ManagedAPI.Logger.LogDomInfo("PellaRa: Selecting metadata for PellaRa jobs started between {0} and {1}", startDate, endDate);

            // Fills PellaRaJobs and MasterJobs, which every later step indexes by job id and
            // expects to contain that id.
            this.SelectJobMetadata(startDate, endDate);

            Logger.LogDomInfo("PellaRa: {0} PellaRa jobs selected", PellaRaJobs.Count);

            Logger.LogDomInfo("PellaRa: Creating Selrifen Jobs from asdb.dbo.astpses table with PellaRa sessions information");

            
            // Sessions go in before log records so that FindOrCreateJob completes these jobs
            // instead of creating them; the result is the number of session rows kept.
            int id = this.SelectJobsFromSessions(); 

            Selrifen.ManagedAPI.Logger.LogDomInfo("PellaRa: {0} Selrifen backup jobs created from sessions information", id);

            Selrifen.ManagedAPI.Logger.LogDomInfo("PellaRa: Retrieving jobs from PellaRa log table");

            this.SelectJobEvents(startDate, endDate);

            // Runs last because it supplies defaults for every field the previous steps left null.
            this.FillMissingPieces();
        }

        /// <summary>
        /// Completes each selected job. A job with no backup jobs yet gets one built from its own
        /// record; then every backup job gets dates, group span, level, target, counts, client and
        /// media operation kinds filled where they are absent. Level inheritance follows the
        /// dictionary's enumeration order within a job.
        /// </summary>
        private void FillMissingPieces()
        {
            int numBackupJobs = 0;
            int numMediaOperations = 0;

            foreach (AsJob job in PellaRaJobs.Values)
            {
                if (job.SelrifenJobs.Count == 0) // no sessions
                {
                    // Key is Id_No, e.g. job 12 with No 1 gives "12_1"; the group fields come from
                    // the job itself, not from MasterJobs.
                    var selrifenJob = new BackupJob() {
                        Key = job.Id.ToString() + "_" + job.No.ToString(),
                        Description = AsParser.GetDescription(job.Id, job.No),
                        GroupDate = SelrifenUtils.ToSelrifenDate(job.StartTime),
                        GroupDuration = SelrifenUtils.ToSelrifenDate(job.EndTime) - SelrifenUtils.ToSelrifenDate(job.StartTime),
                        GroupName = job.Comment.Trim(),
                        GroupSession = job.Id.ToString(),
                        GroupID = job.Id,
                        ErrorCount = 0,
                        ErrorSet = 0,
                    };

                    AsParser.ParseStatus(job.Status, job.Id, job.No, job.EndTime, selrifenJob);
                    AsParser.ParseBackupMethod(job, selrifenJob);
                    selrifenJob.Comment = job.Comment;
                    selrifenJob.ClientName = AsParser.ParseClient(job.JHostName);
                    // Restore jobs get no expiration; the level comparison ignores case.
                    selrifenJob.ExpirationDate = (String.Compare(selrifenJob.CanonicalLevel, "Restore", true) != 0) ? SelrifenUtils.ToSelrifenDate(this.GetBackupExpiration(job.StartTime)) : (long?)null;
                    job.SelrifenJobs[selrifenJob.Key] = selrifenJob;
                };

                BackupJob lastNotUnknownLevelJob = null;

                // ToArray takes a snapshot of the values before the loop changes the jobs.
                foreach (BackupJob bj in job.SelrifenJobs.Values.ToArray())
                {
                    // A missing start falls back to the job's start, and a missing duration runs
                    // from that start to the job's end.
                    bj.StartDate = bj.StartDate ?? SelrifenUtils.ToSelrifenDate(job.StartTime);
                    bj.JobDuration = bj.JobDuration ?? (SelrifenUtils.ToSelrifenDate(job.EndTime) - bj.StartDate);

                    // If the job runs longer than its recorded group span, the group is widened to
                    // the job's own start and duration; the comparison is false whenever either
                    // value is null.
                    if (bj.GroupDuration < bj.JobDuration && bj.GroupDuration.HasValue && bj.JobDuration.HasValue)
                    {
                        bj.GroupDate = bj.StartDate;
                        bj.GroupDuration = bj.JobDuration;
                    }

                    // Remembers the latest job in this pass that has a real level, so later
                    // Unknown or empty jobs copy it. Jobs before the first known level keep
                    // theirs, and EnumerateBackupJobs later replaces a null code or name with the
                    // first entry of AsParser.BackupLevels.
                    if (bj.LevelName != "Unknown" && !String.IsNullOrEmpty(bj.LevelName))
                        lastNotUnknownLevelJob = bj;

                    // Copy pertinent Level information in lastNotUnknownLevelJob into bj

                    if (lastNotUnknownLevelJob != null)
                        if (bj.LevelName == "Unknown" || String.IsNullOrEmpty(bj.LevelName))
                        {

                            Logger.LogDebug("PellaRa: Assigning global level name '" + bj.LevelName + "' to job " + bj.Description);

                            bj.LevelName = lastNotUnknownLevelJob.LevelName;
                            bj.LevelCode = lastNotUnknownLevelJob.LevelCode;
                            bj.CanonicalLevel = lastNotUnknownLevelJob.CanonicalLevel;                            
                        }

                    // Defaults: an unknown target becomes "?" and the queue time equals the start.
                    bj.TargetName = bj.TargetName ?? "?";
                    bj.QueuedDate = bj.QueuedDate ?? bj.StartDate;
                    // Null and negative counts become 0; the -1 given to default jobs in
                    // FilterDefaultSubJobs ends up here as 0.
                    bj.ByteCount = Math.Max(0, bj.ByteCount ?? 0);
                    bj.FileCount = Math.Max(0, bj.FileCount ?? 0);
                    // The client falls back to the job record's host name as stored, without
                    // ParseClient.
                    bj.ClientName = bj.ClientName ?? job.JHostName;

                    numBackupJobs++;

                    foreach (MediaOperation mediaOp in bj.MediaOps.Values)
                    {
                        // A media operation without a kind gets one derived from the backup job's
                        // level code.
                        mediaOp.Operation = mediaOp.Operation ?? AsParser.ParseMediaOperation(bj.LevelCode);
                        numMediaOperations++;
                    }
                }
            }

            Selrifen.ManagedAPI.Logger.LogDomInfo("PellaRa: Number of Backup Jobs generated: {0}", numBackupJobs);
            Selrifen.ManagedAPI.Logger.LogDomInfo("PellaRa: Number of Media Operations generated: {0}", numMediaOperations);
        }

        /// <summary>
        /// Numbers targets 1, 2, 3 in the order EnumerateBackupJobs yields jobs, one per backup
        /// job, so it also applies that method's level defaults.
        /// </summary>
        private IEnumerable<PartialTarget> EnumeratePartialTargets()
        {
            int id = 1;
            foreach (BackupJob job in EnumerateBackupJobs())
            {
                var partialTarget = new PartialTarget()
                {
                    JobKey = job.Key,
                    PartialTargetName = job.TargetName,
                    ID = id++
                };
                yield return partialTarget;
            }
        }

        /// <summary>
        /// Lazily yields every backup job of every selected job. As a side effect, a job with a
        /// null level code or name gets the first level of AsParser.BackupLevels, which overwrites
        /// all three level fields.
        /// </summary>
        private IEnumerable<BackupJob> EnumerateBackupJobs()
        {
            foreach (AsJob job in PellaRaJobs.Values)
            {
                foreach (BackupJob bj in job.SelrifenJobs.Values)
                {
                    if (bj.LevelCode == null || bj.LevelName == null)
                    {
                        var baseLevel = AsParser.BackupLevels[0];
                        bj.LevelCode = baseLevel.LevelCode;
                        bj.LevelName = baseLevel.LevelName;
                        bj.CanonicalLevel = baseLevel.CanonicalName;
                    }
                    yield return bj;
                }
            }
        }

        /// <summary>
        /// Builds one backup job for each row of the whole session table whose JobId was selected
        /// and stores it under that job; the group fields come from the master job. Returns the
        /// number of jobs built.
        /// </summary>
        private int SelectJobsFromSessions()
        {
            int numJobs = 0;

            foreach (AsSession session in this.AsSession)
            {
                // Rows of jobs outside the window are skipped; a kept JobId is also in MasterJobs,
                // since SelectJobMetadata adds every selected id there.
                if (!PellaRaJobs.ContainsKey(session.JobId))
                {
                    Logger.LogDebug("PellaRa: Session=" + session.Num + ", JobId=" + session.JobId + "discared because no corresponding job record found");
                    continue;
                }

                // Key is JobId_Num, e.g. job 12 session 3 gives "12_3", the same format
                // FindOrCreateJob builds from a log record, so log messages of that session reach
                // this object. Sizes are kilobytes times the long 1024L, e.g. 2048 KB becomes
                // 2097152 bytes in 64-bit arithmetic.
                var selrifenJob = new BackupJob()
                {
                    Key = session.JobId + "_" + session.Num,
                    Description = AsParser.GetDescription(session.Num, session.JobId),
                    GroupDate = SelrifenUtils.ToSelrifenDate(MasterJobs[session.JobId].StartTime),
                    GroupDuration = SelrifenUtils.ToSelrifenDate(MasterJobs[session.JobId].EndTime) - SelrifenUtils.ToSelrifenDate(MasterJobs[session.JobId].StartTime),
                    GroupName = MasterJobs[session.JobId].Comment.Trim(),
                    GroupSession = MasterJobs[session.JobId].Id.ToString(),
                    GroupID = MasterJobs[session.JobId].Id,
                    ByteCount = session.TotalKb * 1024L,
                    FileCount = session.TotalFiles,
                    ErrorCount = 0, 
                    ErrorSet = 0
                };

                // Status parsing comes before the media operation below, which copies the job's
                // start and duration as they stand after this call.
                AsParser.ParseStatus(session.Status, session.JobId, session.Num, session.EndTime, selrifenJob);
                selrifenJob.ExpirationDate = SelrifenUtils.ToSelrifenDate(this.GetBackupExpiration(session.StartTime));
                AsParser.ParseBackupMethod(session.Method, selrifenJob);

                selrifenJob.Comment = PellaRaJobs[session.JobId].Comment;

                selrifenJob.ClientName = AsParser.ParseClient(session.ClientName);
                AsParser.ParseTargetDir(session.TargetName, selrifenJob);

                // A tape volume is recorded as one write operation, keyed by its trimmed name,
                // only when a tape is named and the size on tape is nonzero.
                if (session.TapeName != null && session.SizeOnTapeKb != 0)
                {
                    string volName = session.TapeName.Trim();
                    selrifenJob.MediaOps[volName] = new MediaOperation()
                    {
                        ByteCount = session.SizeOnTapeKb * 1024L,
                        Duration = selrifenJob.JobDuration,
                        JobKey = selrifenJob.Key,
                        Operation = "W",
                        VolumeName = volName,
                        StartDate = selrifenJob.StartDate
                    };
                }


                PellaRaJobs[session.JobId].SelrifenJobs[selrifenJob.Key] = selrifenJob;

                this.LogDebugJob(selrifenJob, MasterJobs[session.JobId].Id, "assession (astpses)");
                
                numJobs++;
            }
            return numJobs;
        }

        /// <summary>
        /// Writes every field of a job on one debug line; placeholder 19 is the source tag, and
        /// missing dates appear as DateTime.MinValue.
        /// </summary>
        private void LogDebugJob(BackupJob j, int parentId, string source)
        {
            Logger.LogDebug("PellaRa: [{19}] JobKey='{0}', Description='{1}', ParentJobId='{2}', ByteCount='{3}', FileCount='{4}', StartDate = '{5}', Duration = '{6}', GroupDate='{7}', GroupDuration='{8}', GroupName='{9}', GroupSession='{10}', GroupID='{11}', ErrorCount='{12}', ErrorSet='{13}', ClientName='{14}', TargetName='{15}', LevelName='{16}', LevelCode='{17}', CanonicalLevel='{18}'", 
                    j.Key, 
                    j.Description,
                    parentId,
                    j.ByteCount,
                    j.FileCount,  
                    !j.StartDate.HasValue ? DateTime.MinValue : SelrifenUtils.FromSelrifenDate(j.StartDate.Value),
                    j.JobDuration,
                    !j.GroupDate.HasValue ? DateTime.MinValue : SelrifenUtils.FromSelrifenDate(j.GroupDate.Value),
                    j.GroupDuration, 
                    j.GroupName,
                    j.GroupSession,
                    j.GroupID,
                    j.ErrorCount,
                    j.ErrorSet,
                    j.ClientName,
                    j.TargetName,
                    j.LevelName,
                    j.LevelCode,
                    j.CanonicalLevel,
                    source);
        }

        /// <summary>
        /// Selects jobs whose EndTime lies in the half-open window [startDate, endDate), excluding
        /// Status 0 and Types 18 and 46, and maps each to itself in both dictionaries. It then
        /// groups the selected ids by their MastersLaveFlag in AsJobMap and points them at the job
        /// record whose Id equals that flag. For example, map rows (12, 5) and (13, 5) with job 5
        /// present make job 5 the master of 12 and 13.
        /// </summary>
        private void SelectJobMetadata(DateTime startDate, DateTime endDate)
        {
            foreach (var asjob in AsJob.Where(asjob => asjob.EndTime >= startDate && asjob.EndTime < endDate && asjob.Status != 0 && asjob.Type != 18 && asjob.Type != 46))
            {
                PellaRaJobs[asjob.Id] = asjob;
                MasterJobs[asjob.Id]   = asjob;
            }

            var masters = new Dictionary<int,List<int>>(); // MastersLaveFlag -> /PellaRaJobMap.JobId
            foreach (var jobmap in AsJobMap)
                if (PellaRaJobs.ContainsKey(jobmap.JobId))
                {
                    if (!masters.ContainsKey(jobmap.MastersLaveFlag))
                        masters[jobmap.MastersLaveFlag] = new List<int>();
                    masters[jobmap.MastersLaveFlag].Add(jobmap.JobId);
                }

            // Scans the whole job table, not only the window, so a master may lie outside it; ids
            // whose flag matches no job keep themselves as master.
            foreach (AsJob mjob in AsJob)
                if (masters.ContainsKey(mjob.Id))
                    foreach(int subjobId in masters[mjob.Id])
                        MasterJobs[subjobId] = mjob;
        }

        /// <summary>
        /// Turns a log record into a server event; AsParser.ParseError supplies the error count,
        /// error set and proprietary code.
        /// </summary>
        private void AddServerEvent(AsLog record)
        {
            var se = new ServerEvent();
            se.MessageText = record.MsgText;
            // Ordinal is the index the event is about to take in the list, starting at 0.
            se.Ordinal = serverEvents.Count;
            se.EventDate = SelrifenUtils.ToSelrifenDate(record.LogTime);
            int errSet,tpe;
            String perrorCode;
            AsParser.ParseError(record, out tpe, out errSet, out perrorCode);
            se.ErrorCount = tpe;
            se.ErrorSet = errSet;
            se.ProprietaryErrorCode = perrorCode;
            serverEvents.Add(se);
        }

        /// <summary>
        /// Lazy: the first log line appears when enumeration begins, and the count line only after
        /// the caller has read every event.
        /// </summary>
        IEnumerable<ServerEvent> SelectServerEvents()
        {
            Logger.LogDomInfo("PellaRa: Staging Server Events");

            foreach (ServerEvent se in serverEvents)
            {
                yield return se;
            }

            Logger.LogDomInfo("PellaRa: {0} Server events saved in repository", serverEvents.Count);
        }


        /// <summary>
        /// Returns null for SessId 0. Otherwise r.JobId must be in PellaRaJobs and MasterJobs.
        /// Fields that are already set are kept, so a job built from sessions is only completed
        /// here, never overwritten. The exceptions are Comment, client and method, which are set
        /// again on every call.
        /// </summary>
        BackupJob FindOrCreateJob(AsLog r)
        {
            if (r.SessId == 0)
                return null; // not a session event

            // Same JobId_SessId key as SelectJobsFromSessions, so a session job built there is
            // reused.
            string JobKey = r.JobId+"_"+r.SessId;
            if (!PellaRaJobs[r.JobId].SelrifenJobs.ContainsKey(JobKey)){
                PellaRaJobs[r.JobId].SelrifenJobs[JobKey] = new BackupJob();
            }

            var j = PellaRaJobs[r.JobId].SelrifenJobs[JobKey];
            j.Key = j.Key ?? JobKey;
            j.GroupID = j.GroupID ?? MasterJobs[r.JobId].Id;
            j.GroupName = j.GroupName ?? MasterJobs[r.JobId].Comment;
            j.GroupDate = j.GroupDate ?? SelrifenUtils.ToSelrifenDate(MasterJobs[r.JobId].StartTime);
            // When GroupDate was already set, the default span runs from that date to the master's
            // end.
            j.GroupDuration = j.GroupDuration ?? SelrifenUtils.ToSelrifenDate(MasterJobs[r.JobId].EndTime) - j.GroupDate;
            j.GroupSession = j.GroupSession ?? MasterJobs[r.JobId].Id.ToString();
            j.Description = j.Description ?? AsParser.GetDescription(r.SessId, r.JobId);
            j.StartDate = j.StartDate ?? SelrifenUtils.ToSelrifenDate(r.LogTime);
            j.QueuedDate = j.QueuedDate ?? j.StartDate;

            AsParser.UpdateClient(j, AsParser.ParseClient(r.AgentHost));

            j.Comment = PellaRaJobs[r.JobId].Comment;

            j.ErrorSet = j.ErrorSet ?? 0;
            j.ErrorCount = j.ErrorCount ?? 0;

            AsParser.ParseBackupMethod(PellaRaJobs[r.JobId], j);
            // For a Restore level the expiration is set to null even if it had a value; otherwise
            // an existing value is kept and only a missing one is computed from the record's time.
            j.ExpirationDate = (String.Compare(j.CanonicalLevel, "Restore", true) != 0) ? j.ExpirationDate ?? SelrifenUtils.ToSelrifenDate(this.GetBackupExpiration(r.LogTime)) : (long?)null;

            return j;
        }

        /// <summary>
        /// Replays every log record ordered by JobId, time and Id while keeping per-job state: the
        /// current session id and job, the last client seen, and flags. The flags decide whether a
        /// record belongs to the current session job, is held back for the next session, or goes to
        /// a per-client default job. Default jobs collect in defJobs and are merged into
        /// PellaRaJobs at the end by FilterDefaultJobs.
        /// </summary>
        private void SelectJobEvents(DateTime startDate, DateTime endDate)
        {
            BackupJob j = null;
            int sessionId = 0;
            int masterId = 0;
            string lastClient = "";
            // When true, records are outside a session and go to ProcessDefaultJob; when false
            // they are attached to j.
            bool loooking_for_summary = true;
            // True while System State messages are being held in hookedMessages for the next
            // session.
            bool looking_for_shwst2c = false;
            // Set by a Session Status line and lasts for one record only.
            bool looking_for2preextra = false;
            // Passed by ref to ProcessDefaultJob, which keeps it across records and across jobs.
            bool missedNodesVolumes = false;
            List<AsLog> hookedMessages = new List<AsLog>();

            Dictionary<int, Dictionary<String, BackupJob>> defJobs = new Dictionary<int, Dictionary<String, BackupJob>>();

            // The ordering keeps each job's records together and in time order, which the per-job
            // reset below relies on.
            foreach (AsLog r in AsLog.OrderBy(n => n.JobId).ThenBy(n => n.LogTime).ThenBy(n => n.Id))
            {
                // Records of unselected jobs become server events and do not touch the session
                // state.
                if (!PellaRaJobs.ContainsKey(r.JobId)) {
                    if (!MasterJobs.ContainsKey(r.JobId))
                        this.AddServerEvent(r);
                    continue;
                }

                // A blank line right after a Session Status line ends the current session.
                if (looking_for2preextra && !loooking_for_summary) {
                    if ((r.MsgText??"").Trim(new char[]{' ','\t','\r','\n'}) == "")
                        loooking_for_summary = true;
                }
                looking_for2preextra = false;

                // First record of a new job: log the previous job, then start with no session, no
                // client and records routed to default jobs.
                if (masterId != r.JobId)
                {
                    if (j != null)
                        this.LogDebugJob(j, MasterJobs[masterId].Id, "aslog");
                    masterId = r.JobId;
                    sessionId = 0;
                    lastClient = "";
                    j = null;
                    loooking_for_summary = true;
                }

                // A null client counts as empty, and only a change between two non-empty clients
                // counts as a client switch.
                String curclient = AsParser.ParseClient(r.AgentHost) ?? "";
                if (!String.IsNullOrEmpty(curclient)) {
                    if (!String.IsNullOrEmpty(lastClient) && curclient != lastClient) {
                        
                        // When the switch hits the current session and its job already holds
                        // errors, the job is split off to the previous client if it belongs to
                        // another client or has no real target yet.
                        if (r.SessId != 0 && r.SessId == sessionId && j != null)
                        if (j.ErrorCount > 0) {
                            // If job still looks like it has errors, and the client has changed while the agent is still sending errors 
                            // related to client A (which were deferred), so the change of client is spurious and initiated by jheavy imprecision

                            // Check if job has been already reused by another client or if it has not actually 
                            // corresponded to a session yet (SQL ARC_N messages)
                            if (j.ClientName != lastClient || String.IsNullOrEmpty(j.TargetName) || j.TargetName == "?")
                                this.RecreateErrorJob(j, masterId, lastClient);
                        }

                        // client change resets session (a Backup From message comes later)
                        sessionId = 0;
                        // Any client switch ends the session, so later records go to default jobs
                        // until a new session id appears.
                        loooking_for_summary = true;
                    }
                    lastClient = curclient;
                }

                // A new non-zero session id opens a session. FindOrCreateJob cannot return null
                // here because SessId is non-zero, and any held System State messages are attached
                // to this job, which ends the hold.
                if (r.SessId != 0 && r.SessId != sessionId)
                {
                    loooking_for_summary = false;
                    looking_for_shwst2c = false;    
                    sessionId = r.SessId;
                    if (j != null)
                        this.LogDebugJob(j, MasterJobs[masterId].Id, "aslog");
                    j = this.FindOrCreateJob(r);
                    if (hookedMessages.Count > 0)
                    {
                        Logger.LogDebug("PellaRa: Adding hooked messages to " + j.Description);
                        foreach (AsLog m in hookedMessages)
                        {
                            AsParser.AddJobEvent(m, j);
                        }
                        hookedMessages = new List<AsLog>();
                    }
                }

                if (!loooking_for_summary)
                {
                    // A Summary or Totals For line closes the session and is itself routed to a
                    // default job below.
                    if (r.MsgText.Contains("Summary") || r.MsgText.StartsWith("Totals For"))
                    {
                        loooking_for_summary = true;
                    }
                }

                if (!looking_for_shwst2c)
                {
                    // These System State notices, arriving without a session id while the current
                    // job's target is not System State, start holding records until the next
                    // session begins; the notice itself is the first record held.
                    if ((r.MsgText.StartsWith("Incremental/differential backup is not supported for System State Session", StringComparison.OrdinalIgnoreCase) ||
                         r.MsgText.StartsWith("Backup System State by using VSS", StringComparison.OrdinalIgnoreCase)) &&
                        (j != null && j.TargetName != "System State" && r.SessId == 0)
                        )
                    {
                        Logger.LogDebug("PellaRa: Starting System State backup messages hook");
                        looking_for_shwst2c = true;
                        loooking_for_summary = false;
                    }
                }

                if (!loooking_for_summary)
                    if (!looking_for_shwst2c)
                        AsParser.AddJobEvent(r, j);
                    else
                    {
                        Logger.LogDebug("PellaRa: Hooking message id " + r.Id + ": " + r.MsgText);
                        hookedMessages.Add(r);
                    }
                else
                    ProcessDefaultJob(defJobs, r, ref missedNodesVolumes);

                // Checked after routing, so it affects only the next record.
                if (r.MsgText.StartsWith("Session Status"))
                    looking_for2preextra = true;
            }
            // Runs once after all records, when every session job is known.
            this.FilterDefaultJobs(defJobs);
        }

        /// <summary>
        /// Splits an errored job that a client switch has reused. A copy keyed Key_client carries
        /// the job's group, level and error fields with no counts and target "?", and takes over
        /// every event not starting with ARC_N. The original then loses its start, duration, client
        /// and target and has its errors zeroed, so FillMissingPieces can default those fields
        /// later.
        /// </summary>
        private void RecreateErrorJob(BackupJob job, int jobid, string curclient)
        {
            Logger.LogDebug("PellaRa: " + job.Description + " is reused for another target because of error. Splitting...");
            BackupJob szombi = new BackupJob() {
                Key           = job.Key+"_"+curclient,
                ClientName    = curclient,
                ByteCount     = null,
                CanonicalLevel = job.CanonicalLevel,
                Comment       = job.Comment,
                Description   = job.Description,
                ErrorCount    = job.ErrorCount,
                ErrorSet      = job.ErrorSet,
                ExpirationDate = job.ExpirationDate,
                FileCount     = null,
                GroupDate     = job.GroupDate,
                GroupDuration = job.GroupDuration,
                GroupID       = job.GroupID,
                GroupName     = job.GroupName,
                GroupSession  = job.GroupSession,
                LevelCode     = job.LevelCode,
                LevelName     = job.LevelName,
                ScheduleName  = job.ScheduleName,
                TargetName    = "?",
                StartDate     = job.StartDate,
                QueuedDate    = job.StartDate,
                JobDuration   = job.JobDuration
            };
            // ToArray snapshots the events before they are reassigned to the copy.
            foreach (BackupEvent be in job.BackupEvent.ToArray()){
                if (!be.MessageText.StartsWith("ARC_N"))
                {
                    be.JobKey = szombi.Key;
                    be.BackupJob = szombi;
                    szombi.BackupEvent.Add(be);
                }
            }

            job.StartDate = null;
            job.JobDuration = null;
            job.ClientName = null;
            job.TargetName = null;
            job.ErrorSet = 0;
            job.ErrorCount = 0;

            PellaRaJobs[jobid].SelrifenJobs[szombi.Key] = szombi;

            this.LogDebugJob(szombi, MasterJobs[jobid].Id, "split");
        }

        /// <summary>
        /// Filters each job's default jobs separately.
        /// </summary>
        private void FilterDefaultJobs(Dictionary<int, Dictionary<String,BackupJob>> jobs)
        {
            foreach (int id in jobs.Keys.ToArray()){
                FilterDefaultSubJobs(jobs[id], id);
            }
        }
          
        /// <summary>
        /// Adds a default job to its job only when its error set is neither 0 nor
        /// BACKUP_GROUP_ERROR alone, and no existing job shares an error bit, the target name and
        /// the start date with it.
        /// </summary>
        private void FilterDefaultSubJobs(Dictionary<String,BackupJob> jobs, int jobid)
        {
            foreach (String key in jobs.Keys.ToArray()){
                if (jobs[key].ErrorSet == 0 || jobs[key].ErrorSet == (long)ErrorSet.BACKUP_GROUP_ERROR){
                    Logger.LogDebug("PellaRa: Discarding default job generated for " + jobid + " because it either has not errors or only has errorset BACKUP_GROUP_ERROR");
                    continue;
                }
                // The flag stays true when no existing job matches; a match sets it false and the
                // default job is skipped.
                bool errorAlreadyPresent = true;
                foreach (var j2 in PellaRaJobs[jobid].SelrifenJobs.Values)
                {
                    
                    if ((j2.ErrorSet & jobs[key].ErrorSet) != 0 && j2.TargetName == jobs[key].TargetName && j2.StartDate == jobs[key].StartDate)
                    {
                        errorAlreadyPresent = false;
                        break;
                    }
                }

                if (!errorAlreadyPresent)
                    continue;

                // Counts are set to -1, which FillMissingPieces later clamps to 0.
                jobs[key].ByteCount = -1;
                jobs[key].FileCount = -1;
                PellaRaJobs[jobid].SelrifenJobs[key] = jobs[key];
            }
        }

        /// <summary>
        /// Routes one record outside a session to a default job keyed JobId_SessId_client, e.g.
        /// "12_0_SRV1", created on first use. A Missed Nodes/Volumes: line opens a list, a
        /// following line that names the client and a path splits off a job for that target, and a
        /// Backup Operation line closes the list. A Start Backup Operation line restarts the job's
        /// start date and events.
        /// </summary>
        private void ProcessDefaultJob(Dictionary<int, Dictionary<String,BackupJob>> defJobs, AsLog r, ref bool missedNodesVolumes)
        {

            if (!defJobs.ContainsKey(r.JobId))
                defJobs[r.JobId] = new Dictionary<String,BackupJob>();

            Dictionary<String, BackupJob> currDefJob = defJobs[r.JobId];

            // The client comes from the agent host, else from the job's own host.
            string client = AsParser.ParseClient(r.AgentHost) ?? 
                            AsParser.ParseClient(PellaRaJobs[r.JobId].JHostName);

            String displacedServerJobKey = r.JobId + "_" + r.SessId + "_" + client;

            if (!currDefJob.ContainsKey(displacedServerJobKey)){
                BackupJob j = InitBackupJob(r);
                j.Key = displacedServerJobKey;
                currDefJob[displacedServerJobKey] = j;
                if (j.ClientName == null)
                    j.ClientName = client;
            }

            var defjob = currDefJob[displacedServerJobKey];

            // The branches form one chain; only the split case and the no-path case return early,
            // and all others end by adding the record to the default job.
            if (missedNodesVolumes && r.MsgText.StartsWith("Backup Operation ", StringComparison.OrdinalIgnoreCase))
            {
                missedNodesVolumes = false;
            }
            else
            if (r.MsgText.StartsWith("Start Backup Operation ", StringComparison.OrdinalIgnoreCase))
            {
                // A new backup operation restarts the default job: its start moves to this record
                // and earlier events are dropped.
                defjob.StartDate = SelrifenUtils.ToSelrifenDate(r.LogTime);
                defjob.BackupEvent.Clear();
            }
            else
            if (r.MsgText.StartsWith("Missed Nodes/Volumes:", StringComparison.OrdinalIgnoreCase))
            {
                missedNodesVolumes = true;
            }
            else
            if (missedNodesVolumes && defjob.TargetName == null)
            {
                // Every listed line that starts with the client name splits off a new job while
                // defjob has no target. For example, with client SRV1 the line SRV1\C:\data has
                // its backslash at index 4 (the search starts at index 2), giving the target
                // C:\data.
                string candidate = r.MsgText.TrimStart();
                if (defjob.TargetName == null && candidate.StartsWith(defjob.ClientName, StringComparison.OrdinalIgnoreCase))
                {
                    int p = candidate.IndexOf('\\',2);
                    if (p >= 0)
                    {
                        string target = candidate.Substring(p+1);
                        BackupJob newjob = InitBackupJob(r);
                        
                        // If that key is taken, the record's time is appended to keep it unique.
                        displacedServerJobKey = r.JobId + "_" + r.SessId + "_" + client + "_" + target; 
                        if (currDefJob.ContainsKey(displacedServerJobKey))
                            displacedServerJobKey = r.JobId + "_" + r.SessId + "_" + client + "_" + target + "_" + SelrifenUtils.ToSelrifenDate(r.LogTime).ToString();
                            
                        newjob.Key = displacedServerJobKey;
                        newjob.GroupID = defjob.GroupID;
                        newjob.GroupName = defjob.GroupName;
                        newjob.GroupDate = defjob.GroupDate;
                        newjob.GroupDuration = defjob.GroupDuration;
                        newjob.GroupSession = defjob.GroupSession;
                        newjob.Description = defjob.Description;
                        newjob.StartDate = defjob.StartDate;
                        newjob.QueuedDate = defjob.QueuedDate;
                        newjob.Comment = defjob.Comment;
                        newjob.ClientName = defjob.ClientName;
                        newjob.TargetName = target;

                        // Builds a copy of each of defjob's events except the last, linked to
                        // newjob only through its BackupJob property.
                        for (int m = 0, n = defjob.BackupEvent.Count - 1; m < n; m++)
                        {
                            BackupEvent x = defjob.BackupEvent.ElementAt(m);
                            BackupEvent e = new BackupEvent()
                            {
                                MessageText = x.MessageText,
                                Ordinal = x.Ordinal,
                                EventDate = x.EventDate,
                                ErrorSet = x.ErrorSet,
                                ErrorCount = x.ErrorCount,
                                ProprietaryErrorCode = x.ProprietaryErrorCode,
                                BackupJob = newjob
                            };
                        }

                        AsParser.AddJobEvent(r, newjob, "Missed Nodes/Volumes:");


                        // reset errors of Start Backup Operation 
                        defjob.ErrorSet = 0;

                        // The split job is stored under its own key beside defjob and is filtered
                        // with the other default jobs later.
                        currDefJob[displacedServerJobKey] = newjob;
                        return;
                    }
                    else
                    {
                        AsParser.AddJobEvent(r, defjob);
                        return;
                    }
                } 
                
            }

            AsParser.AddJobEvent(r, defjob);
            defjob.ClientName = defjob.ClientName ?? client;
        }

        /// <summary>
        /// Builds a default job from a log record. The key is JobId_SessId, or just JobId when
        /// SessId is 0, and the group fields come from MasterJobs. It starts at the record's time
        /// with zero duration and no errors, and gets an expiration unless the level parsed from
        /// the job is Restore.
        /// </summary>
        private BackupJob InitBackupJob(AsLog r)
        {
            var j = new BackupJob();
            j.Key = r.SessId!=0 ? r.JobId + "_" + r.SessId : j.Key = r.JobId.ToString();
            j.GroupID = MasterJobs[r.JobId].Id;
            j.GroupName = MasterJobs[r.JobId].Comment;
            j.Description = AsParser.GetDescription(r.SessId, r.JobId);
            j.StartDate = SelrifenUtils.ToSelrifenDate(r.LogTime);
            j.JobDuration = 0;
            j.GroupDate = j.GroupDate ?? SelrifenUtils.ToSelrifenDate(MasterJobs[r.JobId].StartTime);
            j.GroupDuration = j.GroupDuration ?? SelrifenUtils.ToSelrifenDate(MasterJobs[r.JobId].EndTime) - j.GroupDate;
            j.GroupSession = j.GroupSession ?? MasterJobs[r.JobId].Id.ToString();
            j.QueuedDate = j.QueuedDate ?? j.StartDate;

            j.Comment = PellaRaJobs[r.JobId].Comment;
            j.StartDate = SelrifenUtils.ToSelrifenDate(r.LogTime);
            AsParser.ParseBackupMethod(PellaRaJobs[r.JobId], j);
            j.ExpirationDate = (String.Compare(j.CanonicalLevel, "Restore", true) != 0) ? SelrifenUtils.ToSelrifenDate(this.GetBackupExpiration(r.LogTime)) : (long?)null;
            j.ErrorCount = 0;
            j.ErrorSet = 0;
            AsParser.UpdateClient(j, AsParser.ParseClient(r.AgentHost));
            return j;            
        }


        /// <summary>
        /// The low byte of Expiration is the count and the next byte the unit: 0 days, 1 months, 2
        /// years; any other unit gives DateTime.MaxValue. For example, 0x0106 adds 6 months and
        /// 0x0207 adds 7 years.
        /// </summary>
        private DateTime GetBackupExpiration(DateTime backupDate)
        {
            int ex_expiration = ((int)this.Expiration & 0x00FF);

            switch (((int)this.Expiration & 0xFF00) >> 8)
            {
                case 0x00:
                    return backupDate.AddDays(ex_expiration);
                case 0x01:
                    return backupDate.AddMonths(ex_expiration);
                case 0x02:
                    return backupDate.AddYears(ex_expiration);
                default:
                    return DateTime.MaxValue;
            }
        }


        public AsRepository(string connectionString) : base(connectionString) { }
        public AsRepository(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) 
                : base(connection, mappingSource) { }
        public AsRepository(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) 
                : base(connection, mappingSource) { }
        
        /// <summary>
        /// Each table property returns the context's table for that entity type; queries on it read
        /// the database when they are enumerated.
        /// </summary>
        public Table<AsJob> AsJob {
            get {
                return base.GetTable<AsJob>();
            }
        }
        public Table<AsJobMap> AsJobMap {
            get {
                return base.GetTable<AsJobMap>();
            }
        }

        public Table<AsLog> AsLog {
            get {
                return base.GetTable<AsLog>();
            }
        }

        public Table<AsSession> AsSession {
            get {
                return base.GetTable<AsSession>();
            }
        }
        public Table<AsVersion> AsVersion {
            get {
                return base.GetTable<AsVersion>();
            }
        }

        /// <summary>
        /// Without a dialect, the SQLite vendor is used.
        /// </summary>
        public AsRepository(System.Data.IDbConnection connection) 
                : base(connection, new DbLinq.Sqlite.SqliteVendor()) { }
        
        /// <param name="connection">Regular connection.</param>
        /// <param name="sqlDialect">The SQL dialect.</param>
        public AsRepository(System.Data.IDbConnection connection, IVendor sqlDialect) 
                : base(connection, sqlDialect) { }

        public AsRepository(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource, IVendor sqlDialect) 
                : base(connection, mappingSource, sqlDialect) { }
    }
}
