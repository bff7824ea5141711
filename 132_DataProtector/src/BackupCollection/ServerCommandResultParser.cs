/*
 * Turns the text printed by backup-server commands into typed records: sessions, jobs, job
 * messages, the server version, media devices, list types and scheduled specifications. Most
 * public Parse methods split their input on CRLF, then either read tab-separated rows after a "#
 * ..." header line or step through "Name: value" lines with a small state variable. Every date
 * string goes through GetUtcDateTimeFromServerDateTime, which tries the configured date order,
 * then the current culture, then a month-name scan, and converts the result from the server time
 * zone to UTC. ParseServerVersion stores the major and minor version in instance fields, and
 * ParseJobData reads them to choose its column offset.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;

namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Instances are not stateless: the version numbers set by ParseServerVersion change how later
    /// ParseJobData calls read their columns.
    /// </summary>
    internal class ServerCommandResultParser
    {
        /// <summary>
        /// States of the line scanner in ParseJobMessages. None holds until the first severity
        /// line. Header marks the line that opens a message. Text covers the lines after it, up to
        /// the next severity line.
        /// </summary>
        private enum MessagePart
        {
            None,
            Header,
            Text,
        }

        /// <summary>
        /// Only ParseJobData's switch uses these. Versions 10 and 11 share the default branch with
        /// every other unknown major version.
        /// </summary>
        private const int MajorServerVersion9 = 9;
        private const int MajorServerVersion10 = 10;
        private const int MajorServerVersion11 = 11;
        

        /// <summary>
        /// In ParseJobData, BackupLog keeps only complete jobs and InProgressJobs keeps every job.
        /// </summary>
        private readonly BackupUpdateType _backupUpdateType;
        /// <summary>
        /// Zone in which the server's local date strings are read before they are converted to UTC.
        /// </summary>
        private readonly TimeZoneInfo _serverTimeZone;
        /// <summary>
        /// Set only by ParseServerVersion. Until that call it stays 0, so ParseJobData falls to its
        /// default branch.
        /// </summary>
        private int _majorServerVersionNumber;
        private int _minorServerVersionNumber;

        /// <summary>
        /// Bracketed tokens such as "[Warning]", built in the constructor from the
        /// MessageSeverityDict keys and matched by StartsWithSeverityToken.
        /// </summary>
        private readonly List<string> _messageSeverityList;

        /// <summary>
        /// Single-letter M, d, h, m and s in ParseExact accept one or two digits, so "1/5/2021" and
        /// "01/05/2021" both match.
        /// </summary>
        private static string monthDayLongYearFormat = "M/d/yyyy";
        private static string monthDayShortYearFormat = "M/d/yy";

        private static string dayMonthLongYearFormat = "d/M/yyyy";
        private static string dayMonthShortYearFormat = "d/M/yy";

        private static string longYearMonthDayFormat = "yyyy/M/d";
        private static string shortYearMonthDayFormat = "yy/M/d";

        /// <summary>
        /// "tt" needs an AM or PM designator. ApplyAmPmReplacement first rewrites localized forms
        /// such as "p. m." so the invariant culture accepts them.
        /// </summary>
        private static string twelveHourFormat = "h:m:s tt";
        private static string twentyFourHourFormat = "H:m:s";

        /// <summary>
        /// Each bag holds a four-digit-year pattern and a two-digit-year pattern.
        /// ParseDateTimeWithFormatString tries them in the bag's enumeration order and stops at the
        /// first one that parses.
        /// </summary>
        private static readonly ConcurrentBag<string> monthDayYearFormats12 = new ConcurrentBag<string>
        {
            string.Format($"{monthDayLongYearFormat} {twelveHourFormat}" ),
            string.Format($"{monthDayShortYearFormat} {twelveHourFormat}")
        };

        private static readonly ConcurrentBag<string> monthDayYearFormats24 = new ConcurrentBag<string>
        {
            string.Format($"{monthDayLongYearFormat} {twentyFourHourFormat}"),
            string.Format($"{monthDayShortYearFormat} {twentyFourHourFormat}")
        };


        private static readonly ConcurrentBag<string> dayMonthYearFormats12 = new ConcurrentBag<string>
        {
            string.Format($"{dayMonthLongYearFormat} {twelveHourFormat}"),
            string.Format($"{dayMonthShortYearFormat} {twelveHourFormat}")
        };


        private static readonly ConcurrentBag<string> dayMonthYearFormats24 = new ConcurrentBag<string> 
        {
            string.Format($"{dayMonthLongYearFormat} {twentyFourHourFormat}"),
            string.Format($"{dayMonthShortYearFormat} {twentyFourHourFormat}")
        };


        private static readonly ConcurrentBag<string> yearMonthDayFormats12 = new ConcurrentBag<string>
        {
            string.Format($"{longYearMonthDayFormat} {twelveHourFormat}"),
            string.Format($"{shortYearMonthDayFormat} {twelveHourFormat}")
        };


        private static readonly ConcurrentBag<string> yearMonthDayFormats24 = new ConcurrentBag<string> 
        {
            string.Format($"{longYearMonthDayFormat} {twentyFourHourFormat}"),
            string.Format($"{shortYearMonthDayFormat} {twentyFourHourFormat}")
        };

        /// <summary>
        /// Chooses which set of format bags is tried. NotSpecified falls to the default branch of
        /// GetDateFormatStrings, which means culture-based parsing.
        /// </summary>
        private DataDateFormat _dateFormat;

        /// <summary>
        /// Instance field initializers run before this body, so MessageSeverityDict is already
        /// filled when the severity token list is built from its keys.
        /// </summary>
        public ServerCommandResultParser(BackupUpdateType backupUpdateType, TimeZoneInfo serverTimeZone, DataDateFormat dateFormat)
        {
            _backupUpdateType = backupUpdateType;
            _serverTimeZone = serverTimeZone;
            _dateFormat = dateFormat;

            _messageSeverityList = MessageSeverityDict.Select(it => $"[{it.Key}]").ToList();
        }

        #region IDictionary<string, ...> Dictionaries

        /// <summary>
        /// The lookup in FillMessageProperties uses the default case-sensitive comparer.
        /// StartsWithSeverityToken ignores case, so a header starting "[warning]" still opens a
        /// message but gets default(MessageSeverity).
        /// </summary>
        private Dictionary<string, MessageSeverity> MessageSeverityDict = new Dictionary<string, MessageSeverity>
        {
            { "Normal", MessageSeverity.Normal },
            { "Warning", MessageSeverity.Warning },
            { "Minor", MessageSeverity.Minor },
            { "Major", MessageSeverity.Major },
            { "Critical", MessageSeverity.Critical }
        };

        /// <summary>
        /// Maps the agent name found between "From:" and "@" to a source. FillMessageProperties
        /// looks it up by exact, case-sensitive match. The OB2 and VEPALIB keys are reached by
        /// prefix instead, so names that only start with them still resolve.
        /// </summary>
        private Dictionary<string, MessageSource> MessageSourceDict = new Dictionary<string, MessageSource>
        {
            { "BSM", MessageSource.BackupSessionManager },
            { "RSM", MessageSource.RestoreSessionManager },
            { "DBSM", MessageSource.DataBaseSessionManager },
            { "MSM", MessageSource.MediaSessionManager },
            { "CSM", MessageSource.CopySessionManager },
            { "ASM", MessageSource.AdministrativeSessionManager },
            { "INET", MessageSource.InetService },
            { "BDA-NET", MessageSource.Unknown },

            { "VBDA", MessageSource.VolumeBackupDiskAgent },
            { "RBDA", MessageSource.RawBackupDiskAgent },
            { "DBBDA", MessageSource.DataBaseBackupDiskAgent },
            { "VRDA", MessageSource.VolumeRestoreDiskAgent },
            { "RRDA", MessageSource.RawRestoreDiskAgent },
            { "DBRDA", MessageSource.DataBaseRestoreDiskAgent },
            { "OB2", MessageSource.Ob2 },
            { "VEPALIB", MessageSource.VepaLib },

            { "BMA", MessageSource.BackupMediaAgent },
            { "BMA-NDMP", MessageSource.BackupMediaAgentNdmp },
            { "RMA", MessageSource.RestoreMediaAgent },
            { "RMA-NDMP", MessageSource.RestoreMediaAgentNdmp },
            { "CMA", MessageSource.CopyMediaAgent },
            { "CMA-NDMP", MessageSource.CopyMediaAgentNdmp },
            { "UMA", MessageSource.UtilityMediaAgent },
            { "MMA", MessageSource.ManagementMediaAgent },
            { "DEVBRA", MessageSource.DeviceBrowserAgent },
        };

        /// <summary>
        /// Every value that MessageSourceDict can produce, Unknown included, has an entry here. The
        /// indexer in FillMessageProperties therefore finds a key, and the type picks the header
        /// regex.
        /// </summary>
        private Dictionary<MessageSource, MessageSourceType> MessageSourceTypeDict = new Dictionary<MessageSource, MessageSourceType>
        {
            { MessageSource.BackupSessionManager,  MessageSourceType.SessionManager},
            { MessageSource.RestoreSessionManager,  MessageSourceType.SessionManager},
            { MessageSource.DataBaseSessionManager,  MessageSourceType.SessionManager},
            { MessageSource.MediaSessionManager,  MessageSourceType.SessionManager},
            { MessageSource.CopySessionManager,  MessageSourceType.SessionManager },
            { MessageSource.AdministrativeSessionManager, MessageSourceType.SessionManager },
            { MessageSource.InetService, MessageSourceType.SessionManager },
            { MessageSource.Unknown, MessageSourceType.SessionManager },

            { MessageSource.VolumeBackupDiskAgent, MessageSourceType.DiskAgent },
            { MessageSource.RawBackupDiskAgent, MessageSourceType.DiskAgent },
            { MessageSource.DataBaseBackupDiskAgent, MessageSourceType.DiskAgent },
            { MessageSource.VolumeRestoreDiskAgent, MessageSourceType.DiskAgent },
            { MessageSource.RawRestoreDiskAgent, MessageSourceType.DiskAgent },
            { MessageSource.DataBaseRestoreDiskAgent, MessageSourceType.DiskAgent },
            { MessageSource.Ob2, MessageSourceType.DiskAgent },
            { MessageSource.VepaLib, MessageSourceType.DiskAgent },

            { MessageSource.BackupMediaAgent, MessageSourceType.MediaAgent  },
            { MessageSource.BackupMediaAgentNdmp, MessageSourceType.MediaAgent },
            { MessageSource.RestoreMediaAgent, MessageSourceType.MediaAgent },
            { MessageSource.RestoreMediaAgentNdmp, MessageSourceType.MediaAgent },
            { MessageSource.CopyMediaAgent, MessageSourceType.MediaAgent },
            { MessageSource.CopyMediaAgentNdmp, MessageSourceType.MediaAgent },
            { MessageSource.UtilityMediaAgent, MessageSourceType.MediaAgent },
            { MessageSource.ManagementMediaAgent, MessageSourceType.MediaAgent },
            { MessageSource.DeviceBrowserAgent, MessageSourceType.MediaAgent },
        };

        /// <summary>
        /// Only the first key found in the string is replaced (see ApplyAmPmReplacement). Both
        /// spaced and unspaced lowercase forms are listed because neither one is a substring of the
        /// other.
        /// </summary>
        private Dictionary<string, string> AmPmReplacements = new Dictionary<string, string>
        {
            { "a. m.", "AM" },
            { "a.m.", "AM" },
            { "A.M.", "AM" },
            { "p. m.", "PM" },
            { "p.m.", "PM" },
            { "P.M.", "PM" },
        };
        #endregion

        /// <summary>
        /// Reads tab-separated rows after the first line starting "# Session Type". Column 0 gives
        /// the type (its first word), 1 the specification, 2 the status, 3 the mode, 5 and 7 the
        /// start and end Unix seconds, 8 the queueing and 9 the duration. The last column is the
        /// name, and columns 4 and 6 are skipped. A row with fewer than ten columns or a
        /// non-numeric time throws.
        /// </summary>
        public List<SessionData> ParseSessionDataLegacy(string text)
        {
            var sessionsList = new List<SessionData>();
            // The split is on "\r\n" only, so text with bare LF endings stays a single element.
            var lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            var sessionDataHeaderLine = lines.FirstOrDefault(l => l.StartsWith("# Session Type"));
            if (sessionDataHeaderLine == null)
                return sessionsList;

            // IndexOf finds the first line equal to the header line, which is the line
            // FirstOrDefault returned. Adding 1 starts at the first data row.
            var sessionDataStart = Array.IndexOf<string>(lines, sessionDataHeaderLine) + 1;
            for (int i = sessionDataStart; i < lines.Length; i++)
            {
                string line = lines[i];
                if (!string.IsNullOrEmpty(line))
                {
                    var sessionDataProps = line.Split(new string[] { "\t" }, StringSplitOptions.None);
                    var protectionJobData = new SessionData()
                    {
                        Name = sessionDataProps[sessionDataProps.Length-1],
                        Type = sessionDataProps[0].Split(' ')[0],
                        Specification = sessionDataProps[1],
                        Status = sessionDataProps[2],
                        Mode = sessionDataProps[3],
                        StartTimeUnix = long.Parse(sessionDataProps[5]),
                        EndTimeUnix = long.Parse(sessionDataProps[7]),
                        Queueing = sessionDataProps[8],
                        Duration = sessionDataProps[9],
                    };
                    sessionsList.Add(protectionJobData);
                }
            }
            return sessionsList;
        }

        /// <summary>
        /// Text whose first line starts "#List of Sessions" is treated as the tabular format and
        /// handed to ParseSessionDataLegacy. Otherwise the text is a series of "Name: value"
        /// blocks. SessionID creates a new SessionData, the later properties fill it, and each Host
        /// line asks BackupJobHelper.NeedProcessSession whether to add it. So SessionID must come
        /// before the other properties, and Status before Host.
        /// </summary>
        public List<SessionData> ParseSessionData(string text)
        {
            var sessionsList = new List<SessionData>();
            var lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            if(lines != null && lines.Any() && lines[0].StartsWith("#List of Sessions", StringComparison.InvariantCultureIgnoreCase))
            {
                return ParseSessionDataLegacy(text);
            }

            SessionData sessionData = null;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                if (!string.IsNullOrWhiteSpace(line))
                {
                    // Times contain colons, so a line such as "Finished: 12/13/21 2:53:49 AM"
                    // splits into four parts. A non-blank line with no colon makes props[1] throw.
                    var props = line.Split(':');
                    var propName = props[0].Trim();
                    string propValue;

                    if ((propName.Equals("Started", StringComparison.InvariantCultureIgnoreCase) ||
                        propName.Equals("Finished", StringComparison.InvariantCultureIgnoreCase)) &&
                        props.Length == 4) // Handles format "Finished: 12/13/21 2:53:49 AM"
                    {
                        // Rejoins " 12/13/21 2:53:49 AM" with its leading space. The date parsers
                        // allow leading whitespace.
                        propValue = props[1] + ":" + props[2] + ":" + props[3]; 
                    }
                    else // Handles format "Status: Completed"
                    {
                        // For other properties, any text after a second colon is dropped.
                        propValue = props[1].Trim();
                    }

                    // Matching ignores case, and property names not listed here are skipped.
                    switch (propName)
                    {
                        case var _ when propName.Equals("SessionID", StringComparison.InvariantCultureIgnoreCase):
                            sessionData = new SessionData()
                            {
                                Name = propValue,
                            };
                            break;

                        case var _ when propName.Equals("Backup Specification", StringComparison.InvariantCultureIgnoreCase):
                            sessionData.Specification = propValue;
                            break;

                        case var _ when propName.Equals("Session type", StringComparison.InvariantCultureIgnoreCase):
                            // Keeps only the first word, so "Backup X" becomes "Backup".
                            sessionData.Type = propValue.Split(' ')[0];
                            break;

                        case var _ when propName.Equals("Started", StringComparison.InvariantCultureIgnoreCase):
                            // ToSelrifenDate returns milliseconds, so dividing by 1000 stores Unix
                            // seconds.
                            sessionData.StartTimeUnix = SelrifenUtils.ToSelrifenDate(GetUtcDateTimeFromServerDateTime(propValue)) / 1000;
                            break;

                        case var _ when propName.Equals("Finished", StringComparison.InvariantCultureIgnoreCase):
                            // "-" means the session has not finished. The end is set to the start,
                            // which gives ParseJobData a GroupDuration of 0.
                            sessionData.EndTimeUnix = propValue == "-" ? sessionData.StartTimeUnix : SelrifenUtils.ToSelrifenDate(GetUtcDateTimeFromServerDateTime(propValue)) / 1000;
                            break;

                        case var _ when propName.Equals("Status", StringComparison.InvariantCultureIgnoreCase):
                            sessionData.Status = propValue;
                            // Host properties contain session's hosts which need to be updated with status of session
                            // Then start procesing session
                            break;

                        case var _ when propName.Equals("Host", StringComparison.InvariantCultureIgnoreCase):
                            // The session joins the result only when a Host line arrives, so a
                            // block without a Host line is never returned.
                            sessionData.HostName = propValue ?? string.Empty;
                            if(BackupJobHelper.NeedProcessSession(sessionData))
                                sessionsList.Add(sessionData);
                            break;
                    }

                }
            }

            return sessionsList;
        }

        /// <summary>
        /// Reads tab-separated job rows after the line starting "# Object Type". Each row is filled
        /// with the session's name, specification and time range. The column positions after column
        /// 2 depend on the parsed server version.
        /// </summary>
        public List<BackupJobData> ParseJobData(string text, SessionData sessionData)
        {
            var jobsList = new List<BackupJobData>();
            var lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            var sessionDataHeaderLine = lines.FirstOrDefault(l => l.StartsWith("# Object Type"));
            if (sessionDataHeaderLine == null)
                return jobsList;

            var jobDataLinesStart = Array.IndexOf<string>(lines, sessionDataHeaderLine) + 1;
            int extraPropertiesOffset;
            // With offset 5 the status is column 5, the times are columns 7 to 10, the duration
            // 11, the KB count 12, the file count 13, protection 15, errors 16, warnings 17 and
            // the device 18. Offset 4 moves each of these down by one.
            switch (_majorServerVersionNumber)
            {
                case MajorServerVersion9:
                    // Minor "08" parses to 8, so 9.08 and later use offset 5 and 9.00 to 9.07 use
                    // 4.
                    if (_minorServerVersionNumber >= 8)
                        extraPropertiesOffset = 5;
                    else
                        extraPropertiesOffset = 4;
                    break;
                case MajorServerVersion10:
                case MajorServerVersion11:
                default:
                    extraPropertiesOffset = 5;
                    break;
            }

            
            for (int i = jobDataLinesStart; i < lines.Length; i++)
            {
                string line = lines[i];
                if (!string.IsNullOrEmpty(line))
                {
                    var jobDataProps = line.Split(new string[] { "\t" }, StringSplitOptions.None);

                    // Column 9 plus offset is never read. KB are multiplied by 1024, so 2048
                    // becomes 2097152 bytes. A date or number that fails to parse throws, which
                    // aborts the whole list.
                    var jobData = new BackupJobData
                    {
                        JobType = jobDataProps[0],
                        Client = jobDataProps[1],
                        Target = ProcessTargetName(jobDataProps[2]),
                        Description = sessionData.Name + "@OMNIDB",
                        Status = jobDataProps[extraPropertiesOffset],
                        Level = jobDataProps[1 + extraPropertiesOffset],
                        StartTimeUtc = GetUtcDateTimeFromServerDateTime(jobDataProps[2 + extraPropertiesOffset]),
                        StartTimeUnix = long.Parse(jobDataProps[3 + extraPropertiesOffset]),
                        EndTimeUtc = GetUtcDateTimeFromServerDateTime(jobDataProps[4 + extraPropertiesOffset]),
                        EndTimeUnix = long.Parse(jobDataProps[5 + extraPropertiesOffset]),
                        Duration = ConvertHourMinutesDurationToSeconds(jobDataProps[6 + extraPropertiesOffset]),
                        ByteCount = long.Parse(jobDataProps[7 + extraPropertiesOffset]) * 1024, // Data Protector numbers are in KB
                        FileCount = int.Parse(jobDataProps[8 + extraPropertiesOffset]),
                        ProtectionTimeUtc = GetUtcDateTimeFromServerDateTime(jobDataProps[10 + extraPropertiesOffset]),
                        ErrorCount = int.Parse(jobDataProps[11 + extraPropertiesOffset]),
                        WarningCount = int.Parse(jobDataProps[12 + extraPropertiesOffset]),
                        MediaDeviceName = jobDataProps[13 + extraPropertiesOffset],
                        PolicyName = sessionData.Specification,
                        ScheduleName = sessionData.Specification,
                        GroupSession = sessionData.Name,
                        GroupName = sessionData.Specification,
                        GroupDate = sessionData.StartTimeUnix,
                        GroupDuration = sessionData.EndTimeUnix - sessionData.StartTimeUnix,
                    };

                    // Jobs of any other update type are never added.
                    if ((_backupUpdateType == BackupUpdateType.BackupLog && BackupJobHelper.IsJobComplete(jobData)) ||
                        _backupUpdateType == BackupUpdateType.InProgressJobs)
                    {
                        jobsList.Add(jobData);
                    }
                }

            }

            return jobsList;
        }

        /// <summary>
        /// Splits the text into messages. Each starts at a line beginning with a severity token,
        /// its header line fills source, severity, date and host fields, and the non-empty lines
        /// after it are joined into Text. The session start time (Unix seconds) is the fallback
        /// date when a header time cannot be parsed.
        /// </summary>
        public List<MessageData> ParseJobMessages(string text, long sessionSartTimeUnix)
        {
            var messagesList = new List<MessageData>();

            if (string.IsNullOrEmpty(text))
                return messagesList;

            var lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            MessagePart messagePart = MessagePart.None;

            MessageData messageData = null;
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i];

                // The Header state always becomes Text within the same iteration, so every line
                // starting with a severity token takes this branch.
                if (StartsWithSeverityToken(line) && (messagePart == MessagePart.None || messagePart == MessagePart.Text))
                {
                    //If we are collecting Message text and we run into new message - save message and start creating new one
                    if (messagePart == MessagePart.Text && !string.IsNullOrEmpty(messageData.Text))
                    {
                        messageData.Text = ProcessMessageText(messageData);
                        messagesList.Add(messageData);
                    }

                    messageData = new MessageData();
                    messagePart = MessagePart.Header;
                }

                if (messagePart == MessagePart.Header)
                {
                    //For Header lines always parse out the information about message
                    var sessionStartTime = SelrifenUtils.FromSelrifenDate(sessionSartTimeUnix * 1000);
                    FillMessageProperties(messageData, line, sessionStartTime);
                    messagePart = MessagePart.Text;
                }
                else if (messagePart == MessagePart.Text && line != string.Empty)
                {
                    // Lines are joined with no separator, so "abc" then "def" gives "abcdef".
                    // Lines before the first severity token are ignored.
                    messageData.Text += line;
                }
            }

            //Save last parsed message
            if (messageData != null)
            {
                // ProcessMessageText would dereference a null Text, so it is skipped for a last
                // message with no text lines.
                if (messageData.Text != null)
                    messageData.Text = ProcessMessageText(messageData);
                messagesList.Add(messageData);
            }

            // Filter out messages that do not have code or text
            messagesList.RemoveAll(m => m.Code == null && m.Text == null);

            return messagesList;
        }

        /// <summary>
        /// A matching string looks like "Prefix Data Protector A.10.04: x build 123". That gives
        /// major "10", minor "04" and build "123", and stores 10 and 4 in the version fields.
        /// Without a match it returns null and leaves the fields as they were.
        /// </summary>
        public ServerVersionInfo ParseServerVersion(string text)
        {
            if (RegExUtility.GetNamedGroup(text, @"(.+) Data Protector \w\.(?<major>\d+)\.(?<minor>\d+):(.+)build (?<build>\w+)", out var versionInfo, out _))
            {
                var serverVersionInfo = new ServerVersionInfo
                {
                    MajorVersion = versionInfo["major"],
                    MinorVersion = versionInfo["minor"],
                    BuildNumber = versionInfo["build"]
                };

                if(!Int32.TryParse(serverVersionInfo.MajorVersion, out _majorServerVersionNumber))
                    throw new ApplicationException(string.Format("Could not parse major version number from server version string: {0}", text));

                if (!Int32.TryParse(serverVersionInfo.MinorVersion, out _minorServerVersionNumber))
                    throw new ApplicationException(string.Format("Could not parse minor version number from server version string: {0}", text));

                return serverVersionInfo;
            }

            return null;
        }

        

        /// <summary>
        /// Reads space-separated NAME, LIBRARY and HOST lines, case-insensitively, and records a
        /// device when a line starting "=" follows. A later device with the same name overwrites
        /// the earlier one. A device with no closing "=" line is not recorded.
        /// </summary>
        public Dictionary<string, MediaDeviceData> ParseMediaDevicesData(string text)
        {
            var mediaDeviceInfoData = new Dictionary<string, MediaDeviceData>();

            var lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            string devName = null;
            string libName = null;
            string hostName = null;

            foreach (string line in lines)
            {
                if (line.StartsWith("="))
                {
                    // libName and hostName are not reset between devices, so a block without its
                    // own LIBRARY or HOST line keeps the previous block's value.
                    if (devName == null) continue;
                    mediaDeviceInfoData[devName] = new MediaDeviceData() { HostName = hostName, LibraryName = libName };
                    devName = null;
                }

                var props = line.Split(' ');
                // Only lines of exactly two space-separated parts are read, so NAME "Tape 1"
                // (three parts) is skipped. The "=" lines themselves split into one part and are
                // skipped too.
                if (props.Length == 2)
                {
                    var propName = props[0];
                    var propValue = props[1].Trim('"');

                    switch (propName)
                    {
                        case var _ when propName.Equals("NAME", StringComparison.InvariantCultureIgnoreCase):
                            devName = propValue;
                            break;
                        case var _ when propName.Equals("LIBRARY", StringComparison.InvariantCultureIgnoreCase):
                            libName = propValue;
                            break;
                        case var _ when propName.Equals("HOST", StringComparison.InvariantCultureIgnoreCase):
                            hostName = propValue;
                            break;
                    }
                }
            }

            return mediaDeviceInfoData;
        }

        /// <summary>
        /// Collects the first word of every line longer than one character that contains a space.
        /// Words are upper-cased with the current culture, and duplicates collapse in the set.
        /// </summary>
        public HashSet<string> ParseDataListTypesData(string text)
        {
            var dataListTypes = new HashSet<string>();

            var lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            foreach (string line in lines)
            {
                if (line.Length > 1 && line.Contains(" "))
                {
                    var listType = line.Split(' ')[0].ToUpper();
                    if (!dataListTypes.Contains(listType))
                        dataListTypes.Add(listType);
                }
            }

            return dataListTypes;
        }

        /// <summary>
        /// Alternating expectation for ParseScheduledBackupSpecificationsData: a name line, then a
        /// date line.
        /// </summary>
        private enum ScheduledBackupSpecificationMessagePart
        {
            Name, Date
        }

        /// <summary>
        /// Non-blank lines alternate between name and date. A record is added when its date line is
        /// read, so a trailing name with no date is lost. An unparsable date throws, because no
        /// fallback is passed. "Permanent" or "None" give a default StartTimeUtc.
        /// </summary>
        public List<ScheduledBackupSpecificationData> ParseScheduledBackupSpecificationsData(string text)
        {
            var scheduledBackupSpecifications = new List<ScheduledBackupSpecificationData>();

            if (string.IsNullOrWhiteSpace(text))
                return scheduledBackupSpecifications;

            var lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            var scheduledBackupSpecificationMessagePart = ScheduledBackupSpecificationMessagePart.Name;
            var scheduledBackupSpecification = new ScheduledBackupSpecificationData();

            foreach (string line in lines)
            {
                if(!string.IsNullOrWhiteSpace(line))
                {
                    switch(scheduledBackupSpecificationMessagePart)
                    {
                        case ScheduledBackupSpecificationMessagePart.Name:
                            scheduledBackupSpecification = new ScheduledBackupSpecificationData();
                            scheduledBackupSpecification.Name = line.Trim();
                            scheduledBackupSpecificationMessagePart = ScheduledBackupSpecificationMessagePart.Date;
                            break;
                        case ScheduledBackupSpecificationMessagePart.Date:
                            scheduledBackupSpecification.StartTimeUtc = GetUtcDateTimeFromServerDateTime(line);
                            scheduledBackupSpecificationMessagePart = ScheduledBackupSpecificationMessagePart.Name;
                            scheduledBackupSpecifications.Add(scheduledBackupSpecification);
                            break;
                        default:
                            break;
                    }
                }
            }

            return scheduledBackupSpecifications;
        }

        /// <summary>
        /// Adds each tab-separated row after "# Specification" to every specification in the list
        /// whose name matches column 0, ignoring case. Column 2 is the client and column 3 the
        /// target. A pair already present is skipped, compared without case. Rows naming a
        /// specification not in the list are ignored.
        /// </summary>
        public void ParseDataListsData(string dataListsData, List<ScheduledBackupSpecificationData> specifications)
        {
            var lines = dataListsData.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            var sessionDataHeaderLine = lines.FirstOrDefault(l => l.StartsWith("# Specification"));
            if (sessionDataHeaderLine == null)
                return;

            var jobDataLinesStart = Array.IndexOf<string>(lines, sessionDataHeaderLine) + 1;

            for (int i = jobDataLinesStart; i < lines.Length; i++)
            {
                string line = lines[i];
                if (!string.IsNullOrEmpty(line))
                {
                    var dataListProps = line.Split(new string[] { "\t" }, StringSplitOptions.None);

                    var specificationName = dataListProps[0].Trim();
                    var clientName = dataListProps[2].Trim();
                    var targetName = dataListProps[3].Trim();

                    foreach (var specif in specifications)
                    {
                        if(specif.Name.Equals(specificationName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            if(specif.ClientTargetInfo.FirstOrDefault(cti=>cti.ClientName.Equals(clientName, StringComparison.InvariantCultureIgnoreCase) && cti.TargetName.Equals(targetName, StringComparison.InvariantCultureIgnoreCase)) == null)
                            {
                                specif.ClientTargetInfo.Add(new ClientTargetInfo
                                {
                                    ClientName = clientName,
                                    TargetName = targetName
                                });
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Case-insensitive prefix match against every "[Severity]" token.
        /// </summary>
        bool StartsWithSeverityToken(string line)
        {
            return _messageSeverityList.Any(it => line.StartsWith(it, StringComparison.InvariantCultureIgnoreCase));
        }


        /// <summary>
        /// Header is stored even when nothing matches. The first regex takes severity and source,
        /// and "from" runs greedily up to the last "@". The source then selects a source-type
        /// regex, which supplies the severity, the time and any client or target groups.
        /// </summary>
        private void FillMessageProperties(MessageData message, string line, DateTime sessionStartTime)
        {
            message.Header = line;
            if (RegExUtility.GetNamedGroup(line, @"\[(?<severity>.+)\]\sFrom:\s(?<from>.+)@", out var props, out _))
            {
                MessageSource messageSource;
                if (props["from"].StartsWith("OB2", StringComparison.InvariantCultureIgnoreCase))
                {
                    messageSource = MessageSourceDict["OB2"];
                }
                else if (props["from"].StartsWith("VEPALIB", StringComparison.InvariantCultureIgnoreCase))
                {
                    messageSource = MessageSourceDict["VEPALIB"];
                }
                else
                {
                    // Lookup is by exact, case-sensitive key. A miss returns
                    // default(KeyValuePair), whose null key no real entry has, so the equality
                    // test finds misses reliably.
                    var messageSourceKeyPair = MessageSourceDict.ToList().FirstOrDefault(it => it.Key == props["from"]);
                    if (messageSourceKeyPair.Equals(default(KeyValuePair<string, MessageSource>)))
                    {
                        Logger.LogWarn("Could not parse message source from string: {0}", line);
                        messageSource = MessageSource.Unknown;
                    }
                    else
                    {
                        messageSource = messageSourceKeyPair.Value;
                    }
                }

                var regEx = GetRegExPattern(MessageSourceTypeDict[messageSource]);
                if (RegExUtility.GetNamedGroup(line, regEx, out var propsMore, out _))
                {
                    message.Source = messageSource;
                    // The severity text must match a key exactly, including case, or it becomes
                    // default(MessageSeverity).
                    message.Severity = MessageSeverityDict.ContainsKey(propsMore["severity"]) ? MessageSeverityDict[propsMore["severity"]] : default(MessageSeverity);
                    // Passing the session start time makes an unparsable time fall back to it
                    // instead of throwing.
                    message.DateUtc = GetUtcDateTimeFromServerDateTime(propsMore["time"], sessionStartTime);

                    if (propsMore.ContainsKey("client"))
                        message.Client = propsMore["client"];
                    if (propsMore.ContainsKey("target"))
                        message.Target = propsMore["target"];
                }
            }
        }


        /// <summary>
        /// The three patterns read the same layout: [severity] From: name@host "quoted" Time:
        /// value. They differ only in the group name given to the quoted text. Time runs to the end
        /// of the line or the first tab. Any other type gets null.
        /// </summary>
        private string GetRegExPattern(MessageSourceType messageSourceType)
        {
            switch (messageSourceType)
            {
                case MessageSourceType.DiskAgent:
                    {
                        return "\\[(?<severity>.+)\\]\\sFrom:\\s(?<from>.+)@(?<dummy>.+)\\s\\\"(?<description>.*)\"\\s+Time:\\s(?<time>[^\\n\\t]+)";
                    }

                case MessageSourceType.MediaAgent:
                    {
                        return "\\[(?<severity>.+)\\]\\sFrom:\\s(?<from>.+)@(?<dummy>.+)\\s\\\"(?<mediadevice>.*)\\\"\\s+Time:\\s(?<time>[^\\n\\t]+)";
                    }

                case MessageSourceType.SessionManager:
                    {
                        return "\\[(?<severity>.+)\\]\\sFrom:\\s(?<from>.+)@(?<dummy>.+)\\s\\\"(?<dummy>.*)\\\"\\s+Time:\\s(?<time>[^\\n\\t]+)";
                    }
            }
            return null;
        }

        /// <summary>
        /// Splits a leading bracketed code off the text. "[61:3003] Disk full" gives Code
        /// "[61:3003]" and text "Disk full". With "[" but no "]", IndexOf is -1, so Code becomes ""
        /// and the text is kept whole.
        /// </summary>
        private string ProcessMessageText(MessageData message)
        {
            var text = message.Text;
            if (text.StartsWith("["))
            {
                var codeEnd = text.IndexOf("]");
                message.Code = text.Substring(0, codeEnd + 1);
                text = text.Substring(codeEnd + 1);
            }

            // An empty trim-character array makes TrimStart remove leading whitespace.
            text = text.TrimStart(new char[] { });
            text = text.Replace("\t", " ");
            // Text longer than 4096 characters is cut to its first 4096.
            if (text.Length > 4096)
                text = text.Substring(0, 4096);

            return text;
        }


        /// <summary>
        /// Turns "h:mm" into seconds: "1:30" gives 3600 + 1800 = 5400. A seconds part is ignored.
        /// Input without a colon throws.
        /// </summary>
        public static long ConvertHourMinutesDurationToSeconds(string duration)
        {
            var timeParts = duration.Split(':');
            int hours = Int32.Parse(timeParts[0]);
            int minutes = Int32.Parse(timeParts[1]);
            return hours * 60 * 60 + minutes * 60;
        }


        /// <summary>
        /// Converts a server-local date string to UTC. "Permanent" and "None" return default with
        /// no conversion. An unparsable string throws unless defaultDateTime is given.
        /// </summary>
        private DateTime GetUtcDateTimeFromServerDateTime(string date, DateTime defaultDateTime = default)
        {
            if (date.Equals("Permanent", StringComparison.InvariantCultureIgnoreCase) ||
                date.Equals("None", StringComparison.InvariantCultureIgnoreCase))
            {
                return default;
            }

            date = ApplyAmPmReplacement(date);

            DateTime parsedDate;
            
            // Parsing is tried in three stages: the configured date order, then the current
            // culture, then a month-name scan. Each later stage runs only if the earlier ones
            // produced default.
            parsedDate = ParseDateTimeWithFormatString(date, _dateFormat);
            // TryParse uses the current culture and leaves default on failure.
            if (parsedDate == default)
            {
                DateTime.TryParse(date, out parsedDate);
            }

            if (parsedDate == default)
            {
                parsedDate = ParseCustomDateTimeString(date);
            }

            if(parsedDate.Equals(default))
            {
                // Without a fallback value an unparsable date throws. With one, the fallback is
                // already in UTC and is returned without time-zone conversion.
                if (defaultDateTime == default)
                {
                    throw new ApplicationException("Could not parse Date and Time string: " + date);
                }
                else
                {
                    Logger.LogError("Could not parse Date and Time string " + date);
                    return defaultDateTime;
                }
            }

            // Times in the fall-back overlap, which IsAmbiguousTime reports, are shifted forward
            // one hour as well.
            if (_serverTimeZone.IsInvalidTime(parsedDate) || _serverTimeZone.IsAmbiguousTime(parsedDate))
            {
                //If parsedDate is a time that doesn't occur because it is in the changeover to DST (in the "spring foward" transition)
                //This should be resolved by SSA so adding an hour so that lastrun calculations are not effected in the meantime
                Logger.LogWarn($"Invalid or ambiguous time found: {parsedDate}");
                parsedDate = parsedDate.AddHours(1);
            }

            // NOTE: Return SessionStartTime as UTC - or ConvertTime(DateTime.UtcNow, TimeZoneInfo.Utc, Server's timezone) = n/a
            return TimeZoneInfo.ConvertTimeToUtc(parsedDate, _serverTimeZone);
        }


        /// <summary>
        /// Stops after the first key found and replaces every occurrence of that key: "3:04:05 p.
        /// m." becomes "3:04:05 PM".
        /// </summary>
        private string ApplyAmPmReplacement(string date)
        {
            foreach (var replacement in AmPmReplacements.Keys)
            {
                var result = date.Replace(replacement, AmPmReplacements[replacement]);
                if (result != date)
                {
                    date = result;
                    break;
                }
            }

            return date;
        }


        /// <summary>
        /// NotSpecified and any other value return two empty strings. ParseDateTimeWithFormatString
        /// treats an empty string as a request for culture-based DateTime.Parse.
        /// </summary>
        private static ConcurrentBag<string> GetDateFormatStrings(DataDateFormat dateFormat, bool isTwelveHourFormat)
        {
            switch (dateFormat)
            {
                case DataDateFormat.MonthDayYear:                    
                    return isTwelveHourFormat ? monthDayYearFormats12 : monthDayYearFormats24;

                case DataDateFormat.DayMonthYear: 
                    return isTwelveHourFormat ? dayMonthYearFormats12 : dayMonthYearFormats24;

                case DataDateFormat.YearMonthDay: 
                    return isTwelveHourFormat ? yearMonthDayFormats12 : yearMonthDayFormats24;
                
                default:
                    return new ConcurrentBag<string> { string.Empty, string.Empty};
            }
        }

        /// <summary>
        /// With MonthDayYear, "12/13/21 2:53:49 AM" has an AM token, so the 12-hour bag is used and
        /// "M/d/yy h:m:s tt" gives 2021-12-13 02:53:49. Every exception is swallowed, and default
        /// is returned if no format parses.
        /// </summary>
        private static DateTime ParseDateTimeWithFormatString(string date, DataDateFormat dateFormat)
        {
            DateTime parsedDateTime;
            bool isTwelveHourFormat = false;

            // Only a space-separated "AM" or "PM" token is found, so "2:53:49AM" is tried against
            // the 24-hour formats.
            string[] dateParts = date.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            if(dateFormat != DataDateFormat.NotSpecified)
            {
                for (int i = 0; i < dateParts.Length; i++)
                {
                    string part = dateParts[i];
                    if (part.Equals("AM", StringComparison.InvariantCultureIgnoreCase) || 
                        part.Equals("PM", StringComparison.InvariantCultureIgnoreCase))
                    {
                        isTwelveHourFormat = true;
                    }
                }
            }

            foreach (string format in GetDateFormatStrings(dateFormat, isTwelveHourFormat))
            {
                try
                {
                    if (string.IsNullOrEmpty(format))
                    {
                        return DateTime.Parse(date);
                    }
                    else
                    {
                        parsedDateTime = DateTime.ParseExact(date, format, CultureInfo.InvariantCulture, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AssumeLocal);
                        // The result is rebuilt because AssumeLocal gives Kind Local.
                        // ConvertTimeToUtc throws for a Local value unless the source zone is the
                        // local zone, while the rebuilt value is Unspecified.
                        return new DateTime(parsedDateTime.Year, parsedDateTime.Month, parsedDateTime.Day, parsedDateTime.Hour, parsedDateTime.Minute, parsedDateTime.Second);
                    }
                }
                catch { }
            }

            return default;
        }

        /// <summary>
        /// Classifies each space- or comma-separated token. "Monday, December 13, 2021 2:53:49 AM"
        /// gives month 12, day 13, year 2021 and time "2:53:49 AM", so 2021-12-13 02:53:49.
        /// "Monday" matches no rule and is ignored. Month lookups are case-sensitive, and English
        /// month names are checked before Spanish ones.
        /// </summary>
        private static DateTime ParseCustomDateTimeString(string date)
        {
            string[] shortMonth = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
            string[] longMonth = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

            Dictionary<string, string> spanishLongMonth = new Dictionary<string, string>
            {
                { "enero", "January" },
                { "febrero", "February" },
                { "marzo", "March" },
                { "abril", "April" },
                { "mayo", "May" },
                { "junio", "June" },
                { "julio", "July" },
                { "agosto", "August" },
                { "septiembre", "September" },
                { "octubre", "October" },
                { "noviembre", "November" },
                { "diciembre", "December" }
            };
            IDictionary<string, int> partsLookup = new Dictionary<string, int>();

            string day = "";
            string year = "";
            string timestamp = "";
            string meridians = "";
            var month = 0;
            for (int i = 0; i < shortMonth.Length; i++)
            {
                partsLookup.Add(shortMonth[i], i + 1);
                // "May" is both the short and the long name, and adding it twice would throw.
                if (!partsLookup.ContainsKey(longMonth[i]))
                {
                    partsLookup.Add(longMonth[i], i + 1);
                }
            }

            var parts = date.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            var numberRegEx = new Regex(@"\d+");
            var timestampRegEx = new Regex(@"\d+:\d+:\d+");
            for (int i = 0; i < parts.Length; i++)
            {
                var part = parts[i];
                // Any token of one or two characters containing a digit counts as the day, and the
                // last such token wins.
                if (part.Length <= 2 && numberRegEx.IsMatch(part))
                {
                    day = part;
                }
                else if (partsLookup.ContainsKey(part))
                {
                    month = partsLookup[part];
                }
                else if (spanishLongMonth.ContainsKey(part))
                {
                    month = partsLookup[spanishLongMonth[part]];
                }
                else if (part.Length == 4 && numberRegEx.IsMatch(part))
                {
                    year = part;
                }
                else if (timestampRegEx.IsMatch(part))
                {
                    timestamp = part;
                }
                else if (part.Equals("AM", StringComparison.InvariantCultureIgnoreCase) ||
                    part.Equals("PM", StringComparison.InvariantCultureIgnoreCase))
                {
                    meridians = part;
                }
            }


            // A missing day, year or time, or a month left at 0, makes a parse or the DateTime
            // constructor throw. The error is logged and default returned, which sends
            // GetUtcDateTimeFromServerDateTime to its fallback or exception.
            try
            {
                if (!string.IsNullOrEmpty(meridians))
                {
                    timestamp += " " + meridians;
                }

                var time = DateTime.Parse(timestamp);
                var dayNumber = Int32.Parse(day);
                var yearNumber = Int32.Parse(year);
                var hour = time.Hour;
                var minute = time.Minute;
                var second = time.Second;

                return new DateTime(yearNumber, month, dayNumber, hour, minute, second);
            }
            catch (Exception ex)
            {
                Logger.LogError(String.Format("Could not parse Date and Time string {0}, {1}", date, ex));
                return default;
            }
        }


        /// <summary>
        /// Normalizes target names. "/C" becomes "C:". "vol#1:2" becomes "vol", keeping the greedy
        /// body before the last "#" followed by digits or colons. "a_12:34&gt;.dbf" has "_12:34"
        /// removed to give "a&gt;.dbf". Null or empty input is returned unchanged.
        /// </summary>
        private static string ProcessTargetName(string targetName)
        {
            if (string.IsNullOrEmpty(targetName)) return targetName;

            // char + string concatenation turns "/C" into "C:".
            if (targetName.StartsWith("/") && targetName.Length == 2)
                return targetName[1] + ":";

            IDictionary<string, string> targetNameMap;
            var regExTimestamp = @"(?<body>.+)#(?<timestamp>[\d:]+)";
            if (RegExUtility.GetNamedGroup(targetName, regExTimestamp, out targetNameMap) && targetNameMap.ContainsKey("body"))
                return targetNameMap["body"];

            var regExZDBName = @"(?<remove>_[\d:]+)>\.dbf";
            if (RegExUtility.GetNamedGroup(targetName, regExZDBName, out targetNameMap) && targetNameMap.ContainsKey("remove"))
                return targetName.Replace(targetNameMap["remove"], "");


            return targetName;
        }
    }
}
