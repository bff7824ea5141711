/*
 * Collects backup activity and media inventory from a storage cluster or filer and writes them to
 * the plugin's Repository, using one of several sources picked by the plugin properties. Backup
 * collection runs Initialize, then either hands off to a REST collector, or stages log files in
 * the working folder (copied from a file share, downloaded per node over HTTP with SSH command
 * output, or extracted from a replay zip), slices them to the date window, parses them and submits
 * jobs and events. Media collection either hands off to a REST collector, runs SSH commands
 * through a capture utility, or calls the management API, wrapping each call in capture or
 * playback. The NetAppServer session, the node name list and the Snapshots map are shared between
 * steps. Each must be filled before the steps that read it, so snapshots are collected before
 * image records and volume names are fixed before unsnapshotted volumes are pruned.
 */
using System;
using System.Collections.Generic;
using System.Security.Authentication;
using System.Net;
using System.Web.UI;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using Capture = Selrifen.Capture.Capture;
using NetApp.Manage;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Text;
using System.Linq;
using System.Data.Common;
using System.Net.Http;
using System.Text.RegularExpressions;
using Ionic.Zip;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Data.SQLite;
using NetApp.RestApiCollections.Api;
using NetApp.RestApiCollections.Api.Model;

namespace NetApp
{

    /// <summary>
    /// This is the main class of the plugin. Entry point.
    /// </summary>
    [PluginAttribute(
          "NetApp",
          "8.2",
          "NetApp",
          "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>"
       )]
    public class NetAppPlugin : SelrifenPlugin, IBackupCollector, IMediaInventoryCollector, IStorageCollector, ITestConnection
    {
        /// <summary>
        /// Management API session. It stays null until InitializeWebService succeeds, and it also
        /// stays null when no web API user name is set. GetVolumeInfo and GetScheduleInfo turn a
        /// null session into placeholder files instead of failing.
        /// </summary>
        public NetApp.Manage.NaServer NetAppServer;
        /// <summary>
        /// Cluster node names. CopyClusteredLogFilesFromSpi fills them from the SPI page, or
        /// CaptureLogFile fills them in playback from the extracted LogFiles subfolders.
        /// CollectBackupLog then uses each name to find that node's folder.
        /// </summary>
        private List<string> _nodeNames = new List<string>();

        private NetAppApiClient _netAppApiClient;

        /// <summary>
        /// COLLECTION CODE
        /// </summary>
        public void CollectBackupLog()
        {
            // Must run first: it sets up the capture utility and, outside playback, either opens
            // the connections or builds the REST client that the branches below use.
            Initialize();
            // The REST branch returns before the look-back shift below, so the widened window
            // applies only to log-file collection.
            if (DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.RestAPI)
            {
                BackupUpdateRestApi = new BackupUpdateRestApi(NetAppApiClient, Repository, _Logger);
                BackupUpdateRestApi.CollectBackupLogFromRestApi();
                return;
            }
            // Moves the start of the window back by the look-back setting's integer value in
            // hours. Entries just before the requested start are then re-read, and the parsers see
            // the whole window.
            StartDate = StartDate.AddHours(-1 * (int)ActivityLookBackHoursValue);

            Parser lp;
            if (ServerType == SERVER_TYPE.Clustered)
            {
                // For clustered servers the logs are staged in the working folder. In SPI mode
                // this also fills _nodeNames, which the loop below needs.
                CaptureLogFile(StartDate, EndDate, true);
                if (DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare)
                {
                    // The file-share path has a single merged snapmirror.log in the working
                    // folder, parsed in the 8.x layout and stored by the parser's own Commit.
                    lp = new SnapMirrorClusteredLogParser(Repository, Repository.WorkingDir, CLUSTER_LOG_FILE_FORMAT.VERSION_8_X);
                    lp.Parse(StartDate, EndDate);
                    lp.Commit();
                    return;
                }
                // The SPI path does not call Commit per parser. It gathers jobs, events and latest
                // completion dates from every node and submits them once, so one repository update
                // covers the whole cluster.
                var parsedDates = new List<long>();
                var jobs = new List<BackupJob>();
                var events = new List<ServerEvent>();
                var version = string.Empty;
                
                var root = Path.Combine(Repository.WorkingDir, "LogFiles");
                foreach (var nodeName in _nodeNames)
                {
                    var nodeLogFileRoot = Path.Combine(root, nodeName);

                    // Each node folder holds the snapmirror.log that CopyClusteredLogInRange built
                    // from that node's downloaded audit files, parsed in the 9.x layout.
                    lp = new SnapMirrorClusteredLogParser(Repository, nodeLogFileRoot, CLUSTER_LOG_FILE_FORMAT.VERSION_9_X);
                    lp.Parse(StartDate, EndDate);
                    jobs.AddRange(lp.SnapmirrorJobs.Values);
                    events.AddRange(lp.ServerEvents);
                    parsedDates.Add(lp.GetLatestCompletionDate());
                }
                Logger.LogInfo("Getting snapshot jobs...");
                // Reads the output file written by RunSnapshotShowCommands. The latest snapshot
                // start date only joins the candidate dates when there are snapshot jobs, because
                // Max on an empty sequence throws.
                var snapshotJobs = CommandParser.GetSnapshotJobs(Path.Combine(root, "snapshot_show.out"));
                if (snapshotJobs.Any())
                {
                   jobs.AddRange(snapshotJobs);
                   parsedDates.Add(snapshotJobs.Max(sj => sj.StartDate.Value));
                }
                version = CommandParser.GetClusterVersion(Path.Combine(root, "version.out"));
                Repository.SetServerVersion(version);
                Repository.SubmitBackupJobs(jobs);
                Repository.SubmitServerEvents(events);
                // The newest date across all nodes and snapshots becomes the stored completion
                // date. With no nodes and no snapshot jobs the list is empty and Max throws
                // InvalidOperationException.
                Repository.SetLatestCompletionDate(parsedDates.Max());
                return;
            }
            // Non-clustered servers stage one snapmirror.log plus volumeinfo.xml and
            // scheduleinfo.xml in the working folder, and the single-file parser reads them.
            CaptureLogFile(StartDate, EndDate, false);
            lp = new SnapMirrorLogParser(Repository, Repository.WorkingDir);
            lp.Parse(StartDate, EndDate);
            lp.Commit();
            // Snapshot details are read inside a capture scope so they can be recorded or
            // replayed. The call fills the Snapshots property, and disposing the capture utility
            // at the end of the using block closes that scope.
            using (CaptureUtil.Get())
            {
                Logger.LogDomInfo("NetApp: Collecting Snapshot information.");

                CollectSnapshotInfoWithCapture("MediaSnapshotInfoTag");

            }
        }

        /// <summary>
        /// Runs the version command over SSH and stores its text in LogFiles\version.out, which
        /// CollectBackupLog reads to set the server version. The LogFiles folder must already
        /// exist, which holds because CaptureLogFile calls this after CopyClusteredLogFilesFromSpi
        /// recreated it.
        /// </summary>
        private void RunVersionCommand()
        {
            var result = ServerCommandLauncherWrapper.GetServerCommandResult("version", string.Empty, Repository.WorkingDir, string.Empty, string.Empty, ServerBaseUrl, SshUsername, SshUserPassword, string.Empty, true, null, true, 1);
            File.WriteAllText(Path.Combine(Repository.WorkingDir, "LogFiles", "version.out"), result.ToString());
        }

        private void RunSnapMirrorShowCommand()
        {
            // Stores the SnapMirror relationship listing with the named fields in
            // LogFiles\snapmirror_show.out, so the LogFiles folder added to the capture zip
            // contains it too.
            var result = ServerCommandLauncherWrapper.GetServerCommandResult("snapmirror", " show -fields source-path, destination-path, schedule, policy, policy-type, lag-time, healthy, unhealthy-reason", Repository.WorkingDir, string.Empty, string.Empty, ServerBaseUrl, SshUsername, SshUserPassword, string.Empty, true, null, true, 1);
            File.WriteAllText(Path.Combine(Repository.WorkingDir, "LogFiles", "snapmirror_show.out"), result.ToString());
        }

        private void RunSnapshotShowCommands()
        {
            // Lists snapshots created within the last getCreateTimeValue() days into
            // LogFiles\snapshot_show.out, the file CommandParser.GetSnapshotJobs reads in
            // CollectBackupLog.
            var result = ServerCommandLauncherWrapper.GetServerCommandResult("snapshot", string.Format(" show -create-time >{0}d -instance", getCreateTimeValue()), Repository.WorkingDir, string.Empty, string.Empty, ServerBaseUrl, SshUsername, SshUserPassword, string.Empty, true, null, true, 1);
            File.WriteAllText(Path.Combine(Repository.WorkingDir, "LogFiles", "snapshot_show.out"), result.ToString());
        }

        /// <summary>
        /// Number of days to look back in snapshots
        /// </summary>
        /// <returns></returns>
        private int getCreateTimeValue()
        {
            // TimeSpan.Days truncates, so a StartDate 2 days and 5 hours ago gives 2 + 1 = 3 and
            // the command filter becomes ">3d".
            var val = DateTime.UtcNow.Subtract(StartDate).Days + 1;// add one day as buffer to account for potential time difference between this computer and snapmirror server
            return val;
        }

        /// <summary>
        /// Check the log share for snapmirror audit files when collecting via file share
        /// </summary>
        /// <returns></returns>
        private bool DetectServerType()
        {
            // Only file-share collection is checked, by looking for any file whose name starts
            // with snapmirror_audit on the log share. Every other source counts as present.
            if (DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare)
            {
                // The share connection lasts only for the directory listing and is released when
                // the using block ends.
                using (new NetworkConnection(LogShare, new NetworkCredential(CifsUsername, CifsPassword)))
                {
                    return (Directory.GetFiles(LogShare, "snapmirror_audit*").Count() > 0);
                }
            }
            return true;

        }
        private void Initialize()
        {
            // The capture utility is configured before anything else, because later steps call
            // CaptureUtil.Get() and expect the flag and directory to be set.
            InitializeCaptureUtil();
            Logger.LogDomInfo("NetApp: Managed plugin build 26E34708");

            if (DataCollectionSourceType != DATA_COLLECTION_SOURCE_TYPE.RestAPI)
            {
                // In playback no connection is opened at all. Data comes from netapp.zip and the
                // capture files, so playback runs without a reachable server.
                if (CaptureMode != Capture.Playback)
                {
                    if (DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare)
                    {
                        // File-share mode opens the management API session for volume and schedule
                        // details, then probes the log share. Either step throws when the
                        // connection fails.
                        InitializeWebService();
                        InitializeShareLogConnection();
                    }
                    else
                    {
                        InitializeSpiLogConnection();
                    }
                }
            }
            else
            {
                // The REST client gets the capture name used for completed-job requests, so those
                // responses are recorded or replayed under that name.
                InitializeNetAppApiClient(captureName: "CompletedJobsCapture");
            }
        }

