/*
 * Collects replication data from a Zerto server through a DataPulls_Rest client and turns it into
 * the repository's alerts, events, clients and backup jobs. The Fetch methods pull live data, the
 * Capture methods save the raw JSON to files, and the Playback methods parse those files again.
 * FetchReplicationSpans groups VMs by VPG, reads checkpoints within a time window, and has AddJob
 * build one job per VM per checkpoint. AddJob folds each job into a ZertoReplicationSpan, and
 * CollectBackupData or PlaybackCapture then commits one job per span. The dictionaries of spans,
 * jobs and clients live on the instance and keep growing across calls, so the getters report
 * everything gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Selrifen.ManagedAPI;
using static Selrifen.ManagedAPI.Repository;
using Selrifen.Capture;

namespace Zerto
{
    internal class ZertoDataCollector
    {
        /// <summary>
        /// File names used by the Capture and Playback methods, joined to the caller's folder; the
        /// checkpoints name gets a VPG identifier and a dash in front of it, so there is one file
        /// per VPG.
        /// </summary>
        private static string alertCaptureFileNameExt = "alerts.zrt";
        private static string eventsCaptureFileNameExt = "events.zrt";
        private static string vpgsCaptureFileNameExt = "vpgs.zrt";
        private static string vmsCaptureFileNameExt = "vms.zrt";
        private static string siteCaptureFileNameExt = "site.zrt";
        private static string checkpointsCaptureFileNameExt = "checkpoints.zrt";

        /// <summary>
        /// The order of these members must match the order of BackupLevels, because
        /// BackupLevelNameMap uses the enum value cast to int as a list index.
        /// </summary>
        public enum BackupLevel
        {
            LevelFull,
            LevelCopy,
            LevelIncremental,
            LevelReplicationRead,
            LevelReplicationWrite,
            LevelDifferential,
            LevelUnknown,
            LevelRestore
        }

        /// <summary>
        /// Entry i describes BackupLevel value i; inserting or reordering an entry without changing
        /// the enum in the same way maps names to the wrong level. Every LevelCode here is -1, so
        /// jobs built from these levels all carry -1.
        /// </summary>
        private static readonly List<Level> BackupLevels = new List<Level>()
        {
            new Level { LevelCode = -1,                               LevelName = "full",                CanonicalName = "Full" },
            new Level { LevelCode = -1,                               LevelName = "copy",                CanonicalName = "Copy" },
            new Level { LevelCode = -1,                               LevelName = "incremental",         CanonicalName = "Incremental" },
            new Level { LevelCode = -1,                               LevelName = "replication read",    CanonicalName = "Replication Read" },
            new Level { LevelCode = -1,                               LevelName = "replication write",   CanonicalName = "Replication Write" },
            new Level { LevelCode = -1,                               LevelName = "differential",        CanonicalName = "Differential" },
            new Level { LevelCode = -1,                               LevelName = "unknown",             CanonicalName = "Unknown" },
            new Level { LevelCode = -1,                               LevelName = "restore",             CanonicalName = "Restore" }
        };

        /// <summary>
        /// Lowercase level name to shared Level object; AddJob indexes it with replicationRead or
        /// replicationWrite, so those strings must stay equal to keys here or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level>
        {
            {"unknown", BackupLevels[(int)BackupLevel.LevelUnknown]},
            {"full", BackupLevels[(int)BackupLevel.LevelFull]},
            {"copy", BackupLevels[(int)BackupLevel.LevelCopy]},
            {"differential", BackupLevels[(int)BackupLevel.LevelDifferential]},
            {"incremental", BackupLevels[(int)BackupLevel.LevelIncremental]},
            {"replication read", BackupLevels[(int)BackupLevel.LevelReplicationRead]},
            {"replication write", BackupLevels[(int)BackupLevel.LevelReplicationWrite]},
            {"restore", BackupLevels[(int)BackupLevel.LevelRestore]}
        };

        /// <summary>
        /// Status code to description for client tags and descriptions; a VM status outside 0 to 8
        /// makes the dictionary indexer throw while clients are being built.
        /// </summary>
        public static readonly Dictionary<int, string> VpgStatusMap = new Dictionary<int, string>
        {
            { 0, "Initializing"},
            { 1, "Meeting the SLA specification"},
            { 2, "Not meeting the SLA specification for both the journal history and RPO SLA settings"},
            { 3, "Not meeting the SLA specification for the RPO SLA setting"},
            { 4, "Not meeting the SLA specification for the journal history"},
            { 5, "In a Failover operation"},
            { 6, "In a Move operation"},
            { 7, "Being deleted"},
            { 8, "Recovered"}
        };

        /// <summary>
        /// File names for the single-folder format that WriteCapture writes and PlaybackCapture
        /// reads, separate from the .zrt names above.
        /// </summary>
        public static string vmFileName = "vm.txt";
        public static string siteFileName = "site.txt";
        public static string checkpointFileName = "checkpoint.txt";

        public static string fullLevelName = "full";
        public static string incrementalLevelName = "incremental";
        /// <summary>
        /// AddJob uses these two as keys into BackupLevelNameMap and as the job's LevelName.
        /// </summary>
        public static string replicationRead = "replication read";
        public static string replicationWrite = "replication write";
        public static string unknown = "unknown";

        public static string success = "Success";
        public static string successComplete = "Request completed successfully.";
        public static string fail = "Failed";
        public static string stop = "Stopped";
        public static string running = "Running";
        public static string noClient = "parent";
        /// <summary>
        /// Static, so the numbering is shared by every instance in the process: the first converted
        /// event gets 0, the next 1, and so on.
        /// </summary>
        static private int _eventOrdinal = 0;

        /// <summary>
        /// All four constructors set this to true; when it is false AddJob still builds jobs but
        /// puts none into spans.
        /// </summary>
        private bool _createReplicationSpans;
        /// <summary>
        /// Span key from ZertoReplicationSpan.GetSpanKey to its span, filled by AddJob and read by
        /// the commit and client methods.
        /// </summary>
        private Dictionary<string, ZertoReplicationSpan> _replicationSpans;
        /// <summary>
        /// Must be set before any Fetch or Capture call, since those methods read it to pick start
        /// times.
        /// </summary>
        public Selrifen.ManagedAPI.Repository.DrDates ServerDates { get; set; }
        public DateTime StartTimeLcd { get; set; }
        public DateTime EndTime { get; set; }
        public string Version { get; set; }

        private DataPulls_Rest _restDataCollector;
        private Dictionary<string, Selrifen.ManagedAPI.BackupJob> _backupJobs;
        /// <summary>
        /// Latest checkpoint time passed to AddJob, exposed through GetLatestCompletionDate.
        /// </summary>
        private DateTime _latestCompletionDate;
        private Dictionary<string, Client> _clients;
        /// <summary>
        /// Counts every job that AddJob puts into a span, for the summary log line; the count is
        /// never reset.
        /// </summary>
        private int _replicationCount;

        /// <summary>
        /// Each constructor sets up the same empty state and differs only in how the REST client is
        /// obtained: passed in, or built from a server name, credentials and port, or console URL
        /// with retry settings.
        /// </summary>
        public ZertoDataCollector(DataPulls_Rest restDataCollector)
        {
            _createReplicationSpans = true;
            _replicationSpans = new Dictionary<string, ZertoReplicationSpan>();
            _backupJobs = new Dictionary<string, Selrifen.ManagedAPI.BackupJob>();
            _latestCompletionDate = DateTime.MinValue.ToUniversalTime();
            _clients = new Dictionary<string, Client>();
            _restDataCollector = restDataCollector;
        }

        public ZertoDataCollector(string serverName)
        {
            _createReplicationSpans = true;
            _replicationSpans = new Dictionary<string, ZertoReplicationSpan>();
            _backupJobs = new Dictionary<string, Selrifen.ManagedAPI.BackupJob>();
            _latestCompletionDate = DateTime.MinValue.ToUniversalTime();
            _clients = new Dictionary<string, Client>();
            _restDataCollector = new DataPulls_Rest(serverName);
        }

        public ZertoDataCollector(string serverName, string userName, string password, string port)
        {
            _createReplicationSpans = true;
            _replicationSpans = new Dictionary<string, ZertoReplicationSpan>();
            _backupJobs = new Dictionary<string, Selrifen.ManagedAPI.BackupJob>();
            _latestCompletionDate = DateTime.MinValue.ToUniversalTime();
            _clients = new Dictionary<string, Client>();
            _restDataCollector = new DataPulls_Rest(serverName, userName, password, port);
        }

        public ZertoDataCollector(string consoleURL, string userName, string password, string clientId, int retryWaitTimeoutSeconds, int retryCount)
        {
            _createReplicationSpans = true;
            _replicationSpans = new Dictionary<string, ZertoReplicationSpan>();
            _backupJobs = new Dictionary<string, Selrifen.ManagedAPI.BackupJob>();
            _latestCompletionDate = DateTime.MinValue.ToUniversalTime();
            _clients = new Dictionary<string, Client>();
            _restDataCollector = new DataPulls_Rest(consoleURL, userName, password, clientId, retryWaitTimeoutSeconds, retryCount);
        }

        /// <summary>
        /// Builds one job for each VM of the given VPG at one checkpoint; vpgIdentifier must be a
        /// key of vpgIdentifiers or the indexer throws. The key is the VM id followed by the
        /// checkpoint id, so the same checkpoint seen twice yields the same key.
        /// </summary>
        private void AddJob(Checkpoint checkpoint, Dictionary<string, List<Vm>> vpgIdentifiers, string vpgIdentifier, Site site, DateTime date)
        {
            foreach(Vm vm in vpgIdentifiers[vpgIdentifier])
            {
                string proprietaryType = Constants.diskType;
                string canonicalType = Constants.diskType;

                // A Recovery value of 3 switches both types from the disk constant to the cloud
                // constant; any other value keeps disk.
                if (vm.Entities.Recovery == 3)
                {
                    proprietaryType = Constants.cloudType;
                    canonicalType = Constants.cloudType;
                }
                // Level is chosen by comparing the VM's source site to the local site name: equal
                // gives replication read, otherwise replication write, and LevelCode and
                // CanonicalLevel come from that same map entry.
                var job = new BackupJob
                {
                    Key = (vm.Id + checkpoint.CheckpointIdentifier),
                    Description = "SourceSite: " + vm.SourceSite + " TargetSite: " + vm.TargetSite,
                    ClientName = vm.VmName,
                    TargetName = vm.VmName,
                    GroupName = vm.VpgName,
                    LevelName = vm.SourceSite == site.SiteName ? replicationRead : replicationWrite,
                    LevelCode = BackupLevelNameMap[vm.SourceSite == site.SiteName ? replicationRead : replicationWrite].LevelCode,
                    CanonicalLevel = BackupLevelNameMap[vm.SourceSite == site.SiteName ? replicationRead : replicationWrite].CanonicalName,
                    ProprietaryType = proprietaryType,
                    CanonicalType = canonicalType,
                    PolicyName = vm.VpgName,
                    ScheduleName = vm.VpgName,
                    StartDate = date.ToSelrifenDate(),
                    GroupDate = date.ToSelrifenDate(),
                    GroupSession = checkpoint.CheckpointIdentifier
                };

                // Every job gets one event with no errors, dated at its start, so each checkpoint
                // counts as a completed replication.
                job.BackupEvent.Add(new BackupEvent
                {
                    EventDate = job.StartDate,
                    MessageText = ZertoDataCollector.successComplete,
                    ErrorCount = 0,
                    ErrorSet = 0
                });

                // Keeps the maximum across all calls on this instance, not only the current VPG.
                if (date > _latestCompletionDate)
                {
                    _latestCompletionDate = date;
                }

                // CanonicalLevel here is always "Replication Read" or "Replication Write", so the
                // prefix test passes for every job AddJob builds; the first job for a span key
                // creates the span, and each later one is applied to it.
                if (_createReplicationSpans && job.CanonicalLevel.StartsWith("Replication"))
                {
                    string spanKey = ZertoReplicationSpan.GetSpanKey(job);
                    ZertoReplicationSpan span;

                    if (!_replicationSpans.TryGetValue(spanKey, out span))
                    {
                        span = new ZertoReplicationSpan(job);
                        _replicationSpans.Add(spanKey, span);
                    }

                    _replicationCount++;
                    span.ApplyReplication(job);
                }
            }
        }

        /// <summary>
        /// Overwrites any existing file (append is false) and writes the JSON followed by a
        /// newline.
        /// </summary>
        private void WriteCaptureFile(string path, string pathExt, string jsonOut)
        {
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(Path.Combine(path, pathExt), false))
            {
                file.WriteLine(jsonOut);
            }
        }

        /// <summary>
        /// Reads only the first line; a capture round trip therefore holds only while the captured
        /// JSON contains no line breaks. A missing file throws from StreamReader.
        /// </summary>
        private string ReadPlaybackFile(string path, string pathext)
        {
            string filePath = Path.Combine(path, pathext);
            Logger.LogDomInfo("Playback " + pathext + " from " + filePath + "...");

            string json = string.Empty;
            using (System.IO.StreamReader file = new System.IO.StreamReader(filePath))
                json = file.ReadLine();

            return json;
        }

        /// <summary>
        /// The K specifier prints Z for UTC values, an offset for local ones and nothing for
        /// unspecified ones; only the Z is rewritten, as " UTC".
        /// </summary>
        private void LogDomDateRange(DateTime dateFrom, DateTime dateTo, string dateName)
        {
            Logger.LogDomInfo("Zerto Plugin: Fetching " + dateName + 
                " from " + dateFrom.ToString("yyyy-MM-ddTHH:mm:ssK").Replace("Z", " UTC") + 
                " to " + dateTo.ToString("yyyy-MM-ddTHH:mm:ssK").Replace("Z", " UTC") + "...");
        }

        /// <summary>
        /// Starts at the server's latest stored alert date when there is one, otherwise at
        /// StartTimeLcd, and ends at EndTime.
        /// </summary>
        public List<Alert> FetchAlerts()
        {
            DateTime startTime = StartTimeLcd;

            if (ServerDates.DateDrLatestAlertDate.HasValue)
                startTime = ServerDates.DateDrLatestAlertDate.Value;

            LogDomDateRange(startTime, EndTime, "Alerts");

            return _restDataCollector.PullAlerts(startTime, EndTime);
        }

        /// <summary>
        /// Same window as FetchAlerts, but keeps the raw JSON in the alerts capture file instead of
        /// parsing it.
        /// </summary>
        public void CaptureAlerts(string path)
        {
            DateTime startTime = StartTimeLcd;

            if (ServerDates.DateDrLatestAlertDate.HasValue)
                startTime = ServerDates.DateDrLatestAlertDate.Value;

            LogDomDateRange(startTime, EndTime, "Alerts");

            string json = _restDataCollector.PullAlertsAsJsonString(startTime, EndTime);
            
            WriteCaptureFile(path, alertCaptureFileNameExt, json);
        }

        /// <summary>
        /// Parses whatever the alerts capture file holds, with no window applied here.
        /// </summary>
        public List<Alert> PlaybackAlerts(string path)
        {
            string json = ReadPlaybackFile(path, alertCaptureFileNameExt);

            return _restDataCollector.ParseAlertsFromJsonString(json);
        }

        /// <summary>
        /// Event window works like the alert window but uses the latest stored event date.
        /// </summary>
        public List<Event> FetchEvents()
        {
            DateTime startTime = StartTimeLcd;

            if (ServerDates.DateDrLatestEventDate.HasValue)
                startTime = ServerDates.DateDrLatestEventDate.Value;

            LogDomDateRange(startTime, EndTime, "Events");

            return _restDataCollector.PullEvents(startTime, EndTime);
        }

        public void CaptureEvents(string path)
        {
            DateTime startTime = StartTimeLcd;

            if (ServerDates.DateDrLatestEventDate.HasValue)
                startTime = ServerDates.DateDrLatestEventDate.Value;

            LogDomDateRange(startTime, EndTime, "Events");

            string json = _restDataCollector.PullEventsAsJsonString(startTime, EndTime);
            
            WriteCaptureFile(path, eventsCaptureFileNameExt, json);
        }

        public List<Event> PlaybackEvents(string path)
        {
            string json = ReadPlaybackFile(path, eventsCaptureFileNameExt);

            return _restDataCollector.ParseEventsFromJsonString(json);
        }

        /// <summary>
        /// VPGs take no time window, so fetch, capture and playback pass no dates.
        /// </summary>
        public List<Vpg> FetchVpgs()
        {
            return _restDataCollector.PullVpgs();
        }

        public void CaptureVpgs(string path)
        {
            Logger.LogDomInfo("Zerto Plugin: Capturing VPG data...");

            string json = _restDataCollector.PullVpgsAsJsonString();

            WriteCaptureFile(path, vpgsCaptureFileNameExt, json);
        }

        public List<Vpg> PlaybackVpgs(string path)
        {
            string json = ReadPlaybackFile(path, vpgsCaptureFileNameExt);

            return _restDataCollector.ParseVpgsFromJsonString(json);
        }

        /// <summary>
        /// Maps one alert field by field; code, user, email and client name are left empty, and the
        /// key comes from the alert's link identifier.
        /// </summary>
        public static Selrifen.ManagedAPI.DrAlert ConvertAndCreateRepositoryAlert(Alert zertoAlert)
        {
            var managedAlert = new Selrifen.ManagedAPI.DrAlert();

            managedAlert.AlertType = zertoAlert.Level;
            managedAlert.AlertMessage = zertoAlert.Description;
            managedAlert.AlertTimeUtc = zertoAlert.TurnedOn.ToUniversalTime().ToSelrifenDate();
            managedAlert.AlertKey = zertoAlert.Link.Identifier;
            managedAlert.AlertCode = "";
            managedAlert.AlertStatus = zertoAlert.IsDismissed ? "Dismissed" : "Active";
            managedAlert.AlertUser = "";
            managedAlert.AlertUserEmail = "";
            managedAlert.Ordinal = 0;
            managedAlert.ClientFqName = "";

            int vpgCount = 0;

            // Non-blank hrefs are appended after the description with no separator before the
            // label; for description "D" and hrefs a and b the result is "DVpgs: [a] [b]".
            // vpgCount only marks whether the label was written, and blank hrefs are skipped
            // entirely.
            if (zertoAlert.AffectedVpgs != null && zertoAlert.AffectedVpgs.Count > 0)
            {
                StringBuilder messageBuilder = new StringBuilder(managedAlert.AlertMessage);

                foreach (Link vpgLink in zertoAlert.AffectedVpgs)
                {
                    if (!string.IsNullOrWhiteSpace(vpgLink.Href))
                    {
                        if (vpgCount == 0)
                        {
                            vpgCount++;

                            messageBuilder.Append("Vpgs:");
                        }

                        messageBuilder.Append(" [" + vpgLink.Href + "]");
                    }
                }

                managedAlert.AlertMessage = messageBuilder.ToString();
            }

            string zorgMessage = string.Empty;
            // Affected zorgs go on a new line after any VPG list, joined with commas using each
            // item's ToString.
            if (zertoAlert.AffectedZorgs != null && zertoAlert.AffectedZorgs.Count > 0)
            {
                zorgMessage = "\nAffected Zorgs: " + string.Join(", ", zertoAlert.AffectedZorgs.Select(zorg => zorg.ToString()));

                managedAlert.AlertMessage += zorgMessage;
            }

            return managedAlert;
        }

        /// <summary>
        /// True only for a VPG-changed event that completed successfully; failed VPG-changed events
        /// and every other type return false.
        /// </summary>
        public static bool EventIsFiltered(Event zertoEvent)
        {
            if (zertoEvent.EventType == (int)EventType.VPGChanged)
            {
                if (zertoEvent.EventCompletedSuccessfully)
                    return true;
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// EventType is an int here, so EventType becomes its digits rather than an enum name.
        /// </summary>
        public static Selrifen.ManagedAPI.DrEvent ConvertAndCreateRepositoryEvent(Event zertoEvent)
        {
            var managedEvent = new Selrifen.ManagedAPI.DrEvent();

            managedEvent.EventType = zertoEvent.EventType.ToString();
            managedEvent.EventKey = zertoEvent.EventIdentifier;
            managedEvent.EventTimeUtc = zertoEvent.OccurredOn.ToUniversalTime().ToSelrifenDate();
            managedEvent.EventStatus = zertoEvent.EventCompletedSuccessfully ? "Success" : "Failure";
            managedEvent.EventMessage = zertoEvent.Description;
            managedEvent.EventUser = zertoEvent.UserName;
            managedEvent.EventUserEmail = null;
            // Post-increment hands out the current shared counter value and then advances it.
            managedEvent.Ordinal = _eventOrdinal++;

            int vpgCount = 0;

            // Same label-and-brackets layout as alerts, using VPG names instead of hrefs.
            if (zertoEvent.Vpgs != null && zertoEvent.Vpgs.Count > 0)
            {
                StringBuilder messageBuilder = new StringBuilder(managedEvent.EventMessage);

                foreach (VpgLink vpgLink in zertoEvent.Vpgs)
                {
                    if (!string.IsNullOrWhiteSpace(vpgLink.VpgName))
                    {
                        if (vpgCount == 0)
                        {
                            vpgCount++;

                            messageBuilder.Append("Vpgs:");
                        }

                        messageBuilder.Append(" [" + vpgLink.VpgName + "]");
                    }
                }

                managedEvent.EventMessage = messageBuilder.ToString();
            }

            return managedEvent;
        }
        
        /// <summary>
        /// In Capture mode it saves the VMs, the site and each VPG's checkpoints and builds no
        /// jobs. In Playback mode it reads those files, and in any other mode it pulls them live.
        /// In both of these it keeps checkpoints whose UTC time lies between the start time and
        /// EndTime, both ends included, and passes them to AddJob.
        /// </summary>
        public Dictionary<string, ZertoReplicationSpan> FetchReplicationSpans(Selrifen.Capture.Capture captureMode, string capturePath = "")
        {
            if (captureMode == Selrifen.Capture.Capture.Capture)
                Logger.LogDomInfo("Capturing Replication Spans...");
            else if (captureMode == Selrifen.Capture.Capture.Playback)
                Logger.LogDomInfo("Playback Replication Spans...");

            DateTime startTime = StartTimeLcd;
            string jsonVms, jsonSite;
            Site site;

            // The start time is the server's stored replication span date when present, otherwise
            // StartTimeLcd.
            if (ServerDates.DateDrLcdReplicationSpans.HasValue)
                startTime = ServerDates.DateDrLcdReplicationSpans.Value;

            if (captureMode == Capture.Playback)
            {
                jsonVms = ReadPlaybackFile(capturePath, vmsCaptureFileNameExt);
                jsonSite = ReadPlaybackFile(capturePath, siteCaptureFileNameExt);
            }
            else
            {
                jsonVms = _restDataCollector.PullVmsAsJsonString();
                jsonSite = _restDataCollector.PullSiteAsJsonString();
            }

            // Capture writes the files and then still parses them, so clients and Version are set
            // in every mode.
            if (captureMode == Capture.Capture)
            {
                WriteCaptureFile(capturePath, vmsCaptureFileNameExt, jsonVms);
                WriteCaptureFile(capturePath, siteCaptureFileNameExt, jsonSite);
            }

            var vms = _restDataCollector.ParseVmsFromJsonString(jsonVms);
            site = _restDataCollector.ParseSiteFromJsonString(jsonSite);

            // A null site stops the whole run with an exception after logging the same text.
            if (site == null)
            {
                Logger.LogDomError("Zerto: The ZVM license associated with the login credential is invalid"); 
                throw new Exception("Zerto: The ZVM license associated with the login credential is invalid");
            }
            Version = site.Version;

            var vpgIdentifiers = new Dictionary<string, List<Vm>>();

            // A VM is grouped under its VPG only when its name has not been seen before on this
            // instance; a second VM with an existing name, even in another VPG, is neither a
            // client nor given jobs.
            foreach(Vm vm in vms)
            {
                if (!_clients.ContainsKey(vm.VmName))
                {
                    // Commas in the parts are replaced with spaces so the four tag parts stay
                    // separable by ", ".
                    var client = new Client
                    {
                        ClientName = vm.VmName,
                        ClientVersion = vm.HardwareVersion,
                        Tag = VpgStatusMap[vm.Status].Replace(',', ' ') + ", " + vm.VpgName.Replace(',', ' ') + ", " + vm.SourceSite.Replace(',', ' ') + ", " + vm.TargetSite.Replace(',', ' '),
                        Vm_Uuid = vm.Id,
                        ClientDescription = VpgStatusMap[vm.Status]
                    };

                    _clients.Add(vm.VmName, client);

                    if(!vpgIdentifiers.ContainsKey(vm.VpgIdentifier))
                    {
                        vpgIdentifiers[vm.VpgIdentifier] = new List<Vm>();
                    }

                    vpgIdentifiers[vm.VpgIdentifier].Add(vm);
                }
            }

            foreach (string vpgIdentifier in vpgIdentifiers.Keys)
            {
                try
                {
                    string json;
                    // Each VPG has its own checkpoint file, for example "abc-checkpoints.zrt" for
                    // VPG id "abc".
                    string pathExt = vpgIdentifier + "-" + checkpointsCaptureFileNameExt;

                    if (captureMode == Capture.Playback)
                    {
                        json = ReadPlaybackFile(capturePath, pathExt);
                    }
                    else
                    {
                        json = _restDataCollector.PullCheckpointForVpgAsJsonString(vpgIdentifier);
                    }

                    if (captureMode == Capture.Capture)
                    {
                        WriteCaptureFile(capturePath, pathExt, json);
                    }
                    else
                    {
                        // Only Playback and live modes reach here, so Capture only stores JSON for
                        // each VPG.
                        var checkpoints = _restDataCollector.ParseCheckpointsFromJsonString(json);
                        Logger.LogInfo("Pulled {0} checkpoints for VPG: {1}", checkpoints == null ? 0 : checkpoints.Count(), vpgIdentifier);

                        if (checkpoints != null)
                        {
                            foreach (Checkpoint checkpoint in checkpoints)
                            {
                                // ConvertTimeToUtc treats unspecified-kind times as local and
                                // leaves UTC times unchanged before the window test.
                                var utcTime = TimeZoneInfo.ConvertTimeToUtc(checkpoint.TimeStamp);

                                if (utcTime < startTime || utcTime > EndTime)
                                    continue;

                                AddJob(checkpoint, vpgIdentifiers, vpgIdentifier, site, utcTime);
                            }
                        }
                    }
                }
                catch(ApplicationException ae)
                {
                    Logger.LogInfo("Zerto: Skipping checkpoints for VPG: " + ae.Message);
                }
            }

            if (captureMode != Capture.Capture)
            {
                Logger.LogDomInfo("Zerto: Found {0} total replications and created {1} spans", _replicationCount, _replicationSpans.Count);
            }

            // Returns the instance's own dictionary, which includes spans from earlier calls.
            return _replicationSpans;
        }
        
        /// <summary>
        /// Uses the default empty capture path, so in Capture or Playback mode the .zrt files sit
        /// in the current working directory. Each span's commit job is stored under its own key,
        /// replacing any earlier job with that key.
        /// </summary>
        public Dictionary<string, Selrifen.ManagedAPI.BackupJob> CollectBackupData(Selrifen.Capture.Capture captureMode)
        {
            this.FetchReplicationSpans(captureMode);

            foreach (var span in _replicationSpans)
            {
                Logger.LogInfo("{0}, Bytes {1}, TotalSuccess {2}, TotalFailure {3}", span.Key, span.Value.TotalBytesReplicated, span.Value.SuccessCount, span.Value.FailureCount);
                BackupJob job = span.Value.BackupForCommit();

                _backupJobs[job.Key] = job;
            }

            return _backupJobs;
        }

        /// <summary>
        /// Writes three files into path: the VMs JSON, the site JSON, and one checkpoints JSON line
        /// per VPG, in the order the VPG ids were first met among the VMs.
        /// </summary>
        public void WriteCapture(string path)
        {
            string filePathVms = Path.Combine(path, vmFileName);
            string jsonVms = _restDataCollector.PullVmsAsJsonString();
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(filePathVms, false))
            {
                file.WriteLine(jsonVms);
            }

            var vms = _restDataCollector.ParseVmsFromJsonString(jsonVms);

            //  Get the vpg identifiers for checkpoint capture
            var vpgIdentifiers = new Dictionary<string, List<Vm>>();
            // Unlike the fetch path, every VM is grouped here, whatever its name.
            foreach (var vm in vms)
            {
                if (!vpgIdentifiers.ContainsKey(vm.VpgIdentifier))
                {
                    vpgIdentifiers[vm.VpgIdentifier] = new List<Vm>();
                }

                vpgIdentifiers[vm.VpgIdentifier].Add(vm);
            }

            string jsonSite = _restDataCollector.PullSiteAsJsonString();
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(Path.Combine(path, siteFileName), false))
            {
                file.WriteLine(jsonSite);
            }

            string filePathChkpnt = Path.Combine(path, checkpointFileName);
            // The checkpoint file is opened in append mode below, so deleting it first keeps lines
            // from an earlier capture out of this one.
            File.Delete(filePathChkpnt);
            foreach (string Identifier in vpgIdentifiers.Keys)
            {

                string jsonCheckpoints = _restDataCollector.PullCheckpointForVpgAsJsonString(Identifier);
                // Reopening in append mode for each VPG adds exactly one line per VPG to the file.
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(filePathChkpnt, true))
                {
                    file.WriteLine(jsonCheckpoints);
                }

            }
        }

        /// <summary>
        /// Rebuilds jobs from the files that WriteCapture produced. Unlike FetchReplicationSpans,
        /// it applies no time window. Checkpoints go through AddJob into spans, and one job is
        /// built per span, as CollectBackupData does.
        /// </summary>
        public Dictionary<string, Selrifen.ManagedAPI.BackupJob> PlaybackCapture(string path)
        {
            string filePathVms = Path.Combine(path, vmFileName);
            //  Read back Vms file from above
            string firstLine = string.Empty;
            using (System.IO.StreamReader file = new System.IO.StreamReader(filePathVms))
            {
                firstLine = file.ReadLine();
            }
            // Only the first line of the VM file is parsed, matching the single WriteLine in
            // WriteCapture.
            var vms = _restDataCollector.ParseVmsFromJsonString(firstLine);

            //  Get the clients and the vpg identifiers for checkpoint playback
            var vpgIdentifiers = new Dictionary<string, List<Vm>>();
            foreach (var vm in vms)
            {
                // The VPG key is added for every VM, but the VM goes into its list only with a new
                // client name; this keeps the same key order as WriteCapture, which the checkpoint
                // reading below depends on.
                if (!vpgIdentifiers.ContainsKey(vm.VpgIdentifier))
                {
                    vpgIdentifiers[vm.VpgIdentifier] = new List<Vm>();
                }

                if (!_clients.ContainsKey(vm.VmName))
                {
                    var client = new Client
                    {
                        ClientName = vm.VmName,
                        ClientVersion = vm.HardwareVersion,
                        Tag = VpgStatusMap[vm.Status].Replace(',', ' ') + ", " + vm.VpgName.Replace(',', ' ') + ", " + vm.SourceSite.Replace(',', ' ') + ", " + vm.TargetSite.Replace(',', ' '),
                        Vm_Uuid = vm.Id,
                        ClientDescription = VpgStatusMap[vm.Status]
                    };

                    _clients.Add(vm.VmName, client);

                    vpgIdentifiers[vm.VpgIdentifier].Add(vm);
                }
            }

            //	Read back Site file from above
            using (System.IO.StreamReader file = new System.IO.StreamReader(Path.Combine(path, siteFileName)))
            {
                firstLine = file.ReadLine();
            }
            var site = _restDataCollector.ParseSiteFromJsonString(firstLine);
            // Unlike FetchReplicationSpans there is no null check here, so an unparseable site
            // fails at this line.
            Version = site.Version;

            //	Read back checkpoint reponses using vpg ids from above
            string filePathChkpnt = Path.Combine(path, checkpointFileName);
            string checkpointsEntry = string.Empty;
            // Open the file to read from
            using (System.IO.StreamReader file = new System.IO.StreamReader(filePathChkpnt))
            {
                // Line n of the checkpoint file is paired with the nth VPG id, so this loop must
                // visit ids in the same order as WriteCapture did; a mismatch gives checkpoints to
                // the wrong VPG.
                foreach (string Identifier in vpgIdentifiers.Keys)
                {
                    checkpointsEntry = file.ReadLine();
                    var checkpoints = _restDataCollector.ParseCheckpointsFromJsonString(checkpointsEntry);
                    if (checkpoints != null)
                    {
                        foreach (Checkpoint checkpoint in checkpoints)
                        {
                            // Every checkpoint is converted to UTC and passed on, with no start or
                            // end bound.
                            var date = TimeZoneInfo.ConvertTimeToUtc(checkpoint.TimeStamp);
                            this.AddJob(checkpoint, vpgIdentifiers, Identifier, site, date);
                        }
                    }
                }
            }

            // As in CollectBackupData, one committed job per span, keyed by the job's own key.
            foreach (var span in _replicationSpans)
            {
                BackupJob job = span.Value.BackupForCommit();
                _backupJobs[job.Key] = job;
            }

            return _backupJobs;
        }

        /// <summary>
        /// Stays at the constructor's value until AddJob sees a checkpoint.
        /// </summary>
        public DateTime GetLatestCompletionDate()
        {
            return _latestCompletionDate;
        }

        /// <summary>
        /// Adds a client only for span client names not already present, so the richer clients
        /// built from VM data keep their tags; the description of a new one is the span's canonical
        /// level.
        /// </summary>
        public List<Client> GetClientsForReplicationSpans()
        {
            foreach (ZertoReplicationSpan span in _replicationSpans.Values)
            {
                if (!_clients.ContainsKey(span.ClientName))
                {
                    var client = new Client
                    {
                        ClientName = span.ClientName,
                        ClientDescription = span.CanonicalLevel
                    };

                    _clients.Add(span.ClientName, client);
                }
            }

            return _clients.Values.ToList<Client>();
        }

        // Converts backup jobs to clients.
        public List<Client> GetClients()
        {
            // Existing clients are never replaced; new ones take the job description, which lists
            // source and target sites.
            foreach (BackupJob job in _backupJobs.Values)
            {
                if (!_clients.ContainsKey(job.ClientName))
                {
                    var client = new Client
                    {
                        ClientName = job.ClientName,
                        ClientDescription = job.Description
                    };

                    _clients.Add(job.ClientName, client);
                }
            }

            return _clients.Values.ToList<Client>();
        }
    }
}

namespace Zerto
{
    /// <summary>
    /// Numbering starts at -1 for NotSet, so Success is 0, Failure 1 and Partial 2.
    /// </summary>
    public enum ReplicationSpanType
    {
        NotSet = -1,
        Success,
        Failure,
        Partial,
    }
}
