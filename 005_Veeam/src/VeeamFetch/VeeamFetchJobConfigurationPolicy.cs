/*
 * Holds one job configuration record read from a database row and works out how long its backups
 * are kept: an expiration date, a day count and a readable long-term retention text.
 * PopulateJobConfigurationPolicy copies identity, client, result, level and a single timestamp
 * from the reader, then hands the XML option columns to PopulateExpiration. That method tries
 * several sources in a fixed order: tape media pool retention, a GFS generation policy,
 * RetainDaysToKeep and RetainCycles, short-term retention, and finally SQL transaction log
 * retention. RetainDays, ExpirationDate and LongTermRetentionPolicy are written by more than one
 * step, and later steps run only while RetainDays is still zero. The tape and GFS steps step
 * forward from CreationDate, which is not assigned in this class and must be set before
 * population.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using GalveDex;

namespace Veeam.VeeamFetch
{
    /// <summary>
    /// This represents a backup.
    /// </summary>
    internal class VeeamFetchJobConfigurationPolicy
    {
        /// <summary>
        /// Every suffix ends in ", " so that pieces can be joined directly; ParseGfsPolicy and
        /// SetLongTermRetentionPolicyForTapeJob then cut the final two characters, turning "4
        /// weekly, 12 monthly, " into "4 weekly, 12 monthly".
        /// </summary>
        private const string DailySuffix = " daily, ";
        private const string WeeklySuffix = " weekly, ";
        private const string MonthlySuffix = " monthly, ";
        private const string QuarterlySuffix = " quarterly, ";
        private const string YearlySuffix = " yearly, ";

        /// <summary>
        /// Chooses which calendar span the schedule helpers step through and align to: a month, a
        /// three-month quarter or a year.
        /// </summary>
        private enum IntervalType
        {
            monthly,
            quarterly,
            yearly
        }

        /**********  Public members  ***************/
        #region JobConfigurationPolicyStruct Members
        public int Type { get; set; }
        public string Level { get; set; }
        public string UserName { get; set; }
        public string Sid { get; set; }
        public int OperationResult { get; set; }
        public string Client { get; set; }
        public string Target { get; set; }
        public string Description { get; set; }
        public DateTime StartDatetime { get; set; }
        public DateTime EndDatetime { get; set; }
        public DateTime GroupDatetime { get; set; }
        public DateTime GroupEndDatetime { get; set; }
        public string Error { get; set; }
        public string GroupId { get; set; }
        public long JobDuration { get; set; } // seconds
        public long GroupDuration { get; set; } // seconds
        public int ErrorCount { get; set; }
        public string ProprietaryError { get; set; }
        public ErrorSet ErrorSet { get; set; }
        public string JobValue { get; set; }
        public string JobName { get; set; }
        public string JobId { get; set; }
        public string ProprietaryType { get; set; }
        public string CanonicalType { get; set; }
        /// <summary>
        /// Stays null until one of the retention steps in PopulateExpiration computes a date from
        /// StartDatetime.
        /// </summary>
        public DateTime? ExpirationDate;
        /// <summary>
        /// Anchor date for all tape and GFS schedule stepping; when it has no value,
        /// PopulateExpiration skips both of those steps and uses only the option and schedule XML.
        /// </summary>
        public DateTime? CreationDate;
        public System.Guid SessionID { get; set; }
        public System.Guid ID { get; set; }
        public bool IsThisServer { get; set; }
        /// <summary>
        /// A field rather than a property because it is passed as the out argument of
        /// Int32.TryParse, which writes 0 to it whenever parsing fails.
        /// </summary>
        public int RetainDays;
        /// <summary>
        /// Readable retention text such as "4 weekly, 2 yearly" or "3 months"; ParseGfsPolicy sets
        /// it to null when no tier is enabled, while the tape helper sets it to an empty string
        /// when it finds no parts.
        /// </summary>
        public string LongTermRetentionPolicy;

        public const int TypeJobId = 2;
        public const int TypeJobName = 3;
        #endregion

        /// <summary>
        /// Writes the populated values at debug level; for records filled by
        /// PopulateJobConfigurationPolicy the start and end times are equal, so both printed spans
        /// are zero.
        /// </summary>
        public void Dump()
        {
            Logger.LogDebug("Level:  {0}", Level);
            Logger.LogDebug("Client: {0}\tDescription: {1}", Client, Description);
            Logger.LogDebug("Group:  {0} UTC -- {1} UTC -- {2}s -- {3}", GroupDatetime, GroupEndDatetime, GroupEndDatetime - GroupDatetime, GroupId);
            Logger.LogDebug("Job:    {0} UTC -- {1} UTC -- {2}s -- {3}", StartDatetime, EndDatetime, EndDatetime - StartDatetime, Description);
            Logger.LogDebug("Target: {0}", Target);
            Logger.LogDebug("Error: {0}", Error);
            Logger.LogDebug("-------------------------------------------------------------");
        }

        /// <summary>
        /// The reader must be positioned on a row. Columns read through GetOrdinal (id, sid,
        /// userName, operation_type, time_utc) must exist, or GetOrdinal throws before population
        /// finishes.
        /// </summary>
        public void PopulateJobConfigurationPolicy(DbDataReader reader, string serverName, GalveDex.RetainFullNasUNCPaths retainFullNasUNCPaths)
        {
            //definitely store the guid
            string id = reader[reader.GetOrdinal("id")].ToString();
            // new Guid throws a FormatException for text that is not a GUID, so a row without a
            // valid id stops population before any other field is set.
            this.ID = new Guid(id);

            // Client and Target both become the server name passed in, and the record is always
            // marked as belonging to this server.
            Client = serverName;
            IsThisServer = true;
            Target = Client;

            var stringType = DataReaderHelper.GetColumn(reader, "type");
            // An empty or missing type becomes 0, but non-numeric text makes Convert.ToInt32 throw
            // a FormatException, which is not caught here.
            Type = string.IsNullOrEmpty(stringType) ? 0 : Convert.ToInt32(stringType);
            JobValue = DataReaderHelper.GetColumn(reader, "value");
            Description = JobValue;

            var stringOperationResult = DataReaderHelper.GetColumn(reader, "operation_result");
            OperationResult = string.IsNullOrEmpty(stringOperationResult) ? 0 : Convert.ToInt32(stringOperationResult);

            // Any positive result counts as exactly one error; zero or a negative result leaves
            // ErrorCount at its existing value.
            if (OperationResult > 0)
            {
                ErrorCount = 1;
            }

            Logger.LogInfo("Job id is: " + ID.ToString());
            Logger.LogInfo("Job client is: " + Client);
            Logger.LogDebug("Job errorcount is: " + ErrorCount.ToString());

            Logger.LogDebug("Job errorset is: " + ErrorSet.ToString());

            Logger.LogInfo("Parsing a job configuration policy...");

            Sid = reader[reader.GetOrdinal("sid")].ToString();
            UserName = reader[reader.GetOrdinal("userName")].ToString();

            // The numeric operation_type is mapped to a text level, and that same text also serves
            // as the proprietary type.
            Level = GetLevel(reader);
            ProprietaryType = Level;
            CanonicalType = "Maintenance";

            // If time_utc is missing, null or unconvertible, the exception is logged and every
            // timestamp below falls back to DateTime.MinValue.
            DateTime time = DateTime.MinValue;
            try
            {
                time = SelrifenUtils.ToDotNetDate(reader[reader.GetOrdinal("time_utc")]).Value;
            }
            catch (Exception)
            {
                Logger.LogDomError(string.Format("Unable to retrieve the DateTime."));
            }

            // Start, end, group start and group end are all the same instant, so both durations
            // are zero. StartDatetime must be assigned before PopulateExpiration runs, because
            // every expiration is computed from it.
            StartDatetime = time;

            EndDatetime = time;
            JobDuration = 0;

            GroupDatetime = time;
            GroupEndDatetime = time;
            GroupDuration = 0;

            // Any exception from reading these columns or from PopulateExpiration, such as
            // malformed options XML, is only logged. Retention fields already written before the
            // failure keep their values.
            try
            {
                var jobType = DataReaderHelper.GetColumn(reader, "job_type");
                var options = DataReaderHelper.GetColumn(reader, "options");
                var schedule = DataReaderHelper.GetColumn(reader, "schedule");
                var fullBackupTapeOptions = DataReaderHelper.GetColumn(reader, "full_backup_tape_options");
                var incrementalBackupTapeOptions = DataReaderHelper.GetColumn(reader, "incremental_backup_tape_options");
                var sqlTransactionLog = DataReaderHelper.GetColumn(reader, "transaclog_options");
                PopulateExpiration(options, schedule, fullBackupTapeOptions, incrementalBackupTapeOptions, sqlTransactionLog, jobType);
            }
            catch (Exception e)
            {
                Logger.LogError("There are no options or schedule availble.", e);
            }
        }

        /// <summary>
        /// An empty operation_type is passed on as 0, while non-numeric text throws from
        /// Convert.ToInt32.
        /// </summary>
        private string GetLevel(DbDataReader reader)
        {
            var stringOperationType = reader[reader.GetOrdinal("operation_type")].ToString();

            return BackupDataCollector.GetOperationType(string.IsNullOrEmpty(stringOperationType) ? 0 : Convert.ToInt32(stringOperationType));
        }

        /// <summary>
        /// Each source returns early or is skipped once an earlier one has produced a result. Tape
        /// and GFS results end the method at once. The RetainDaysToKeep, short-term and
        /// transaction-log steps check or overwrite RetainDays and ExpirationDate in sequence.
        /// </summary>
        private void PopulateExpiration(string options, string schedule, string fullBackupTapeOptions, string incrementalBackupTapeOptions, string sqlTransactionLog, string jobType)
        {
            if (string.IsNullOrEmpty(options))
            {
                return;
            }

            // This flag is for identifing 'DailyOptions' and 'MonthlyOptions'
            bool isRetentionPeriodAvailable = true;
            // Holds the RetainCycles text from the last JobOptionsRoot node; the daily and monthly
            // schedule branches below read it as a count.
            string StringVal = string.Empty;

            var options_xml = new XmlDocument();
            // LoadXml throws an XmlException on malformed text. It is not caught in this method,
            // so the error reaches the catch in PopulateJobConfigurationPolicy.
            options_xml.LoadXml(options);

            // A tape job needs both a known CreationDate and at least one non-empty tape options
            // string. This flag also keeps ParseGfsPolicy from replacing the policy text the tape
            // helper writes.
            var isTapeJob = CreationDate.HasValue
                && (!string.IsNullOrEmpty(fullBackupTapeOptions) || !string.IsNullOrEmpty(incrementalBackupTapeOptions));

            XmlNodeList root;
            try
            {
                // Stops only when the tape options yield a date later than the start day. An
                // exception here is logged, and processing continues with the GFS step.
                if (isTapeJob && ParseTapeJobRententionDate(fullBackupTapeOptions, incrementalBackupTapeOptions))
                    return;
            }
            catch (Exception e)
            {
                Logger.LogError("There are no options or schedule availble for tape job.", e);
            }

            try
            {
                // A true result means ExpirationDate was set from a GFS tier whose schedule falls
                // on the start day, so no other source is consulted.
                if (CreationDate.HasValue && ParseGFSJobRetentionDate(options_xml))
                    return;
            }
            catch (Exception e)
            {
                Logger.LogError("There are no options or schedule availble for GFS policy job.", e);
            }

            // The GfsPolicy node supplies only the readable policy text and no dates, so
            // processing continues after it.
            var gfsPolicyNode = options_xml.SelectSingleNode("/JobOptionsRoot/GfsPolicy");
            if (gfsPolicyNode != null && !isTapeJob)
            {
                ParseGfsPolicy(gfsPolicyNode);
            }

            // When RetainDaysToKeep parses, its value in days becomes the expiration, for example
            // 14 gives StartDatetime plus 14 days. A failed parse writes 0 to RetainDays.
            root = options_xml.SelectNodes("/JobOptionsRoot");
            foreach (XmlNode node in root)
            {
                StringVal = node["RetainCycles"] != null ? node["RetainCycles"].InnerText : string.Empty;
                if (Int32.TryParse(node["RetainDaysToKeep"] != null ? node["RetainDaysToKeep"].InnerText : string.Empty, out RetainDays))
                {
                    isRetentionPeriodAvailable = false;
                    ExpirationDate = StartDatetime.AddDays(RetainDays);
                }
            }

            // The daily schedule is consulted only when RetainDaysToKeep did not parse. In that
            // case the RetainCycles text is treated as the retention count.
            if (isRetentionPeriodAvailable && schedule.Contains("OptionsDaily"))
            {
                // Create the XmlDocument.
                XmlDocument scheduleXml = new XmlDocument();

                scheduleXml.LoadXml(schedule);

                if (scheduleXml == null)
                {
                    return;
                }

                root = scheduleXml.SelectNodes("/ScheduleOptions/OptionsDaily");

                if (root == null)
                {
                    return;
                }

                // The first enabled daily option with a numeric RetainCycles value sets RetainDays
                // to it and ends the loop. Only RetainDays is written here; ExpirationDate is not.
                foreach (XmlNode objN in root)
                {
                    if (objN["Enabled"].InnerText == "true")
                    {
                        if (!string.IsNullOrEmpty(StringVal))
                        {
                            if (Int32.TryParse(StringVal, out RetainDays))
                            {
                                break;
                            }
                        }
                    }
                }

                // When the daily options gave no positive count, the first enabled monthly option
                // reads RetainCycles as months. RetainDays stays 0 on this path, so the short-term
                // block below still runs and can replace the date.
                if (RetainDays <= 0)
                {
                    root = scheduleXml.SelectNodes("/ScheduleOptions/OptionsMonthly");
                    foreach (XmlNode objN in root)
                    {
                        if (objN["Enabled"].InnerText == "true")
                        {
                            if (!string.IsNullOrEmpty(StringVal))
                            {
                                int monthCount = 0;
                                if (Int32.TryParse(StringVal, out monthCount))
                                {
                                    ExpirationDate = StartDatetime.AddMonths(monthCount);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // ShortTermRetention and its unit must be direct children of the options root element.
            // A missing element casts to null and skips the block, while non-integer text throws
            // and is logged.
            if (RetainDays == 0)
            {
                try
                {
                    var innerOptions = XElement.Parse(options);
                    var shortTermRetention = (int?)innerOptions.Element("ShortTermRetention");
                    var shortTermRetentionUnit = (int?)innerOptions.Element("ShortTermRetentionUnit");
                    if (shortTermRetention.HasValue && shortTermRetentionUnit.HasValue)
                    {
                        // Unit 2 means days. Unit 3 means calendar months, and RetainDays becomes
                        // the real day count, so 3 months gives between 89 and 92 days depending
                        // on the months crossed. Any other unit leaves both fields unchanged.
                        switch (shortTermRetentionUnit.Value)
                        {
                            case 2:
                                RetainDays = shortTermRetention.Value;
                                ExpirationDate = StartDatetime.AddDays(RetainDays);
                                break;
                            case 3:
                                ExpirationDate = StartDatetime.AddMonths(shortTermRetention.Value);
                                RetainDays = ExpirationDate.HasValue ? (ExpirationDate.Value - StartDatetime).Days : 0;
                                break;
                        }

                        // For this job type, and only when no policy text exists yet, the
                        // short-term setting is also turned into the readable policy text.
                        if (jobType == "13003" &&
                            string.IsNullOrEmpty(LongTermRetentionPolicy))
                        {
                            SetLongTermRetentionPolicy(shortTermRetention.Value, shortTermRetentionUnit.Value);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(string.Format("Error collecting retention. {0}", ex), ex);
                }
            }

            // The last fallback, used only while RetainDays is still 0 and the job type is in the
            // transaction-log list.
            if (RetainDays == 0 && IsTransactionLogJob(jobType) && !string.IsNullOrEmpty(sqlTransactionLog))
            {
                try
                {
                    var sqlTransactionLogs = XDocument.Parse(sqlTransactionLog);

                    // Each step uses null-conditional access, so a wrong root name or a missing
                    // child yields null instead of throwing.
                    var retentionValue = sqlTransactionLogs.Element("GuestProcessingOptions")
                        ?.Element("SqlBackupOptions")
                        ?.Element("Retention");

                    // A missing Retention element gives 0 days, which makes ExpirationDate equal
                    // to StartDatetime. Non-numeric text makes int.Parse throw, and the exception
                    // is logged.
                    RetainDays = retentionValue != null ?
                        int.Parse(retentionValue.Value) : 0;
                    ExpirationDate = StartDatetime.AddDays(RetainDays);
                }
                catch (Exception ex)
                {
                    Logger.LogError(string.Format("Error parsing retention for sql transaction logs. {0}", ex), ex);
                }
            }
        }

        /// <summary>
        /// Builds text such as "1 day" from (1, 2) or "6 months" from (6, 3). Units other than 2
        /// and 3 produce an empty string, which still overwrites any existing policy text.
        /// </summary>
        private void SetLongTermRetentionPolicy(int shortTermRetention, int shortTermRetentionUnit)
        {
            var retentionPolicy = string.Empty;
            if (shortTermRetentionUnit == 2)
            {
                retentionPolicy = "day";
            }
            else if (shortTermRetentionUnit == 3)
            {
                retentionPolicy = "month";
            }

            if (!string.IsNullOrEmpty(retentionPolicy))
            {
                retentionPolicy = shortTermRetention + " " + retentionPolicy;

                if (shortTermRetention > 1)
                {
                    retentionPolicy += "s";
                }
            }

            this.LongTermRetentionPolicy = retentionPolicy;
        }

        /// <summary>
        /// The weekly piece replaces any earlier text and the monthly and yearly pieces are
        /// appended, so enabled weekly 4 and yearly 2 give "4 weekly, 2 yearly, " before trimming.
        /// </summary>
        private void ParseGfsPolicy(XmlNode node)
        {
            if (node == null)
            {
                return;
            }

            var weeklyBackup = node.SelectSingleNode(LongTermRetentionPolicyTypes.Weekly);
            LongTermRetentionPolicy = GetValueForGfsPolicy(weeklyBackup, KeepBackupsForNumberOf.Weeks, WeeklySuffix);

            var monthlyBackup = node.SelectSingleNode(LongTermRetentionPolicyTypes.Monthly);
            LongTermRetentionPolicy += GetValueForGfsPolicy(monthlyBackup, KeepBackupsForNumberOf.Months, MonthlySuffix);

            var yearlyBackup = node.SelectSingleNode(LongTermRetentionPolicyTypes.Yearly);
            LongTermRetentionPolicy += GetValueForGfsPolicy(yearlyBackup, KeepBackupsForNumberOf.Years, YearlySuffix);

            // When no tier is enabled the result is null rather than an empty string; otherwise
            // the trailing ", " is removed.
            LongTermRetentionPolicy = LongTermRetentionPolicy != string.Empty ? LongTermRetentionPolicy.Substring(0, LongTermRetentionPolicy.Length - 2) : null;
        }

        /// <summary>
        /// A tier counts only if IsEnabled is exactly "True", with that capitalisation, and the
        /// named count attribute exists. Its text is returned unchanged, followed by the suffix.
        /// </summary>
        private string GetValueForGfsPolicy(XmlNode node, string fieldName, string suffix)
        {
            if (node != null && node.Attributes["IsEnabled"] != null
                && node.Attributes["IsEnabled"].InnerText == "True" && node.Attributes[fieldName] != null)
            {
                return node.Attributes[fieldName].InnerText + suffix;
            }

            return string.Empty;
        }

        /// <summary>
        /// Runs only for a GenerationPolicy whose RetentionPolicyType is "GFS". Tiers are checked
        /// from the longest to the shortest, yearly, quarterly, monthly and then weekly. The first
        /// tier whose schedule, stepped from CreationDate, lands on the start day sets
        /// ExpirationDate and returns true.
        /// </summary>
        private bool ParseGFSJobRetentionDate(XmlDocument options_xml)
        {
            var gfsPolicyNode1 = options_xml.SelectSingleNode("/JobOptionsRoot/GenerationPolicy");
            if (gfsPolicyNode1 == null || (gfsPolicyNode1["RetentionPolicyType"]?.InnerText != "GFS"))
            {
                return false;
            }

            int gfsWeekly;
            // A missing element gives null text, TryParse fails and the count stays 0, which turns
            // that tier off below.
            Int32.TryParse(gfsPolicyNode1["GFSWeeklyBackups"]?.InnerText, out gfsWeekly);

            int gfsMonthly = 0;
            Int32.TryParse(gfsPolicyNode1["GFSMonthlyBackups"]?.InnerText, out gfsMonthly);

            int gfsQuarterly = 0;
            Int32.TryParse(gfsPolicyNode1["GFSQuarterlyBackups"]?.InnerText, out gfsQuarterly);

            int gfsYearly = 0;
            Int32.TryParse(gfsPolicyNode1["GFSYearlyBackups"]?.InnerText, out gfsYearly);

            var monthlyBackupCreationTimenode = gfsPolicyNode1["MonthlyBackupCreationTime"];
            var quarterlyBackupCreationTime = gfsPolicyNode1["QuarterlyBackupCreationTime"];
            var yearlyBackupCreationTime = gfsPolicyNode1["YearlyBackupCreationTime"];
            var weeklyBackupDayOfWeek = gfsPolicyNode1["WeeklyBackupDayOfWeek"]?.InnerText;

            var monthlyKindOfInterval = string.Empty;
            var quarterlyKindOfInterval = string.Empty;
            var yearlyKindOfInterval = string.Empty;
            // Slot 0 holds a weekday number or a day number; slot 1 holds a week number or a month
            // number, depending on the interval Kind.
            int[] monthlyBackupCreationTimeValue = new int[2];
            int[] quarterlyBackupCreationTimeValue = new int[2];
            int[] yearlyBackupCreationTimeValue = new int[2];
            var hasScheduling = false;

            // Creation-time nodes that are absent are skipped, and their tiers keep an empty Kind
            // and a zeroed value array.
            foreach (XmlNode backupCreationTimenode in new XmlNode[] { monthlyBackupCreationTimenode, quarterlyBackupCreationTime, yearlyBackupCreationTime })
            {
                if (backupCreationTimenode != null)
                {
                    var kindOfInterval = backupCreationTimenode["Kind"]?.InnerText;
                    var backupCreationTimeValue = new int[2];
                    if (!string.IsNullOrEmpty(kindOfInterval))
                    {
                        // If the weekday name does not parse, dayOfWeek stays at its default,
                        // Sunday (0); slot 1 receives the week-of-interval number.
                        if (kindOfInterval == "DayOfWeek")
                        {
                            DayOfWeek dayOfWeek;
                            Enum.TryParse(backupCreationTimenode["DayWeek"]["DayOfWeek"].InnerText, out dayOfWeek);
                            backupCreationTimeValue[0] = (int)dayOfWeek;
                            Int32.TryParse(backupCreationTimenode["DayWeek"]["DayOfWeekNumber"].InnerText, out backupCreationTimeValue[1]);
                        }

                        // A plain DayOfMonth fills only slot 0. A DayMonth child fills day and
                        // month, and because it is read second it overrides a plain DayOfMonth
                        // when both are present.
                        if (kindOfInterval == "DayOfMonth" || kindOfInterval == "DayOfQuarter")
                        {
                            if (backupCreationTimenode["DayOfMonth"] != null)
                            {
                                Int32.TryParse(backupCreationTimenode["DayOfMonth"].InnerText, out backupCreationTimeValue[0]);
                            }

                            if (backupCreationTimenode["DayMonth"] != null)
                            {
                                Int32.TryParse(backupCreationTimenode["DayMonth"]["DayNumber"].InnerText, out backupCreationTimeValue[0]);
                                Int32.TryParse(backupCreationTimenode["DayMonth"]["MonthNumber"].InnerText, out backupCreationTimeValue[1]);
                            }
                        }

                        // The node's element name decides which tier receives the parsed values.
                        // hasScheduling becomes true only for a node with a non-empty Kind.
                        switch (backupCreationTimenode.Name)
                        {
                            case "MonthlyBackupCreationTime":
                                monthlyKindOfInterval = kindOfInterval;
                                monthlyBackupCreationTimeValue = backupCreationTimeValue;
                                hasScheduling = true;
                                break;
                            case "QuarterlyBackupCreationTime":
                                quarterlyKindOfInterval = kindOfInterval;
                                quarterlyBackupCreationTimeValue = backupCreationTimeValue;
                                hasScheduling = true;
                                break;
                            case "YearlyBackupCreationTime":
                                yearlyKindOfInterval = kindOfInterval;
                                yearlyBackupCreationTimeValue = backupCreationTimeValue;
                                hasScheduling = true;
                                break;
                        }
                    }
                }

            }

            // Without any Kind, no tier is evaluated, including the weekly one, and the caller
            // moves on to the other sources.
            if (!hasScheduling)
            {
                Logger.LogDebug("There are no schedule available for GFS policy job.");
                return false;
            }

            DateTime nextScheduledBackupDate = DateTime.MaxValue;
            // Example: gfsYearly 1 with DayOfMonth values [15, 6] steps year by year to day 15 of
            // month 6; if that lands on the start day, the backup expires one year after
            // StartDatetime.
            if (gfsYearly > 0)
            {
                nextScheduledBackupDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime,
                                                                               gfsYearly, yearlyKindOfInterval, yearlyBackupCreationTimeValue,
                                                                               IntervalType.yearly);
                if (nextScheduledBackupDate.Date == StartDatetime.Date)
                {
                    ExpirationDate = StartDatetime.AddYears(gfsYearly);
                    return true;
                }
            }

            if (gfsQuarterly > 0)
            {
                nextScheduledBackupDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime,
                                                                               gfsQuarterly, quarterlyKindOfInterval, quarterlyBackupCreationTimeValue,
                                                                               IntervalType.quarterly);
                if (nextScheduledBackupDate.Date == StartDatetime.Date)
                {
                    // A quarterly tier keeps backups for three months per counted quarter, so 2
                    // quarters gives StartDatetime plus 6 months.
                    ExpirationDate = StartDatetime.AddMonths(3 * gfsQuarterly);
                    return true;
                }
            }

            if (gfsMonthly > 0)
            {
                nextScheduledBackupDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime,
                                                                               gfsMonthly, monthlyKindOfInterval, monthlyBackupCreationTimeValue,
                                                                               IntervalType.monthly);
                if (nextScheduledBackupDate.Date == StartDatetime.Date)
                {
                    ExpirationDate = StartDatetime.AddMonths(gfsMonthly);
                    return true;
                }
            }

            if (gfsWeekly > 0)
            {
                nextScheduledBackupDate = GetNextWeeklyScheduledBackupDate(CreationDate.Value, StartDatetime,
                                                                           gfsWeekly, weeklyBackupDayOfWeek);
                if (nextScheduledBackupDate.Date == StartDatetime.Date)
                {
                    // The weekly count is turned into days, so 4 weeks gives StartDatetime plus 28
                    // days.
                    ExpirationDate = StartDatetime.AddDays(gfsWeekly * 7);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Steps from the creation date in blocks of gfsDaily days until reaching or passing the
        /// start day. With gfsDaily 3 and a start 7 days after creation, the dates are day 0, 3, 6
        /// and 9, and 9 does not equal 7. A count of 0 or less returns DateTime.MaxValue, which the
        /// callers' same-day comparison does not match.
        /// </summary>
        private DateTime GetNextDailyScheduledBackupDate(DateTime creationdate, DateTime startDate, int gfsDaily)
        {
            if (gfsDaily <= 0)
            {
                return DateTime.MaxValue;
            }

            var nextFullBackupDate = creationdate;
            while (nextFullBackupDate.Date < startDate.Date)
            {
                nextFullBackupDate = nextFullBackupDate.AddDays(gfsDaily);
            }

            return nextFullBackupDate;
        }

        private DateTime GetNextWeeklyScheduledBackupDate(DateTime creationdate, DateTime startDate, int gfsWeekly, string weeklyBackupDayOfWeek)
        {
            if (gfsWeekly <= 0)
            {
                return DateTime.MaxValue;
            }

            DayOfWeek dayOfWeek;
            // A missing or unknown weekday name leaves dayOfWeek at Sunday.
            Enum.TryParse<DayOfWeek>(weeklyBackupDayOfWeek, out dayOfWeek);
            var difference = (int)dayOfWeek - (int)creationdate.DayOfWeek;
            // Moves to the configured weekday on or after creation; a Wednesday (3) creation with
            // Monday (1) configured gives -2, so 5 days are added.
            var nextFullBackupDate = difference >= 0 ? creationdate.AddDays(difference) : creationdate.AddDays(difference + 7);

            while (nextFullBackupDate.Date < startDate.Date)
            {
                nextFullBackupDate = nextFullBackupDate.AddDays(7 * gfsWeekly);
            }

            return nextFullBackupDate;
        }

        /// <summary>
        /// Calls the helper repeatedly, starting from the creation date, until the date reaches or
        /// passes the start day. If creation is already on or after the start day, the creation
        /// date itself is returned.
        /// </summary>
        private DateTime GetNextScheduledBackupDateByInterval(DateTime creationdate, DateTime startDate,
                                                                int gfs, string creationTimeKind,
                                                                int[] creationTimeValue, IntervalType intervalType)
        {
            if (gfs <= 0)
            {
                return DateTime.MaxValue;
            }

            var nextFullBackupDate = creationdate;
            while (nextFullBackupDate.Date < startDate.Date)
            {
                nextFullBackupDate = GetNextScheduledBackupDateByIntervalHelper(nextFullBackupDate, gfs, creationTimeKind, creationTimeValue, intervalType);
            }

            return nextFullBackupDate;
        }

        /// <summary>
        /// Advances the date by gfsNum intervals and then pins it to the configured day. When the
        /// Kind does not match this interval's expected values, the shifted date is returned with
        /// its day unchanged.
        /// </summary>
        private DateTime GetNextScheduledBackupDateByIntervalHelper(DateTime startDate, int gfsNum,
                                                                    string creationTimeKind, int[] creationTimeValue,
                                                                    IntervalType intervalType)
        {
            DateTime dateTime = DateTime.MaxValue;
            switch (intervalType)
            {
                case IntervalType.monthly:
                    dateTime = startDate.AddMonths(gfsNum);
                    if (creationTimeKind == "DayOfMonth")
                    {
                        // The configured day is clamped to the length of the target month, so day
                        // 31 in a 30-day month becomes the 30th.
                        var daysInMonth = DateTime.DaysInMonth(dateTime.Year, dateTime.Month);
                        return new DateTime(dateTime.Year, dateTime.Month,
                                            creationTimeValue[0] <= daysInMonth ? creationTimeValue[0] : daysInMonth);
                    }
                    else if (creationTimeKind == "DayOfWeek")
                    {
                        return GetDateTimeAccordingToIntervalWeek(dateTime, IntervalType.monthly, creationTimeValue[0], creationTimeValue[1]);
                    }
                    break;
                case IntervalType.quarterly:
                    dateTime = startDate.AddMonths(gfsNum * 3);
                    // Integer division maps months 1-3 to quarter 1 and months 10-12 to quarter 4,
                    // for example (11 + 2) / 3 = 4.
                    var currentQuarter = (dateTime.Month + 2) / 3;
                    if (creationTimeKind == "DayOfQuarter")
                    {
                        // Slot 1 is the month within the quarter, 1 to 3, so quarter 4 with value
                        // 2 gives month 11.
                        var month = (currentQuarter - 1) * 3 + creationTimeValue[1];
                        var daysInMonth = DateTime.DaysInMonth(dateTime.Year, month);
                        return new DateTime(dateTime.Year, month, creationTimeValue[0] <= daysInMonth ? creationTimeValue[0] : daysInMonth);
                    }
                    else if (creationTimeKind == "DayOfWeek")
                    {
                        return GetDateTimeAccordingToIntervalWeek(dateTime, IntervalType.quarterly, creationTimeValue[0], creationTimeValue[1]);
                    }
                    break;
                case IntervalType.yearly:
                    dateTime = startDate.AddYears(gfsNum);
                    if (creationTimeKind == "DayOfMonth")
                    {
                        // For yearly schedules slot 1 is the calendar month and slot 0 the day,
                        // which is again clamped to that month's length.
                        var daysInMonth = DateTime.DaysInMonth(dateTime.Year, creationTimeValue[1]);
                        return new DateTime(dateTime.Year, creationTimeValue[1],
                                            creationTimeValue[0] <= daysInMonth ? creationTimeValue[0] : daysInMonth);
                    }
                    else if (creationTimeKind == "DayOfWeek")
                    {
                        return GetDateTimeAccordingToIntervalWeek(dateTime, IntervalType.yearly, creationTimeValue[0], creationTimeValue[1]);
                    }
                    break;
            }

            return dateTime;
        }

        /// <summary>
        /// For weekNum 1 to 4, finds the nth occurrence of weekDay counted from the first day of
        /// the month, quarter or year. For weekNum 5 or more, finds the last occurrence in that
        /// span.
        /// </summary>
        private DateTime GetDateTimeAccordingToIntervalWeek(DateTime date, IntervalType intervalType, int weekDay, int weekNum)
        {
            var dateMonthly = date;

            if (weekNum < 5)
            {
                DateTime firstDayOfGivenInterval = date;
                switch (intervalType)
                {
                    case IntervalType.monthly:
                        firstDayOfGivenInterval = new DateTime(date.Year, date.Month, 1);
                        break;
                    case IntervalType.quarterly:
                        var currentQuarter = (date.Month + 2) / 3;
                        var monthCurrent = 3 * currentQuarter - 2;
                        firstDayOfGivenInterval = new DateTime(date.Year, monthCurrent, 1);
                        break;
                    case IntervalType.yearly:
                        firstDayOfGivenInterval = new DateTime(date.Year, 1, 1);
                        break;
                }

                // Example: if the month starts on a Thursday (4) and the 2nd Monday (1) is wanted,
                // the 8th is a Thursday, the difference -3 becomes +4, and the result is the 12th.
                dateMonthly = firstDayOfGivenInterval.AddDays((weekNum - 1) * 7);
                var difference = weekDay - (int)dateMonthly.DayOfWeek;
                dateMonthly = difference >= 0 ? dateMonthly.AddDays(difference) : dateMonthly.AddDays(difference + 7);
            }
            else
            {
                DateTime lastDayOfGivenInterval = date;
                switch (intervalType)
                {
                    case IntervalType.monthly:
                        lastDayOfGivenInterval = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
                        break;
                    case IntervalType.quarterly:
                        var cycleMonth = ((date.Month + 2) / 3) * 3;//find quarter month ends for example, if date in November, quarter end date Decemeber
                        lastDayOfGivenInterval = new DateTime(date.Year, cycleMonth, DateTime.DaysInMonth(date.Year, cycleMonth));
                        break;
                    case IntervalType.yearly:
                        lastDayOfGivenInterval = new DateTime(date.Year, 12, 31);
                        break;
                }

                // Steps back from the span's last day: if that day is a Monday (1) and Friday (5)
                // is wanted, 4 - 7 = -3 days gives the Friday before.
                var difference = weekDay - (int)lastDayOfGivenInterval.DayOfWeek;
                dateMonthly = difference <= 0 ? lastDayOfGivenInterval.AddDays(difference) : lastDayOfGivenInterval.AddDays(difference - 7);
            }

            return dateMonthly;
        }

        /// <summary>
        /// Evaluates both tape option strings and keeps the later finite date, which counts only
        /// when it falls after the start day. Both helpers may write LongTermRetentionPolicy; the
        /// incremental options are parsed second, so any text they write replaces the full-backup
        /// text.
        /// </summary>
        private bool ParseTapeJobRententionDate(string full_backup_tape_options, string incremental_backup_tape_options)
        {
            var dateTimeFullBackup = ParseTapeJobRetentionDateHelpter(full_backup_tape_options);
            var dateTimeIncrementalBackup = ParseTapeJobRetentionDateHelpter(incremental_backup_tape_options);

            var nextBackupCreationDate = dateTimeFullBackup;
            if (dateTimeIncrementalBackup < DateTime.MaxValue && (nextBackupCreationDate == DateTime.MaxValue || dateTimeIncrementalBackup > nextBackupCreationDate))
            {
                nextBackupCreationDate = dateTimeIncrementalBackup;
            }

            if (nextBackupCreationDate < DateTime.MaxValue)
            {
                if (nextBackupCreationDate.Date > StartDatetime.Date)
                {
                    ExpirationDate = nextBackupCreationDate;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns StartDatetime plus the matching tier's retention, or DateTime.MaxValue when the
        /// options are absent or no tier lands on the start day. It may write
        /// LongTermRetentionPolicy either way.
        /// </summary>
        private DateTime ParseTapeJobRetentionDateHelpter(string tapeOptions)
        {
            if (string.IsNullOrEmpty(tapeOptions))
            {
                return DateTime.MaxValue;
            }

            var tapeOptionsXml = new XmlDocument();
            tapeOptionsXml.LoadXml(tapeOptions);

            var mediaPoolOptionsNode = tapeOptionsXml.SelectSingleNode("/MediaPoolOptions");
            if (mediaPoolOptionsNode == null)
            {
                return DateTime.MaxValue;
            }

            var retentionPart = new List<string>();
            // With OverwriteRetention "None", the GFS tiers are checked from the longest (yearly)
            // to the shortest (daily). Each present tier adds its part to the policy text before
            // its date is checked.
            if (mediaPoolOptionsNode["OverwriteRetention"]?.InnerText == "None")
            {
                if (mediaPoolOptionsNode["GfsYearlyOptions"] != null)
                {
                    var gfsYearly = 0;
                    Int32.TryParse(mediaPoolOptionsNode["GfsYearlyOptions"]["RetentionPeriod"]["Value"].InnerText, out gfsYearly);
                    // The yearly schedule uses the creation date's own day and month as the fixed
                    // point within each year.
                    var nextScheduledBackupDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime, gfsYearly,
                                                                                    "DayOfMonth",
                                                                                    new[] { CreationDate.Value.Day, CreationDate.Value.Month },
                                                                                    IntervalType.yearly);
                    retentionPart.Add(gfsYearly.ToString() + YearlySuffix);
                    if (nextScheduledBackupDate.Date == StartDatetime.Date)
                    {
                        SetLongTermRetentionPolicyForTapeJob(retentionPart);
                        return StartDatetime.AddYears(gfsYearly);
                    }
                }

                if (mediaPoolOptionsNode["GfsQuarterlyOptions"] != null)
                {
                    var gfsQuarterly = 0;
                    Int32.TryParse(mediaPoolOptionsNode["GfsQuarterlyOptions"]["RetentionPeriod"]["Value"]?.InnerText, out gfsQuarterly);
                    var currentQuarter = (CreationDate.Value.Month + 2) / 3;
                    // Position of the creation month within its quarter, 1 to 3; month 8 is in
                    // quarter 3, so 8 - 6 = 2.
                    var quarterMonth = CreationDate.Value.Month - (3 * (currentQuarter - 1));
                    var nextScheduledBackupDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime, gfsQuarterly,
                                                                                    "DayOfQuarter",
                                                                                    new[] { CreationDate.Value.Day, quarterMonth },
                                                                                    IntervalType.quarterly);
                    retentionPart.Add(gfsQuarterly.ToString() + QuarterlySuffix);
                    if (nextScheduledBackupDate.Date == StartDatetime.Date)
                    {
                        SetLongTermRetentionPolicyForTapeJob(retentionPart);
                        return StartDatetime.AddMonths(3 * gfsQuarterly);
                    }
                }

                if (mediaPoolOptionsNode["GfsMonthlyOptions"] != null)
                {
                    var gfsMonthly = 0;
                    Int32.TryParse(mediaPoolOptionsNode["GfsMonthlyOptions"]["RetentionPeriod"]["Value"]?.InnerText, out gfsMonthly);
                    var nextScheduledBackupDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime, gfsMonthly,
                                                                                    "DayOfMonth", new[] { CreationDate.Value.Day, 0 },
                                                                                    IntervalType.monthly);
                    retentionPart.Add(gfsMonthly.ToString() + MonthlySuffix);
                    if (nextScheduledBackupDate.Date == StartDatetime.Date)
                    {
                        SetLongTermRetentionPolicyForTapeJob(retentionPart);
                        return StartDatetime.AddMonths(gfsMonthly);
                    }
                }

                if (mediaPoolOptionsNode["GfsWeeklyOptions"] != null)
                {
                    var gfsWeekly = 0;
                    Int32.TryParse(mediaPoolOptionsNode["GfsWeeklyOptions"]["RetentionPeriod"]["Value"]?.InnerText, out gfsWeekly);
                    var nextScheduledBackupDate = GetNextWeeklyScheduledBackupDate(CreationDate.Value, StartDatetime, gfsWeekly,
                                                                                CreationDate.Value.DayOfWeek.ToString());
                    retentionPart.Add(gfsWeekly.ToString() + WeeklySuffix);
                    if (nextScheduledBackupDate.Date == StartDatetime.Date)
                    {
                        SetLongTermRetentionPolicyForTapeJob(retentionPart);
                        return StartDatetime.AddDays(gfsWeekly * 7);
                    }
                }

                if (mediaPoolOptionsNode["GfsDailyOptions"] != null)
                {
                    var gfsDaily = 0;
                    Int32.TryParse(mediaPoolOptionsNode["GfsDailyOptions"]["RetentionPeriod"]["Value"]?.InnerText, out gfsDaily);
                    var nextScheduledBackupDate = GetNextDailyScheduledBackupDate(CreationDate.Value, StartDatetime, gfsDaily);
                    retentionPart.Add(gfsDaily.ToString() + DailySuffix);
                    if (nextScheduledBackupDate.Date == StartDatetime.Date)
                    {
                        SetLongTermRetentionPolicyForTapeJob(retentionPart);
                        return StartDatetime.AddDays(gfsDaily);
                    }
                }

                // When no tier matched, the text lists every present tier. The list is reversed,
                // so yearly 2 and weekly 4 read as "4 weekly, 2 yearly".
                SetLongTermRetentionPolicyForTapeJob(retentionPart);
            }
            else
            {
                // With OverwriteRetention "Period", a single period of Months, Weeks or Days is
                // used, anchored to the creation date. The text uses plural units even for 1, and
                // it is set whether or not the date matches.
                if (mediaPoolOptionsNode["OverwriteRetention"]?.InnerText == "Period")
                {
                    var overwritePeriod = 0;
                    Int32.TryParse(mediaPoolOptionsNode["OverwritePeriod"]["Value"]?.InnerText, out overwritePeriod);

                    DateTime nextScheduledBackupDate = DateTime.MaxValue;
                    switch (mediaPoolOptionsNode["OverwritePeriod"]["Type"]?.InnerText)
                    {
                        case "Months":
                            nextScheduledBackupDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime, overwritePeriod,
                                                                                        "DayOfMonth", new[] { CreationDate.Value.Day, 0 },
                                                                                        IntervalType.monthly);
                            LongTermRetentionPolicy = overwritePeriod.ToString() + " months";
                            if (nextScheduledBackupDate.Date == StartDatetime.Date)
                            {
                                return StartDatetime.AddMonths(overwritePeriod);
                            }
                            break;
                        case "Weeks":
                            nextScheduledBackupDate = GetNextWeeklyScheduledBackupDate(CreationDate.Value, StartDatetime, overwritePeriod,
                                                                                    CreationDate.Value.DayOfWeek.ToString());
                            LongTermRetentionPolicy = overwritePeriod.ToString() + " weeks";
                            if (nextScheduledBackupDate.Date == StartDatetime.Date)
                            {
                                return StartDatetime.AddDays(overwritePeriod * 7);
                            }
                            break;
                        case "Days":
                            nextScheduledBackupDate = GetNextDailyScheduledBackupDate(CreationDate.Value, StartDatetime, overwritePeriod);
                            LongTermRetentionPolicy = overwritePeriod.ToString() + " days";
                            if (nextScheduledBackupDate.Date == StartDatetime.Date)
                            {
                                return StartDatetime.AddDays(overwritePeriod);
                            }
                            break;
                    }
                }
            }

            return DateTime.MaxValue;
        }

        /// <summary>
        /// The parts arrive from the longest tier to the shortest and are joined in reverse; the
        /// last two characters, the trailing ", ", are then removed.
        /// </summary>
        private void SetLongTermRetentionPolicyForTapeJob(List<string> policyParts)
        {
            if (policyParts.Count == 0)
            {
                this.LongTermRetentionPolicy = string.Empty;
                return;
            }

            this.LongTermRetentionPolicy = string.Join("", Enumerable.Reverse(policyParts));

            this.LongTermRetentionPolicy = this.LongTermRetentionPolicy.Substring(0, LongTermRetentionPolicy.Length - 2);
        }

        /// <summary>
        /// The job type text must equal an entry in the GalveDex transaction-log type list exactly.
        /// </summary>
        private bool IsTransactionLogJob(string jobType)
        {
            return GalveDex.GalveDex.TransactionLogJobTypes.Exists(x => x.Equals(jobType));
        }
    }
}