        public void CaptureLogFile(DateTime startDate, DateTime endDate, bool isClustered)
        {
            if (CaptureMode == Capture.Playback)
            {
                // In playback the staged files come from netapp.zip in CapturePathActual, which is
                // the working folder itself.
                ZipFile archive = new ZipFile(Path.Combine(CapturePathActual, "netapp.zip"), System.Text.Encoding.UTF8);
                string logFilesFolderInWorkDir = null;

                if (isClustered && DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.LogFileViaSPI)
                {
                    // For clustered SPI replays the old LogFiles tree is removed before
                    // extraction. Otherwise node folders left from an earlier run would be listed
                    // as nodes below.
                    logFilesFolderInWorkDir = Path.Combine(Repository.WorkingDir, "LogFiles");

                    if (Directory.Exists(logFilesFolderInWorkDir))
                        Directory.Delete(logFilesFolderInWorkDir, true);
                }

                archive.ExtractAll(Repository.WorkingDir);

                if (isClustered && DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.LogFileViaSPI
                        && Directory.Exists(logFilesFolderInWorkDir))
                {
                    // Playback never runs the SPI download that normally sets the node names, so
                    // they are rebuilt from the extracted folder names. For example,
                    // LogFiles\node1 and LogFiles\node2 give ["node1", "node2"].
                    _nodeNames = Directory.GetDirectories(logFilesFolderInWorkDir).Select(dir => { return Path.GetFileName(dir); }).ToList();
                }
            }
            else
            {
                // It's OK to call this each time, it won't delete captures that are NOT > CleanupAfter days
                FileUtils.DeleteExpiredCaptures(Repository.WorkingDir, "netapp-*.zip", CleanupAfter);

                if (DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare)
                {
                    // snapmirror.conf is copied for every file-share run. If the file is missing,
                    // CopyConfigFile throws and the whole collection stops.
                    CopyConfigFile();
                }
                if (isClustered)
                {
                    if (DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare)
                    {
                        CopyClusteredLogFile(startDate, endDate);
                    }
                    else
                    {
                        // The download step deletes and recreates LogFiles and fills the per-node
                        // folders. The three SSH commands run after it and write their output
                        // files into that folder.
                        CopyClusteredLogFilesFromSpi(startDate, endDate);
                        RunVersionCommand();
                        RunSnapMirrorShowCommand();
                        RunSnapshotShowCommands();
                    }
                }
                else
                {
                    CopyLogFile(startDate, endDate);
                    GetVolumeInfo(Repository.WorkingDir);
                    GetScheduleInfo(Repository.WorkingDir);
                }
                ZipFile zip = new ZipFile(System.Text.Encoding.UTF8);
                // This branch covers every non-clustered run and clustered file-share runs,
                // zipping the three root-level files. zip.AddFile needs each file to exist, which
                // GetVolumeInfo and GetScheduleInfo ensure by writing an empty "<root/>" file when
                // the API is unavailable.
                if ((isClustered && DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare) || !isClustered)
                {
                    GetVolumeInfo(Repository.WorkingDir);
                    GetScheduleInfo(Repository.WorkingDir);
                    zip.AddFile(Path.Combine(Repository.WorkingDir, "snapmirror.log"), "");
                    zip.AddFile(Path.Combine(Repository.WorkingDir, "volumeinfo.xml"), "");
                    zip.AddFile(Path.Combine(Repository.WorkingDir, "scheduleinfo.xml"), "");
                }
                else
                {
                    // Clustered SPI runs store the whole LogFiles tree under the same folder name
                    // in the archive, which is the layout playback expects after ExtractAll.
                    zip.AddDirectory(Path.Combine(Repository.WorkingDir, "LogFiles"), "LogFiles");
                }

                // One archive per run, named from endDate in yyyyMMdd-HHmmss form. The name
                // matches the "netapp-*.zip" pattern that DeleteExpiredCaptures uses to drop
                // archives older than CleanupAfter days.
                zip.Save(Path.Combine(Repository.WorkingDir, "netapp-" + endDate.ToString("yyyyMMdd-HHmmss") + ".zip"));
            }
        }

        /// <summary>
        ///  Extract snapmirror.conf to workdir. 
        ///  Net use will use the username / password we were given to connect to share if not already connected.
        ///  This means, if logging is collected using a user defined in the plugin that does not 
        ///  have access to the share then we will fail to copy the log files. 
        /// </summary>
        private void CopyConfigFile()
        {
            // Reads snapmirror.conf from the configuration share, for example
            // \\server\ETC$\snapmirror.conf, while the share connection is held open.
            using (new NetworkConnection(ConfigShare, new NetworkCredential(CifsUsername, CifsPassword)))
            {
                var filename = Path.Combine(ConfigShare, "snapmirror.conf"); // generic file
                if (!File.Exists(filename))
                {
                    Logger.LogDomInfo("NetApp: Please provide access to snapmirror.conf.");
                    var message = $"NetApp: Cannot access / find snapmirror.conf in {ConfigPath}.";
                    Logger.LogDomError(message);
                    throw new ApplicationException(message);
                }
                // FileMode.Create truncates any copy left from an earlier run, so the working
                // folder always holds the current file.
                using (FileStream outStream = new FileStream(Path.Combine(Repository.WorkingDir, "snapmirror.conf"), FileMode.Create, FileAccess.Write))
                {
                    using (FileStream inStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        inStream.CopyTo(outStream);
                    }
                }
            }
        }

        private void CopyClusteredLogFile(DateTime startDate, DateTime endDate)
        {
            using (new NetworkConnection(LogShare, new NetworkCredential(CifsUsername, CifsPassword)))
            {
                // First the raw audit and error files are copied from the share into numbered temp
                // files. Then only their in-window parts are merged into snapmirror.log and
                // snapmirrorerror.log, and the temps are deleted. Every step runs inside the share
                // connection.
                CopyClusteredLogToLocal("snapmirror_audit*", "snapmirror_temp{0}.log");
                CopyClusteredLogToLocal("snapmirror_error*", "snapmirror_error_temp{0}.log");
                CopyClusteredLogInRange(Repository.WorkingDir, "snapmirror.log", "snapmirror_temp*", startDate, endDate);
                CopyClusteredLogInRange(Repository.WorkingDir, "snapmirrorerror.log", "snapmirror_error_temp*", startDate, endDate);
                DeleteTempFiles(Repository.WorkingDir, "snapmirror_temp*");
                DeleteTempFiles(Repository.WorkingDir, "snapmirror_error_temp*");
            }
        }

        private void CopyClusteredLogFilesFromSpi(DateTime startDate, DateTime endDate)
        {
            var specificClusterLogFileUrl = SpiUrl;

            using (HttpClient httpClient = CreateHttpClient())
            {
                // The SPI root page is fetched synchronously. Waiting with
                // GetAwaiter().GetResult() surfaces an HTTP failure as its own exception rather
                // than an AggregateException.
                string sourceCode = httpClient.GetStringAsync(specificClusterLogFileUrl).GetAwaiter().GetResult();

                //xml representation of the web page, save as spi_page.xml to workingDir
                File.WriteAllText(Path.Combine(Repository.WorkingDir, "spi_page.xml"), sourceCode);

                // The page is parsed as XML, and node names are taken from nodes/node/name under
                // the root. A node element without a name child makes .Value throw a
                // NullReferenceException.
                XElement xdoc = XElement.Parse(sourceCode);
                var nodeRefels = xdoc.XPathSelectElements("nodes/node");
                nodeRefels = nodeRefels.ToList();

                _nodeNames = nodeRefels.Select(node => { return (node.XPathSelectElement("name")).Value; }).ToList();

                var localFilesFolderName = Path.Combine(Repository.WorkingDir, "LogFiles");

                // Clean the folder at the beginning of each cycle
                if (Directory.Exists(localFilesFolderName))
                {
                    // LogFiles is emptied at the start of each run, so files from an earlier cycle
                    // are never merged with the new download.
                    Directory.Delete(localFilesFolderName, true);
                }

                Directory.CreateDirectory(localFilesFolderName);

                foreach (var nodeName in _nodeNames)
                {
                    Logger.LogDomInfo("Downloading log files for node '" + nodeName + "'...");

                    DownloadLogFiles(localFilesFolderName, nodeName, httpClient);

                    var root = Path.Combine(localFilesFolderName, nodeName);
                    // Each node's downloaded audit files, trimmed to the window, are merged into
                    // that node's snapmirror.log, the file the 9.x parser reads in
                    // CollectBackupLog.
                    CopyClusteredLogInRange(root, "snapmirror.log", "snapmirror_temp*", startDate, endDate);
                    DeleteTempFiles(root, "snapmirror_temp*");
                }
            }
        }

        private void DownloadLogFiles(string localFilesFolderName, string nodeName, HttpClient httpClient)
        {
            string specificNodeLogFile = Path.Combine(localFilesFolderName, nodeName);

            // This Directory.CreateDirectory will noop if the directory already exists.
            Directory.CreateDirectory(specificNodeLogFile);

            var url = (SpiUrl + nodeName + "/etc/log/");

            Logger.LogDomInfo("NetApp: Connecting to the url {0} using username: {1}", url, Username);

            string sourceCode = null;

            sourceCode = httpClient.GetStringAsync(url).GetAwaiter().GetResult();

            // The quoted pattern picks names such as "snapmirror_audit" or "snapmirror_audit.3" as
            // they appear in the listing's markup. Each file is saved under the snapmirror_temp
            // pattern so CopyClusteredLogInRange can find it.
            DownloadMatchingLogFiles(url, sourceCode, "\"snapmirror_audit([.][\\d]+)?\"", specificNodeLogFile, "snapmirror_temp{0}.log", httpClient);

            // The volume and schedule files are written into the node folder, so they are included
            // when the LogFiles tree is zipped.
            GetVolumeInfo(specificNodeLogFile);

            GetScheduleInfo(specificNodeLogFile);
        }

