/*
 * Gathers NetWorker server data by running nsradmin.exe through generated batch files, and mminfo
 * through LaunchMMInfo, or in playback mode by reading output files saved by an earlier capture.
 * The four Dump...Output methods are iterators. Each tries its launch up to three times, ten
 * seconds apart, and then yields the output one line at a time. Nothing runs until a caller
 * enumerates them. Configuration output is rejoined across continuation lines, stored in NsrRep,
 * and read back through NsrAdminParser into NSRConfigInfo records; parsing those records also sets
 * the server version and, in playback, the time zones. CollectMediaInventoryData sets the order:
 * it fills the NsrRep tables, then runs policy capture, evaluation and reporting, and each stage
 * runs only if the one before returned true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Diagnostics;
using System.Data;
using System.Xml.Linq;
using System.Threading;
using Selrifen.ManagedAPI;

using ObjectExtensions = Selrifen.ManagedAPI.Extensions.ObjectExtensions;
using EnumExtensions = Selrifen.ManagedAPI.Extensions.EnumExtensions;
using StringExtensions = Selrifen.ManagedAPI.Extensions.StringExtensions;
using ConstantsExtension = Networker.ConstantsExtension;

namespace Networker
{
    partial class NetworkerPlugin
    {
        /* Command: mminfo -xc, */
        IEnumerable<MMInfoOutput> DumpMMInfoOutput(DateTime startDate, DateTime endDate)
        {
            // As an iterator, this method does nothing until the first MoveNext. So the retries,
            // the ten-second waits and the exception below all happen inside whatever loop or bulk
            // insert enumerates the result, not at the call.
            LaunchResult mminfoResult = null;
            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading mminfo begin");
            // There are three attempts, with a pause only before the second and the third. A
            // launch that keeps failing therefore costs three runs plus twenty seconds of sleep
            // before the exception.
            for (int i = 1; i <= 3; i++)
            {
                if (i > 1)
                {
                    TimeLogger.LogDomInfo("   nsradmin.exe failed, waiting 10 seconds before retry.");
                    Thread.Sleep(10 * 1000);
                }
                TimeLogger.LogDomInfo("Reading NSR mminfo output (attempt {0})", i);
                mminfoResult = LaunchMMInfo(startDate, endDate);
                // Only a success status ends the retries; the content of the reader plays no part
                // in this test.
                if (mminfoResult.Status == LaunchResult.Statuses.success) break;
                // The reader of a failed attempt is disposed before the next launch, so no stream
                // stays open across retries. The last result is kept for the status check below.
                mminfoResult.Reader = ObjectExtensions.DisposeObject(mminfoResult.Reader);
            }

            if (mminfoResult.Status != LaunchResult.Statuses.success)
            {
                string msg = "Failed to launch mminfo.exe to collect multi-media data.";
                if (!string.IsNullOrEmpty(mminfoResult.ErrorMessage))
                {
                    // Line breaks are removed so the launcher's error text stays on one line of
                    // the exception message; for example "x\r\ny" becomes "xy".
                    msg += " " + mminfoResult.ErrorMessage.Replace("\r", "").Replace("\n", "");
                }
                throw new ApplicationException(msg);
            }
            // A successful launch without a reader yields an empty sequence instead of failing.
            if (mminfoResult.Reader != null)
            {
                while (!mminfoResult.Reader.EndOfStream)
                {
                    yield return new MMInfoOutput { Line = mminfoResult.Reader.ReadLine() };
                }
            }
            // These two lines run only after the last line has been yielded. A caller that stops
            // enumerating early never reaches them.
            mminfoResult = ObjectExtensions.DisposeObject(mminfoResult);
            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading mminfo end");
        }

        /// <summary>
        /// Turns a value into one quoted batch-file argument. It removes double quotes, which would
        /// end the quoting; percent signs, which cmd reads as variable references; and CR/LF, which
        /// would start a new batch line. The rest is wrapped in quotes, so a"b%c becomes "abc" and
        /// null becomes an empty quoted pair.
        /// </summary>
        private static string QuoteBatchArgument(string value)
        {
            string cleaned = (value ?? string.Empty).Replace("\"", "").Replace("%", "").Replace("\r", "").Replace("\n", "");
            return "\"" + cleaned + "\"";
        }

        /// <summary>
        /// Returns a reader over the nsradmin listing of NSR Client resources, taken either from
        /// the playback file or from a fresh run whose output the batch redirects into the capture
        /// file. The reader is returned even for an empty file; DumpNSRClientOutput decides whether
        /// to retry.
        /// </summary>
        StreamReader LaunchNsrAdmin()
        {
            StreamReader reader = null;
            if (PlaybackCapture || PlaybackCaptureNsrAdminClient)
            {
                string adminFile = GetPlaybackFileName("NsrAdminClient.out");
                TimeLogger.LogDomInfo("Reading playback NSR client file {0}", adminFile);
                // A missing playback file is created with a one-line placeholder. The caller then
                // gets a non-empty reader at once instead of retrying three times and failing, and
                // the placeholder line is yielded like any other output line.
                if (!File.Exists(adminFile))
                {
                    File.WriteAllText(adminFile, string.Format("#Dummy {0} file for playback", "NsrAdminClient.out"));
                }
                reader = new StreamReader(adminFile);
            }
            else
            {
                string outFileName = GetCaptureFileName("NsrAdminClient.out");
                string batchFileName = GetCaptureFileName("NsrAdminClient.bat");

                // To work around a 2008 R2 issue, we must use echo rather than redirection.
                string command =
                   string.Format(
@"Echo off
(echo print type:NSR Client | ""{0}"" -s {1})  > ""{2}""",
                   Path.Combine(ConstantsExtension.GetNetworkerBinDir(), "nsradmin.exe"), //0
                   QuoteBatchArgument(Server), //1
                   outFileName); //2
                // The batch pipes the text "print type:NSR Client" into nsradmin's standard input,
                // connects to Server with -s, and sends nsradmin's output to outFileName. The data
                // therefore arrives through that file, not through the process's standard output.
                TimeLogger.LogDebug("Saving command to {0}: {1}", "NsrAdminClient.bat", command);
                // The batch file is rewritten on every call, so each retry runs with the current
                // Server value and output path.
                File.WriteAllText(batchFileName, command);
                var processStartInfo = new ProcessStartInfo();
                processStartInfo.FileName = batchFileName;
                processStartInfo.CreateNoWindow = true;
                // Standard error can only be redirected with UseShellExecute set to false; Process
                // refuses to start a redirected stream otherwise.
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardError = true;
                var process = new Process();
                process.StartInfo = processStartInfo;
                TimeLogger.LogDomInfo("Executing command: '{0}'", processStartInfo.FileName);
                process.Start();
                // Standard error is read to its end before the wait, so a batch that writes more
                // error text than the pipe holds is not left blocked. It is only logged as a
                // warning. The caller decides success by whether the output file has content.
                string stdErr = process.StandardError.ReadToEnd();
                // Waiting for exit also means the batch's redirection has closed outFileName
                // before the file is opened for reading below.
                process.WaitForExit();
                if (!string.IsNullOrEmpty(stdErr))
                {
                    TimeLogger.LogDomWarn(stdErr);
                }

                // The reader keeps the output file open until the caller disposes it.
                // DumpNSRClientOutput does that after the last line, or before its next attempt.
                reader = new StreamReader(outFileName);
            }
            return reader;
        }

        /* Command: nsradmin -s $DEVICE_HOST type:"NSR Client" print, */
        IEnumerable<NSRClientOutput> DumpNSRClientOutput()
        {
            StreamReader reader = null;
            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading NsrAdminClient begin");
            // Each attempt relaunches nsradmin, and the loop stops at the first non-empty output.
            for (int i = 1; i <= 3; i++)
            {
                if (i > 1)
                {
                    TimeLogger.LogDomInfo("   nsradmin.exe failed, waiting 10 seconds before retry.");
                    Thread.Sleep(10 * 1000);
                }
                TimeLogger.LogDomInfo("Reading NetWorker clients information (attempt {0}): nsradmin type: NSR client", i);
                reader = LaunchNsrAdmin();
                // A file of zero bytes counts as a failed run. BaseStream.Length is the file size,
                // tested before any line is read.
                if (reader != null && reader.BaseStream.Length > 0) break;
                reader = ObjectExtensions.DisposeObject(reader);
            }
            // This test sees whatever the last attempt left in reader; a null reader means no
            // attempt produced usable output.
            if (reader == null)
            {
                throw new ApplicationException("Failed to launch nsradmin.exe to collect client information.");
            }
            // Client lines are passed through exactly as read, without the continuation joining
            // that DumpNSRConfigOutput applies.
            while (!reader.EndOfStream)
            {
                var line = reader.ReadLine();
                yield return new NSRClientOutput { Line = line };
            }
            reader = ObjectExtensions.DisposeObject(reader);
            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading NsrAdminClient end");
        }

        /// <summary>
        /// Uses the same launch pattern as LaunchNsrAdmin, but for the NSR server resource, and
        /// adds time-zone lines to fresh captures. Playback is chosen by PlaybackCapture or
        /// PlaybackCaptureNsrAdminConfig.
        /// </summary>
        StreamReader LaunchNsrConfig()
        {
            StreamReader reader = null;
            if (PlaybackCapture || PlaybackCaptureNsrAdminConfig)
            {
                string configFile = GetPlaybackFileName("NsrAdminConfig.out");
                TimeLogger.LogDomInfo("Reading playback NSR Config file {0}", configFile);
                if (!File.Exists(configFile))
                {
                    File.WriteAllText(configFile, string.Format("#Dummy {0} file for playback", "NsrAdminConfig.out"));
                }
                reader = new StreamReader(configFile);
            }
            else
            {
                // To work around a 2008 R2 issue, we must use echo rather than redirection.
                string outFileName = GetCaptureFileName("NsrAdminConfig.out");
                string batchFileName = GetCaptureFileName("NsrAdminConfig.bat");
                string command =
                     string.Format(
@"Echo off
(echo print type:NSR | ""{0}"" -s {1})  > ""{2}""",
                    Path.Combine(ConstantsExtension.GetNetworkerBinDir(), "nsradmin.exe"), //0
                    QuoteBatchArgument(Server), //1
                    outFileName); //2
                TimeLogger.LogDebug("Saving command to file {0}: {1}", "NsrAdminConfig.bat", command);
                File.WriteAllText(batchFileName, command);
                var processStartInfo = new ProcessStartInfo();
                processStartInfo.FileName = batchFileName;
                processStartInfo.CreateNoWindow = true;
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardError = true;
                var process = new Process();
                process.StartInfo = processStartInfo;
                TimeLogger.LogDebug("Executing command: {0}", processStartInfo.FileName);
                process.Start();
                string stdErr = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (!string.IsNullOrEmpty(stdErr))
                {
                    TimeLogger.LogDomWarn(stdErr);
                }

                // Appends the local and server time-zone IDs in nsradmin's indented "name: value;"
                // layout so that a capture carries them; DumpNSRConfigInfo lists both names as
                // single-line fields for its parser. NsrRep must exist by now, as
                // CollectMediaInventoryData arranges. Because these lines are written after the
                // run, the file has content even if nsradmin wrote nothing, so
                // DumpNSRConfigOutput's length test accepts it on the first attempt.
                File.AppendAllLines(outFileName,
                     new string[] {
                        "",
                        "               DCS time zone: "+NsrRep.LocalZone.Id+";",
                        "            server time zone: "+NsrRep.ServerZone.Id+";"});
                reader = new StreamReader(outFileName);
            }
            return reader;
        }

        /// <summary>
        /// Yields the configuration listing with continued values rejoined into single lines. A
        /// line ending in a backslash is taken as continued on the lines that follow.
        /// </summary>
        IEnumerable<NSRConfigOutput> DumpNSRConfigOutput()
        {
            StreamReader reader = null;
            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading NsrAdminConfig begin");
            for (int i = 1; i <= 3; i++)
            {
                if (i > 1)
                {
                    TimeLogger.LogDomInfo("   nsradmin.exe failed, waiting 10 seconds before retry.");
                    Thread.Sleep(10 * 1000);
                }
                TimeLogger.LogDomInfo("Reading NetWorker server configuration information (attempt {0}): nsradmin type: NSR", i);
                reader = LaunchNsrConfig();
                // Uses the same acceptance test as the client listing. A fresh capture passes here
                // at once because of the lines LaunchNsrConfig appends.
                if (reader != null && reader.BaseStream.Length > 0) break;
                reader = ObjectExtensions.DisposeObject(reader);
            }
            if (reader == null)
            {
                throw new ApplicationException("Failed to launch nsradmin.exe to collect configuration information.");
            }
            // pendingLine holds a line that was read while collecting a continuation but already
            // belongs to the next field. The loop condition also tests it, so a field read at end
            // of stream is still yielded.
            string pendingLine = null;
            while (pendingLine != null || !reader.EndOfStream)
            {
                var line = pendingLine ?? reader.ReadLine();
                pendingLine = null;
                // Example: "  comment: abc\", "def\", "ghi;", "  name: x;" yields "  comment:
                // abcdefghi;" and then "  name: x;". Every trailing backslash is trimmed,
                // continuation lines keep any leading spaces, and joining stops at the first line
                // that contains a colon or at end of file.
                if (line.EndsWith("\\"))
                {
                    line = line.TrimEnd('\\');
                    string nextLine = reader.ReadLine();
                    // A continuation line that contains a colon is treated as the start of a new
                    // field and is not joined.
                    while (nextLine != null && !nextLine.Contains(":"))
                    {
                        line = line + nextLine.TrimEnd('\\');
                        nextLine = reader.ReadLine();
                    }
                    pendingLine = nextLine;
                }
                // Lines without a trailing backslash pass through as read.
                yield return new NSRConfigOutput { Line = line };
            }
            reader = ObjectExtensions.DisposeObject(reader);
            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading NsrAdminConfig end");
        }

        /// <summary>
        /// Parses the stored configuration rows, not the live output, so NsrRep.NSRConfigOutput
        /// must be filled first; CollectMediaInventoryData does this on the line before. The parser
        /// calls ProcessNsrConfigLine with the record it is building for each field. Log lines get
        /// the "NsrAdminConfig" prefix only when LogPatternMatch is set.
        /// </summary>
        IEnumerable<NSRConfigInfo> DumpNSRConfigInfo()
        {
            var clientInfoParser = new NsrAdminParser<NSRConfigInfo>
            {
                LogPrefix = LogPatternMatch ? "NsrAdminConfig" : null,
                SingleLineFieldNames = new List<string>
                {
                    "DCS time zone",
                    "server time zone",
                },
                ProcessField = (client, fieldName, fieldValue) =>
                {
                    ProcessNsrConfigLine(client, fieldName, fieldValue);
                },
            };

            // Only the Line text of each stored row is handed to the parser.
            foreach (NSRConfigInfo clientInfo in clientInfoParser.DumpInfo(from record in NsrRep.NSRConfigOutput select record.Line))
            {
                yield return clientInfo;
            };
        }

        /// <summary>
        /// Copies known fields into the record and ignores every other field name. The version case
        /// also updates the repository's server version, and the time-zone cases can replace
        /// NsrRep's zones, so the effects reach beyond c.
        /// </summary>
        private void ProcessNsrConfigLine(NSRConfigInfo c, string fieldName, string fieldValue)
        {
            switch (fieldName)
            {
                case "name":
                    c.ServerName = fieldValue;
                    break;

                case "server os type":
                    c.OsType = fieldValue;
                    break;

                case "comment":
                    c.Comment = fieldValue;
                    break;

                case "version":
                    c.Version = fieldValue;

                    string s = StringExtensions.RemovePrefix(fieldValue, "NetWorker ", StringComparison.InvariantCultureIgnoreCase).Trim();
                    string detectedVersion = "(unknown)";
                    // expected string value: 8.2.4.1
                    Match m = regexVersion.Match(s);
                    // regexVersion skips any leading non-digits, needs at least major.minor, and
                    // takes up to two more dot-separated numbers; trailing text such as " build
                    // 101" is ignored. When nothing matches, only a warning is logged: Version
                    // keeps the raw text and SetServerVersion is not called.
                    if (!m.Success)
                    {
                        TimeLogger.LogDomWarn("Cannot determine NetWorker server version from string \"{0}\".", s);
                        break;
                    }

                    // Groups 3 and 4 are empty when the version has only two or three parts (both
                    // are empty for "9.1"), and AsInt is given 0 as the fallback for such values.
                    int major = StringExtensions.AsInt(m.Groups[1].Value, 0);
                    int minor = StringExtensions.AsInt(m.Groups[2].Value, 0);
                    int fixPack = StringExtensions.AsInt(m.Groups[3].Value, 0);
                    int hotfix = StringExtensions.AsInt(m.Groups[4].Value, 0);

                    // The result always has four dot-separated parts, so a shorter source version
                    // is padded with the fallback values.
                    detectedVersion = string.Format("{0}.{1}.{2}.{3}", major, minor, fixPack, hotfix);

                    TimeLogger.LogDomInfo("Detect NetWorker server version as {0} from version string \"{1}\".", detectedVersion, s);
                    // The normalized four-part string, not the raw field, goes to the repository.
                    Repository.SetServerVersion(detectedVersion);
                    break;

                case "dcs time zone":
                    // Zone fields are applied only in playback. In a live capture these lines were
                    // appended from NsrRep's own zones by LaunchNsrConfig, and NsrRep's zones are
                    // left as they were.
                    if (PlaybackCapture || PlaybackCaptureNsrAdminConfig)
                    {
                        NsrRep.LocalZone = SelrifenUtils.ConvertTimeZone(fieldValue, fieldValue, StandardBias);
                        TimeLogger.LogDebug("NetWorker: DCS time zone override from file NsrAdminConfig.out: {0}", NsrRep.LocalZone.DisplayName);
                    }
                    break;

                case "server time zone":
                    if (PlaybackCapture || PlaybackCaptureNsrAdminConfig)
                    {
                        NsrRep.ServerZone = SelrifenUtils.ConvertTimeZone(fieldValue, fieldValue, StandardBias);
                        TimeLogger.LogDebug("NetWorker: Server time zone override from file NsrAdminConfig.out: {0}", NsrRep.ServerZone.DisplayName);
                    }

                    break;
            }
        }

        /// <summary>
        /// Uses the same launch pattern for NSR Directive resources. Playback is chosen by
        /// PlaybackCapture or PlaybackCaptureNsrAdminClient, the same flags used for the client
        /// listing.
        /// </summary>
        StreamReader LaunchNsrDirective()
        {
            StreamReader reader = null;
            if (PlaybackCapture || PlaybackCaptureNsrAdminClient)
            {
                string nsrDirectiveFile = GetPlaybackFileName("NsrAdminDirective.out");
                TimeLogger.LogDomInfo("Reading playback NSR directive file {0}", nsrDirectiveFile);
                if (!File.Exists(nsrDirectiveFile))
                {
                    File.WriteAllText(nsrDirectiveFile, string.Format("#Dummy {0} file for playback", "NsrAdminDirective.out"));
                }
                reader = new StreamReader(nsrDirectiveFile);
            }
            else
            {
                string outFileName = GetCaptureFileName("NsrAdminDirective.out");
                string batchFileName = GetCaptureFileName("NsrAdminDirective.bat");
                // To work around a 2008 R2 issue, we must use echo rather than redirection.
                var command =
                    string.Format(
@"Echo off
(echo print type:NSR Directive | ""{0}"" -s {1})  > ""{2}""",
                     Path.Combine(ConstantsExtension.GetNetworkerBinDir(), "nsradmin.exe"), //0
                     QuoteBatchArgument(Server), //1
                     outFileName); //2
                TimeLogger.LogDebug("Saving command to {0}: {1}", "NsrAdminDirective.bat", command);
                File.WriteAllText(batchFileName, command);
                var processStartInfo = new ProcessStartInfo();
                processStartInfo.FileName = batchFileName;
                processStartInfo.CreateNoWindow = true;
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardError = true;
                var process = new Process();
                process.StartInfo = processStartInfo;
                TimeLogger.LogDomInfo("Executing command: '{0}'", processStartInfo.FileName);
                process.Start();
                string stdErr = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (!string.IsNullOrEmpty(stdErr))
                {
                    TimeLogger.LogDomWarn(stdErr);
                }

                reader = new StreamReader(outFileName);
            }
            return reader;
        }

        /// <summary>
        /// Follows the same retry and acceptance rules as DumpNSRClientOutput, and passes lines
        /// through without joining.
        /// </summary>
        IEnumerable<NSRDirectiveOutput> DumpNSRDirectiveOutput()
        {
            StreamReader reader = null;
            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading NsrAdminDirective begin");
            for (int i = 1; i <= 3; i++)
            {
                if (i > 1)
                {
                    TimeLogger.LogDomInfo("   nsradmin.exe failed, waiting 10 seconds before retry.");
                    Thread.Sleep(10 * 1000);
                }
                TimeLogger.LogDomInfo("Reading NetWorker directives (attempt {0}): nsradmin type: NSR Directive", i);
                reader = LaunchNsrDirective();
                if (reader != null && reader.BaseStream.Length > 0) break;
                reader = ObjectExtensions.DisposeObject(reader);
            }
            if (reader == null)
            {
                throw new ApplicationException("Failed to launch nsradmin.exe to collect directive information.");
            }
            while (!reader.EndOfStream)
            {
                var line = reader.ReadLine();
                yield return new NSRDirectiveOutput { Line = line };
            }
            reader = ObjectExtensions.DisposeObject(reader);
            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading NsrAdminDirective end");
        }

        /// <summary>
        /// Converts a wall-clock time in fromZone to UTC, applying that zone's daylight rules, then
        /// rebuilds the value from its ticks with DateTimeKind.Unspecified so it no longer carries
        /// the Utc kind. Example: 10:00 in a zone at UTC+02:00 on that day gives 08:00 with Kind
        /// Unspecified. TimeZoneInfo throws ArgumentException for a time inside a skipped daylight
        /// hour, or when value's Kind is Local or Utc and fromZone is not the matching zone.
        /// </summary>
        public static DateTime ConvertTimeToUtc(DateTime value, TimeZoneInfo fromZone)
        {
            return new DateTime(TimeZoneInfo.ConvertTimeToUtc(value, fromZone).Ticks, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// Null stays null; any other value goes through the non-nullable overload.
        /// </summary>
        public static DateTime? ConvertTimeToUtc(DateTime? value, TimeZoneInfo fromZone)
        {
            return value == null ? (DateTime?)null : ConvertTimeToUtc(value.Value, fromZone);
        }


        private static int DataSizeMultiplier = 1024;
        private static int DataSizeForAlternateMultiplier = 0;

        /// <summary>
        /// Captures the digits of a quoted save-set ID from message text, case-insensitively, into
        /// the group savesetid; "Save-Set ID '4711'" yields 4711.
        /// </summary>
        private static readonly Regex regsavesetid = new Regex(@"save-set ID '(?<savesetid>\d+)'", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Each entry pairs a lowercase text fragment with the ErrorSet code to report and the
        /// MessagePatternType it belongs to. A fragment can appear under more than one type, as
        /// "abort" does for save and undefined. Some fragments include spaces at their edges, as in
        /// " failed " and " error ".
        /// </summary>
        private static readonly ErrorMessagePattern[] ErrorPatterns =
        {
            new ErrorMessagePattern       ("fail"                                              ,ErrorSet.BACKUP_SOFTWARE_ERROR                       ,MessagePatternType.savepsm),
            new ErrorMessagePattern       ("unable"                                            ,ErrorSet.BACKUP_UNKNOWN_ERROR                      ,MessagePatternType.savepsm),
            new ErrorMessagePattern       ("abort"                                             ,ErrorSet.BACKUP_ABORTED_ERROR                        ,MessagePatternType.save),
            new ErrorMessagePattern       ("a database snapshot cannot be created because it failed to start" ,ErrorSet.BACKUP_UNKNOWN_ERROR       ,MessagePatternType.save),
            new ErrorMessagePattern       ("incorrect directory specification"                 ,ErrorSet.BACKUP_UNKNOWN_ERROR                      ,MessagePatternType.save),
            new ErrorMessagePattern       ("invalid or null session channel"                   ,ErrorSet.BACKUP_UNKNOWN_ERROR                      ,MessagePatternType.save),
            new ErrorMessagePattern       ("permission denied"                                 ,ErrorSet.BACKUP_FILE_PERMISSION_ERROR          ,MessagePatternType.save),
            new ErrorMessagePattern       ("unable to close"                                   ,ErrorSet.BACKUP_UNKNOWN_ERROR                        ,MessagePatternType.save),
            new ErrorMessagePattern       ("error"                                             ,ErrorSet.BACKUP_UNKNOWN_ERROR                        ,MessagePatternType.save),
            new ErrorMessagePattern       ("failed"                                            ,ErrorSet.BACKUP_UNKNOWN_ERROR                        ,MessagePatternType.save),
            new ErrorMessagePattern       ("fail "                                             ,ErrorSet.BACKUP_UNKNOWN_ERROR                        ,MessagePatternType.save),
            new ErrorMessagePattern       ("did not run"                                       ,ErrorSet.BACKUP_UNKNOWN_ERROR                      ,MessagePatternType.unformatted),
            new ErrorMessagePattern       ("being skipped because its min and max savetimes are not reported" ,ErrorSet.BACKUP_UNKNOWN_ERROR       ,MessagePatternType.unformatted),
            new ErrorMessagePattern       ("is exiting with status"                            ,ErrorSet.BACKUP_UNKNOWN_ERROR                        ,MessagePatternType.unformatted),
            new ErrorMessagePattern       ("unable to create session channel"                  ,ErrorSet.BACKUP_TIMEOUT_ERROR               ,MessagePatternType.undefined),
            new ErrorMessagePattern       ("connection timed out"                              ,ErrorSet.BACKUP_TIMEOUT_ERROR               ,MessagePatternType.undefined),
            new ErrorMessagePattern       ("unable to complete the database consistency checks",ErrorSet.BACKUP_FILE_VERIFY_ERROR             ,MessagePatternType.undefined),
            new ErrorMessagePattern       ("win32 error 0x5"                                   ,ErrorSet.BACKUP_FILE_PERMISSION_ERROR          ,MessagePatternType.undefined),
            new ErrorMessagePattern       ("could not open a connection to sql server"         ,ErrorSet.BACKUP_TIMEOUT_ERROR               ,MessagePatternType.undefined),
            new ErrorMessagePattern       ("database snapshot cannot be created because it failed to start" ,ErrorSet.BACKUP_UNKNOWN_ERROR           ,MessagePatternType.undefined),
            new ErrorMessagePattern       ("failed, the item will be skipped"                  ,ErrorSet.BACKUP_UNKNOWN_ERROR                      ,MessagePatternType.undefined),
            new ErrorMessagePattern       ("login failed"                                      ,ErrorSet.BACKUP_UNKNOWN_ERROR                      ,MessagePatternType.undefined),
            new ErrorMessagePattern       (" failed "                                          ,ErrorSet.BACKUP_UNKNOWN_ERROR                        ,MessagePatternType.undefined),
            new ErrorMessagePattern       (" failure "                                         ,ErrorSet.BACKUP_UNKNOWN_ERROR                        ,MessagePatternType.undefined),
            new ErrorMessagePattern       ("abort"                                             ,ErrorSet.BACKUP_ABORTED_ERROR                        ,MessagePatternType.undefined),
            new ErrorMessagePattern       (" error "                                           ,ErrorSet.BACKUP_UNKNOWN_ERROR                        ,MessagePatternType.undefined),
        };

        private static string[] mmInfoWarningMessages = new string[]
        {
            "82666:mminfo: Reverse DNS lookup failed",
        };

        /// <summary>
        /// Each specification names an mminfo attribute, optionally followed by further names, and
        /// some set a FieldWidth. The list order is the order of the fields in MMInfoFieldSpecs.
        /// </summary>
        public static List<MMInfoFieldSpecification> MMInfoFields = new List<MMInfoFieldSpecification>{
                new MMInfoFieldSpecification("client"),
                new MMInfoFieldSpecification("name"),
                new MMInfoFieldSpecification("group"),
                new MMInfoFieldSpecification("sscreate", "ss created") { FieldWidth = 22 },
                new MMInfoFieldSpecification("sscomp", "ss completed") { FieldWidth = 22 },
                new MMInfoFieldSpecification("ssid"),
                new MMInfoFieldSpecification("nsavetime", "save time", "prev ssid"),
                new MMInfoFieldSpecification("level", "lvl"),
                new MMInfoFieldSpecification("ssflags"),
                new MMInfoFieldSpecification("totalsize", "total"),
                new MMInfoFieldSpecification("nfiles"),
                new MMInfoFieldSpecification("ssretent", "retention time") { FieldWidth = 22 },
                new MMInfoFieldSpecification("volume"),
                new MMInfoFieldSpecification("pool"),
                new MMInfoFieldSpecification("location"),
                new MMInfoFieldSpecification("barcode"),
                new MMInfoFieldSpecification("capacity"),
                new MMInfoFieldSpecification("sumsize", "size") { FieldWidth = 21 },
                new MMInfoFieldSpecification("labeled") { FieldWidth = 22 },
                new MMInfoFieldSpecification("volid"),
                new MMInfoFieldSpecification("attrs", "attributes"),
                new MMInfoFieldSpecification("cloneid", "clone id"),
            };

        /// <summary>
        /// Joins each specification's FieldSpec() with ",newline," between neighbours, so specs A,
        /// B and C give "A,newline,B,newline,C", and an empty list gives "". Static initializers
        /// run in textual order within this file. MMInfoFields must therefore stay declared above
        /// this field; if it were below, Select would receive null and type initialization would
        /// fail.
        /// </summary>
        private static string MMInfoFieldSpecs =
            MMInfoFields.Select((fs,idx) => (idx==0?"":",newline,")+fs.FieldSpec()).Aggregate("", (r,fs) => r+fs);

        //NSR server version info, e.g 8.2.4.1 build 101 Buildera 6.2.2600.1 Buildtype FREE Buildos Windows_NT
        private static Regex regexVersion = new Regex(@"^\D*(\d+)\.(\d+)(?:\.(\d+)(?:\.(\d+))?)?");

        #region IPolicyProperties Members

        /// <summary>
        /// These explicit IPolicyProperties members give the PolicyDataMining classes, which
        /// receive this plugin in CollectMediaInventoryData, the plugin's Server and date window.
        /// </summary>
        string PolicyDataMining.IPolicyProperties.Server
        {
            get { return Server; }
        }

        DateTime PolicyDataMining.IPolicyProperties.StartDate
        {
            get { return StartDate; }
        }

        DateTime PolicyDataMining.IPolicyProperties.EndDate
        {
            get { return EndDate; }
        }

        #endregion

        /// <summary>
        /// Builds the capture for StartDate to EndDate first. In-progress jobs and clients are
        /// submitted only when CaptureGSTDatabase is false, and each step is timed under its own
        /// label.
        /// </summary>
        void CollectBackupData()
        {
            TimeLogger.LogDuration("create capture data", () =>
            {
                CreateCapture(StartDate, EndDate);
            });

            if (!CaptureGSTDatabase)
            {
                TimeLogger.LogDuration("submit backup jobs", () =>
                {
                    var inProgressJobs = GetInProgressBackupJobs();
                    Repository.SubmitInProgressBackupJobs(inProgressJobs);
                });
                TimeLogger.LogDuration("submit clients", () =>
                {
                    Repository.Client.BulkInsert(GetClients());
                });
            }
        }

        /// <summary>
        /// Loads the NetWorker configuration, clients, directives and time-zone offsets into a
        /// fresh work repository, then runs the policy capture, evaluation and reporting stages.
        /// Those stages run only for servers whose version allows policy data.
        /// </summary>
        void CollectMediaInventoryData()
        {
            // The window is the last hour up to now, in UTC. It replaces any StartDate and EndDate
            // set earlier, and the PolicyDataMining classes read these values through
            // IPolicyProperties.
            EndDate = DateTime.UtcNow;
            StartDate = EndDate.AddHours(-1);
            // A new work repository replaces NsrRep; LaunchNsrConfig and the offset rows below
            // read its zones.
            NsrRep = CreateWorkRepository();
            // With WorkDatabase playback, none of these tables are filled here and no nsradmin
            // output is read or launched.
            if (PlaybackCaptureType != PlaybackCaptureTypes.WorkDatabase)
            {
                // Order matters here. DumpNSRConfigInfo parses the rows stored by this line, and
                // in playback it can replace NsrRep's zones, which the offset rows read. The Dump
                // methods run their launches and retries only as the sequence is enumerated.
                NsrRep.NSRConfigOutput.BulkInsert(DumpNSRConfigOutput());
                NsrRep.NSRConfigInfo.BulkInsert(DumpNSRConfigInfo());
                NsrRep.NSRClientOutput.BulkInsert(DumpNSRClientOutput());
                NsrRep.NSRDirectiveOutput.BulkInsert(DumpNSRDirectiveOutput());
                // BaseUtcOffset leaves out daylight saving, so a zone at UTC-05:00 is stored as
                // -300 minutes at any time of year. The zone Id is kept as the display name.
                NsrRep.TimeZoneOffset.BulkInsert(new TimeZoneOffset[] {
                    new TimeZoneOffset
                    {
                        ServerType = "Local",
                        GMTOffsetInMinutes = (long)NsrRep.LocalZone.BaseUtcOffset.TotalMinutes,
                        DisplayName = NsrRep.LocalZone.Id,
                    },
                    new TimeZoneOffset
                    {
                        ServerType = "Server",
                        GMTOffsetInMinutes = (long)NsrRep.ServerZone.BaseUtcOffset.TotalMinutes,
                        DisplayName = NsrRep.ServerZone.Id,
                    },
                });
            }

            AcquirePlaybackData();


            TimeLogger.LogDomInfo("NetWorker version {0}.", NsrRep.VersionInfo.ToString());

            bool isValid = true;

            // NOTE: PolicyDataMining will ignore anything less than 9.0, previous versions
            // would report an invalid version, but new plugin no longer cares, since a single plugin cannot
            // neccessarily handle old and new Networker
            if (!NsrRep.VersionInfo.ProcessPolicyData)
            {
                isValid = false;
                TimeLogger.LogDomWarn("Policy data is only available since NetWorker 9, older versions are not supported.");
            }

            // The lambdas capture isValid, so each stage's boolean result gates the next: capture,
            // then evaluation, then reporting. A false from any stage skips the rest, and each
            // using block disposes its stage object even if the stage throws.
            if (isValid)
            {
                TimeLogger.LogDuration("Capturing policy data from server", () =>
                {
                    using (PolicyDataMining.PolicyCapture policyCapture = new PolicyDataMining.PolicyCapture(this))
                    {
                        isValid = policyCapture.GetCapture(NsrRep);
                    }
                });
            }

            if (isValid)
            {
                // evaluate to determine policy data to report
                TimeLogger.LogDuration("Evaluating policy data", () =>
                {
                    using (PolicyDataMining.PolicyEvaluation policyEvaluation = new PolicyDataMining.PolicyEvaluation(this))
                    {
                        isValid = policyEvaluation.EvaluateCapture(NsrRep);
                    }
                });
            }

            if (isValid)
            {
                // report the properties found by evaluation
                TimeLogger.LogDuration("Reporting policy data", () =>
                {
                    using (PolicyDataMining.PolicyReporting policyReporting = new PolicyDataMining.PolicyReporting(this))
                    {
                        isValid = policyReporting.SubmitUpdates(Repository, NsrRep);
                    }
                });
            }
        }
    }
}
