/*
 * Reads job configuration rows from a backup server database, or from a captured copy in playback
 * mode, and turns them into merged job policy objects. It also converts job records that were
 * already collected into policy, schedule, calendar, window, client and target lists.
 * CollectPolicies formats the SQL with the time-zone-converted range, gets a reader from GetReader
 * and passes it to ReadJobs, which filters, optionally captures, populates, merges and registers
 * jobs. CollectSchedulePolicy walks SchedulePolicyData and creates one PolicyInfo per job id. It
 * feeds every record to that id's accumulator and parses the first record's schedule XML through
 * four mode parsers, which share the grid and name-to-number helpers. Duplicate policy names are
 * made unique only after all records are processed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Xml.Linq;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Npgsql;

namespace Veeam.VeeamFetch
{
    partial class BackupDataCollector
    {
        #region CollectPolicies()


        /// <summary>
        /// Reads job configuration policy data from the database.
        /// </summary>
        /// <param name="connection">Database Connection</param>
        /// <param name="dbType">Database Type</param>
        /// <param name="fromDateTime">Start Date Time</param>
        /// <param name="toDateTime">End Date Time</param>
        /// <param name="timeZone">VeeamFetch Timezone.</param>
        /// <param name="sqlCommandText">sql command text to be processed</param>
        public void CollectPolicies(DbConnection connection,
            GalveDex.CollectionMethod dbType, DateTime fromDateTime, DateTime toDateTime, TimeZoneInfo timeZone, String sqlCommandText)
        {
            Logger.LogInfo("Collecting regular Job Configuration Policy");
            Logger.LogInfo($"DbType: {dbType}\n");

            // Both bounds arrive in UTC and are shifted into the collector's time zone before they
            // are written into the SQL. TimeZoneInfo.ConvertTimeFromUtc throws for a DateTime
            // whose Kind is Local, and this runs before the try block, so that error reaches the
            // caller.
            var convertedFromDateTime = TimeZoneInfo.ConvertTimeFromUtc(fromDateTime, timeZone);
            var convertedToDateTime = TimeZoneInfo.ConvertTimeFromUtc(toDateTime, timeZone);

            DbCommand commandJobs = null;
            // taskCount is passed by reference to ReadJobs and ends up as the number of merged
            // jobs registered, not the number of rows read.
            var taskCount = 0;

            #region job tasks

            Logger.LogInfo("veeam: Running SQL query...\n");

            commandJobs = null;
            // In playback mode no command is built and commandJobs stays null. GetReader is
            // then expected to read from the captured table instead of the database.
            if (_captureMode != Capture.Playback)
            {
                commandJobs = connection.CreateCommand();
                // Placeholder {0} receives the converted start and {1} the converted end, each
                // rendered by DateTimeToSqlString for the given database type. Because
                // string.Format parses the whole text, any literal brace in the query must be
                // doubled, or this line throws outside the try block.
                commandJobs.CommandText = string.Format(sqlCommandText,
                DateTimeToSqlString(convertedFromDateTime, dbType),
                DateTimeToSqlString(convertedToDateTime, dbType));
                Logger.LogInfo("veeam: Fetching job tasks...\n");
                Logger.LogInfo(commandJobs.CommandText);
            }

            DbDataReader reader = null;
            try
            {
                // GetReader receives the table name so that capture and playback refer to the same
                // captured table. Any exception here or while reading is logged and swallowed, so
                // the caller sees no error, and no jobs are registered if the failure happens
                // before the merge step.
                reader = GetReader(commandJobs, JobConfigurationPolicyCaptureTableName);
                Logger.LogInfo("Reading job configuration policy result set...");
                ReadJobs(reader, timeZone, ref taskCount, JobConfigurationPolicyCaptureTableName);

                Logger.LogInfo("Finished reading job configuration policy result set.");
                Logger.LogInfo("veeam: Task count = {0}", taskCount);
            }
            catch (Exception e)
            {
                Logger.LogError($"Failed reading ConfigurationPolicies. {e}", e);
                Logger.LogDomWarn($"Failed reading ConfigurationPolicies. See log for more details.");
            }
            finally
            {
                // Disposal is skipped when GetReader failed and left the reader null, or when the
                // reader is already closed.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Dispose();
                }
            }

            #endregion job tasks
        }


        #region AddBackupDataToPolicyTree()

        /// <summary>
        /// Utilizes reader data, gets status and size of the backup data.
        /// </summary>
        /// <param name="reader">Data set of backup jobs</param>
        /// <param name="timeZone">VeeamFetch Timezone.</param>
        /// <param name="taskCount">The task count.</param>
        /// <param name="tableName">The table name.</param>
        private void ReadJobs(DbDataReader reader, TimeZoneInfo timeZone, ref int taskCount, string tableName)
        {
            // Rows are buffered here first because MergeJobs needs the full set before anything is
            // registered.
            var backupJobs = new List<VeeamFetchJobConfigurationPolicy>();
            // check to see if there is any data to read
            if (reader != null)
            {
                //hasRows doesn't work consistently
                while (reader.Read())
                {
                    // Both predicates receive the raw job_type text, and a row is kept only when
                    // both accept it.
                    string jobType = DataReaderHelper.GetColumn(reader, "job_type");
                    if (ShouldCollectJob(jobType) &&
                        ShouldCollectCheckpointRemovalJob(jobType))
                    {
                        #region optional job history capture trace
                        // In capture mode each accepted row is saved to the capture table inside
                        // ImpersonationUtils.RunAsOriginalIdentity before it becomes an object. A
                        // capture failure is only logged, so the row is still collected.
                        if (_captureMode == Capture.Capture)
                        {
                            try
                            {
                                ImpersonationUtils.RunAsOriginalIdentity(() =>
                                {
                                    _dbCaptureUtil.SaveCaptureToDb(tableName, reader, false);
                                });
                            }
                            catch (Exception e)
                            {
                                VeeamCollectionUtility.LogCaptureError(e);
                            }
                        }
                        #endregion optional job history capture trace
                        var backupJob = new VeeamFetchJobConfigurationPolicy();
                        // The policy is filled from the reader's current row, so this must run
                        // inside the loop before the next Read moves the reader on.
                        backupJob.PopulateJobConfigurationPolicy(reader, _serverName, _retainFullNasUNCPaths);
                        backupJobs.Add(backupJob);
                    }
                }

                // MergeJobs returns the list that is actually dumped and registered, so taskCount
                // grows by the length of that list, not by the number of rows read.
                backupJobs = MergeJobs(backupJobs);
                foreach (var backupJob in backupJobs)
                {
                    backupJob.Dump();
                    AddBackupJob(backupJob);
                    taskCount++;
                }
            }
        }

        #endregion AddBackupDataToPolicyTree()

        #endregion Collect()
        #region Collect Schedule Policy
        /// <summary>
        /// Transforms already-collected VeeamBackupData records into
        /// PolicyInfo, PolicySchedule, PolicyCalendar, and PolicyWindow objects.
        /// </summary>
        public void CollectSchedulePolicy(out List<PolicyInfo>     policyInfoList,
                                          out List<PolicySchedule> policyScheduleList,
                                          out List<PolicyCalendar> policyCalendarList,
                                          out List<PolicyWindow>   policyWindowList,
                                          out List<PolicyClient>   policyClientList,
                                          out List<PolicyTarget>   policyTargetList)
        {
            // All six output lists are created fresh on every call, so an empty SchedulePolicyData
            // yields six empty lists.
            policyInfoList     = new List<PolicyInfo>();
            policyScheduleList = new List<PolicySchedule>();
            policyCalendarList = new List<PolicyCalendar>();
            policyWindowList   = new List<PolicyWindow>();
            policyClientList   = new List<PolicyClient>();
            policyTargetList   = new List<PolicyTarget>();

            // One PolicyInfo per unique job ID — populated directly from VeeamBackupData columns
            var policyInfoMap    = new Dictionary<string, PolicyInfo>();
            // Keyed by policy id like policyInfoMap. Each accumulator is handed the client and
            // target output lists, which this method never fills itself.
            var policyAccumulators = new Dictionary<string, PolicyAccumulator>();
            // Counts the modes found, which equals the number of schedules created, because each
            // mode parser adds one schedule and one mode name together.
            var policyScheduleCounter = 0;

            foreach (var jobRecord in SchedulePolicyData)
            {
                try
                {
                    // Use the root job id as policyId, falling back to the session id.
                    var jobId = jobRecord.RootJobId != Guid.Empty ?
                        jobRecord.RootJobId.ToString() : jobRecord.SessionID.ToString();

                    // A record whose chosen id is still Guid.Empty is skipped with a warning and
                    // contributes nothing to any list.
                    if (jobId == Guid.Empty.ToString() || string.IsNullOrEmpty(jobId))
                    {
                        Logger.LogWarn("veeam: Schedule policy: skipping '{0}' because no policy id was found.",
                            jobRecord.Description);
                        continue;
                    }

                    // Create PolicyInfo once per unique job id
                    bool isNewPolicy = !policyInfoMap.ContainsKey(jobId);
                    // Only the first record seen for an id decides the policy's name, type and
                    // Enabled flag; later records with the same id reuse that PolicyInfo.
                    if (isNewPolicy)
                    {
                        // ScheduleEnabled is a string. Only "1" or a case-insensitive "true"
                        // enables the policy, so null, empty, "0" or any other text gives a
                        // disabled policy.
                        bool scheduleEnabled = jobRecord.ScheduleEnabled == "1" ||
                            string.Equals(jobRecord.ScheduleEnabled, "true", StringComparison.OrdinalIgnoreCase);

                        // A job with RunManually=true in its options is treated as not scheduled.
                        if (scheduleEnabled && !string.IsNullOrEmpty(jobRecord.OptionsXml))
                        {
                            // A malformed options document is only logged, and scheduleEnabled
                            // keeps the value computed from ScheduleEnabled.
                            try
                            {
                                var optRoot = XDocument.Parse(jobRecord.OptionsXml).Root;
                                // A missing root or a missing RunManually element leaves
                                // runManually null, which does not match "true", so the schedule
                                // stays enabled.
                                string runManually = optRoot?.Element("RunManually")?.Value;
                                if (string.Equals(runManually, "true", StringComparison.OrdinalIgnoreCase))
                                {
                                    scheduleEnabled = false;
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.LogWarn("veeam: Schedule policy: Failed to parse options XML for job '{0}': {1}",
                                    jobRecord.Description, ex.Message);
                            }
                        }

                        // PolicyName falls back to Description only when it is null, not when it
                        // is empty. A blank or whitespace ProprietaryJobType gives the fixed
                        // default type text.
                        var policyInfo = new PolicyInfo
                        {
                            PolicyID          = jobId,
                            PolicyName        = jobRecord.PolicyName ?? jobRecord.Description,
                            PolicyDescription = string.Empty,
                            PolicyType        = string.IsNullOrWhiteSpace(jobRecord.ProprietaryJobType)
                                ? "Veeam" : jobRecord.ProprietaryJobType,
                            Enabled           = scheduleEnabled,
                        };
                        policyInfoMap[jobId] = policyInfo;
                        policyInfoList.Add(policyInfo);
                        // The policy enters the output list and gets its accumulator on the same
                        // pass, so every later record with this id is grouped under it.
                        policyAccumulators[jobId] = new PolicyAccumulator(policyInfo, _serverName, _retainFullNasUNCPaths, policyClientList, policyTargetList);
                    }
                    else
                    {
                        policyInfoMap[jobId] = policyInfoMap[jobId];
                    }

                    // Every record, the first included, goes to its id's accumulator, so all
                    // records of a job contribute whatever the schedule checks below decide.
                    policyAccumulators[jobId].AddFrom(jobRecord);

                    // Only parse schedule config once per job
                    if (!isNewPolicy)
                        continue;

                    // Schedule XML is read only from the first record of each id. If that record
                    // has no XML, is disabled, or its XML fails to parse, the policy gets no
                    // schedules, and later records for the same id do not retry.
                    if (string.IsNullOrEmpty(jobRecord.ScheduleXml))
                        continue;
                    var policyInfo2 = policyInfoMap[jobId];
                    if (!policyInfo2.Enabled.GetValueOrDefault())
                        continue;

                    // XDocument.Parse throws on malformed XML; the catch below handles it, and the
                    // PolicyInfo already added stays in the list.
                    var doc = XDocument.Parse(jobRecord.ScheduleXml);
                    var root = doc.Root;
                    if (root == null)
                        continue;

                    var modesFound = new List<string>();

                    // The four parsers run independently, so one job can get several schedules,
                    // for example both Daily and Periodic. An absent or disabled mode adds
                    // nothing.
                    ParseDailyMode(root, jobId, policyInfo2, policyScheduleList, policyCalendarList, modesFound);
                    ParseMonthlyMode(root, jobId, policyInfo2, policyScheduleList, policyCalendarList, modesFound);
                    ParsePeriodicMode(root, jobId, policyInfo2, policyScheduleList, policyWindowList, modesFound);
                    ParseContinuousMode(root, jobId, policyInfo2, policyScheduleList, policyWindowList, modesFound);
                    policyScheduleCounter += modesFound.Count;

                    string modesStr = modesFound.Count > 0 ? string.Join(", ", modesFound) : "None";
                    Logger.LogDebug("Schedule policy: [{0}] - Modes: {1}", jobRecord.Description, modesStr);
                }
                catch (Exception ex)
                {
                    // Any exception for a record, including failures inside the mode parsers, is
                    // reported as a warning, and the loop moves on to the next record.
                    Logger.LogDomWarn("Schedule policy error: [{0}] - {1}", jobRecord.Description, ex.Message);
                }
            }

            // Renaming runs only after every record is processed, so duplicates are detected
            // across the whole list.
            ProcessPolicyNameDuplicates(policyInfoList);

            Logger.LogDebug("Schedule policy: Collected {0} policies with {1} schedules, {2} clients, {3} targets",
                policyInfoList.Count, policyScheduleCounter, policyClientList.Count, policyTargetList.Count);
        }

        /// <summary>
        /// If the current and future policy is having the same name replace it with the file name followed by the index
        /// </summary>
        /// <param name="policyInfoList"></param>
        private void ProcessPolicyNameDuplicates(List<PolicyInfo> policyInfoList)
        {
            // Names shared by more than one PolicyInfo are collected first, and each group is then
            // suffixed in list order. For example, three policies named Nightly become Nightly_#1,
            // Nightly_#2 and Nightly_#3, while a unique name stays unchanged. Null names are
            // grouped too, and a null name becomes just the suffix.
            var duplicatedPolicyNames = policyInfoList
                .GroupBy(pi => pi.PolicyName)
                .Where(g => g.Count() > 1)
                .Select(y => y.Key)
                .ToList();

            foreach (string duplicatedPolicyName in duplicatedPolicyNames)
            {
                var index = 0;
                foreach (var policyInfo in policyInfoList)
                {
                    if (policyInfo.PolicyName == duplicatedPolicyName)
                    {
                        index++;
                        policyInfo.PolicyName += string.Format("_#{0}", index);
                    }
                }
            }
        }

        /// <summary>
        /// Points defined here
        /// https://helpcenter.veeam.com/docs/backup/powershell/include/scheduperation.html?ver=90
        /// </summary>
        /// <param name="root"></param>
        /// <param name="policyId"></param>
        /// <param name="policyInfo"></param>
        /// <param name="scheduleList"></param>
        /// <param name="calendarList"></param>
        /// <param name="detectedModes"></param>
        private void ParseDailyMode(XElement root, string policyId, PolicyInfo policyInfo,
            List<PolicySchedule> scheduleList, List<PolicyCalendar> calendarList,
            List<string> detectedModes)
        {
            // Returns without adding anything unless OptionsDaily exists and its Enabled text is
            // "true" in any letter case.
            var optionsDaily = root.Element("OptionsDaily");
            if (optionsDaily == null)
                return;

            var enabled = optionsDaily.Element("Enabled")?.Value;
            if (!string.Equals(enabled, "true", StringComparison.OrdinalIgnoreCase))
                return;

            // A missing Kind defaults to Everyday. The Kind text is used as it stands for
            // ScheduleType and for choosing days, so an unrecognised kind behaves like Everyday.
            var kind = optionsDaily.Element("Kind")?.Value ?? "Everyday";
            var scheduleType = kind;

            DateTime dailyTime = DateTime.MinValue;
            // An absent or unparseable Time leaves dailyTime at DateTime.MinValue, which maps to
            // 00:00. A value that parses to 22:30 gives hour 22 and minute 30.
            var timeStr = optionsDaily.Element("Time")?.Value;
            if (!string.IsNullOrEmpty(timeStr))
                DateTime.TryParse(timeStr, out dailyTime);

            var hour = dailyTime != DateTime.MinValue ? dailyTime.Hour : 0;
            var minute = dailyTime != DateTime.MinValue ? dailyTime.Minute : 0;

            // The suffix keeps this schedule id distinct from the policy's other modes, and the
            // calendar rows reuse the id to link back to it.
            var scheduleId = policyId + "-Daily";

            // For Daily, the modes kinds (Everyday / WeekDays / SelectedDays) are included in the desc
            var description = BuildDailyDescription(kind, optionsDaily, hour, minute);

            var schedule = new PolicySchedule
            {
                ScheduleID = scheduleId,
                PolicyID = policyId,
                ScheduleName = "Daily",
                ScheduleType = scheduleType,
                Description = description,
                ScheduleEnabled = true,
                PolicyInfo = policyInfo
            };
            policyInfo.PolicySchedule.Add(schedule);
            scheduleList.Add(schedule);

            // Day numbers follow DayNameToNumber with Sunday as 0, so WeekDays gives 1 to 5.
            var dayNumbers = GetDailyDayNumbers(kind, optionsDaily);

            // Adds one calendar row per recognised day. When no day is recognised, as with
            // Everyday, a single row without a DayOfWeek is added instead.
            if (dayNumbers.Count > 0)
            {
                foreach (var dayNum in dayNumbers)
                {
                    var cal = new PolicyCalendar
                    {
                        ScheduleID = scheduleId,
                        DayOfWeek = dayNum,
                        Hour = hour,
                        Minute = minute,
                        Enabled = true
                    };
                    schedule.PolicyCalendar.Add(cal);
                    calendarList.Add(cal);
                }
            }
            else
            {
                var cal = new PolicyCalendar
                {
                    ScheduleID = scheduleId,
                    Hour = hour,
                    Minute = minute,
                    Enabled = true
                };
                schedule.PolicyCalendar.Add(cal);
                calendarList.Add(cal);
            }

            // The kind is recorded with the mode, for example Daily(WeekDays), for the debug log
            // line.
            detectedModes.Add("Daily(" + kind + ")");
        }

        private string BuildDailyDescription(string kind, XElement optionsDaily, int hour, int minute)
        {
            // Hour and minute are zero-padded to two digits. SelectedDays lists the first three
            // letters of each DayOfWeek text as written, unrecognised names included, so Monday
            // and Friday at 22:30 give Mon,Fri at 22:30. A missing Days element leaves only " at
            // 22:30".
            var timeStr = string.Format("{0:D2}:{1:D2}", hour, minute);
            switch (kind)
            {
                case "SelectedDays":
                    var daysEl = optionsDaily.Element("Days");
                    var dayNames = daysEl?.Elements("DayOfWeek").Select(e => (e.Value)
                        .Substring(0, Math.Min(3, e.Value.Length))) ?? Enumerable.Empty<string>();
                    return string.Join(",", dayNames) + " at " + timeStr;
                case "WeekDays":
                    return "Weekdays at " + timeStr;
                default:
                    return "Every day at " + timeStr;
            }
        }

        private List<int> GetDailyDayNumbers(string kind, XElement optionsDaily)
        {
            // Returns an empty list for Everyday and any unknown kind. For SelectedDays, names
            // that DayNameToNumber rejects are dropped, so the list can be shorter than the XML.
            var result = new List<int>();
            switch (kind)
            {
                case "SelectedDays":
                    var daysEl = optionsDaily.Element("Days");
                    var dayElements = daysEl?.Elements("DayOfWeek");
                    if (dayElements != null)
                    {
                        foreach (var dayEl in dayElements)
                        {
                            var dayNum = DayNameToNumber(dayEl.Value);
                            if (dayNum >= 0) result.Add(dayNum);
                        }
                    }
                    break;
                case "WeekDays":
                    result.AddRange(new int[] { 1, 2, 3, 4, 5 });
                    break;
            }
            return result;
        }

        /// <summary>
        /// Point refer to
        /// https://helpcenter.veeam.com/docs/backup/powershell/include/scheduperation.html?ver=90
        /// </summary>
        /// <param name="root"></param>
        /// <param name="policyId"></param>
        /// <param name="policyInfo"></param>
        /// <param name="scheduleList"></param>
        /// <param name="calendarList"></param>
        /// <param name="detectedModes"></param>
        private void ParseMonthlyMode(XElement root, string policyId, PolicyInfo policyInfo,
            List<PolicySchedule> scheduleList, List<PolicyCalendar> calendarList,
            List<string> detectedModes)
        {
            // Gated like the daily parser: the method returns unless OptionsMonthly exists and its
            // Enabled text is "true" in any letter case.
            var optionsMonthly = root.Element("OptionsMonthly");
            if (optionsMonthly == null)
                return;
            var enabled = optionsMonthly.Element("Enabled")?.Value;
            if (!string.Equals(enabled, "true", StringComparison.OrdinalIgnoreCase))
                return;
            var scheduleId = policyId + "-Monthly";
            DateTime monthlyTime = DateTime.MinValue;
            var timeStr = optionsMonthly.Element("Time")?.Value;
            if (!string.IsNullOrEmpty(timeStr))
                DateTime.TryParse(timeStr, out monthlyTime);
            // Time is handled as in the daily parser, so an absent or unparseable value gives
            // 00:00.
            var hour = monthlyTime != DateTime.MinValue ? monthlyTime.Hour : 0;
            var minute = monthlyTime != DateTime.MinValue ? monthlyTime.Minute : 0;
            var dayNumberInMonth = optionsMonthly.Element("DayNumberInMonth")?.Value;
            var dayOfWeek = optionsMonthly.Element("DayOfWeek")?.Value;
            // First to Fourth become week numbers 1 to 4, and Last becomes 5. An unknown or
            // missing ordinal gives 0 and is stored as null. DayNameToNumber gives -1 for a
            // missing or unknown day, which is also stored as null.
            var weekNumber = OrdinalToWeekNumber(dayNumberInMonth);
            var dayOfWeekNum = DayNameToNumber(dayOfWeek);
            var dayOfMonth = optionsMonthly.Element("DayOfMonth")?.Element("Day")?.Value;
            // DayOfMonth is read from its nested Day element. A missing or non-numeric value
            // leaves 0, which is stored as null.
            int dayOfMonthNum = 0;
            if (!string.IsNullOrEmpty(dayOfMonth))
                int.TryParse(dayOfMonth, out dayOfMonthNum);
            var description = BuildMonthlyDescription(dayNumberInMonth, dayOfWeek, dayOfMonthNum);
            var schedule = new PolicySchedule
            {
                ScheduleID = scheduleId,
                PolicyID = policyId,
                ScheduleName = "Monthly",
                ScheduleType = "Monthly",
                Description = description,
                ScheduleEnabled = true,
                PolicyInfo = policyInfo
            };
            policyInfo.PolicySchedule.Add(schedule);
            scheduleList.Add(schedule);
            // Calendar rows exist only for recognised month names, one per month, each carrying
            // the same day, week and time. For example, January and July with Last Friday at 01:00
            // give two rows: months 1 and 7, DayOfWeek 5, WeekNumber 5, Hour 1. Without a Months
            // element the schedule is kept with no calendar rows.
            var monthsEl = optionsMonthly.Element("Months");
            if (monthsEl != null)
            {
                var monthElements = monthsEl.Elements("EMonth");
                foreach (var monthEl in monthElements)
                {
                    var monthNum = MonthNameToNumber(monthEl.Value);
                    if (monthNum > 0)
                    {
                        var cal = new PolicyCalendar
                        {
                            ScheduleID = scheduleId,
                            Month = monthNum,
                            DayOfWeek = dayOfWeekNum >= 0 ? dayOfWeekNum : (int?)null,
                            WeekNumber = weekNumber > 0 ? weekNumber : (int?)null,
                            DayOfMonth = dayOfMonthNum > 0 ? dayOfMonthNum : (int?)null,
                            Hour = hour,
                            Minute = minute,
                            Enabled = true
                        };
                        schedule.PolicyCalendar.Add(cal);
                        calendarList.Add(cal);
                    }
                }
            }
            detectedModes.Add("Monthly");
        }

        private string BuildMonthlyDescription(string dayNumberInMonth, string dayOfWeekName, int dayOfMonth)
        {
            // The weekday-in-month form wins when both its texts are present, giving for example
            // "Last Friday of every month". Otherwise a positive day gives "Day 15 of every
            // month", and with neither the description is just Monthly.
            if (!string.IsNullOrEmpty(dayNumberInMonth) && !string.IsNullOrEmpty(dayOfWeekName))
                return dayNumberInMonth + " " + dayOfWeekName + " of every month";
            if (dayOfMonth > 0)
                return "Day " + dayOfMonth.ToString() + " of every month";
            return "Monthly";
        }

        private void ParsePeriodicMode(XElement root, string policyId, PolicyInfo policyInfo,
            List<PolicySchedule> scheduleList, List<PolicyWindow> windowList,
            List<string> detectedModes)
        {
            var optionsPeriodically = root.Element("OptionsPeriodically");
            if (optionsPeriodically == null)
                return;

            var enabled = optionsPeriodically.Element("Enabled")?.Value;
            if (!string.Equals(enabled, "true", StringComparison.OrdinalIgnoreCase))
                return;

            var scheduleId = policyId + "-Periodic";
            // Kind defaults to Hours when it is missing.
            var periodKind = optionsPeriodically.Element("Kind")?.Value ?? "Hours";
            int fullPeriod;
            // A missing or non-numeric FullPeriod leaves 0, which BuildPeriodicDescription turns
            // into the plain Periodic text.
            int.TryParse(optionsPeriodically.Element("FullPeriod")?.Value ?? "0", out fullPeriod);

            var description = BuildPeriodicDescription(periodKind, fullPeriod);

            var schedule = new PolicySchedule
            {
                ScheduleID = scheduleId,
                PolicyID = policyId,
                ScheduleName = "Periodic",
                ScheduleType = "Periodic",
                Description = description,
                ScheduleEnabled = true,
                PolicyInfo = policyInfo
            };
            policyInfo.PolicySchedule.Add(schedule);
            scheduleList.Add(schedule);

            // Run windows come only from the Schedule grid. Unlike the continuous mode, no default
            // windows are added when the grid is absent, empty or inactive.
            var scheduleEl = optionsPeriodically.Element("Schedule");
            if (scheduleEl != null)
            {
                ParseSchedulerGrid(scheduleEl, scheduleId, schedule, windowList);
            }

            detectedModes.Add("Periodic");
        }

        private string BuildPeriodicDescription(string periodKind, int fullPeriod)
        {
            // FullPeriod is divided as seconds with truncating integer division. With Hours, 7200
            // gives "Every 2 hours", 5400 gives "Every 1 hour", and 1800 gives 0 hours and falls
            // back to Periodic. Minutes works the same way with 60, so 900 gives "Every 15
            // minutes". Any other kind gives Periodic.
            if (string.Equals(periodKind, "Hours", StringComparison.OrdinalIgnoreCase))
            {
                int hours = fullPeriod / 3600;
                if (hours <= 0)
                    return "Periodic";
                return "Every " + hours.ToString() + " hour" + (hours > 1 ? "s" : "");
            }
            if (string.Equals(periodKind, "Minutes", StringComparison.OrdinalIgnoreCase))
            {
                int mins = fullPeriod / 60;
                if (mins <= 0)
                    return "Periodic";
                return "Every " + mins.ToString() + " minute" + (mins > 1 ? "s" : "");
            }
            return "Periodic";
        }

        /// <summary>
        /// Continuous execution (also know as 'Always' mode).
        /// The schedule is like Periodic, but with Thresholds.
        /// See https://helpcenter.veeam.com/docs/backup/powershell/include/scheduperation.html?ver=90#cont_policy
        /// </summary>
        /// <param name="root"></param>
        /// <param name="policyId"></param>
        /// <param name="policyInfo"></param>
        /// <param name="scheduleList"></param>
        /// <param name="windowList"></param>
        /// <param name="detectedModes"></param>
        private void ParseContinuousMode(XElement root, string policyId, PolicyInfo policyInfo,
            List<PolicySchedule> scheduleList, List<PolicyWindow> windowList,
            List<string> detectedModes)
        {
            // Gated like the other modes on OptionsContinuous existing with an Enabled text of
            // "true".
            var optionsContinuous = root.Element("OptionsContinuous");
            if (optionsContinuous == null)
                return;

            var enabled = optionsContinuous.Element("Enabled")?.Value;
            if (!string.Equals(enabled, "true", StringComparison.OrdinalIgnoreCase))
                return;

            var scheduleId = policyId + "-Continuous";
            var schedule = new PolicySchedule
            {
                ScheduleID = scheduleId,
                PolicyID = policyId,
                ScheduleName = "Continuous",
                ScheduleType = "Continuous",
                Description = "Continuous",
                ScheduleEnabled = true,
                PolicyInfo = policyInfo
            };
            policyInfo.PolicySchedule.Add(schedule);
            scheduleList.Add(schedule);

            var scheduleEl = optionsContinuous.Element("Schedule");
            // Collect windows for this schedule; if none found, create one per day covering the full 24h period
            int windowsBefore = windowList.Count;
            if (scheduleEl != null)
            {
                ParseSchedulerGrid(scheduleEl, scheduleId, schedule, windowList);
            }
            // Comparing counts shows whether the grid added anything. A missing or empty Schedule,
            // a grid that failed to parse, or a grid with no active hours all lead to seven
            // windows, days 0 to 6, each from minute 0 to 1440.
            if (windowList.Count == windowsBefore)
            {
                // No grid data parsed — default to all 7 days covering full day
                for (int day = 0; day < 7; day++)
                {
                    var window = new PolicyWindow
                    {
                        ScheduleID = scheduleId,
                        DayOfWeek = day,
                        WindowOpen = 0,
                        WindowClose = 1440
                    };
                    schedule.PolicyWindow.Add(window);
                    windowList.Add(window);
                }
            }

            detectedModes.Add("Continuous");
        }


        private void ParseSchedulerGrid(XElement scheduleElement, string scheduleId,
            PolicySchedule policySchedule, List<PolicyWindow> windowList)
        {
            // The Schedule element's text is itself an XML document and is parsed separately. Its
            // root holds one element per day, named in English, each containing comma-separated
            // hourly values.
            var gridXml = scheduleElement.Value;
            if (string.IsNullOrEmpty(gridXml))
                return;

            try
            {
                var gridDoc = XDocument.Parse(gridXml);
                var gridRoot = gridDoc.Root;
                if (gridRoot == null)
                    return;

                // The array index becomes the DayOfWeek stored on each window and matches
                // DayNameToNumber, Sunday 0 to Saturday 6. Day elements that are missing are
                // skipped.
                string[] dayNames = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };

                for (int dayIdx = 0; dayIdx < dayNames.Length; dayIdx++)
                {
                    var dayEl = gridRoot.Element(dayNames[dayIdx]);
                    if (dayEl == null)
                        continue;

                    var hourValues = dayEl.Value.Split(',');
                    // A day with fewer than 24 values is skipped entirely, and values past the
                    // 24th are ignored.
                    if (hourValues.Length < 24)
                        continue;

                    int windowStartHour = -1;

                    // The loop runs one step past the last hour and treats h = 24 as inactive, so
                    // a run still open at the end of the day is closed at minute 1440. For
                    // example, values 0,0,1,1,1,0 and then zeros give one window from 120 to 300,
                    // and 24 nonzero values give 0 to 1440.
                    for (int h = 0; h <= 24; h++)
                    {
                        bool isActive = false;
                        if (h < 24)
                        {
                            int val;
                            // Any nonzero integer marks the hour active. Blank or non-numeric
                            // entries count as inactive and split a run into two windows.
                            isActive = int.TryParse(hourValues[h].Trim(), out val) && val != 0;
                        }

                        if (isActive && windowStartHour < 0)
                        {
                            windowStartHour = h;
                        }
                        else if (!isActive && windowStartHour >= 0)
                        {
                            var window = new PolicyWindow
                            {
                                ScheduleID = scheduleId,
                                DayOfWeek = dayIdx,
                                WindowOpen = windowStartHour * 60,
                                WindowClose = h * 60
                            };
                            policySchedule.PolicyWindow.Add(window);
                            windowList.Add(window);
                            windowStartHour = -1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On a parse error, windows already added for earlier days stay in both lists.
                Logger.LogError("Schedule policy: Failed to parse scheduler grid for [{0}] - {1}",
                    scheduleId, ex.Message);
            }
        }
        #endregion Collect Schedule Policy

        #region Helpers

        private static int DayNameToNumber(string dayName)
        {
            // Matching is exact and case-sensitive. -1 marks an empty or unknown name, which
            // callers drop or store as null.
            if (string.IsNullOrEmpty(dayName)) return -1;
            switch (dayName)
            {
                case "Sunday": return 0;
                case "Monday": return 1;
                case "Tuesday": return 2;
                case "Wednesday": return 3;
                case "Thursday": return 4;
                case "Friday": return 5;
                case "Saturday": return 6;
                default: return -1;
            }
        }

        private static int MonthNameToNumber(string monthName)
        {
            // Returns 0 for an empty or unknown name, and ParseMonthlyMode adds no calendar row
            // for that month.
            if (string.IsNullOrEmpty(monthName)) return 0;

            switch (monthName)
            {
                case "January": return 1;
                case "February": return 2;
                case "March": return 3;
                case "April": return 4;
                case "May": return 5;
                case "June": return 6;
                case "July": return 7;
                case "August": return 8;
                case "September": return 9;
                case "October": return 10;
                case "November": return 11;
                case "December": return 12;
                default: return 0;
            }
        }

        private static int OrdinalToWeekNumber(string ordinal)
        {
            // Last maps to 5, one past Fourth, so it is stored as its own week number. Any other
            // text, including a different letter case, gives 0.
            if (string.IsNullOrEmpty(ordinal)) return 0;
            switch (ordinal)
            {
                case "First": return 1;
                case "Second": return 2;
                case "Third": return 3;
                case "Fourth": return 4;
                case "Last": return 5;
                default: return 0;
            }
        }

        #endregion Helpers
    }
}