        private void DownloadMatchingLogFiles(string baseUrl, string htmlSourceCode, string regExPattern, string downLoadFolderName
            , string tempFilePattern, HttpClient httpClient)
        {
            // Each match still includes its surrounding double quotes, which are removed before
            // the name is used.
            MatchCollection auditFileNames = Regex.Matches(htmlSourceCode, regExPattern);


            //pad the number after the period, otherwise the sort below will not work
            List<string> snapmirrorAuditFileNames = new List<string>();

            foreach (var item in auditFileNames)
            {
                var fileName = item.ToString().Replace("\"", string.Empty);

                if (fileName.Contains("."))
                {
                    // The pattern allows at most one dot, so the name splits into the base name
                    // and the numeric suffix.
                    string[] words = fileName.Split('.');

                    var file = words[0];
                    var suffix = words[1];

                    // left-pad the suffix with '~' up to a length of 4 chars
                    suffix = suffix.PadLeft(4, '~');

                    //bind file and suffix back together
                    fileName = file + "." + suffix;
                }

                snapmirrorAuditFileNames.Add(fileName);
            }

            // A descending sort fixes the order in which the counter below numbers the local temp
            // files.
            var sorted = snapmirrorAuditFileNames.OrderByDescending(x => x).ToList(); //sort by descending order including the number at the end

            int downloadFileNamePadCounter = 0;

            foreach (var item in sorted)
            {
                //replace "~" padded here with empty string, they are only for the purpose of sorting.
                string downLoadFileName = item.Replace(new String('~', 1), "");
                string snapmirrorAuditLogFileName = baseUrl + downLoadFileName;
                // With a temp pattern the counter is zero-padded to four digits, so the first
                // sorted file becomes snapmirror_temp0000.log and the next
                // snapmirror_temp0001.log. Without a pattern the remote file name is kept.
                DownloadLogFile(snapmirrorAuditLogFileName, Path.Combine(downLoadFolderName,
                    !string.IsNullOrEmpty(tempFilePattern) ? string.Format(tempFilePattern, downloadFileNamePadCounter.ToString().PadLeft(4, '0')) : downLoadFileName)
                    , httpClient);
                downloadFileNamePadCounter++;
            }
        }

        private void DownloadLogFile(string downLoadUrl, string localPath, HttpClient httpClient)
        {
            Logger.LogInfo("Downloading log file '" + downLoadUrl + "'");
            // FileMode.Create overwrites any existing local file. The whole HTTP response body is
            // streamed to disk before the next file is requested.
            using (var fileStream = new FileStream(localPath, FileMode.Create, FileAccess.Write, FileShare.None))
            using (var stream = httpClient.GetStreamAsync(downLoadUrl).GetAwaiter().GetResult())
            {
                stream.CopyTo(fileStream);
            }
        }

        private void CopyLogFile(DateTime startDate, DateTime endDate)
        {
            // Mount CIFS if not already mounted.
            using (new NetworkConnection(LogShare, new NetworkCredential(CifsUsername, CifsPassword)))
            {
                using (var outStream = new FileStream(Path.Combine(Repository.WorkingDir, "snapmirror.log"), FileMode.Create, FileAccess.Write))
                {
                    // Reads every file on the log share whose name starts with snapmirror, except
                    // the .conf file, in descending name order. Each file's in-window slice is
                    // appended to one working snapmirror.log.
                    foreach (var infile in Directory.GetFiles(LogShare, "snapmirror*").Where(name => !name.EndsWith(".conf", StringComparison.OrdinalIgnoreCase)).ToArray().OrderByDescending(x => x))
                    {
                        using (var inStream = new FileStream(infile, FileMode.Open, FileAccess.Read))
                        {
                            // The start and end byte offsets come from dates parsed out of log
                            // lines. Lines that cannot be parsed give DateTime.MaxValue and set
                            // the skip flag, so they never count as earlier than a boundary.
                            long startPos = FileUtils.FindPos(inStream, ParseLogDate, startDate, true);
                            long endPos = FileUtils.FindPos(inStream, ParseLogDate, endDate, false);

                            // When the window falls outside the file, the start offset is not
                            // below the end offset and nothing from that file is copied.
                            if (startPos < endPos)
                                inStream.CopyTo(outStream, startPos, endPos);
                        }
                    }
                }
            }
        }

        private void CopyClusteredLogInRange(string logsDirectory, string outfile, string infile, DateTime startDate, DateTime endDate)
        {
            // The merged output is created in the same folder as the inputs. Its name must not
            // match the input pattern, as "snapmirror.log" does not match "snapmirror_temp*", or
            // it would be read back as an input.
            using (var outStream = new FileStream(Path.Combine(logsDirectory, outfile), FileMode.Create, FileAccess.Write))
            {
                foreach (var filename in Directory.GetFiles(logsDirectory, infile).ToArray())
                {
                    using (var inStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        // A file whose first entry is at or after endDate cannot hold anything in
                        // the window, so it is skipped without searching.
                        if (FileWithinDateRange(inStream, endDate, ParseClusteredLogDate))
                        {
                            long startPos = FileUtils.FindPos(inStream, ParseClusteredLogDate, startDate, true);
                            // Only 8.x-format files are moved back to the start of a multi-line
                            // entry set, so a set is never cut in the middle.
                            if (SnapMirrorClusteredLogParser.GetLogFileFormat(filename) == CLUSTER_LOG_FILE_FORMAT.VERSION_8_X)
                                startPos = CheckEntrySet(startPos, inStream);
                            long endPos = FileUtils.FindPos(inStream, ParseClusteredLogDate, endDate, false);
                            if (startPos < endPos)
                                inStream.CopyTo(outStream, startPos, endPos);
                        }
                    }
                }
            }
        }

        private void CopyClusteredLogToLocal(string logFilePattern, string tempFilePattern)
        {
            // Lists the share files that match the pattern, in descending name order, so temp
            // number 0 goes to the first name in that order.
            IOrderedEnumerable<string> filesToCopy = Directory.GetFiles(LogShare, logFilePattern)
                                                      .ToArray()
                                                      .OrderByDescending(x => x);

            int logFileNamePadCounter = 0;

            foreach (var inPath in filesToCopy)
            {
                // Any file whose name contains "log", such as "snapmirror_audit.log", is skipped
                // and does not use up a counter number.
                if (!Path.GetFileName(inPath).Contains("log"))
                {
                    using (var inStream = new FileStream(inPath, FileMode.Open, FileAccess.Read))
                    using (var outStream = new FileStream(Path.Combine(Repository.WorkingDir, string.Format(tempFilePattern, logFileNamePadCounter))
                                                         , FileMode.Create, FileAccess.Write))
                        inStream.CopyStreamToEnd(outStream);
                    logFileNamePadCounter++;
                }
            }
        }

        /// <summary>
        /// Deletes every file in the folder that matches the pattern. When nothing matches, nothing
        /// happens.
        /// </summary>
        private void DeleteTempFiles(string localFilesFolderName, string fileNamePattern)
        {
            var filesToDelete = Directory.GetFiles(localFilesFolderName, fileNamePattern);

            foreach (var item in filesToDelete)
            {
                File.Delete(item);
            }
        }

        private long CheckEntrySet(long startPos, FileStream s)
        {
            // At end of file there is no line to inspect, so the offset is returned unchanged.
            if (startPos == s.Length) { return startPos; }

            Regex entrySetCheck = new Regex("([0-9]+ of [0-9]+ log entries)");
            string logEntry = new StreamReader(s) { BaseStream = { Position = startPos } }.ReadLine();
            string[] entrySets;
            int entryCount = 0;
            // For a line containing "3 of 5 log entries", Regex.Split with the capture group gives
            // the captured text as element 1. Its first word "3" yields entryCount = 2, so the
            // loop steps back two line starts to the set's first line.
            if (entrySetCheck.IsMatch(logEntry))
            {
                entrySets = entrySetCheck.Split(logEntry);
                entryCount = Convert.ToInt32(entrySets[1].Split()[0]) - 1;
            }
            while (entryCount > 0)
            {
                // Starting two bytes before the current line start moves the search past the
                // preceding line break, so FindLineStart finds the start of the previous line.
                startPos = FileUtils.FindLineStart(s, startPos - 2);
                entryCount--;
            }
            return startPos;
        }

        private bool FileWithinDateRange(FileStream s, DateTime endDate, ParseDateFunc f)
        {
            // Only the first line decides. If it cannot be parsed, the parser returns
            // DateTime.MaxValue, which is never below endDate, so the whole file is skipped.
            string line = new StreamReader(s).ReadLine();
            bool skip;
            if (f(line, out skip) < endDate)
                return true;
            return false;
        }

        private DateTime ParseLogDate(string line, out bool skip)
        {
            DateTime ret;
            // A line without a readable timestamp returns DateTime.MaxValue with skip set, so it
            // sorts after any real date during the position search.
            skip = !SnapMirrorLogParser.TryParseLogTime(line, out ret);
            if (!skip) { return ret; }
            return DateTime.MaxValue;
        }

        DateTime ParseClusteredLogDate(string line, out bool skip)
        {
            DateTime ret;
            skip = !SnapMirrorClusteredLogParser.TryParseLogTime(line, out ret);
            if (!skip) { return ret; }
            return DateTime.MaxValue;
        }

        private void GetVolumeInfo(string logsFolder)
        {
            // Without a session, a placeholder volumeinfo.xml is still written, so later zipping
            // and parsing find the file. The warning is shown only in file-share mode.
            if (this.NetAppServer == null)
            {
                if (this.DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare)
                    Logger.LogDomWarn("NetApp: NetApp Web Service is unavailable. Volume information will not be available.");
                CreateEmptyConfigurationFile(logsFolder, "volumeinfo.xml");
                return;
            }
            try
            {
                // volume-list-info is called without arguments, and its response XML text is saved
                // as-is for the log parsers.
                NetApp.Manage.NaElement netAppElement = this.NetAppServer.Invoke("volume-list-info", new string[0]);
                File.WriteAllText(Path.Combine(logsFolder, "volumeinfo.xml"), netAppElement.ToString());
            }
            catch (Exception e)
            {
                // An API failure does not stop collection. The placeholder replaces any partial
                // output, and the error goes to the debug log.
                CreateEmptyConfigurationFile(logsFolder, "volumeinfo.xml");
                Logger.LogDebug(e.ToString());
                Logger.LogDomWarn("NetApp: Volume information will not available. " + e.Message);
            }
        }

        private void GetScheduleInfo(string logsFolder)
        {
            if (this.NetAppServer == null)
            {
                if (this.DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare)
                    Logger.LogDomWarn("NetApp: NetApp Web Service is unavailable. Schedule information will not be available.");
                CreateEmptyConfigurationFile(logsFolder, "scheduleinfo.xml");
                return;
            }
            try
            {
                // The schedule listing is stored the same way as the volume listing, under
                // scheduleinfo.xml in the given folder.
                NetApp.Manage.NaElement netAppElement = this.NetAppServer.Invoke("snapvault-secondary-snapshot-schedule-list-info", new string[0]);
                File.WriteAllText(logsFolder + @"\scheduleinfo.xml", netAppElement.ToString());
            }
            catch (Exception e)
            {
                CreateEmptyConfigurationFile(logsFolder, "scheduleinfo.xml");
                Logger.LogDebug(e.ToString());
                Logger.LogDomWarn("NetApp: Schedule information will not available. " + e.Message);
            }
        }
        public static void LogObject(object objectToLog)
        {
            // Writes the object's ToString() text to the debug log. A null argument throws a
            // NullReferenceException.
            Logger.LogDebug(objectToLog.ToString());
        }

        public void CreateEmptyConfigurationFile(string path, string fileName)
        {
            var filename = Path.Combine(path, fileName);
            // Writes or overwrites the file with a minimal XML document that has an empty root, so
            // readers can load it without special cases.
            File.WriteAllText(filename, "<root/>");
        }

