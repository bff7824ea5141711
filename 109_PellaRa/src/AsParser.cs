/*
 * Turns backup-software log records into BackupJob and BackupEvent data. AddJobEvent classifies
 * each record into an error code, error set and count by matching its text against an ordered
 * pattern table. It then builds an event from the record and uses the record's time to stretch the
 * job's duration. The record text next runs through a table of regexes, and the first one that
 * matches picks a handler that fills job fields such as level, target, client, file and byte
 * counts, or per-media read and write totals; most handlers fill only fields that are still null,
 * so the first value seen wins. A media line naming the volume has to arrive before its size line,
 * because the size handlers update the first entry in the job's MediaOps. ParseStatus and the
 * numeric and job-type ParseBackupMethod overloads feed the same job from structured fields
 * instead of text.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using DbLinq.Data.Linq;
using System.Net;
using System.Data.Linq;
using Selrifen;
using Selrifen.ManagedAPI;
using System.Collections.Generic;
namespace PellaRa
{
    public static class AsParser
    {

        #region ERROR CODES       
        /// <summary>
        /// Gives the error code, set and count for one log record; all three start empty or zero,
        /// and a record matching none of the rules keeps them so. A record of message type 8 first
        /// gets "E" plus its text id with a count of 1, e.g. text id 3301 gives "E3301". Any
        /// pattern-table match afterwards replaces all three values.
        /// </summary>
        public static void ParseError(AsLog r, out int errorCount, out int errorSet, out string errorCode)
        {
            errorCount = 0;
            errorSet = 0;
            errorCode = "";
            // logic to parse error code out of AGMSG.LOG file
            if (r.MsgTypeId == 8)
            {
                errorCode = "E" + r.MsgTextId;
                errorCount = 1;
                errorSet = ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode();                
            }

            // logic to parse error code out of ACTIVITYLOG.LOG file                        
            foreach (var err in ErrorMap)
            {
                // Rows are tried in table order with a case-sensitive substring test, and the
                // first hit ends the method, so when a message contains two patterns the earlier
                // row decides; e.g. a line with both "W3301" and "Media is full" is filed under
                // W3301.
                if (r.MsgText.Contains(err.Pattern))
                {
                    errorCode = err.ErrorCode;
                    errorSet = err.ErrorSet.GetHashCode();
                    // ErrorSet.BACKUP_NOT_AN_ERROR yields a hash code of zero here, so completion-success events
                    // carry no error count while still recording their code.
                    errorCount = errorSet == 0 ? 0: 1;
                    
                    // Returning here means the "Back up ... at the end of session" rule below
                    // applies only when no pattern matched.
                    return;
                }
            }

            //Custom Rule: for 12.5 version few errors are stored as 'N' Type and not as 'E' - hence mapping manually
            if (r.MsgText.StartsWith("Back up") && r.MsgText.EndsWith("at the end of session"))
            {
                // Only the code changes here; count and set keep what the type-8 check left, which
                // is zero unless that check fired.
                errorCode = "ARC_N0007";
            }
        }

        /// <summary>
        /// One row of the error table: a substring to look for in the message, the code to report
        /// and the category it belongs to. Several rows share a code so that both the numeric code
        /// and its wording give the same result.
        /// </summary>
        class ErrorInfo
        {
            public string Pattern { get; set; }
            public string ErrorCode { get; set; }
            public ErrorSet ErrorSet { get; set; }

            public ErrorInfo(string pattern, string errorCode, ErrorSet errorSet)
            {
                Pattern = pattern;
                ErrorCode = errorCode;
                ErrorSet = errorSet;
            }
        }

        /// <summary>
        /// Handler signature for ParseMap: the successful match, the raw record (for its text and
        /// timestamp) and the job being filled.
        /// </summary>
        private delegate void ParseMethod(Match m, AsLog log, BackupJob j);

        /// <summary>
        /// Order is significant because ParseError stops at the first row whose pattern occurs in
        /// the text. Patterns with a trailing space, such as "E3011 ", match only when the code is
        /// followed by a space, so "E30110" in a message does not hit that row. The ARC_N rows pick
        /// up the synthetic completion lines built by ParseStatus.
        /// </summary>
        private static ErrorInfo[] ErrorMap = new ErrorInfo[]
        {
            new ErrorInfo("AW0009 Skip volume", "AW0009", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new ErrorInfo("W3301", "W3301", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new ErrorInfo("EC=PATH NOT FOUND", "W3301", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new ErrorInfo("E8511", "E8511", ErrorSet.BACKUP_FILE_IO_ERROR),
            new ErrorInfo("Failed to connect with client agent", "E8511", ErrorSet.BACKUP_FILE_IO_ERROR),
            new ErrorInfo("E8574", "E8574", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new ErrorInfo("The machine cannot be pinged", "E8574", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new ErrorInfo("E3150", "E3150", ErrorSet.BACKUP_FILE_IO_ERROR),
            new ErrorInfo("Unable to connect to network drive", "E3150", ErrorSet.BACKUP_FILE_IO_ERROR),
            new ErrorInfo("E9033", "E9033", ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorInfo("E9120", "E9120", ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorInfo("Skip protected directory", "E9120", ErrorSet.BACKUP_NOT_AN_ERROR),            
            new ErrorInfo("E8571", "E8571", ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorInfo("E8572", "E8572", ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorInfo("W8525", "W8525", ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorInfo("W8601", "W8601", ErrorSet.BACKUP_NOT_AN_ERROR),            
            new ErrorInfo("E3530", "E3530", ErrorSet.BACKUP_FILE_IO_ERROR),
            new ErrorInfo("Failed to login to database", "E3530", ErrorSet.BACKUP_FILE_IO_ERROR),
            new ErrorInfo("AW0004", "AW0004", ErrorSet.BACKUP_FILE_BUSY_ERROR),
            new ErrorInfo("The process cannot access the file because it is being used", "AW0004", ErrorSet.BACKUP_FILE_BUSY_ERROR),            
            new ErrorInfo("Skip open file", "ARC_E0006", ErrorSet.BACKUP_FILE_BUSY_ERROR),            
            new ErrorInfo("W3964", "W3964", ErrorSet.BACKUP_FILE_VERIFY_ERROR),
            new ErrorInfo("The file size has changed", "W3964", ErrorSet.BACKUP_FILE_VERIFY_ERROR),
            new ErrorInfo("W3965", "W3965", ErrorSet.BACKUP_FILE_VERIFY_ERROR),
            new ErrorInfo("The file date and time have changed", "W3965", ErrorSet.BACKUP_FILE_VERIFY_ERROR),
            new ErrorInfo("E4101", "E4101", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new ErrorInfo("Unable to login to database engine", "E4101", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new ErrorInfo("W3501", "W3501", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new ErrorInfo("Unable to add job to database", "W3501", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new ErrorInfo("W3823", "W3823", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("W3851", "W3851", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("Media is full", "W3851", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("E3834", "E3834", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("E6096", "E6096", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("E6661", "E6661", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("E3895", "E3895", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("E3831", "E3831", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("E6687", "E6687", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("E6914", "E6914", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("E6915", "E6915", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("E3719", "E3719", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),
            new ErrorInfo("E3712", "E3712", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR),            
            new ErrorInfo("E9003", "E9003", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new ErrorInfo("E8533", "E8533", ErrorSet.BACKUP_MEDIA_IO_ERROR),            
            new ErrorInfo("W3406", "W3406", ErrorSet.BACKUP_FILE_BUSY_ERROR),
            new ErrorInfo("EC=LOCK VIOLATION", "W3406", ErrorSet.BACKUP_FILE_BUSY_ERROR),            
            new ErrorInfo("Unable to open file.", "W3404", ErrorSet.BACKUP_FILE_BUSY_ERROR),            
            new ErrorInfo("I/O device error", "AW0002", ErrorSet.BACKUP_FILE_IO_ERROR),
            new ErrorInfo("The process cannot access the file because another process has locked", "ARC_E0005", ErrorSet.BACKUP_FILE_BUSY_ERROR),
            new ErrorInfo("Error reading file", "E300032", ErrorSet.BACKUP_FILE_BUSY_ERROR),
            new ErrorInfo("E300032", "E300032", ErrorSet.BACKUP_FILE_BUSY_ERROR),
            new ErrorInfo("E3011 ", "E3011", ErrorSet.BACKUP_FILE_BUSY_ERROR),            
            new ErrorInfo("AE3125 ", "AE3125", ErrorSet.BACKUP_FILE_BUSY_ERROR),
            new ErrorInfo("AE50009 ", "AE50009", ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorInfo("E0015 ", "E0015", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new ErrorInfo("E1146 ", "E1146", ErrorSet.BACKUP_MEDIA_IO_ERROR),
            new ErrorInfo("E3322 ", "E3322", ErrorSet.BACKUP_FILE_IO_ERROR),
            new ErrorInfo("E3392 ", "E3392", ErrorSet.BACKUP_FILE_IO_ERROR),            
            //Error Code for Arc Manager Events - Completion Status
            new ErrorInfo("ARC_N0001", "ARC_N0001", ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorInfo("ARC_N0002", "ARC_N0002", ErrorSet.BACKUP_ABORTED_ERROR),
            new ErrorInfo("ARC_N0003", "ARC_N0003", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new ErrorInfo("ARC_N0004", "ARC_N0004", ErrorSet.BACKUP_GROUP_ERROR),


            //Special Cases - Canceled job has few lines that can't be determine by above logic.
            new ErrorInfo("Operation Canceled", "ARC_N0002", ErrorSet.BACKUP_ABORTED_ERROR),
            new ErrorInfo("Job canceled", "ARC_E0005", ErrorSet.BACKUP_ABORTED_ERROR),
            new ErrorInfo("Operation Failed", "ARC_N0003", ErrorSet.BACKUP_GROUP_ERROR),
            new ErrorInfo("Operation Incomplete", "ARC_N0004", ErrorSet.BACKUP_GROUP_ERROR),
        };

        #endregion ERROR CODES

        #region BACKUP LEVELS
        /// <summary>
        /// Each constant is an index into BackupLevels: LevelFull is 1 and BackupLevels[1] is Full,
        /// while LevelIncremental is 3 and BackupLevels[3] is Incremental, whose stored LevelCode
        /// is 2.
        /// </summary>
        public const int LevelUnknown = 0;
        public const int LevelFull = 1;
        public const int LevelFullClearBit=2;
        public const int LevelIncremental = 3;
        public const int LevelRestore = 4;
        public const int LevelMerge = 5;
        public const int LevelFullDatabase = 6;
        public const int LevelFullInfoStore = 7;
        public const int LevelFullDbSnap = 8;
        public const int LevelDifferential= 9;
    
        /// <summary>
        /// From index 2 on, the stored LevelCode is one less than the index, because index 2
        /// repeats code 1 for the second Full variant. CanonicalName folds the several full
        /// variants into "Full" so they can be grouped.
        /// </summary>
        public static readonly List<Level> BackupLevels = new List<Level>()
        {
            new Level {LevelCode=LevelUnknown,LevelName="Unknown",CanonicalName="Unknown"},          
            new Level {LevelCode=LevelFull,LevelName="Full",CanonicalName="Full"},          
            new Level {LevelCode=LevelFull,LevelName="Full (Clear Archive Bit)",CanonicalName="Full"},
            new Level {LevelCode=2,LevelName="Incremental",CanonicalName="Incremental"},            
            new Level {LevelCode=3,LevelName="Restore",CanonicalName="Restore"},            
            new Level {LevelCode=4,LevelName="Merge",CanonicalName="Merge"},            
            new Level {LevelCode=5,LevelName="Backup Agent - Database (Full)",CanonicalName="Full"},            
            new Level {LevelCode=6,LevelName="Information Store Full",CanonicalName="Full"},            
            new Level {LevelCode=7,LevelName="Full Database Clone-Snap Image",CanonicalName="Full"},                        
            new Level {LevelCode=8,LevelName="Differential",CanonicalName="Differential"},
        };
        /// <summary>
        /// Translates the numeric backup-method value given to ParseBackupMethod(int) into a
        /// BackupLevels entry; e.g. 12 gives Incremental with LevelCode 2, and 13 gives
        /// Differential with LevelCode 8. Values not listed leave the job untouched.
        /// </summary>
        private static readonly Dictionary<int, Level> BackupLevelCodeMap = new Dictionary<int, Level>()
        {
            {0,BackupLevels[0]},  // Unknown        
            {10,BackupLevels[1]}, // Full          
            {11,BackupLevels[2]}, // Full (Clear Archive Bit)
            {12,BackupLevels[3]}, // Incremental            
            {13,BackupLevels[9]}, // Differential
            {31,BackupLevels[6]}, // Backup Agent - Database (Full)
            {39,BackupLevels[7]}, // Information Store Full
            {70,BackupLevels[8]}, // Full Database Clone-Snap Image
        };

        /// <summary>
        /// Used only as a fallback by ParseBackupMethod(AsJob). Job types 0, 1 and 3 resolve to
        /// Unknown, so they set a level only when none was found elsewhere.
        /// </summary>
        private static readonly Dictionary<int, Level> BackupLevelJobTypeMap = new Dictionary<int,Level>()
        {
            {0,BackupLevels[0]}, // Backup            
            {1,BackupLevels[0]}, // Catalog            
            {3,BackupLevels[0]}, // Erase            
            {7,BackupLevels[4]}, // Restore            
            {8,BackupLevels[5]}, // Merge            
        };

        /// <summary>
        /// Keys are lowercase because ParseBackupMethod lowercases the captured method name before
        /// the lookup; the captured text is not trimmed, so it must equal a key exactly.
        /// </summary>
        private static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string,Level>()
        {            
            {"full",BackupLevels[1]},            
            {"full (clear archive bit)",BackupLevels[2]},
            {"incremental",BackupLevels[3]},            
            {"restore",BackupLevels[4]},            
            {"merge",BackupLevels[5]},            
            {"backup agent - database (full)",BackupLevels[6]},            
            {"information store full",BackupLevels[7]},            
            {"full database clone-snap image",BackupLevels[8]},                        
            {"differential",BackupLevels[9]},
        };
        #endregion BACKUP LEVELS

        /// <summary>
        /// Handler for "Global Backup Method:" lines. A name found in the map overwrites any level
        /// already set, so it wins over the job-type fallback whichever runs first; an unknown name
        /// changes nothing.
        /// </summary>
        private static void ParseBackupMethod(Match m, AsLog log, BackupJob j)
        {
            var bkMethod = m.Groups["bkmethod"].Value.ToLowerInvariant();
           

            if (!BackupLevelNameMap.ContainsKey(bkMethod))
            {
                return;
            }

            var lvl = BackupLevelNameMap[bkMethod];
            j.LevelName = lvl.LevelName;
            j.LevelCode = lvl.LevelCode;
            j.CanonicalLevel = lvl.CanonicalName;
        }

        /// <summary>
        /// Sets a default target name for SharePoint agent jobs, but only when no target has been
        /// recorded yet.
        /// </summary>
        static void ParseSharePointAgent(Match m, AsLog log, BackupJob j)

        {
            j.TargetName = j.TargetName ?? "SharePoint 2007";
        }

        /// <summary>
        /// Captures everything after the label up to the first period, e.g. "Global Backup Method:
        /// Incremental." yields "Incremental".
        /// </summary>
        static Regex backupMethod = new Regex(@"Global Backup Method:\s*(?<bkmethod>[^.]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        static Regex sharePointAgent = new Regex(@"The SharePoint 2007 Agent", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Same overwrite behaviour as the text handler, keyed by the numeric method value through
        /// BackupLevelCodeMap.
        /// </summary>
        public static void ParseBackupMethod(int method, BackupJob j)
        {
            if (!BackupLevelCodeMap.ContainsKey(method))
            {
                return;
            }

            var lvl = BackupLevelCodeMap[method];
            j.LevelName = lvl.LevelName;
            j.LevelCode = lvl.LevelCode;
            j.CanonicalLevel = lvl.CanonicalName;
        }

        /// <summary>
        /// Fills only the level fields that are still null, so a level taken from the method name
        /// or code is never replaced; a job type outside the map leaves the job as is.
        /// </summary>
        public static void ParseBackupMethod(AsJob job, BackupJob j)
        {
            var type = job.Type;
            if (!BackupLevelJobTypeMap.ContainsKey(type))
            {
                return;
            }

            var lvl = BackupLevelJobTypeMap[type];
            j.LevelName = j.LevelName??lvl.LevelName;
            j.LevelCode = j.LevelCode??lvl.LevelCode;
            j.CanonicalLevel = j.CanonicalLevel??lvl.CanonicalName;
        }

        /// <summary>
        /// targetDir takes the rest of the line after "Source Directory:" or "Target Directory:";
        /// connectToTarget takes the text between "Connect To" and the word "as", trailing space
        /// included.
        /// </summary>
        static Regex targetDir = new Regex(@"(Source|Target)\s+Directory:\s*(?<dirname>.+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        static Regex connectToTarget = new Regex(@"Connect To (?<dirname>.+?)\bas\b", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static void ParseTargetDir(Match m, AsLog log, BackupJob j)
        {
            ParseTargetDir(m.Groups["dirname"].Value, j);
        }

        /// <summary>
        /// For a UNC-style path the host part becomes the job's client and the rest becomes the
        /// target: "\\srv01\share\dir" gives client "srv01" and target "share\dir". A bare
        /// "\\srv01" with no further backslash uses "srv01" as the target too. The target is set
        /// only if none is recorded yet, but the client is updated either way.
        /// </summary>
        public static void ParseTargetDir(string rawdir, BackupJob j)
        {
            if (string.IsNullOrEmpty(rawdir)) return;

            //agent host could be enclosed in double slashes if destination is off-host (probably don't care). if so update agent host info
            if (rawdir.StartsWith("\\\\"))
            {
                var client = ParseClient(rawdir);
                // Searching from index 2 skips the two leading backslashes and finds the separator
                // after the host name.
                var idx = rawdir.IndexOf('\\', 2);
                if (idx >= 0) //ugh. could be at the end
                {
                    rawdir = rawdir.Substring(idx + 1);
                }
                else
                {
                    rawdir = client;
                }
                j.UpdateClient(client);
            }
            j.TargetName = j.TargetName ?? rawdir;
        }
        static Regex agentTarget = new Regex(@"\(Agent=(?<dirname>.+?)[, ]", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// The greedy ".+" makes "at" bind to the last "at" in the line that ends a word, and
        /// everything after it is taken as the client, then cleaned by ParseClient.
        /// </summary>
        static Regex connectedAgent = new Regex(@"Connected with.+at\b(?<clientname>.+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static void ParseConnectedClient(Match m, AsLog log, BackupJob j)
        {
            var client = m.Groups["clientname"].Value;
            j.UpdateClient(ParseClient(client));
        }
        /// <summary>
        /// Matches a "Total File(s)" label followed by a run of dots or spaces and a number that
        /// may contain commas or dots.
        /// </summary>
        static Regex fileCount = new Regex(@"Total File\(s\)[\. ]+(?<filecount>[0-9\.,]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static void ParseFileCount(Match m, AsLog log, BackupJob j)
        {
            long fc = 0;
            // Commas are dropped as thousands separators, so "1,234" becomes 1234; a value that
            // still holds a dot fails to parse and the line is ignored. The count is kept only if
            // none was set earlier.
            if (!long.TryParse(m.Groups["filecount"].Value.Replace(",", ""), out fc)) return;
            j.FileCount = j.FileCount ?? fc;
        }
        /// <summary>
        /// The unit must be exactly two letters, e.g. "Total Size (Disk)...... 12.50 MB"; the
        /// number and unit go to SelrifenUtils.TryParseFileSize.
        /// </summary>
        static Regex fileSize = new Regex(@"Total Size \(Disk\)[\. ]+(?<filesize>[0-9\.,]+) (?<measure>[A-Za-z]{2})", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static void ParseFileSize(Match m, AsLog log, BackupJob j)
        {
            long bc;
            // A failed size conversion leaves ByteCount as it was; otherwise the first size found
            // wins.
            if (!Selrifen.ManagedAPI.SelrifenUtils.TryParseFileSize(m.Groups["filesize"].Value, m.Groups["measure"].Value, out bc)) return;
            j.ByteCount = j.ByteCount ?? bc;
        }
        static Regex mediaSizeV12 = new Regex(@"Total Size \(Media\)[\. ]+(?<mediasize>[0-9\.,]+) (?<measure>[A-Za-z]{2})", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Attributes a "Total Size (Media)" total to the first entry in MediaOps, so it does
        /// nothing until a media line has created one. It assumes a write and measures the duration
        /// from that media operation's start to this record's time, filling each field only if it
        /// is empty.
        /// </summary>
        private static void ParseMediaOperationV12(Match m, AsLog log, BackupJob j)
        {
            var op = j.MediaOps.Count > 0 ? j.MediaOps.Values.First() : null;
            if (op == null) return;
            long bc;
            if (!Selrifen.ManagedAPI.SelrifenUtils.TryParseFileSize(m.Groups["mediasize"].Value, m.Groups["measure"].Value, out bc)) return;
            op.ByteCount = op.ByteCount ?? bc;
            op.Operation = op.Operation ?? "W";
            op.Duration = op.Duration ?? (Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(log.LogTime) - op.StartDate);
        }
        /// <summary>
        /// Accepts "File", "Files" or "File(s)" after the count, with the size and unit optionally
        /// in parentheses, e.g. "1,234 File(s) (56.7 MB)"; dbfileStats reads the same shape for
        /// database and transaction log counts.
        /// </summary>
        static Regex fileStats = new Regex(@"(?<filecount>[0-9\.,]+) File[\(s\)]{0,3} *\(* *(?<filesize>[0-9\.,]+) *(?<measure>[A-Z]+) *\)*", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        static Regex dbfileStats = new Regex(@"(?<filecount>[0-9\.,]+) Database\(s\)\/Transaction Log\(s\) *\(* *(?<filesize>[0-9\.,]+) *(?<measure>[A-Z]+) *\)*", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static void ParseFileStats(Match m, AsLog log, BackupJob j)
        {
            //skip approximately
            if (log.MsgText.StartsWith("Approximately", StringComparison.OrdinalIgnoreCase)) return;

            // The size is read only once the count parses, and each total is kept only if it was
            // not set earlier.
            long fc = 0;
            if (!long.TryParse(m.Groups["filecount"].Value.Replace(",", ""), out fc)) return;
            j.FileCount = j.FileCount ?? fc;
            long bc;
            if (!Selrifen.ManagedAPI.SelrifenUtils.TryParseFileSize(m.Groups["filesize"].Value, m.Groups["measure"].Value, out bc))
            {
                return;
            }
            j.ByteCount = j.ByteCount ?? bc;
        }
        /// <summary>
        /// Takes the lazily matched text between "media" and the next "serial"; ParseMediaInfo
        /// trims spaces, commas, periods, tabs and equals signs, so "media TAPE01, serial" gives
        /// "TAPE01".
        /// </summary>
        static Regex mediaInfo = new Regex(@"media\s+(?<medianame>.+?)serial", System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        /// <summary>
        /// Creates or reuses the MediaOps entry for the named volume and ties it to the job's key
        /// and start time unless those are already set; the volume name is rewritten on each match.
        /// </summary>
        private static void ParseMediaInfo(Match m, AsLog log, BackupJob j)
        {
            var mediaName = m.Groups["medianame"].Value.Trim(' ', ',', '.', '\t', '=');

            if (string.IsNullOrEmpty(mediaName))
            {                
                return;
            }
            if (!j.MediaOps.ContainsKey(mediaName))
            {
                j.MediaOps[mediaName] = new MediaOperation();
            }

            var op = j.MediaOps[mediaName];
            op.JobKey = op.JobKey ?? j.Key;
            op.StartDate = op.StartDate ?? j.StartDate;
            op.VolumeName = mediaName;
        }

        /// <summary>
        /// Matches a size, unit and the word "Written" or "Read", e.g. "12.5 GB Written".
        /// </summary>
        static  Regex mediaSize = new Regex(@"(?<mediasize>[0-9\.,]+) *(?<measure>[a-zA-Z]+)\s+(?<op>Written|Read)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Like the V12 handler, this updates only the first MediaOps entry and needs a prior media
        /// line. The operation is the first letter of the matched verb, so "Written" gives "W";
        /// because matching ignores case, a lowercase verb gives a lowercase letter.
        /// </summary>
        private static void ParseMediaOperation(Match m, AsLog log, BackupJob j)
        {
            var op = j.MediaOps.Count>0?j.MediaOps.Values.First():null;
			if (op == null) return;

			long bc;
            if (!Selrifen.ManagedAPI.SelrifenUtils.TryParseFileSize(m.Groups["mediasize"].Value, m.Groups["measure"].Value, out bc)) return;
            op.ByteCount = op.ByteCount ?? bc;
            op.Operation = op.Operation ?? m.Groups["op"].Value.Substring(0,1);
            op.Duration = op.Duration ?? (Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(log.LogTime) - op.StartDate);
        }

        /// <summary>
        /// Chooses the media direction from a stored level code: "R" for codes 2 and 3, which
        /// BackupLevels gives to Incremental and Restore, and "W" for everything else, including
        /// null, since a lifted comparison with null is false.
        /// </summary>
        public static string ParseMediaOperation(long? levelCode)
        {
            // The Level* constants are positions in BackupLevels, not the codes it stores.
            if (levelCode == BackupLevels[LevelIncremental].LevelCode
                || levelCode == BackupLevels[LevelRestore].LevelCode) // media item will be a volume name, assume imports as well
                return "R";
            return "W";
        }

        /// <summary>
        /// ParseMessage tries these patterns in the dictionary's enumeration order and runs only
        /// the handler of the first match, so a line is never handled twice. Two pairs share a
        /// handler (ParseTargetDir, ParseFileStats) because their patterns use the same group
        /// names.
        /// </summary>
        static Dictionary<Regex, ParseMethod> ParseMap = new Dictionary<Regex,ParseMethod>()
        {
            {mediaSize,ParseMediaOperation},
            {mediaInfo,ParseMediaInfo},
            {fileStats,ParseFileStats},
            {dbfileStats,ParseFileStats},            
            {connectedAgent,ParseConnectedClient},
            {targetDir,ParseTargetDir},
            {backupMethod,ParseBackupMethod},
            {fileCount,ParseFileCount},
            {fileSize,ParseFileSize},
            {mediaSizeV12,ParseMediaOperationV12},
            {connectToTarget,ParseTargetDir},
            {sharePointAgent,ParseSharePointAgent},            
        };

        public static void ParseMessage(AsLog record, BackupJob job)
        {
            // Per-file "Back up" and "Skip open file" lines are still classified by ParseError in
            // AddJobEvent but are kept out of the job-field parsers here.
            if (record.MsgText.StartsWith("Back up") || record.MsgText.StartsWith("Skip open file"))
            {
                return;
            }

            foreach (var r in ParseMap.Keys)
            {
                var m = r.Match(record.MsgText);
                if (m.Success)
                {
                    ParseMap[r](m, record, job);
                    return;
                }
            }
        }

        /// <summary>
        /// Reduces a raw host string to a bare name. Null or empty gives null; otherwise outer
        /// spaces, backslashes and periods are trimmed, then everything from the first "(" and then
        /// from the first backslash is cut. For example " srv01(6050)." becomes "srv01", and
        /// "srv01\inst" becomes "srv01".
        /// </summary>
        public static string ParseClient(string rawclient)
        {
            if (string.IsNullOrEmpty(rawclient)) return null;
            //strip off port and domain
            var ret = rawclient.Trim(' ', '\\', '.');

            if (ret.Contains("("))
            {
                var startIdx = ret.IndexOf("(");
                ret = ret.Substring(0, startIdx).Trim();
            }
            if (ret.Contains("\\"))
            {
                var startIdx = ret.IndexOf("\\");
                ret = ret.Substring(0, startIdx).Trim();
            }
            return ret.Trim();
        }

        /// <summary>
        /// A null or empty name is ignored; any other value that differs from the stored name
        /// replaces it, so the last client seen for a job wins.
        /// </summary>
        public static void UpdateClient(this BackupJob j, string client)
        {
            if (string.IsNullOrEmpty(client)) return;
            if (string.IsNullOrEmpty(j.ClientName) || j.ClientName != client)
            {
                j.ClientName = client;
            }
            else
            {
                IPAddress dummy;
                if (!IPAddress.TryParse(j.ClientName, out dummy)) return;
                j.ClientName = client;
            }
        }

        /// <summary>
        /// Maps a job status number to the text of a synthetic log line; the leading ARC_N code
        /// lets ParseError match statuses 1 to 4 to their ErrorMap rows.
        /// </summary>
        static Dictionary<int, string> StatusMessages = new Dictionary<int, string>()
        {
            {0,"ARC_N0000 Operation in progress"},
            {1,"ARC_N0001 Operation completed successfully"},
            {2,"ARC_N0002 Operation cancelled"},
            {3,"ARC_N0003 Operation failed"},
            {4,"ARC_N0004 Operation incomplete"},
        };

        /// <summary>
        /// Turns a status number into a synthetic record and sends it through AddJobEvent; an
        /// unknown status does nothing. For status 3, the text "ARC_N0003 Operation failed" maps to
        /// ARC_N0003 in the software-error set with a count of 1. The Id of int.MaxValue gives the
        /// event the largest ordinal an int Id can have.
        /// </summary>
        public static void ParseStatus(int status, int jobid, int sesnum, DateTime endTime,BackupJob job)
        {
            if (!StatusMessages.ContainsKey(status)) return;
            AddJobEvent(new AsLog { Id = int.MaxValue, JobId = jobid, AgentHost = job.ClientName, LogTime = endTime, MsgText = StatusMessages[status], SessId = sesnum,
                MsgTextId=0, MsgTypeId=(int)AsSessionMessage.TagSessionStatus,Severity = 16 }, job);
        }

        /// <summary>
        /// Classifies the record, builds its event and stretches the job duration. It then updates
        /// the client from the record's agent host before running ParseMessage, so a client named
        /// in the message text overrides the agent host.
        /// </summary>
        public static void AddJobEvent(AsLog r, BackupJob j)
        {
            int errorCount = 0;
            int errorSet = 0;
            string errorCode = "";         
            
            ParseError(r, out errorCount, out errorSet, out errorCode);            

            var evt = new BackupEvent
                                  {
                                      MessageText = r.MsgText,
                                      Ordinal = r.Id,
                                      EventDate = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(r.LogTime),
                                      ErrorSet = errorSet,
                                      ErrorCount = errorCount,
                                      ProprietaryErrorCode = errorCode,
                                  };
            // Duration runs from the job start to this record and only grows: with a start of 100
            // and events at 160 then 130, it becomes 60 and stays 60. Without a start date the
            // duration is left alone.
            if (j.StartDate != null)
            {
                
                var tmpDate = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(r.LogTime) - j.StartDate.Value;
                // MSA-1188 - Platform recommends always replacing duration and/or job end date if present, but if its present, job start date must also be present.
                if (j.JobDuration == null || (long)j.JobDuration <= tmpDate)                
                {
                    j.JobDuration = tmpDate;
                }
            }

            // The event is not returned; setting BackupJob is the only place it is handed on.
            evt.BackupJob = j;
            j.UpdateClient(ParseClient(r.AgentHost));
            ParseMessage(r, j);
        }

        /// <summary>
        /// Records a fixed software error, code ARC_E405 with a count of 1, whose text is the given
        /// prefix followed by the record text. ParseError, the client update and ParseMessage are
        /// not run, but the job duration is stretched the same way.
        /// </summary>
        public static void AddJobEvent(AsLog r,BackupJob j,string message)
        {
            var evt = new BackupEvent
            {
                MessageText = message + r.MsgText,
                Ordinal = r.Id,
                EventDate = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(r.LogTime),
                ErrorSet = (int)Selrifen.ManagedAPI.ErrorSet.BACKUP_SOFTWARE_ERROR,
                ErrorCount = 1,
                ProprietaryErrorCode = "ARC_E405",
            };

            if (j.StartDate != null)
            {
                var tmpDate = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(r.LogTime) - j.StartDate.Value;
                // MSA-1188 - Platform recommends always replacing duration and/or job end date if present, but if its present, job start date must also be present.                
                if (j.JobDuration == null || (long)j.JobDuration <= tmpDate)                
                {
                    j.JobDuration = tmpDate;
                }
            }

            evt.BackupJob = j;
        }

        /// <summary>
        /// Arguments are placed in reverse of the parameter order, so sesid 5 and jobid 42 give
        /// "JOBID=42, SESSID=5".
        /// </summary>
        public static string GetDescription(int sesid, int jobid)
        {
            return string.Format("JOBID={1}, SESSID={0}", sesid, jobid);
        }
    }
}
