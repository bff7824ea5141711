/*
 * Runs the external jobquery.exe tool with a generated query script and turns its text output into
 * job rows. The rows are then reconciled into one record per job and filled in with group, policy
 * and timing data. RunJobQueryExe writes the script and captures standard output to a file. Parse
 * streams that file back as JobQueryOutputDump records for the caller to store. RunCorrelate then
 * works on the stored rows and the table of already-used job ids, and every job it settles is
 * recorded in _newJobs, which GetParsed later reads. SaveJobIds and FillPreviousJobsList carry
 * used job ids from one run to the next through a small text file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;
using DbLinq.Data.Linq;

namespace Networker
{
	/// <summary>
	/// Holds paths that are fixed when the object is built, plus one set of job ids that fills up
	/// during correlation; the same instance has to be used for running, parsing, correlating and
	/// reading results.
	/// </summary>
	class JobQueryParser
    {
        private readonly string _inFilePath;
        private readonly string _outFilePath;
        private readonly string _errorFilePath;
        /// <summary>
        /// Holds the "id, savetime" lines that SaveJobIds writes and FillPreviousJobsList reads
        /// back on the next run.
        /// </summary>
        private readonly string _idListFilePath;
        private readonly NetworkerPlugin _networkerPlugin;
        private const string jobqueryinputfilename = "jobqueryinput.txt";
        /// <summary>
        /// The query script has nine blocks, one per job type. Each block is a "show" line listing
        /// attributes, a "p type:…" print line carrying the end-time filter placeholders, and a
        /// blank line; the final "q" ends the session. Every show list starts with "type", and
        /// Parse relies on that attribute to begin each new record. Lines are joined with CRLF.
        /// </summary>
        private const string jobqueryinput =
            "show type;actual exit code;completion status;destination host;end time;host;job id;job output;job state;name;NW Client name/id;Reason job was terminated;source host;start time;tree path" +
                "\r\np type:recover job; end time: > $STARTTIME_FILTER; end time: < $ENDTIME_FILTER;" +
                "\r\n" +
            "\r\nshow type;actual exit code;completion status;end time;host;job id;job output;job state;name;NW Client name/id;Reason job was terminated;start time;tree path" +
                "\r\np type:generic remote command; end time: > $STARTTIME_FILTER; end time: < $ENDTIME_FILTER;" +
                "\r\n" +
            "\r\nshow type;actual exit code;completion status;end time;host;job id;job output;job state;level;name;NW Client name/id;Reason job was terminated;start time;tree path" +
                "\r\np type:savefs job; end time: > $STARTTIME_FILTER; end time: < $ENDTIME_FILTER;" +
                "\r\n" +
            "\r\nshow type;actual exit code;completion status;data protection policy name;end time;host;job id;job output;job state;name;NW Client name/id;protection groups;Reason job was terminated;saveset id;start time;tree path;workflow name" +
                "\r\np type:workflow job; end time: > $STARTTIME_FILTER; end time: < $ENDTIME_FILTER;" +
                "\r\n" +
            "\r\nshow type;actual exit code;completion status;data protection policy name;end time;host;job id;job output;job state;name;NW Client name/id;policy action name;start time;tree path;workflow name" +
                "\r\np type:backup action job; end time: > $STARTTIME_FILTER; end time: < $ENDTIME_FILTER;" +
                "\r\n" +
            "\r\nshow type;actual exit code;completion status;data protection policy name;end time;host;job id;job output;job state;name;NW Client name/id;policy action name;Reason job was terminated;start time;tree path;workflow name" +
                "\r\np type:bootstrap save job; end time: > $STARTTIME_FILTER; end time: < $ENDTIME_FILTER;" +
                "\r\n" +
            "\r\nshow type;actual exit code;completed savetime;completion status;data size;dedupe sent bytes;end time;estimated bytes;file count;group name;host;job id;job output;job state;level;name;NW Client name/id;policy action name;policy name;Reason job was terminated;saveset id;saveset name;start time;tree path" +
                "\r\np type:save job; end time: > $STARTTIME_FILTER; end time: < $ENDTIME_FILTER;" +
                "\r\n" +
            "\r\nshow type;actual exit code;completion status;end time;failed savesets;host;job id;job output;job state;name;number of files;NW Client name/id;Reason job was terminated;start time;tree path" +
                "\r\np type:clone job; end time: > $STARTTIME_FILTER; end time: < $ENDTIME_FILTER;" +
                "\r\n" +
            "\r\nshow type;actual exit code;completed savetime;completion status;data size;dedupe sent bytes;end time;estimated bytes;file count;group name;host;job id;job output;job state;level;name;NW Client name/id;policy action name;policy name;Reason job was terminated;saveset id;saveset name;start time;tree path" +
                "\r\np type:client push master job; end time: > $STARTTIME_FILTER; end time: < $ENDTIME_FILTER;" +
                "\r\n" +
            "\r\nq";

        /// <summary>
        /// Ids of jobs that correlation has accepted in this run. AddJob fills it,
        /// CorrelateSaveJobs can take ids back out, IsParsed tests it and GetParsed enumerates it.
        /// </summary>
        private readonly HashSet<int> _newJobs = new HashSet<int>();

        /// <summary>
        /// The input script and job id list sit in the working directory. The output and error
        /// files sit in the plugin's capture directory.
        /// </summary>
        public JobQueryParser(NetworkerPlugin networkerPlugin, string outFileNameWithoutExtension, string workingDir)
        {
            _networkerPlugin = networkerPlugin;
            _inFilePath = Path.Combine(workingDir, jobqueryinputfilename);
            string outFileName = "";
            // In playback mode no new file is created. The output path is the first existing
            // capture file whose name starts with the given prefix and ends in .txt. If there is
            // none, the path stays empty, and RunJobQueryExe then skips writing output.
            if (_networkerPlugin.PlaybackCapture)
            {
                string[] files = Directory.GetFiles(_networkerPlugin.CapturePath,outFileNameWithoutExtension + "*.txt");
				if(files.Length>0)
                {
					outFileName = files[0];
                }
            }
            else
            {
                outFileName = GenerateUniqueFileName(outFileNameWithoutExtension, _networkerPlugin);
            }

            _outFilePath = outFileName;
            // The error file always gets a fresh name, even in playback mode.
            _errorFilePath = GenerateUniqueFileName(outFileNameWithoutExtension + "_error", _networkerPlugin);
            _idListFilePath = Path.Combine(workingDir, "jobidlist.txt");
        }

        /// <summary>
        /// Builds "{name}-yyyyMMdd-HHmmss.txt" from the current UTC time in the capture directory.
        /// If that name is taken, it tries "_1", "_2" and so on until it finds a name that does not
        /// exist yet.
        /// </summary>
        private static string GenerateUniqueFileName(string outFileNameWithoutExtension, NetworkerPlugin networkerPlugin)
        {
            int suffix = 0;
            string outFileName = Path.Combine(networkerPlugin.CapturePath, string.Format("{0}-{1:yyyyMMdd-HHmmss}.txt", outFileNameWithoutExtension, DateTime.UtcNow));
            while (File.Exists(outFileName))
            {
                suffix++;
                outFileName = Path.Combine(networkerPlugin.CapturePath, string.Format("{0}-{1:yyyyMMdd-HHmmss}_{2}.txt", outFileNameWithoutExtension, DateTime.UtcNow, suffix));
            }
            return outFileName;
        }

        /// <summary>
        /// Writes the query script, then starts jobquery.exe against the configured server with
        /// that script as input. Standard output is copied line by line into the output file.
        /// Standard error goes to the error file, and to the error log when it mentions ERROR. This
        /// method must run before Parse, because Parse reads the output file it produces.
        /// </summary>
        public void RunJobQueryExe()
        {
            var input = jobqueryinput;

            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            // The start bound is moved back by the plugin's look-back hours. Both bounds are whole
            // seconds since the Unix epoch. For example, a start of one day after the epoch with a
            // look-back of 2 hours gives 86400 - 7200 = 79200.
            var startTimespan = _networkerPlugin.StartDate.AddHours(-1 * _networkerPlugin.GetActivityLookBackHours()) - epoch;
            var startEpochTime = (long)startTimespan.TotalSeconds;

            var endTimespan = _networkerPlugin.EndDate - epoch;
            var endEpochTime = (long)endTimespan.TotalSeconds;

            // With date filtering turned off, the whole filter clause is removed from every print
            // line, so each type is queried without a time range. Otherwise both placeholders are
            // replaced with the epoch seconds.
            if (!_networkerPlugin.UseDateRangeInJobQuery)
            {
                input = input.Replace("end time: > $STARTTIME_FILTER; end time: < $ENDTIME_FILTER;", string.Empty);
            }
            else
            {
                input = input.Replace("$STARTTIME_FILTER", startEpochTime.ToString());
                input = input.Replace("$ENDTIME_FILTER", endEpochTime.ToString());
            }
            File.WriteAllText(_inFilePath, input);

            var networkerBinDir = ConstantsExtension.GetNetworkerBinDir();
            string stdOut;
            string jobqueryPath = Path.Combine(networkerBinDir, "jobquery.exe");
            // Any double quotes in the server name are removed so it cannot break out of the
            // quoted -s argument. A null server becomes an empty string.
            string args = string.Format("-s \"{0}\" -i \"{1}\"", (_networkerPlugin.Server ?? string.Empty).Replace("\"", string.Empty), _inFilePath);

            TimeLogger.LogInfo(string.Format("Executing jobquery.exe with command: {0}", string.Join(" ", jobqueryPath, args)));

            var jobqueryStart = new ProcessStartInfo
            {
                FileName = jobqueryPath,
                Arguments = args,
                CreateNoWindow = true,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                RedirectStandardError = true
            };

            var jobQueryProc = new Process { StartInfo = jobqueryStart };

            jobQueryProc.Start();

            // When the output path is empty, as in playback mode with no capture file, standard
            // output is not read at all.
            if (!string.IsNullOrEmpty(Path.GetFileName(_outFilePath)))
            {
                using (StreamWriter sw = File.CreateText(_outFilePath))
                {
                    using (StreamReader output = jobQueryProc.StandardOutput)
                    {
                        // AutoFlush pushes each line to disk as it is written, so the file holds
                        // everything received so far even if the process stops partway.
                        sw.AutoFlush = true;
                        while (true)
                        {
                            var line = output.ReadLine();
                            if (line == null)
                                break;
                            sw.WriteLine(line);
                        }
                    }
                }
            }
            // Standard error is read only after standard output has reached end of stream.
            stdOut = jobQueryProc.StandardError.ReadToEnd();

            jobQueryProc.WaitForExit();
            jobQueryProc.Close();

            // Nothing is written when stderr is empty. Warnings are saved to the error file but
            // are not logged as errors; only text containing "ERROR", in any case, is logged.
            if (!string.IsNullOrEmpty(stdOut))
            {
                if (!string.IsNullOrEmpty(Path.GetFileName(_errorFilePath)))
                {
                    using (StreamWriter sw = File.CreateText(_errorFilePath))
                    {
                        sw.WriteLine(stdOut);
                    }
                }

                if (stdOut.IndexOf("ERROR", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    TimeLogger.LogError(stdOut);
                }
            }
        }

        /// <summary>
        /// Deletes the captured output file. A failure is only logged as a warning and never
        /// thrown, so cleanup cannot stop the caller.
        /// </summary>
        public void CleanupJobQueryOutput()
        {
            try
            {
                File.Delete(_outFilePath);
                Logger.LogDomInfo("   Deleted file {0}", _outFilePath);
            }
            catch (Exception ex)
            {
                Logger.LogDomInfo("      Warning: Could not delete file {0}. {1}", _outFilePath, ex.Message);
            }
        }

        /// <summary>
        /// True once correlation has accepted at least one job. Parse uses it to avoid re-reading
        /// output for an instance whose results already exist.
        /// </summary>
        public bool IsParsed()
        {
            return _newJobs.Count > 0;
        }

        /// <summary>
        /// Turns each accepted job id into a JobQueryOutput, built from the first stored row with
        /// that id. Ids that have no row, for example jobs deleted during correlation, are skipped.
        /// The set is iterated in no particular order.
        /// </summary>
        public IEnumerable<JobQueryOutput> GetParsed(Table<JobQueryOutputDump> dumpTable)
        {
            foreach (var jobId in _newJobs)
            {
                var job = dumpTable.FirstOrDefault(j => j.Jobid.Value == jobId);
                if (job != null)
                    yield return new JobQueryOutput(job);
            }
        }

        /// <summary>
        /// Lazily reads the output file as "attribute: value;" lines. Each "type" line closes the
        /// previous record and starts a new one, and a record is yielded only when it has a job id.
        /// Nothing is yielded if correlation has already accepted jobs or if the file cannot be
        /// opened.
        /// </summary>
        public IEnumerable<JobQueryOutputDump> Parse()
        {
            if (IsParsed())
            {
                yield break;
            }
            JobQueryOutputDump currentJob = null;
            StreamReader reader;
            try
            {
                // A missing or unreadable file, including an empty path, simply yields no records.
                reader = new StreamReader(_outFilePath);
            }
            catch
            {
                yield break;
            }

            string input;
            while ((input = reader.ReadLine()) != null)
            {
                // A value that has wrapped onto the next physical line is joined back together.
                // Only one extra line is added per record line.
                if (!input.EndsWith(";"))
                {
                    input += reader.ReadLine();
                }

                // Only the first colon separates name from value; the other pieces are joined
                // back, so values such as paths that contain colons stay whole.
                var splitValues = input.Split(':');
                var attributeType = splitValues[0].Trim();
                // Lines that start with a quote are skipped before any field is set.
                if (attributeType.StartsWith("\""))
                    continue;
                var value = string.Join(":", splitValues, 1, splitValues.Length - 1).Trim().TrimEnd(';');
                // Skips lines whose value just repeats the attribute name, such as header echoes.
                // It also skips blank lines, where both parts are empty.
                if (attributeType==value)
                    continue;

                switch (attributeType)
                {
                    // Surrounding quotes and backslashes are removed before checking whether the
                    // output is empty.
                    case "job output":
                        var jobOutput = value.TrimStart('\"', '\\');
                        jobOutput = jobOutput.TrimEnd('\"', '\\', ';');
                        if (!string.IsNullOrEmpty(jobOutput))
                        {
                            // A non-empty job output value runs across the following physical
                            // lines. Reading stops at the first line that starts an attribute
                            // known to follow it ("job state: " or "name: "), and only then is the
                            // collected text stored, with the job state that line gives. The
                            // outer loop then continues with the next line after that one.
                            while ((input = reader.ReadLine()) != null)
                            {
                                if (input.TrimStart().StartsWith("job state: ") || input.TrimStart().StartsWith("name: "))
                                {
                                    currentJob.JobMessages = jobOutput;
                                    if (input.TrimStart().StartsWith("job state: "))
                                    {
                                        currentJob.Jobstate = input.Split(new[] { ':' }, 2)[1].Trim().TrimEnd(';');
                                    }
                                    break;
                                }
                                if (!input.EndsWith("\\"))
                                {
                                    jobOutput += input.TrimEnd('\"', '\\', ';')+ "\n";
                                }
                                else
                                {
                                    jobOutput += input.TrimEnd('\"', '\\', ';');
                                }
                            }
                            continue;
                        }
                        // An empty job output still sets JobMessages to an empty string instead of
                        // leaving it null.
                        currentJob.JobMessages = "";
                        break;
                    // This is the only place a record is closed and a new one begins. Attributes
                    // read before the first "type" line have no record to go into.
                    case "type":
                        if (currentJob != null)
                        {
                            if (currentJob.Jobid != null)
                            {
                                yield return currentJob;
                            }
                            else
                            {
                                TimeLogger.LogDomInfo("NetWorker: Jobid was null, job will not be added");
                            }
                        }

                        currentJob = new JobQueryOutputDump { Type = value };
                        break;
                    // In the numeric cases, a value that does not parse skips the line through
                    // continue, so the field keeps its previous value.
                    case "completed savetime":
                        int completedSavetime;
                        if (!int.TryParse(value, out completedSavetime))
                            continue;
                        currentJob.CompletedSaveTime = completedSavetime;
                        break;
                    case "data size":
                        long dataSize;
                        if (!long.TryParse(value, out dataSize))
                            continue;
                        currentJob.DataSize = dataSize;
                        break;
                    case "dedupe sent bytes":
                        long dedupeSentBytes;
                        if (!long.TryParse(value, out dedupeSentBytes))
                            continue;
                        currentJob.DedupeSentBytes = dedupeSentBytes;
                        break;
                    case "destination host":
                        currentJob.DestinationHost = value;
                        break;
                    case "estimated bytes":
                        long estimatedBytes;
                        if (!long.TryParse(value, out estimatedBytes))
                            continue;
                        currentJob.EstimatedBytes = estimatedBytes;
                        break;
                    // The client attribute is stored under Client.
                    case "NW Client name/id":
                        currentJob.Client = value;
                        break;
                    // Both attribute names set the same FileCount field: the first comes from the
                    // save-job query and the second from the clone-job query.
                    case "file count":
                    case "number of files":
                        int filecount;
                        if (!int.TryParse(value, out filecount))
                            continue;
                        currentJob.FileCount = filecount;
                        break;
                    case "group name":
                        currentJob.GroupName = value;
                        break;
                    case "level":
                        currentJob.Level = value;
                        break;
                    case "policy name":
                        currentJob.PolicyName = value;
                        break;
                    case "protection groups":
                        currentJob.ProtectionGroups = value;
                        break;
                    case "saveset name":
                        currentJob.Savesetname = value;
                        break;
                    case "source host":
                        currentJob.Sourcehost = value;
                        break;
                    case "actual exit code":
                        long actualExitCode;
                        if (!long.TryParse(value, out actualExitCode))
                            continue;
                        currentJob.Actualexitcode = actualExitCode;
                        break;
                    case "completion status":
                        currentJob.Completionstatus = value;
                        break;
                    case "data protection policy name":
                        if (value == "data protection policy name")
                            continue;
                        currentJob.Dataprotectionpolicyname = value;
                        break;
                    case "end time":
                        int endtime;
                        if (!int.TryParse(value, out endtime))
                            continue;
                        currentJob.Endtime = endtime;
                        break;
                    case "failed savesets":
                        currentJob.Failedsavesets = value;
                        break;
                    case "host":
                        currentJob.Host = value;
                        break;
                    case "job id":
                        int jobid;
                        if (!int.TryParse(value, out jobid))
                            continue;
                        currentJob.Jobid = jobid;
                        break;
                    case "job state":
                        currentJob.Jobstate = value;
                        break;
                    // Leading backslashes and quotes and a trailing quote are removed, then
                    // doubled backslashes are collapsed. For example, "C:\\data" in quotes becomes
                    // C:\data.
                    case "name":
                        value = value.TrimStart('\\').TrimStart('"').TrimEnd('"');
                        currentJob.Name = value.Replace("\\\\", "\\");
                        break;
                    case "policy action name":
                        currentJob.Policyactionname = value;
                        break;
                    case "Reason job was terminated":
                        currentJob.Reasonjobwasterminated = value;
                        break;
                    case "start time":
                        int starttime;
                        if (!int.TryParse(value, out starttime))
                            continue;
                        currentJob.Starttime = starttime;
                        break;
                    // The tree path lists job ids from the top-level job down to this job,
                    // separated by slashes. For "10/20/30" the parent is 20 (the second to last
                    // entry) and the top level is 10. A path with a single id sets neither, so
                    // both keep their defaults.
                    case "tree path":
                        currentJob.Treepath = value.Trim('/');
                        string treepath = currentJob.Treepath;
                        if (string.IsNullOrEmpty(treepath))
                            break;
                        string[] treepatharr = treepath.Split('/');
                        if (treepatharr.Length <= 1)
                            break;
                        currentJob.ParentJobID = int.Parse(treepatharr[treepatharr.Length - 2]);
                        currentJob.TopLevelJobID = int.Parse(treepatharr[0]);
                        break;
                    case "workflow name":
                        currentJob.Workflowname = value;
                        break;

                }
            }
            // The last record in the file has no following "type" line to close it, so it is
            // yielded here. Unlike the in-loop case, a missing job id is not logged.
            if (currentJob != null)
            {
                if (currentJob.Jobid != null)
                {
                    yield return currentJob;
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Runs only when the plugin keeps the id file. It rewrites the file with every used id
        /// saved within the last five days, one "id, savetime" per line, so FillPreviousJobsList
        /// can reload them.
        /// </summary>
        public void SaveJobIds(Table<JobQueryOutputUsedId> idTable)
        {
            if (!_networkerPlugin.KeepJobIDsFile)
                return;

            TimeLogger.LogDuration("write out job ids", () =>
            {
                using (TextWriter sw = new StreamWriter(_idListFilePath))
                {
                    var pruneCutoff = DateTime.Today.AddDays(-5);
                    foreach (var id in
                        from i in idTable where i.SaveTime > pruneCutoff select new {i.Jobid, i.SaveTime})
                    {
                        sw.WriteLine(string.Format("{0}, {1}", id.Jobid, id.SaveTime));
                    }
                }
            });
        }

        /// <summary>
        /// Entry point for correlation over stored rows. It must run after the parsed records are
        /// in jobsTable and after any earlier ids are loaded into idTable.
        /// </summary>
        public void RunCorrelate(Table<JobQueryOutputDump> jobsTable, Table<JobQueryOutputUsedId> idTable)
        {
            TimeLogger.LogDuration("correlate job query output", () => CorrelateJobQueryData(jobsTable, idTable));
        }

        /// <summary>
        /// Filters out jobs whose id is already in the used-id table. The filter stays a query, so
        /// each call runs against the current contents of both tables.
        /// </summary>
        private IQueryable<JobQueryOutputDump> GetNotUsedJobs(IQueryable<JobQueryOutputDump> dump, Table<JobQueryOutputUsedId> usedIds)
        {
            return dump.Where(job => !usedIds.Select(i => i.Jobid).Contains(job.Jobid.Value));
        }

        /// <summary>
        /// Runs the correlation steps in a fixed order. CorrelateSaveJobs runs first and writes its
        /// used ids to idTable at the end, which removes those save jobs from every later step's
        /// GetNotUsedJobs. After each step, changes are submitted and tracked entities are dropped,
        /// so each following query sees the saved values.
        /// </summary>
        private void CorrelateJobQueryData(Table<JobQueryOutputDump> jobTable, Table<JobQueryOutputUsedId> idTable)
        {

            TimeLogger.LogDuration("Correlating Save jobs", () => CorrelateSaveJobs(jobTable, idTable));

            TimeLogger.LogDuration("Processing Recover jobs", () =>
            {
                // Recover jobs get their restore level, size and file counts before SetMissingJobs
                // runs. That step selects recover jobs whose GroupDate is still 0 after this.
                foreach (var job in GetNotUsedJobs(jobTable, idTable).Where(x => x.Type == "recover job"))
                {
                    ProcessRecoverJob(jobTable, job);
                }
                jobTable.Context.SubmitChanges();
                jobTable.Context.UnregisterTrackedEntites();
            });

            TimeLogger.LogDuration("Setting missing group dates", () =>
            {
                SetMissingJobs(jobTable, idTable);
                jobTable.Context.SubmitChanges();
                jobTable.Context.UnregisterTrackedEntites();
            });

            TimeLogger.LogDuration("Populating index job info from parents", () =>
            {
                // Index and bootstrap backups are save jobs recognised by their literal names.
                // This step renames them, so it runs only once per row.
                foreach (var job in
                    GetNotUsedJobs(jobTable, idTable).Where(
                    x => x.Type == "save job" && (x.Name == "index backup" || x.Name == "bootstrap backup")))
                {
                    PopulateIndexJobFromParent(job, jobTable);
                }
                jobTable.Context.SubmitChanges();
                jobTable.Context.UnregisterTrackedEntites();
            });

            TimeLogger.LogDuration("Populating clone job info from parents", () =>
            {
                foreach (var job in
                    GetNotUsedJobs(jobTable,idTable).Where(x => x.Type == "clone job"))
                {
                    PopulateCloneJobFromParent(jobTable, job);
                }
                jobTable.Context.SubmitChanges();
                jobTable.Context.UnregisterTrackedEntites();
            });

            TimeLogger.LogDuration("Populating savefs job info from parents", () =>
            {
                foreach (var job in
                    GetNotUsedJobs(jobTable, idTable).Where(x => x.Type == "savefs job"))
                {
                    PopulateSaveFsJobFromParent(job, jobTable);
                }
                jobTable.Context.SubmitChanges();
                jobTable.Context.UnregisterTrackedEntites();
            });
        }

        /// <summary>
        /// Takes the parent's start time as the group date and the parent's protection groups as
        /// the group name, when the parent exists. The level is always set to "clone".
        /// </summary>
        private void PopulateCloneJobFromParent(Table<JobQueryOutputDump> jobTable, JobQueryOutputDump job)
        {
            if (jobTable.Any(j => j.Jobid == job.ParentJobID))
            {
                var parent = jobTable.First(j => j.Jobid == job.ParentJobID);
                job.GroupDate = parent.Starttime;
                job.GroupName = parent.ProtectionGroups;
            }
            job.Level = "clone";
            AddJob(job);
        }

        /// <summary>
        /// Handles save, savefs, clone and recover jobs that are still unused and have no group
        /// date. For each, it sets the group date from the job's own start, then lets parent data
        /// override it. It also saves changes in batches and logs progress.
        /// </summary>
        private void SetMissingJobs(Table<JobQueryOutputDump> jobTable, Table<JobQueryOutputUsedId> idTable)
        {
            // This is still a deferred query, so Any, Count and the loop each run it separately.
            IEnumerable<JobQueryOutputDump> jobsToProcess = GetNotUsedJobs(jobTable, idTable)
                .Where(x => x.GroupDate == 0 && (x.Type == "save job" || x.Type == "savefs job" || x.Type == "clone job" || x.Type == "recover job"));
            if (!jobsToProcess.Any())
            {
                return;
            }
            var total = jobsToProcess.Count();
            // This is the batch size for saving and logging progress. For example, 300 jobs give a
            // batch of 3, so "50% completed" is logged after job 150. Fewer than 100 jobs make a
            // single batch of all of them.
            var bulk = total / 100;
            if(bulk == 0)
            {
                bulk = total;
            }
            long counter=0;
            foreach (var job in jobsToProcess)
            {
                job.GroupDate = job.Starttime;
                PopulateFromParent(job, jobTable);
                // A job that ends up with no start time after parent lookup uses its end time
                // instead. For example, Starttime 0 and Endtime 5000 give Starttime 5000, and
                // GroupDate 5000 if it was still 0.
                if(job.Starttime==0 && job.Endtime > 0)
                {
                    job.Starttime = job.Endtime;
                    if(job.GroupDate == 0)
                    {
                        job.GroupDate = job.Starttime;
                    }
                }
                AddJob(job);
                counter++;
                if (counter % bulk == 0)
                {
                    TimeLogger.LogInfo(string.Format("{0}% completed", counter / bulk));
                    jobTable.Context.SubmitChanges();
                    jobTable.Context.UnregisterTrackedEntites();
                }
            }
        }

        /// <summary>
        /// Accepts unused save jobs that have a level. It fills in missing policy and timing data
        /// from their parents and data size from their messages, and folds duplicate jobs under the
        /// same parent together. Jobs with no start time are deleted. Newly used ids are recorded
        /// in idTable at the end.
        /// </summary>
        private void CorrelateSaveJobs(Table<JobQueryOutputDump> jobTable, Table<JobQueryOutputUsedId> idTable)
        {
            var unUsedJobsWithLevel = GetNotUsedJobs(jobTable.Where(x => x.Type == "save job" && x.Level != null && x.Level != ""), idTable);

            // Maps each job id to true if this run has just claimed it, or false if it was already
            // in idTable. Any id present in the map is skipped. Only the entries marked true are
            // inserted into idTable at the end.
            var nonUsedJobs =
                idTable.Select(s => new {Jobid = s.Jobid}).ToDictionary(s => s.Jobid, s => false);
            var current = DateTime.Today;

            var jobsToDelete = new List<JobQueryOutputDump>();

            var totalsJobsToProcess = unUsedJobsWithLevel.Count();
            // Same batching as in SetMissingJobs: about one percent of the jobs per progress log
            // and save.
            var totalPercent = totalsJobsToProcess / 100;
            if(totalPercent == 0)
            {
                totalPercent = totalsJobsToProcess;
            }
            var jobCounter = 0L;
            foreach (var job in unUsedJobsWithLevel)
            {
                jobCounter++;
                if (jobCounter % totalPercent == 0)
                {
                    TimeLogger.LogInfo(string.Format("{0}% completed", jobCounter / totalPercent));
                    jobTable.Context.SubmitChanges();
                    jobTable.Context.UnregisterTrackedEntites();
                }
				// Skips jobs with no id, jobs already scheduled for deletion, and ids that were
				// used earlier or already claimed as a sibling in this loop.
				if(!job.Jobid.HasValue)
                {
                    continue;
                }
                if (jobsToDelete.Contains(job))
                {
                    continue;
                }

                if (nonUsedJobs.ContainsKey(job.Jobid.Value))
                {
                    continue;
                }

                AddJob(job);
                nonUsedJobs.Add(job.Jobid.Value, true);

                // A job that already has a policy name, an action name and a start time needs
                // nothing more. It stays claimed and accepted.
                if (!string.IsNullOrEmpty(job.Dataprotectionpolicyname) && !string.IsNullOrEmpty(job.Policyactionname) && job.Starttime != 0)
                {
                    continue;
                }

                // A job with no data size whose name contains NSR_SAVESET_NAME is accepted as it
                // is, without any parent or size processing.
                if (job.DataSize==null && job.Name.Contains("NSR_SAVESET_NAME"))
                {
                    continue;
                }

                PopulateFromParent(job, jobTable);

                // Picks out each " (Moved: 12.5 MB in …" line and adds up the sizes after
                // converting each to bytes with its unit. The unit may have up to two characters
                // before the B.
                var parser = new Regex(@".* \(Moved: (?<bytecount>\d+\.\d+) (?<unit>[\S]{0,2}B) in .*", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                var filesize = 0L;
                if (!string.IsNullOrWhiteSpace(job.JobMessages))
                {
                    var matches = parser.Matches(job.JobMessages);
                    foreach (Match m in matches)
                    {
                        var bytecount = m.Groups["bytecount"].Value;
                        var unit = m.Groups["unit"].Value;
                        long filebytes = 0;
                        if (!string.IsNullOrWhiteSpace(bytecount) && SelrifenUtils.TryParseFileSize(bytecount, unit, out filebytes))
                        {
                            filesize += filebytes;
                        }
                    }
                }

                // The size taken from messages replaces DataSize only when it is positive.
                // Otherwise the value from the query is kept.
                if (filesize > 0)
                {
                    job.DataSize = filesize;
                }

                // Even after parent lookup the job may still lack data. With no start time it is
                // scheduled for deletion and all its claims are undone. Otherwise its group date
                // is set to its start time and sibling merging is skipped.
                if (string.IsNullOrEmpty(job.Dataprotectionpolicyname) || string.IsNullOrEmpty(job.Policyactionname) || job.Starttime == 0)
                {
                    if (job.Starttime == 0)
                    {
                        jobsToDelete.Add(job);
                        nonUsedJobs.Remove(job.Jobid.Value);
                        if (job.Jobid != null && _newJobs.Contains(job.Jobid.Value))
                        {
                            _newJobs.Remove(job.Jobid.Value);
                        }
                        continue;
                    }
                    job.GroupDate = job.Starttime;
                    continue;
                }
                // A job without a parent, where the tree path gave no parent id, has no siblings
                // to merge.
                if (job.ParentJobID == 0)
                {
                    continue;
                }

                // ToArray runs the table query first, so the check against the in-memory
                // dictionary happens in memory. Only siblings not yet claimed are kept.
                var siblings = jobTable
                    .Where(x => x.Type == "save job" && x.ParentJobID == job.ParentJobID && x.Jobid != job.Jobid).ToArray()
                    .Where(j => !nonUsedJobs.ContainsKey(j.Jobid.Value))
                    .ToList();
                if (!siblings.Any())
                {
                    continue;
                }
                // Siblings are claimed before merging, so the outer loop will skip them when it
                // reaches them.
                siblings.ForEach(s => nonUsedJobs.Add(s.Jobid.Value, true));

                ProcessSiblingForSaveJobs(jobsToDelete, job, siblings);
            }
            // Deletions are sent to the database before the used ids are inserted. A job claimed
            // and then dropped is no longer in nonUsedJobs, so its id is not recorded.
            jobTable.DeleteAllOnSubmit(jobsToDelete);
            jobTable.Context.SubmitChanges();
            jobTable.Context.UnregisterTrackedEntites();
            idTable.BulkInsert(
                nonUsedJobs.Where(p => p.Value)
                    .Select(p => new JobQueryOutputUsedId { Jobid = p.Key, SaveTime = current }));
        }

        /// <summary>
        /// Folds together runs of the same saveset among the job and its siblings, keeping one
        /// record per saveset. It then spreads the job's policy, level and group data to the
        /// remaining siblings and accepts them.
        /// </summary>
        private void ProcessSiblingForSaveJobs(List<JobQueryOutputDump> siblingToRemove, JobQueryOutputDump job, List<JobQueryOutputDump> siblings)
        {
            JobQueryOutputDump jobToMerge = job;
            int i = 0;
            // The job is merged first, then each sibling still in the list. MergeSibling removes
            // absorbed siblings from the list, so the index walks a list that may shrink and
            // absorbed entries are never merged again.
            while (jobToMerge != null)
            {
                MergeSibling(siblingToRemove, siblings, jobToMerge);
                if (i < siblings.Count)
                {
                    jobToMerge = siblings[i];
                    i++;
                }
                else
                {
                    jobToMerge = null;
                }
            }
            // Saveset lines are collected from the messages of every remaining sibling and of the
            // job itself.
            var savesetNames = GetSiblingSavesets(siblings.Select(s => s.JobMessages).Concat(new[] { job.JobMessages }));
            ProcessJobSaveset(savesetNames, job);

            foreach (var siblingJob in siblings)
            {
                // A sibling with no saveset named after its own "host:name" is scheduled for
                // deletion when its messages contain more than one of the collected saveset lines.
                if (!ProcessJobSaveset(savesetNames, siblingJob))
                {
                    if (savesetNames.Any() && savesetNames.Count(ss => siblingJob.JobMessages.Contains(ss.Message)) > 1)
                    {
                        siblingToRemove.Add(siblingJob);
                    }
                }

                // Policy, action, level, group name and group date are always copied from the job.
                // The saveset name is copied only when the sibling has none.
                siblingJob.Dataprotectionpolicyname = job.Dataprotectionpolicyname;
                siblingJob.Policyactionname = job.Policyactionname;
                siblingJob.Level = job.Level;
                if (string.IsNullOrWhiteSpace(siblingJob.Savesetname))
                {
                    siblingJob.Savesetname = job.Savesetname;
                }
                siblingJob.GroupName = job.GroupName;
                siblingJob.GroupDate = job.GroupDate;
                AddJob(siblingJob);
            }
        }

        /// <summary>
        /// Records the job as accepted in this run. Null jobs and jobs without an id are ignored,
        /// and adding the same id twice has no effect.
        /// </summary>
        private void AddJob(JobQueryOutputBase job)
        {
            if (job == null)
                return;
            if (job.Jobid != null && !_newJobs.Contains(job.Jobid.Value))
                _newJobs.Add(job.Jobid.Value);
        }

        /// <summary>
        /// One saveset line found in job messages: Name is the text in parentheses, SSID is the
        /// numeric id, and Message is the whole matched line.
        /// </summary>
        private class SiblingSaveset
        {
            public string Name;
            public string SSID;
            public string Message;
        }

        /// <summary>
        /// Reloads the "id, savetime" lines written by SaveJobIds into idTable, so jobs used in
        /// earlier runs are excluded from correlation. If the file is missing, an empty set is
        /// inserted.
        /// </summary>
        public void FillPreviousJobsList(Table<JobQueryOutputUsedId> idTable)
        {
            var previousJobs = new Dictionary<long, JobQueryOutputUsedId>();
            if (File.Exists(_idListFilePath))
            {
                using (StreamReader sr = File.OpenText(_idListFilePath))
                {
                    string s;
                    while ((s = sr.ReadLine()) != null)
                    {
                        var jobidAndDate = s.Split(',');
                        int jobId;
                        DateTime jobDate;
                        // Lines whose id or date does not parse are skipped. For a repeated id,
                        // only its first line is kept.
                        if (int.TryParse(jobidAndDate[0], out jobId) &&
                            DateTime.TryParse(jobidAndDate[1], out jobDate) && !previousJobs.ContainsKey(jobId))
                        {
                            previousJobs.Add(jobId,
                                             new JobQueryOutputUsedId { Jobid = jobId, SaveTime = jobDate });
                        }
                    }
                }
            }
            idTable.BulkInsert(previousJobs.Values);
        }

        /// <summary>
        /// Marks the job as a restore and sums bytes and received file counts from its messages. It
        /// sets the group date from its start time, lets parent data override it, then accepts the
        /// job.
        /// </summary>
        private void ProcessRecoverJob(Table<JobQueryOutputDump> jobTable, JobQueryOutputDump job)
        {
            job.Level = "restore";

            // Matches "Total estimated disk space needed for recover is N unit". The count must be
            // a whole number, and the unit has at most one character before the B.
            var parser = new Regex(@"Total estimated disk space needed for recover is (?<bytecount>\d+) (?<unit>[\S]{0,1}B)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
            // Each "Received N file(s) from" line adds N to the file count.
            var moveAttempted = new Regex(@"Received (?<filecount>\d+) file\(s\) from", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
            long filesize = 0L;
            int files = 0;
            if (!string.IsNullOrWhiteSpace(job.JobMessages))
            {
                var matches = parser.Matches(job.JobMessages);
                
                foreach (Match m in matches)
                {
                    string bytecount = m.Groups["bytecount"].Value;
                    string unit = m.Groups["unit"].Value;
                    long filebytes = 0;
                    if (!string.IsNullOrWhiteSpace(bytecount) && SelrifenUtils.TryParseFileSize(bytecount, unit, out filebytes))
                    {
                        filesize += filebytes;
                    }
                }

                var matchesFiles = moveAttempted.Matches(job.JobMessages);

                foreach (Match match in matchesFiles)
                {
                    string filecount = match.Groups["filecount"].Value;
                    int filecnt;
                    if (!string.IsNullOrWhiteSpace(filecount) && int.TryParse(filecount, out filecnt))
                    {
                        files += filecnt;
                    }
                }
            }

            // Size and file count are always overwritten, and set to 0 when the messages have no
            // matching lines.
            job.DataSize = filesize;
            job.FileCount = files;
            job.GroupDate = job.Starttime;

            // Parent lookup may replace the group date just set from the job's own start time.
            PopulateFromParent(job, jobTable);

            AddJob(job);
        }

        /// <summary>
        /// Returns true when any collected saveset's Name equals the job's "Host:Name". For each
        /// such saveset, a job with no messages gets the saveset line appended after a newline.
        /// </summary>
        private static bool ProcessJobSaveset(List<SiblingSaveset> siblingSaveSets, JobQueryOutputDump siblingJob)
        {
            string sname = $"{siblingJob.Host}:{siblingJob.Name}";
            var foundSaveSets = siblingSaveSets.Where(s => s.Name == sname);
            var foundOne = false;

            foreach (var ss in foundSaveSets)
            {
                foundOne = true;
                var message = siblingJob.JobMessages ?? "";
                if (string.IsNullOrEmpty(message) && !message.Contains(ss.Message))
                {
                    siblingJob.JobMessages = message + "\n" + ss.Message;
                }
            }
            return foundOne;
        }

        /// <summary>
        /// Scans each message for lines containing " save-set ID '123' (name)". It returns every
        /// match with both parts present. Blank messages are skipped.
        /// </summary>
        private List<SiblingSaveset> GetSiblingSavesets(IEnumerable<string> siblingMessages)
        {
            // Multiline mode makes ^ and $ match each line, so Message is one full line. The name
            // is taken as one run of non-space characters.
            var regex = new Regex(@"^.* save-set ID '(?<savesetid>\d+)' \((?<savesetname>\S+)\).*$", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
            var savesetNames = new List<SiblingSaveset>();
            foreach (var m in siblingMessages)
            {
                if (string.IsNullOrWhiteSpace(m))
                {
                    continue;
                }
                var matches = regex.Matches(m);
                foreach (Match match in matches)
                {
                    string savesetid = match.Groups["savesetid"].Value;
                    string savesetname = match.Groups["savesetname"].Value;
                    if (!string.IsNullOrEmpty(savesetid) && !string.IsNullOrEmpty(savesetname))
                    {
                        savesetNames.Add(new SiblingSaveset { Message = match.Value, Name = savesetname, SSID = savesetid });
                    }
                }
            }
            return savesetNames;
        }

        /// <summary>
        /// Merges into jobToMerge every other sibling with the same host, name and saveset name,
        /// compared without regard to case. The merged record keeps the result of whichever run
        /// ended last and combines both runs' messages with exit-code notes. Each absorbed sibling
        /// is scheduled for deletion and removed from the list.
        /// </summary>
        private static void MergeSibling(List<JobQueryOutputDump> siblingToRemove, List<JobQueryOutputDump> siblings, JobQueryOutputDump jobToMerge)
        {
            var toRemove = new List<JobQueryOutputDump>();
            foreach (JobQueryOutputDump sibling in siblings)
            {
                if (sibling == jobToMerge)
                    continue;
                if (!string.Equals(sibling.Host, jobToMerge.Host, StringComparison.OrdinalIgnoreCase) ||
                    !string.Equals(sibling.Name, jobToMerge.Name, StringComparison.OrdinalIgnoreCase) ||
                    !string.Equals(sibling.Savesetname, jobToMerge.Savesetname, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                string errorCodeString = "";
                string successCodeString = "";

                // When jobToMerge ended at or after the sibling, its own result stands, and the
                // earlier start time of the two is kept. A null exit code counts as 0 and is
                // reported as a success.
                if (jobToMerge.Endtime >= sibling.Endtime)
                {
                    if (sibling.Actualexitcode.GetValueOrDefault() != 0)
                    {
                        errorCodeString = string.Format("Job failed with exit code: {0} and completion status: {1}\n", sibling.Actualexitcode, sibling.Completionstatus);
                    }
                    if (jobToMerge.Actualexitcode.GetValueOrDefault() == 0)
                    {
                        successCodeString = string.Format("Job succeeded with exit code: {0} and completion status: {1}\n", jobToMerge.Actualexitcode, jobToMerge.Completionstatus);
                    }
                    jobToMerge.Starttime = Math.Min(sibling.Starttime, jobToMerge.Starttime);

                    if (!string.IsNullOrEmpty(sibling.JobMessages))
                    {
                        errorCodeString = sibling.JobMessages + errorCodeString;
                    }
                    if (!string.IsNullOrEmpty(jobToMerge.JobMessages))
                    {
                        successCodeString = jobToMerge.JobMessages + successCodeString;
                    }

                    // The messages become jobToMerge's messages followed by a success note, a
                    // newline, then the sibling's messages followed by a failure note. For
                    // example, exit codes 0 and 1 give "…Job succeeded with exit code: 0…\n…Job
                    // failed with exit code: 1…".
                    jobToMerge.JobMessages = successCodeString + "\n" + errorCodeString;
                }
                else
                {
                    // Otherwise the sibling's later run wins. Its end time, sizes, counts, state,
                    // exit code and status replace jobToMerge's, and the two message blocks swap
                    // places in the combined text.
                    jobToMerge.Endtime = sibling.Endtime;
                    if (jobToMerge.Actualexitcode.GetValueOrDefault() != 0)
                    {
                        errorCodeString = string.Format("Job failed with exit code: {0} and completion status: {1}", jobToMerge.Actualexitcode, jobToMerge.Completionstatus);
                    }
                    if (sibling.Actualexitcode.GetValueOrDefault() == 0)
                    {
                        successCodeString = string.Format("Job succeeded with exit code: {0} and completion status: {1}\n", sibling.Actualexitcode, sibling.Completionstatus);
                    }

                    if (!string.IsNullOrEmpty(jobToMerge.JobMessages))
                    {
                        errorCodeString = jobToMerge.JobMessages + errorCodeString;
                    }
                    if (!string.IsNullOrEmpty(sibling.JobMessages))
                    {
                        successCodeString = sibling.JobMessages + successCodeString;
                    }

                    jobToMerge.JobMessages = successCodeString + "\n" + errorCodeString;
                    jobToMerge.DataSize = sibling.DataSize;
                    jobToMerge.FileCount = sibling.FileCount;
                    jobToMerge.DedupeSentBytes = sibling.DedupeSentBytes;
                    jobToMerge.EstimatedBytes = sibling.EstimatedBytes;
                    jobToMerge.Jobstate = sibling.Jobstate;
                    jobToMerge.Actualexitcode = sibling.Actualexitcode;
                    jobToMerge.Completionstatus = sibling.Completionstatus;
                }

                // Absorbed siblings are collected and removed only after the loop, because the
                // list cannot be changed while it is being enumerated.
                toRemove.Add(sibling);
            }
            siblingToRemove.AddRange(toRemove);

            foreach (var remove in toRemove)
            {
                siblings.Remove(remove);
            }
        }

        /// <summary>
        /// Index and bootstrap backups take policy and action names from their parent and the group
        /// date from the parent's start. When a distinct top-level job exists, the group date and
        /// group name come from that job instead, with its Name used as the group name. The level
        /// becomes "full", and the name is shortened to "index" or "bootstrap".
        /// </summary>
        private void PopulateIndexJobFromParent(JobQueryOutputDump job, Table<JobQueryOutputDump> jobTable)
        {
            if (jobTable.Any(j => j.Jobid == job.ParentJobID))
            {
                var parentjob = jobTable.First(j => j.Jobid == job.ParentJobID);
                job.Dataprotectionpolicyname = parentjob.Dataprotectionpolicyname;
                job.Policyactionname = parentjob.Policyactionname;
                job.GroupDate = parentjob.Starttime;
            }
            // When parent and top-level ids are equal, which includes a job with no parsed tree
            // path where both are 0, the top-level lookup is skipped.
            if (job.ParentJobID != job.TopLevelJobID)
            {
                if (jobTable.Any(j => j.Jobid == job.TopLevelJobID))
                {
                    var topjob = jobTable.First(j => j.Jobid == job.TopLevelJobID);
                    job.GroupDate = topjob.Starttime;
                    job.GroupName = topjob.Name;
                }
            }
            job.Level = "full";
            if (job.Name == "index backup")
            {
                job.Name = "index";
            }
            else
            {
                job.Name = "bootstrap";
            }
            AddJob(job);
        }

        /// <summary>
        /// A savefs job copies policy and action names from its parent and fills a missing start
        /// time from it. A distinct top-level job supplies the group date, the group name if still
        /// blank, and the start time if still missing.
        /// </summary>
        private void PopulateSaveFsJobFromParent(JobQueryOutputDump job, Table<JobQueryOutputDump> jobTable)
        {
            if (jobTable.Any(j => j.Jobid == job.ParentJobID))
            {
                var parentjob = jobTable.First(j => j.Jobid == job.ParentJobID);
                job.Dataprotectionpolicyname = parentjob.Dataprotectionpolicyname;
                job.Policyactionname = parentjob.Policyactionname;
                if (job.Starttime == 0)
                {
                    job.Starttime = parentjob.Starttime;
                }
            }
            if (job.ParentJobID != job.TopLevelJobID)
            {
                if (jobTable.Any(j => j.Jobid == job.TopLevelJobID))
                {
                    var topjob = jobTable.First(j => j.Jobid == job.TopLevelJobID);
                    job.GroupDate = topjob.Starttime;
                    if (string.IsNullOrWhiteSpace(job.GroupName))
                    {
                        job.GroupName = topjob.ProtectionGroups;
                    }

                    if (job.Starttime == 0)
                    {
                        job.Starttime = topjob.Starttime;
                    }
                }
            }
            AddJob(job);
        }

        /// <summary>
        /// Fills policy and action names, group date, start time and group name from a job's
        /// ancestors. The direct parent is used first. Higher ancestors below the top level fill
        /// only blank fields. The top-level job, when it differs from the parent, supplies the
        /// group name and, if non-zero, the group date.
        /// </summary>
        private void PopulateFromParent(JobQueryOutputDump job, IQueryable<JobQueryOutputDump> jobTable)
        {
            if (jobTable.Any(j => j.Jobid == job.ParentJobID))
            {
                var parent = jobTable.First(j => j.Jobid == job.ParentJobID);
                job.Dataprotectionpolicyname = parent.Dataprotectionpolicyname;
                job.Policyactionname = parent.Policyactionname;
                job.GroupDate = parent.Starttime;
                if (job.Starttime == 0)
                    job.Starttime = parent.Starttime;
                var currentParentJob = parent;
                // The walk stops when the next ancestor would be the top-level job, when that
                // ancestor is not in the table, or when both names are filled. For example, with
                // tree path "10/20/30/40", the parent is 30, job 20 is visited, and the walk stops
                // because 20's parent is 10.
                while (currentParentJob.ParentJobID != job.TopLevelJobID && jobTable.Any(j => j.Jobid == currentParentJob.ParentJobID) && !(!string.IsNullOrWhiteSpace(job.Dataprotectionpolicyname) && !string.IsNullOrWhiteSpace(job.Policyactionname)))
                {
                    currentParentJob = jobTable.First(j => j.Jobid == currentParentJob.ParentJobID);
                    if (string.IsNullOrWhiteSpace(job.Dataprotectionpolicyname))
                    {
                        job.Dataprotectionpolicyname = currentParentJob.Dataprotectionpolicyname;
                    }
                    if (string.IsNullOrWhiteSpace(job.Policyactionname))
                    {
                        job.Policyactionname = currentParentJob.Policyactionname;
                    }
                    if (job.Starttime == 0)
                        job.Starttime = currentParentJob.Starttime;
                }
                // The default group name is the policy name, a hyphen, and the direct parent's
                // workflow name.
                if (string.IsNullOrWhiteSpace(job.GroupName))
                {
                    job.GroupName = job.Dataprotectionpolicyname + "-" + parent.Workflowname;
                }
            }
            if (job.ParentJobID != job.TopLevelJobID)
            {
                if (jobTable.Any(j => j.Jobid == job.TopLevelJobID))
                {
                    var top = jobTable.First(j => j.Jobid == job.TopLevelJobID);
                    // The top-level job's protection groups always replace the group name set
                    // above. Its start time is used only when it is not 0.
                    job.GroupName = top.ProtectionGroups;
                    var startTime = top.Starttime;
                    if (startTime != 0)
                    {
                        job.GroupDate = startTime;
                        if (job.Starttime == 0)
                        {
                            job.Starttime = top.Starttime;
                        }
                    }
                }
            }
        }
    }
}