        #region Media Inventory Collection

        /// <summary>
        /// Snapshot details keyed by the volume-and-snapshot key from
        /// NetAppSnapshot.CreateKeyFromVolumeAndSnapshot. The property is null until
        /// CollectSnapshotInfoWithCapture runs, and the image and volume steps read it.
        /// </summary>
        Dictionary<string, NetAppSnapshot> Snapshots { get; set; }

        /// <summary>
        /// Entry Point For Media Inventory Collection 
        /// </summary>
        public void CollectMediaInventory()
        {
            Logger.LogInfo("CollectMediaActivity managed plugin entry point...");
            // The capture utility is set up before the source is chosen, because both the SSH and
            // the management API paths go through capture or playback.
            InitializeCaptureUtil();

            try
            {
                if (DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.RestAPI)
                {
                    // The REST client gets its own capture name here. The media collector then
                    // does the whole job and nothing below runs.
                    InitializeNetAppApiClient("MediaInventoryCapture");
                    MediaInventoryRestApi = new MediaInventoryRestApi(NetAppApiClient, Repository, _Logger);
                    MediaInventoryRestApi.CollectMediaInventoryFromRestApi();
                    return;
                }
                // The media collection method chooses SSH commands or the management API. Both
                // paths record and replay their results.
                if (StorageCollectionMethod == STORAGE_COLLECTION_METHOD.SSH)
                {
                    // This function will collect data using capture
                    DoCollectMediaInventoryWithCommands();
                }
                else
                {
                    // This function will collect data using capture
                    DoCollectMediaInventoryWithZapi();
                }

            }
            catch (Exception ex)
            {
                string message = string.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}", Environment.NewLine, ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message);
                throw;
            }
        }

        private MediaDeviceInventory[] GetMediaDeviceInventoryWithCapture(string tag)
        {
            MediaDeviceInventory[] inventories = null;

            // In playback the stored header array is deserialized. Otherwise a fresh one is built
            // and, when capturing, serialized under the same tag, so live runs and replays return
            // the same shape.
            if (CaptureUtil.Get().PlayingBack(tag))
                inventories = CaptureUtil.Get().DataContractDeserializeObject<MediaDeviceInventory[]>(CaptureUtil.Get().ReadPlayback(tag));
            else
            {
                inventories = GetMediaDeviceInventory();

                if (CaptureUtil.Get().Capturing(tag))
                    CaptureUtil.Get().WriteCapture(tag, CaptureUtil.Get().DataContractSerializeObject(inventories));
            }

            foreach (var inventory in inventories)
                LogObject(inventory);

            return inventories;
        }

        private MediaDeviceInventory[] GetMediaDeviceInventory()
        {
            // One header row with InventoryID 1 and the current UTC time. The device records below
            // use the same InventoryID.
            MediaDeviceInventory[] inventories = { new MediaDeviceInventory
                                            {
                                                InventoryID = 1,
                                                ServerName = ServerBaseUrl,
                                                InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                                            }
                                         };
            return inventories;
        }

        private IEnumerable<MediaDeviceInventoryRecord> GetDevicesWithCapture(string tag)
        {
            XElement responseNode = null;
            // This is an iterator, so nothing runs until BulkInsert enumerates it. The API call
            // and the capture write happen during the insert.
            if (CaptureUtil.Get().PlayingBack(tag))
            {
                responseNode = XElement.Parse(CaptureUtil.Get().ReadPlayback(tag));
                // The "<null />" marker records a failed live call, so a replay of that run yields
                // no devices, the same as the live run did.
                if ("<null />" == responseNode.ToString()) { yield break; }
            }
            else
            {
                NetApp.Manage.NaElement devicesNetAppElement = GetDevices();
                if (devicesNetAppElement == null)
                {
                    Logger.LogDebug("NetApp: {0} failed in executing {1}",
                        nameof(GetDevicesWithCapture),
                        nameof(GetDevices));
                    responseNode = XElement.Parse("<null />");
                }
                else
                {
                    responseNode = NetAppApi.ParseNetAppElementToXML(devicesNetAppElement);
                }
                if (CaptureUtil.Get().Capturing(tag))
                    CaptureUtil.Get().WriteCapture(tag, responseNode.ToString());
                // After the marker has been captured, a failed call ends the sequence with no
                // records.
                if (devicesNetAppElement == null) { yield break; }
            }

            IEnumerable<MediaDeviceInventoryRecord> mediaDeviceInventoryRecords =
                     from item in responseNode.Descendants("disk-detail-info")
                     select new MediaDeviceInventoryRecord
                     {
                         InventoryID = 1,
                         LibraryName = item.Element("pool").Value,
                         DeviceName = item.Element("name").Value,
                         MediaServerName = ServerBaseUrl,
                         Status = (item.Element("is-offline") != null) ? 1 : 0,
                         TypeName = item.Element("disk-type").Value
                     };

            foreach (var item in mediaDeviceInventoryRecords)
            {
                LogObject(item);
                yield return item;
            }
        }

        private NetApp.Manage.NaElement GetDevices()
        {
            return NetAppApi.InvokeNetAppApi(NetAppServer, "disk-list-info");
        }

        private MediaPoolInventory[] GetMediaPoolInventoryWithCapture(string tag)
        {
            MediaPoolInventory[] inventory = null;

            if (CaptureUtil.Get().PlayingBack(tag))
                inventory = CaptureUtil.Get().DataContractDeserializeObject<MediaPoolInventory[]>(CaptureUtil.Get().ReadPlayback(tag));
            else
            {
                inventory = GetMediaPoolInventory();

                if (CaptureUtil.Get().Capturing(tag))
                    CaptureUtil.Get().WriteCapture(tag, CaptureUtil.Get().DataContractSerializeObject(inventory));
            }

            foreach (var item in inventory)
                LogObject(item);

            return inventory;
        }

        private MediaPoolInventory[] GetMediaPoolInventory()
        {
            MediaPoolInventory[] inventory = { new MediaPoolInventory
                                            {
                                                InventoryID = 1,
                                                ServerName = ServerBaseUrl,
                                                InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                                            }};
            return inventory;
        }

        private IEnumerable<MediaPoolInventoryRecord> GetMediaPoolsWithCapture(string tag)
        {
            XElement responseNode = null;

            if (CaptureUtil.Get().PlayingBack(tag))
            {
                responseNode = XElement.Parse(CaptureUtil.Get().ReadPlayback(tag));

                if ("<null />" == responseNode.ToString()) { yield break; }
            }
            else
            {
                NetApp.Manage.NaElement poolsNetAppElement = GetMediaPools();

                if (poolsNetAppElement == null)
                {
                    Logger.LogDebug("NetApp: {0} failed in executing {1}",
                        nameof(GetMediaPoolsWithCapture),
                        nameof(GetMediaPools));
                    responseNode = XElement.Parse("<null />");
                }
                else
                {
                    responseNode = NetAppApi.ParseNetAppElementToXML(poolsNetAppElement);
                }

                if (CaptureUtil.Get().Capturing(tag))
                    CaptureUtil.Get().WriteCapture(tag, responseNode.ToString());

                if (poolsNetAppElement == null) { yield break; }
            }

            IEnumerable<MediaPoolInventoryRecord> mediaPoolInventoryRecords =
                   from item in responseNode.Descendants("aggr-space-info")
                   select new MediaPoolInventoryRecord
                   {
                       InventoryID = 1,
                       PoolName = item.Element("aggregate-name").Value,
                       TypeName = "Aggregate",
                       ByteCount = Int64.Parse(item.Element("size-used").Value),
                       Capacity = Int64.Parse(item.Element("size-free").Value) + Int64.Parse(item.Element("size-used").Value)
                   };

            foreach (var item in mediaPoolInventoryRecords)
            {
                LogObject(item);
                yield return item;
            }
        }

        private NetApp.Manage.NaElement GetMediaPools()
        {
            return NetAppApi.InvokeNetAppApi(NetAppServer, "aggr-space-list-info");
        }

        private MediaVolumeInventory[] GetMediaVolumeInventoryWithCapture(string tag)
        {
            MediaVolumeInventory[] inventory = null;

            if (CaptureUtil.Get().PlayingBack(tag))
                inventory = CaptureUtil.Get().DataContractDeserializeObject<MediaVolumeInventory[]>(CaptureUtil.Get().ReadPlayback(tag));
            else
            {
                inventory = GetMediaVolumeInventory();

                if (CaptureUtil.Get().Capturing(tag))
                    CaptureUtil.Get().WriteCapture(tag, CaptureUtil.Get().DataContractSerializeObject(inventory));
            }

            foreach (var item in inventory)
                LogObject(item);

            return inventory;
        }

        private MediaVolumeInventory[] GetMediaVolumeInventory()
        {
            MediaVolumeInventory[] inventory = { new MediaVolumeInventory
                                            {
                                                InventoryID = 1,
                                                ServerName = ServerBaseUrl,
                                                InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                                            }};
            return inventory;
        }

        private IEnumerable<MediaVolumeInventoryRecord> GetMediaVolumesWithCapture(string tag)
        {
            XElement responseNode = null;
            if (CaptureUtil.Get().PlayingBack(tag))
            {
                responseNode = XElement.Parse(CaptureUtil.Get().ReadPlayback(tag));
                if ("<null />" == responseNode.ToString()) { yield break; }
            }
            else
            {
                NetApp.Manage.NaElement volumesNetAppElement = GetMediaVolumes();
                if (volumesNetAppElement == null)
                {
                    Logger.LogDebug("NetApp: {0} failed in executing {1}",
                        nameof(GetMediaVolumesWithCapture),
                        nameof(GetMediaVolumes));
                    responseNode = XElement.Parse("<null />");
                }
                else
                {
                    responseNode = NetAppApi.ParseNetAppElementToXML(volumesNetAppElement);
                }
                // A failed call is captured as "<null />" here too. That element has no
                // volume-info descendants, so the query below yields no records.
                if (CaptureUtil.Get().Capturing(tag))
                    CaptureUtil.Get().WriteCapture(tag, responseNode.ToString());
            }

            IEnumerable<MediaVolumeInventoryRecord> mediaVolumeInventoryRecords =
                   from item in responseNode.Descendants("volume-info")
                   select new MediaVolumeInventoryRecord
                   {
                       InventoryID = 1,
                       CreationDate = null,
                       AllocationDate = null,
                       ByteCount = Int64.Parse(item.Element("size-used").Value),
                       LibraryName = item.Element("containing-aggregate").Value,
                       MediaServerName = ServerBaseUrl,
                       PoolName = item.Element("containing-aggregate").Value,
                       SlotNumber = 0,
                       TypeName = item.Element("type").Value,
                       Status = Volume.GetSelrifenVolumeStatus(item.Element("state").Value, Int64.Parse(item.Element("size-used").Value), Int64.Parse(item.Element("size-total").Value)),
                       VolumeName = item.Element("containing-aggregate").Value + "/" + item.Element("name").Value,
                       Capacity = Volume.GetVolumeTotalSpaceAllocated(item),
                       Ejected = 0
                   };

            foreach (var item in mediaVolumeInventoryRecords)
            {
                LogObject(item);
                yield return item;
            }
        }

        private NetApp.Manage.NaElement GetMediaVolumes()
        {
            return NetAppApi.InvokeNetAppApi(NetAppServer, "volume-list-info");
        }

        /// <summary>
        /// Fix up table once all the media volume inventory is inserted
        /// </summary>
        private void PostProcessMediaVolumeInventoryTable()
        {
            // Step 1 of post processing is to fix any cases where volume names are the same except for case
            List<MediaVolumeInventoryRecord> volumeList = GetVolumeWithDuplicateName();
            // The list comes grouped by case-insensitive name, so nameCompare holds the first
            // spelling of the current group. For "aggr1/VOL" then "aggr1/vol", the first keeps its
            // name and the second becomes "aggr1/vol-1". A third spelling would become "-2".
            string nameCompare = "";
            int counter = 0;

            foreach (MediaVolumeInventoryRecord item in volumeList)
            {
                // A case-insensitive mismatch starts a new group, so the counter restarts at 0 for
                // each distinct name.
                if (string.Compare(nameCompare, item.VolumeName, true) != 0)
                {
                    nameCompare = item.VolumeName;
                    counter = 0;
                    continue;
                }
                else
                {
                    counter++;
                    string newVolumeName = item.VolumeName + "-" + counter.ToString();
                    UpdateMediaVolumeInventoryRecordWithNewVolume(item.VolumeName, newVolumeName);
                }
            }
        }

        private List<MediaVolumeInventoryRecord> GetVolumeWithDuplicateName()
        {
            // The shared repository connection is opened on demand when it is closed, so this can
            // run without an explicit open.
            if (Repository.Connection.State == System.Data.ConnectionState.Closed)
            {
                Repository.Connection.Open();
            }
            using (DbCommand cmd = Repository.Connection.CreateCommand())
            {
                List<MediaVolumeInventoryRecord> volumeList = new List<MediaVolumeInventoryRecord>();
                // Groups volume names by their upper-case form and keeps groups with more than one
                // row. For example, "aggr1/Vol" and "aggr1/vol" form one group, "AGGR1/VOL", with
                // a count of 2.
                cmd.CommandText = @"SELECT UPPER(volumename), 
                                                               COUNT(*) as vol_count 
                                                       FROM media_volume_inventory_record 
                                                       GROUP BY UPPER(volumename)
                                                       HAVING vol_count > 1";
                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        string volumeName = rdr.GetString(0);
                        // Each upper-case group name is expanded back into the exact spellings
                        // stored in the table, one list entry per row.
                        List<MediaVolumeInventoryRecord> caseSensitiveVolumes = GetVolumesCaseSensitiveFromVolumeName(volumeName);
                        volumeList.AddRange(caseSensitiveVolumes);
                    }
                }
                return volumeList;
            }
        }

        private List<MediaVolumeInventoryRecord> GetVolumesCaseSensitiveFromVolumeName(string volumeNameCaseSensitive)
        {
            if (Repository.Connection.State == System.Data.ConnectionState.Closed)
            {
                Repository.Connection.Open();
            }
            using (DbCommand cmd = Repository.Connection.CreateCommand())
            {
                List<MediaVolumeInventoryRecord> volumeList = new List<MediaVolumeInventoryRecord>();

                // Returns every row whose name matches when upper-cased, sorted ascending, so rows
                // of the same group come out next to each other for the rename loop.
                cmd.CommandText = @"SELECT volumename
                                                                FROM media_volume_inventory_record 
                                                                WHERE UPPER(volumename) = UPPER(@volumeName) 
                                                                ORDER BY volumename ASC";

                cmd.Parameters.Add(new SQLiteParameter("@volumeName", volumeNameCaseSensitive));

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MediaVolumeInventoryRecord vol = new MediaVolumeInventoryRecord();
                        vol.VolumeName = reader.GetString(0);
                        volumeList.Add(vol);
                    }
                }
                return volumeList;
            }
        }

        private void UpdateMediaVolumeInventoryRecordWithNewVolume(string oldVolumeName, string newVolumeName)
        {
            using (DbCommand cmd = Repository.Connection.CreateCommand())
            {
                // Renames every row that has exactly the old spelling. The case-insensitive match
                // used for grouping is not applied here.
                cmd.CommandText = @"UPDATE media_volume_inventory_record 
                                                                    SET volumename = @volumeNewName
                                                                    WHERE volumename = @volumeOldName";

                cmd.Parameters.Add(new SQLiteParameter("@volumeNewName", newVolumeName));
                cmd.Parameters.Add(new SQLiteParameter("@volumeOldName", oldVolumeName));

                cmd.ExecuteNonQuery();
            }
        }

        // Select only volumes containing snapshots and delete others. Also create a consistent volume and pool list names for other inventory tables.
        private void ProcessVolumesToSelectVolumesWithSnapshots()
        {
            List<string> volumeList;
            List<string> volumeListWithSnapshots;

            volumeList = GetVolumeList();
            volumeListWithSnapshots = GetVolumeListWithSnapshots();

            // Except keeps the distinct names that are not in the snapshot-derived list, comparing
            // with case sensitivity. Each volume left over has no snapshot and is deleted.
            var volumeNotHavingSnapshots = volumeList.Except(volumeListWithSnapshots);

            foreach (var item in volumeNotHavingSnapshots)
            {
                DeleteMediaVolumeInventoryRecordFromVolumeName(item);
            }
        }

        private List<string> GetVolumeList()
        {
            List<string> list = Repository.MediaVolumeInventoryRecord.Select(volume => volume.VolumeName).ToList();

            return list;
        }

        private List<string> GetVolumeListWithSnapshots() //use snapshots to get list names of volumes (to be strictly consistent, e.g abcd/vol and ABCD/VOL)  into memory.
        {
            List<string> volumeListWithSnapshots = new List<string>();
            List<string> volumeFound = new List<string>();
            // Each snapshot key yields its volume name. volumeFound stops a volume with many
            // snapshots from being added more than once.
            foreach (var item in Snapshots)
            {
                var volumeName = Volume.GetVolumeFromVolumeNameSnapshot(item.Key);
                if (volumeFound.Contains(volumeName)) continue;
                volumeFound.Add(volumeName);
                // The pool is looked up in the repository so the key has the same pool/volume form
                // that the inventory table stores.
                var volumeListFromSnapshot = Volume.CreateKeyFromPoolAndVolume(Volume.GetPoolNameFromVolumeName(Repository, volumeName), volumeName);
                volumeListWithSnapshots.Add(volumeListFromSnapshot);
            }
            return volumeListWithSnapshots;
        }

        private void DeleteMediaVolumeInventoryRecordFromVolumeName(string volumeName)
        {
            using (DbCommand cmd = Repository.Connection.CreateCommand())
            {
                cmd.CommandText = @"DELETE FROM media_volume_inventory_record 
                                              WHERE volumename = @volumeName";

                cmd.Parameters.Add(new SQLiteParameter("@volumeName", volumeName));

                cmd.ExecuteNonQuery();
            }
        }

        private bool CheckIfVolumeContainsSnapshots(string volumeName)
        {
            return true;
        }

        private MediaImageInventory[] GetMediaImageInventory()
        {
            MediaImageInventory[] inventory = { new MediaImageInventory
                                            {
                                                InventoryID = 1,
                                                ServerName = ServerBaseUrl,
                                                InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate()
                                            }};
            return inventory;
        }

        private MediaImageInventory[] GetMediaImageInventoryWithCapture(string tag)
        {
            MediaImageInventory[] inventory = null;

            if (CaptureUtil.Get().PlayingBack(tag))
                inventory = CaptureUtil.Get().DataContractDeserializeObject<MediaImageInventory[]>(CaptureUtil.Get().ReadPlayback(tag));
            else
            {
                inventory = GetMediaImageInventory();

                if (CaptureUtil.Get().Capturing(tag))
                    CaptureUtil.Get().WriteCapture(tag, CaptureUtil.Get().DataContractSerializeObject(inventory));
            }

            foreach (var item in inventory)
                LogObject(item);

            return inventory;
        }

        private NetApp.Manage.NaElement GetSnapvaultRelationshipStatusList()
        {
            try
            {
                //Create snapvault iterator tag and get maxnoOfRecords
                NetApp.Manage.NaElement result = NetAppApi.InvokeNetAppApi(NetAppServer, "snapvault-secondary-relationship-status-list-iter-start");

                if (result == null)
                {
                    Logger.LogDebug("NetApp: snapvault-secondary-relationship-status-list-iter-start failed");
                    return null;
                }

                //Get values from snapvault secondary iter start

                //maximum number of records per iteration 
                int noOfRecords = result.GetChildIntValue("records", 0);

                //tag for the iterator
                string tagValue = result.GetChildContent("tag");

                //Now set maximum and tag value for the iter-next request
                NetApp.Manage.NaElement iternext = new NetApp.Manage.NaElement("snapvault-secondary-relationship-status-list-iter-next");
                NetApp.Manage.NaElement maximum = new NetApp.Manage.NaElement("maximum", noOfRecords.ToString());
                NetApp.Manage.NaElement tag = new NetApp.Manage.NaElement("tag", tagValue);
                iternext.AddChildElement(maximum);
                iternext.AddChildElement(tag);

                // A single iter-next call asks for as many records as the start reply reported, so
                // one response holds the whole list.
                return NetAppApi.InvokeNetAppApi(NetAppServer, iternext);
            }
            catch (Exception e)
            {
                // Any failure is logged and turned into null, which the caller records as the
                // "<null />" marker.
                Logger.LogDebug("NetApp: GetSnapvaultRelationshipStatusList failed,  error: {0}: {1}", e.Message, e.InnerException == null ? "" : e.InnerException.Message);
                return null;
            }
        }

        private IEnumerable<MediaImageInventoryRecord> GetMediaImageSnapvaultWithCapture(string tag)
        {
            XElement responseNode = null;

            if (CaptureUtil.Get().PlayingBack(tag))
            {
                responseNode = XElement.Parse(CaptureUtil.Get().ReadPlayback(tag));
                if ("<null />" == responseNode.ToString()) { yield break; }
            }
            else
            {
                NetApp.Manage.NaElement statusNetAppElement = GetSnapvaultRelationshipStatusList();
                if (statusNetAppElement == null)
                {
                    Logger.LogDebug("NetApp: {0} failed in executing {1}",
                        nameof(GetMediaImageSnapvaultWithCapture),
                        nameof(GetSnapvaultRelationshipStatusList));
                    responseNode = XElement.Parse("<null />");
                }
                else
                {
                    responseNode = NetAppApi.ParseNetAppElementToXML(statusNetAppElement);
                }
                if (CaptureUtil.Get().Capturing(tag))
                    CaptureUtil.Get().WriteCapture(tag, responseNode.ToString());
                if (statusNetAppElement == null)
                    yield break;
            }

            IEnumerable<XElement> snapvaultStatusInfos = from element in responseNode.Descendants("snapvault-status-info")
                                                         select element;

            foreach (var element in snapvaultStatusInfos)
            {
                // The destination volume and the base snapshot name form the lookup key into
                // Snapshots, which must already be filled.
                var volumeDestination = Volume.GetVolumeFromPath(element.Element("destination-path").Value);
                XElement baseSnapshotElement = element.Element("base-snapshot");
                NetAppSnapshot snapshot;
                if (baseSnapshotElement == null)
                {
                    // A relationship without a base snapshot still yields a record, sized from an
                    // empty snapshot with zero blocks.
                    snapshot = new NetAppSnapshot() { TotalBlocks = 0 };
                }
                else
                {
                    var baseSnapshotKeyForRelationShip = NetAppSnapshot.CreateKeyFromVolumeAndSnapshot(volumeDestination, baseSnapshotElement.Value);

                    if (!Snapshots.ContainsKey(baseSnapshotKeyForRelationShip))
                    {
                        Logger.LogDebug("NetApp: GetMediaImageSnapvaultWithCapture no snapshot found for key: {0}", baseSnapshotKeyForRelationShip);
                        // A relationship whose base snapshot was not collected is skipped rather
                        // than reported with an unknown size.
                        continue;
                    }
                    snapshot = Snapshots[baseSnapshotKeyForRelationShip];
                }

                var pool = Volume.GetPoolNameFromVolumeName(Repository, volumeDestination);

                MediaImageInventoryRecord inventory =
                    new MediaImageInventoryRecord
                    {
                        InventoryID = 1,
                        ByteCount = snapshot.GetCumulativeTotalBytes(),
                        ClientName = element.Element("source-system").Value,
                        FileCount = 0,
                        MediaGroupName = pool,
                        MediaServerName = ServerBaseUrl,
                        PoolName = pool
                    };

                LogObject(inventory);

                yield return inventory;
            }
        }

        private NetApp.Manage.NaElement GetSnapmirrorStatusList()
        {
            return NetAppApi.InvokeNetAppApi(NetAppServer, "snapmirror-get-status");
        }

        private IEnumerable<MediaImageInventoryRecord> GetMediaImageSnapmirrorWithCapture(string tag)
        {
            XElement responseNode = null;

            if (CaptureUtil.Get().PlayingBack(tag))
            {
                responseNode = XElement.Parse(CaptureUtil.Get().ReadPlayback(tag));
                if ("<null />" == responseNode.ToString()) { yield break; }
            }
            else
            {

                NetApp.Manage.NaElement statusNetAppElement = GetSnapmirrorStatusList();
                if (statusNetAppElement == null)
                {
                    Logger.LogDebug("NetApp: GetSnapmirrorStatusList returned null");
                    responseNode = XElement.Parse("<null />");
                }
                else
                {
                    responseNode = NetAppApi.ParseNetAppElementToXML(statusNetAppElement);
                }

                if (CaptureUtil.Get().Capturing(tag))
                    CaptureUtil.Get().WriteCapture(tag, responseNode.ToString());
                if (statusNetAppElement == null)
                    yield break;
            }

            IEnumerable<XElement> snapmirrorStatusInfos = from element in responseNode.Descendants("snapmirror-status-info")
                                                          select element;

            foreach (var element in snapmirrorStatusInfos)
            {
                XElement destinationLocation = element.Element("destination-location");
                if (destinationLocation == null)
                {
                    Logger.LogDebug("NetApp: snapmirror-status-info returned null destination-location element");
                    continue;
                }

                // A location such as "filer2:vol_dst" splits into host and volume. Index 1 is the
                // volume used for the snapshot key and the pool lookup.
                string[] destinationArray = destinationLocation.Value.Split(':');
                if (destinationArray.Length < 2)
                {
                    Logger.LogDebug("NetApp: snapmirror-status-info returned invalid destination path: {0}", element.Element("destination-location").Value);
                    continue;
                }

                var volumeDestination = destinationArray[1];
                XElement baseSnapshotElement = element.Element("base-snapshot");
                NetAppSnapshot snapshot;
                if (baseSnapshotElement == null)
                {
                    snapshot = new NetAppSnapshot() { TotalBlocks = 0 };
                }
                else
                {
                    var baseSnapshotKeyForRelationShip = NetAppSnapshot.CreateKeyFromVolumeAndSnapshot(volumeDestination, baseSnapshotElement.Value);

                    if (!Snapshots.ContainsKey(baseSnapshotKeyForRelationShip))
                    {
                        Logger.LogDebug("NetApp: GetMediaImageSnapmirrorWithCapture no snapshot found for key: {0}", baseSnapshotKeyForRelationShip);
                        continue;
                    }
                    snapshot = Snapshots[baseSnapshotKeyForRelationShip];
                }

                var pool = Volume.GetPoolNameFromVolumeName(Repository, destinationArray[1]);

                // For a source such as "filer1:vol_src", the host part "filer1" becomes the
                // record's client name. A value without a colon skips the relationship.
                string[] sourceArray = element.Element("source-location").Value.Split(':');
                if (sourceArray.Length < 2)
                {
                    Logger.LogDebug("NetApp: snapmirror-status-info returned invalid source path: {0}", element.Element("source-location").Value);
                    continue;
                }

                MediaImageInventoryRecord inventory =
                    new MediaImageInventoryRecord
                    {
                        InventoryID = 1,
                        ByteCount = snapshot.GetCumulativeTotalBytes(),
                        ClientName = sourceArray[0],
                        FileCount = 0,
                        MediaGroupName = pool,
                        MediaServerName = ServerBaseUrl,
                        PoolName = pool
                    };

                LogObject(inventory);

                yield return inventory;
            }
        }

        private void CollectSnapshotInfoWithCapture(string tag)
        {
            // Replaces Snapshots with the map built by NetAppSnapshot.CollectSnapshotInfo, which
            // uses the given capture tag together with the current session and Repository.
            Snapshots = NetAppSnapshot.CollectSnapshotInfo(tag, NetAppServer, Repository);
        }

        private void DoCollectMediaInventoryWithZapi()
        {
            // The connection is opened first. A failed connection throws before any table is
            // written, while a missing user name leaves NetAppServer null.
            InitializeWebService();

            using (CaptureUtil.Get())
            {
                Repository.MediaDeviceInventory.BulkInsert(GetMediaDeviceInventoryWithCapture("MediaDeviceInventoryTag"));

                Logger.LogDomInfo("NetApp: Collecting devices.");
                // BulkInsert enumerates the iterator, so the device call and its capture write
                // happen at this point.
                Repository.MediaDeviceInventoryRecord.BulkInsert(GetDevicesWithCapture("MediaDeviceInventoryRecordTag"));

                Repository.MediaPoolInventory.BulkInsert(GetMediaPoolInventoryWithCapture("MediaPoolInventoryTag"));

                Logger.LogDomInfo("NetApp: Collecting media pools.");
                Repository.MediaPoolInventoryRecord.BulkInsert(GetMediaPoolsWithCapture("MediaPoolInventoryRecordTag"));

                Repository.MediaVolumeInventory.BulkInsert(GetMediaVolumeInventoryWithCapture("MediaVolumeInventoryTag"));

                Logger.LogDomInfo("NetApp: Collecting media volumes.");
                Repository.MediaVolumeInventoryRecord.BulkInsert(GetMediaVolumesWithCapture("MediaVolumeInventoryRecordTag"));

                // Duplicate names are fixed only after all volume rows are in the table, because
                // the fix queries and updates that table.
                PostProcessMediaVolumeInventoryTable();

                Repository.MediaImageInventory.BulkInsert(GetMediaImageInventoryWithCapture("MediaImageInventoryTag"));

                // must run before snapvault / snapmirror
                Logger.LogDomInfo("NetApp: Collecting Snapshot information.");

                // Snapshots must be filled before the snapvault and snapmirror steps, which look
                // up each base snapshot in it.
                CollectSnapshotInfoWithCapture("MediaSnapshotInfoTag");

                Logger.LogDomInfo("NetApp: Collecting Snapvault media images.");
                Repository.MediaImageInventoryRecord.BulkInsert(GetMediaImageSnapvaultWithCapture("MediaImageInventorySnapvaultRecordTag"));

                Logger.LogDomInfo("NetApp: Collecting Snapmirror media images.");
                Repository.MediaImageInventoryRecord.BulkInsert(GetMediaImageSnapmirrorWithCapture("MediaImageInventorySnapmirrowRecordTag"));

                // Runs last because it needs both the Snapshots map and the renamed volume rows.
                ProcessVolumesToSelectVolumesWithSnapshots();
            }
        }

        private void DoCollectMediaInventoryWithCommands()
        {
            // SSH collection goes through a utility bound to the server, the SSH credentials and
            // the working folder, and each call records or replays under its tag.
            var mediaInventoryCaptureUtil = new MediaInventoryCaptureUtility(ServerBaseUrl, SshUsername, SshUserPassword, Repository.WorkingDir);

            Logger.LogDomInfo("NetApp: Getting server version");
            var serverVersion = mediaInventoryCaptureUtil.GetServerVersionCommandWithCapture("ServerVersionTag");
            Logger.LogDomInfo("Server version is: " + serverVersion);

            Logger.LogDomInfo("NetApp: Collecting devices.");
            var deviceInventoryRecords = mediaInventoryCaptureUtil.GetDevicesCommandWithCapture("MediaDeviceInventoryRecordTag");
            Logger.LogDomInfo(String.Format("NetApp: {0} records fetched for devices.", deviceInventoryRecords.Count));

            Logger.LogDomInfo("NetApp: Collecting media pools.");
            var mediaPoolInventoryRecords = mediaInventoryCaptureUtil.GetMediaPoolsCommandWithCapture("MediaPoolInventoryRecordTag");
            Logger.LogDomInfo(String.Format("NetApp: {0} records fetched for media pools.", mediaPoolInventoryRecords.Count));

            Logger.LogDomInfo("NetApp: Collecting media volumes.");
            var mediaVolumeInventoryRecords = mediaInventoryCaptureUtil.GetMediaVolumesCommandWithCapture("MediaVolumeInventoryRecordTag");
            Logger.LogDomInfo(String.Format("NetApp: {0} records fetched for media volumes.", mediaVolumeInventoryRecords.Count));

            Logger.LogDomInfo("NetApp: Collecting snapmirror configuration");
            var snapmirrorConfigurationItems = mediaInventoryCaptureUtil.GetSnapmirrorConfigurationCommandWithCapture("SnapMirrorConfigurationTag");
            Logger.LogDomInfo(String.Format("NetApp: {0} records fetched for snapmirror configuration.", snapmirrorConfigurationItems.Count));

            Logger.LogDomInfo("NetApp: Collecting media image inventory data.");
            // Image records are built from the SnapMirror configuration and the volume records
            // gathered above, so those two calls must come first.
            var mediaImageInventoryRecords = mediaInventoryCaptureUtil.GetMediaImagesCommandWithCapture(snapmirrorConfigurationItems, mediaVolumeInventoryRecords, "MediaImageInventoryRecordTag");
            Logger.LogDomInfo(String.Format("NetApp: {0} records fetched for media images.", mediaImageInventoryRecords.Count));

            Logger.LogDomInfo("NetApp: Collecting media image clients.");
            var clients = mediaInventoryCaptureUtil.GetClients();
            Logger.LogDomInfo(String.Format("NetApp: {0} records fetched for media image clients.", clients.Count));

            // Everything is fetched before anything is written. A failed command therefore stops
            // the run before any repository table is touched.
            Repository.SetServerVersion(serverVersion);
            Repository.MediaDeviceInventory.BulkInsert(mediaInventoryCaptureUtil.GetMediaDeviceInventoryWithCapture("MediaDeviceInventoryTag"));
            Repository.MediaDeviceInventoryRecord.BulkInsert(deviceInventoryRecords);

            Repository.MediaPoolInventory.BulkInsert(mediaInventoryCaptureUtil.GetMediaPoolInventoryWithCapture("MediaPoolInventoryTag"));
            Repository.MediaPoolInventoryRecord.BulkInsert(mediaPoolInventoryRecords);

            Repository.MediaVolumeInventory.BulkInsert(mediaInventoryCaptureUtil.GetMediaVolumeInventoryWithCapture("MediaVolumeInventoryTag"));
            Repository.MediaVolumeInventoryRecord.BulkInsert(mediaVolumeInventoryRecords);

            Repository.Client.BulkInsert(clients);

            Repository.MediaImageInventory.BulkInsert(mediaInventoryCaptureUtil.GetMediaImageInventoryWithCapture("MediaImageInventoryRecordTag"));
            Repository.MediaImageInventoryRecord.BulkInsert(mediaImageInventoryRecords);
        }
        #endregion

        # region plugin properties
        [PluginProperty(Description = "Server Type", Default = SERVER_TYPE.Clustered)]
        public SERVER_TYPE ServerType { get; set; }

        [PluginProperty(Description = "Data Collection Source", Default = DATA_COLLECTION_SOURCE_TYPE.LogFileViaSPI,
            MasterPropertyId = "ServerType",
        MasterEqualToValueThisSetToValue = new object[] { SERVER_TYPE.Clustered, DATA_COLLECTION_SOURCE_TYPE.LogFileViaSPI, SERVER_TYPE.NonClustered, DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare },
            VisibleIfEqualToValue = new object[] { SERVER_TYPE.Clustered })]
        public DATA_COLLECTION_SOURCE_TYPE DataCollectionSourceType { get; set; }

        [PluginProperty(Description = "Storage Collection Method",Default = NEW_STORAGE_COLLECTION_METHOD.RestAPI,
            CollectionType = CollectionType.Storage
            )]
        public NEW_STORAGE_COLLECTION_METHOD StorageDeviceCollectionMethod { get; set; }

        [PluginProperty(Description = "NetApp REST API User name",
            MasterPropertyId = "DataCollectionSourceType,StorageDeviceCollectionMethod",
            VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.RestAPI, NEW_STORAGE_COLLECTION_METHOD.RestAPI })]
        public string RestApiUsername { get; set; }

        [PluginProperty(Description = "NetApp REST API Password", IsPassword = true,
            MasterPropertyId = "DataCollectionSourceType,StorageDeviceCollectionMethod",
            VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.RestAPI, NEW_STORAGE_COLLECTION_METHOD.RestAPI })]
        public string RestApiPassword { get; set; }

        [PluginProperty(Description = "Access Method", Default = ENABLE_HTTPS.HTTPS,
            MasterPropertyId = "DataCollectionSourceType,DataCollectionSourceType,StorageDeviceCollectionMethod", VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.LogFileViaSPI, DATA_COLLECTION_SOURCE_TYPE.RestAPI, NEW_STORAGE_COLLECTION_METHOD.RestAPI })]
        public ENABLE_HTTPS AccessMethod { get; set; }

        [PluginProperty(Description = "Server Base Endpoint URL", IsHidden = true)]
        public string ServerBaseEndpointUrl { get; set; }

        [PluginProperty(Description = "HTTP User Name", MasterPropertyId = "DataCollectionSourceType", VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.LogFileViaSPI })]
        public string Username { get; set; }

        [PluginProperty(Description = "HTTP User Password", MasterPropertyId = "DataCollectionSourceType", VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.LogFileViaSPI }, IsPassword = true)]
        public string Password { get; set; }

        [PluginProperty(Description = "CIFS User Name", MasterPropertyId = "DataCollectionSourceType", VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare })]
        public string CifsUsername { get; set; }

        [PluginProperty(Description = "CIFS User Password", MasterPropertyId = "DataCollectionSourceType", VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare }, IsPassword = true)]
        public string CifsPassword { get; set; }

        [PluginProperty(Description = "ConfigFile Share", Default = "ETC$", MasterPropertyId = "DataCollectionSourceType", VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare })]
        public string ConfigPath { get; set; }

        [PluginProperty(Description = "LogFile Share", Default = "ETC$\\log", MasterPropertyId = "DataCollectionSourceType", VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare })]
        public string LogPath { get; set; }

        /// <summary>
        /// Used by FormUNCPath to build share paths from the server IP address instead of the
        /// server base URL.
        /// </summary>
        [PluginProperty(Description = "Use IP Address", Default = false, MasterPropertyId = "DataCollectionSourceType", VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare })]
        public bool UseIpAddress { get; set; }
        #endregion

        [PluginProperty(Description = "Media Collection Method", Default = STORAGE_COLLECTION_METHOD.SSH, CollectionType = CollectionType.Media)]
        public STORAGE_COLLECTION_METHOD StorageCollectionMethod { get; set; }

        [PluginProperty(Description = "SSH User Name", MasterPropertyId = "DataCollectionSourceType,StorageCollectionMethod", VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.LogFileViaSPI, STORAGE_COLLECTION_METHOD.SSH })]
        public string SshUsername { get; set; }

        [PluginProperty(Description = "SSH User Password", MasterPropertyId = "DataCollectionSourceType,StorageCollectionMethod", VisibleIfEqualToValue = new object[] { DATA_COLLECTION_SOURCE_TYPE.LogFileViaSPI, STORAGE_COLLECTION_METHOD.SSH }, IsPassword = true)]
        public string SshUserPassword { get; set; }

        [PluginProperty(Description = "NetApp Web API User name", MasterPropertyId = "StorageCollectionMethod", VisibleIfEqualToValue = new object[] { STORAGE_COLLECTION_METHOD.WebAPI },CollectionType =CollectionType.Media)]
        public string NetAppWebApiUsername { get; set; }

        [PluginProperty(Description = "NetApp Web API Password", MasterPropertyId = "StorageCollectionMethod", VisibleIfEqualToValue = new object[] { STORAGE_COLLECTION_METHOD.WebAPI }, IsPassword = true, CollectionType = CollectionType.Media)]
        public string NetAppWebApiPassword { get; set; }

        [PluginProperty(Description = "Transport Type", Default = NaServer.TRANSPORT_TYPE.TRANSPORT_TYPE_HTTP, MasterPropertyId = "StorageCollectionMethod", VisibleIfEqualToValue = new object[] { STORAGE_COLLECTION_METHOD.WebAPI }, CollectionType = CollectionType.Media)]
        public NaServer.TRANSPORT_TYPE TransportType { get; set; }

        [PluginProperty(Description = "Capture mode", Default = Capture.None, IsHidden = true)]
        public Capture CaptureMode { get; set; }

        /// <summary>
        /// Age limit in days that DeleteExpiredCaptures applies to the "netapp-*.zip" archives in
        /// the working folder.
        /// </summary>
        [PluginProperty(Description = "Cleanup captures (days)", Default = 3, IsHidden = true, MasterPropertyId = "CaptureMode", VisibleIfEqualToValue = new object[] { Capture.Capture })]
        public int CleanupAfter { get; set; }

        [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(Description = "ArchivePath", Default = "", IsHidden = true, MasterPropertyId = "ArchiveSelection"
            , VisibleIfNotEqualToValue = ArchiveSelection.DefaultOff, DropDown = Selrifen.ManagedAPI.DropDown.Editable)]
        public string ArchivePath { get; set; }

        [PluginProperty(Description = "API Request Timeout (minutes)", IsHidden = true, Default = 5)]
        public int RequestTimeoutInMinutes { get; set; }

        [PluginProperty(Description = "API Max Retries", IsHidden = true, Default = 5)]
        public int ApiMaxRetry { get; set; }

        [PluginProperty(Description = "API Retry wait time (seconds)", IsHidden = true, Default = 10)]
        public int ApiRetryTimeOutSeconds { get; set; }

        [PluginProperty(Description = "API Page Size", IsHidden = true, Default = 10)]
        public int ApiPageSize { get; set; }

        [PluginProperty(Description = "API Maximum Number of Parallel Collections", IsHidden = true, Default = 4)]
        public int ApiMaxParallelism { get; set; }

        [PluginProperty(Description = "Root Aggregates UUIDs (One per Line)", CollectionType = CollectionType.Storage, IsTextArea = true)]
        public string RootAggregates { get; set; }

        /// <summary>
        /// Its integer value is the number of hours CollectBackupLog subtracts from StartDate for
        /// log-file collection.
        /// </summary>
        [PluginProperty(Description = "Retrieve activity look back (hours)", Default = ActivityLookBackHours.Hours1, IsHidden = true)]
        public ActivityLookBackHours ActivityLookBackHoursValue { get; set; }

        private string FormUNCPath(string path)
        {
            if (!String.IsNullOrEmpty(path))
            {
                // A path that already starts with "\\" is kept as-is. Otherwise "ETC$\log" on
                // server "filer1" becomes "\\filer1\ETC$\log". An empty path gives an empty
                // string.
                if (path.StartsWith(@"\\")) { return path; }
                                    return String.Format(@"\\{0}\{1}", UseIpAddress ? ServerIpAddress : ServerBaseUrl, path);
            }
            return String.Empty;
        }

        private string ServerBaseUrl
        {
            get
            {
                // The hidden endpoint property overrides the server name when it is set. Otherwise
                // Server is used for every URL, share path and SSH target.
                string serverBaseUrl = ServerBaseEndpointUrl;

                if (String.IsNullOrEmpty(serverBaseUrl))
                    serverBaseUrl = Server;
                return serverBaseUrl;
            }
        }

        private string ServerHttpUrl
        {
            get
            {
                return (AccessMethod == ENABLE_HTTPS.HTTP ? @"http://" : @"https://") + ServerBaseUrl + @"/";
            }
        }
        private string SpiUrl
        {
            get { return ServerHttpUrl + @"spi/"; }
        }

        public string ConfigShare
        {
            get
            {
                if (string.IsNullOrEmpty(ConfigPath))
                {
                    // Reading this property writes the "ETC$" default back into ConfigPath when it
                    // is empty, so ConfigPath itself changes too.
                    ConfigPath = "ETC$";
                }
                return FormUNCPath(ConfigPath);
            }
        }

        public string LogShare
        {
            get
            {
                return FormUNCPath(LogPath);
            }
        }

        public string CapturePathActual
        {
            get
            {
                // Captures and the replay zip live in the working folder itself.
                return Repository.WorkingDir;
            }
        }

        public virtual NetAppApiClient NetAppApiClient { get; set; }

        #region Connection methods
        public string GetBuildFromManagedPlugin()
        {
            // The same build string is logged at start-up and passed to
            // CaptureUtil.SetPluginVersion.
            return "26E34708";
        }

        public virtual TestConnectionRestApi TestConnectionRestApi { get; set; }

        public virtual BackupUpdateRestApi BackupUpdateRestApi { get; set; }

        public virtual MediaInventoryRestApi MediaInventoryRestApi { get; set; }

        public virtual void InitializeWebService()
        {
            if (string.IsNullOrEmpty(NetAppWebApiUsername))
            {
                // Without a user name the method returns before creating a session, leaving
                // NetAppServer null. The volume and schedule steps then write placeholders.
                _Logger.LogDomWarn("NetApp: Username is not set to connect to NetApp WebAPI Skipping initialization of NetApp WebAPI");
                return;
            }
            try
            {
                NetAppServer = new NetApp.Manage.NaServer(ServerBaseUrl, 1, 7);

                NetAppServer.Style = NaServer.AUTH_STYLE.AUTH_STYLE_BASIC;
                NetAppServer.ServerType = NaServer.SERVER_TYPE.SERVER_TYPE_FILER;
                NetAppServer.TransportType = this.TransportType;
                // Plain HTTP transport uses port 80, and every other transport type uses 443.
                NetAppServer.Port = (NetAppServer.TransportType == NaServer.TRANSPORT_TYPE.TRANSPORT_TYPE_HTTP) ? 80 : 443;

                _Logger.LogDomInfo("NetApp: Connecting to the server {0} using username: {1}", ServerBaseUrl, NetAppWebApiUsername);
                NetAppServer.SetAdminUser(NetAppWebApiUsername, NetAppWebApiPassword);
                // system-get-version serves as the connection and credential check. Its reply also
                // gives the version text that is logged.
                NetApp.Manage.NaElement version = NetAppApi.InvokeNetAppApi(NetAppServer, "system-get-version");
                if (version == null)
                {
                    _Logger.LogDomError("NetApp: system-get-version returned null.");
                    // This exception is caught by the NaException handler below and comes out as
                    // the connection-failure ApplicationException.
                    throw new NetApp.Manage.NaException("system-get-version returned null");
                }
                string versionString = (string)version.GetChildContent("version");
                _Logger.LogDomInfo("NetApp: Successfully connected to Data ONTAP version \"" + versionString + "\"");
            }
            catch (NetApp.Manage.NaAuthException ex)
            {
                // Login failures surface as AuthenticationException with the invalid-credential
                // message, separate from other connection errors.
                _Logger.LogDomError("NetApp: Invalid login or password. Could not initialize " + NetAppConstants.TRANSPORT_DESCRIPTION[TransportType] + " connection to NetApp server. {0}", ex.Message);
                throw new AuthenticationException(ErrorMessages.ERRMSG_INVALID_LOGON_CREDENTIAL);
            }
            catch (NetApp.Manage.NaException ex)
            {
                _Logger.LogDomError("NetApp: Connection exception. Could not initialize " + NetAppConstants.TRANSPORT_DESCRIPTION[TransportType] + " connection to NetApp server. {0}, {1}", ex.Message, ex.InnerException == null ? "" : ex.InnerException.Message);
                throw new ApplicationException(ErrorMessages.ERRMSG_FAILED_CREATE_CONNECTION_TO_WEBSERVICE);
            }
            catch (Exception ex)
            {
                _Logger.LogDomError("NetApp: Could not initialize " + NetAppConstants.TRANSPORT_DESCRIPTION[TransportType] + " connection to NetApp server. {0}", ex.Message);
                throw new ApplicationException(ErrorMessages.ERRMSG_FAILED_CREATE_CONNECTION_TO_WEBSERVICE);
            }
        }

        public virtual void InitializeShareLogConnection()
        {
            try
            {
                _Logger.LogDomInfo("NetApp: Connecting to the share {0} using username: {1}", LogShare, CifsUsername);

                // The share connection is opened and released straight away, so this only proves
                // the credentials and path work.
                using (new NetworkConnection(LogShare, new NetworkCredential(CifsUsername, CifsPassword)))
                    _Logger.LogDomInfo("NetApp: Successfully connected to " + LogShare);
            }
            catch (Exception ex)
            {
                _Logger.LogDomError("NetApp: Failed to create server connection to {0},  error: {1}:\n {2}\n", LogShare, ex.GetType().Name, ex.Message);
                throw new ApplicationException(ErrorMessages.ERRMSG_FAILED_CREATE_CONNECTION_TO_SHARE);
            }
        }

        public virtual void InitializeSpiLogConnection()
        {
            // Tell .NET to use a scheme that is compatible with ONTAP servers to avoid "Due to a security restriction...". TLS 1.0 or SSL does not work.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Tell .NET to always trust ONTAP certificates (reason: self-generated, self-signed certs)
            // Ignoring certificate validation failures only for requests to this ONTAP server
            ServicePointManager.ServerCertificateValidationCallback -= AcceptOntapCertificate;
            ServicePointManager.ServerCertificateValidationCallback += AcceptOntapCertificate;
            string url = null;
            try
            {
                url = this.SpiUrl;
                _Logger.LogDomInfo("NetApp: Connecting to the url {0} using username: {1}", url, Username);

                using (HttpClient httpClient = CreateHttpClient())
                {
                    // The SPI root page is fetched and discarded. Only success or failure matters
                    // here.
                    httpClient.GetStringAsync(url).ConfigureAwait(false).GetAwaiter().GetResult();
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomError("NetApp: Failed to create server connection to " + url + ",  error: " + ex.Message);
                throw new ApplicationException(ErrorMessages.ERRMSG_FAILED_CREATE_CONNECTION_TO_SPI);
            }

            // Now confirm we can connect to ONTAP via ssh
            try
            {
                // The SSH version command is run only to check the SSH credentials. Its failure
                // maps to the SSH credential message rather than the SPI one.
                ServerCommandLauncherWrapper.GetServerCommandResult("version", string.Empty, Repository.WorkingDir, string.Empty, string.Empty, ServerBaseUrl, SshUsername, SshUserPassword, string.Empty, true, null, true, 1);
            }
            catch (Exception ex)
            {
                _Logger.LogDomError("NetApp: Failed to create server connection to " + url + ",  error: " + ex.Message);
                throw new ApplicationException(ErrorMessages.ERRMSG_INVALID_SSH_LOGON_CREDENTIAL);
            }
        }

        private bool AcceptOntapCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None) { return true; }
            var request = sender as HttpWebRequest;
            return request != null && string.Equals(request.RequestUri.Host, new Uri(ServerHttpUrl).Host, StringComparison.OrdinalIgnoreCase);
        }

        public virtual void InitializeNetAppApiClient(string captureName)
        {
            // Builds an HTTP Basic token from "user:password" in base64. The client then talks to
            // ServerHttpUrl with the configured timeout and retry settings.
            var authToken = new AuthToken
            {
                TokenType = "Basic",
                AccessToken = NetAppRequestManager.ToBase64String(RestApiUsername + ":" + RestApiPassword)
            };
            NetAppApiClient = new NetAppApiClient(ServerHttpUrl, authToken, _Logger, RequestTimeoutInMinutes, ApiMaxRetry, ApiRetryTimeOutSeconds, captureName);
        }

        protected HttpClient CreateHttpClient()
        {
            // The handler sends the HTTP user name and password with each request made through
            // this client, which is used for the SPI pages and log downloads.
            HttpClient httpClient = new HttpClient(new HttpClientHandler
            {
                Credentials = new NetworkCredential(Username, Password)
                , ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator
            });

            // A base address is set, but the callers in this class pass absolute URLs built from
            // SpiUrl.
            httpClient.BaseAddress = new Uri(this.ServerHttpUrl);
            return httpClient;
        }


        private void InitializeCaptureUtil()
        {
            string captureFlag;
            switch (this.CaptureMode)
            {
                case Capture.Capture:
                    captureFlag = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case Capture.Playback:
                    captureFlag = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
                // Any mode other than capture or playback gives an empty flag, so the capture
                // utility calls the live code without recording.
                default:
                    captureFlag = "";
                    break;
            }
            CaptureUtil.SetPluginVersion("NetApp", GetBuildFromManagedPlugin());
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(captureFlag);
            // Capture writes are grouped in transactions, and the flag and directory are set
            // before any CaptureUtil.Get() caller uses them.
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            StringBuilder result = new StringBuilder();

            // Nested aggregates are flattened first. Then each inner exception's chain is walked,
            // and each non-empty message goes on its own line, outermost first. For example, an
            // error wrapping a timeout gives two lines.
            foreach (var ex in aggEx.Flatten().InnerExceptions)
            {
                Exception innerException = ex;

                do
                {
                    if (!string.IsNullOrEmpty(innerException.Message))
                        result.AppendLine(innerException.Message);
                    innerException = innerException.InnerException;
                } while (innerException != null);
            }

            return result.ToString();
        }

        #endregion

        public void CollectStorage()
        {
            // This plugin does not support storage collection, and calling this always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public void TestConnection()
        {
            // For sources other than REST, the test is the connection setup itself, and any
            // failure surfaces as the exception thrown by initialization.
            InitializeWithoutCapture();
            if (DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.RestAPI)
            {
                TestConnectionRestApi = new TestConnectionRestApi(NetAppApiClient);
                TestConnectionRestApi.TestConnectionForRestApi();
            }
        }

        private void InitializeWithoutCapture()
        {
            _Logger.LogDomInfo("NetApp: Managed plugin build 26E34708");
            // Unlike Initialize, this sets up no capture utility and does not check for playback,
            // so it always tries a live connection. The REST client gets an empty capture name.
            if (DataCollectionSourceType != DATA_COLLECTION_SOURCE_TYPE.RestAPI)
            {
                if (DataCollectionSourceType == DATA_COLLECTION_SOURCE_TYPE.LogFileViaFileShare)
                {
                    InitializeWebService();
                    InitializeShareLogConnection();
                }
                else
                {
                    InitializeSpiLogConnection();
                }
            }
            else
            {
                InitializeNetAppApiClient(string.Empty);
            }
        }
    }
}
