/*
 * Turns job, organization, repository, session and log data from a backup server's REST API into
 * BackupJob records and Client records. CollectBackupData reads live through the plugin.
 * WriteCapture saves the same raw responses as one-line JSON files, and PlaybackCapture rebuilds
 * the records from those files without the network. Both build paths load each organization's
 * users once into organizationToUsers, build a session-level BackupJob per job session, then turn
 * each log item into a child BackupJob through ProcessLogItem. GetClients and
 * GetLatestCompletionDate read the state those runs leave in _backupJobs, _clients and
 * _latestCompletionDate.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using VeeamO365.Entities;
using static VeeamO365.BackupRepository;

namespace VeeamO365
{
    /// <summary>
    /// One instance keeps its jobs, clients and user maps across calls, so a second run on the same
    /// instance adds to the earlier results instead of starting fresh.
    /// </summary>
    class BackupDataCollector
    {
        /// <summary>
        /// Entries are picked by the BackupLevel enum's numeric value, so this order must stay in
        /// step with the enum: LevelFull is 0 and picks "full", LevelRestore is 6 and picks
        /// "restore". Every LevelCode here is -1, so every BackupJob built below gets -1 as its
        /// level code.
        /// </summary>
        private static readonly List<Level> BackupLevels = new List<Level>
        {
            new Level { LevelCode = -1, LevelName = "full", CanonicalName = "Full" },
            new Level { LevelCode = -1, LevelName = "copy", CanonicalName = "Copy" },
            new Level { LevelCode = -1, LevelName = "incremental", CanonicalName = "Incremental" },
            new Level { LevelCode = -1, LevelName = "replication", CanonicalName = "Replication Write" },
            new Level { LevelCode = -1, LevelName = "differential", CanonicalName = "Differential" },
            new Level { LevelCode = -1, LevelName = "Unknown", CanonicalName = "Unknown" },
            new Level { LevelCode = -1, LevelName = "restore", CanonicalName = "Restore" }
        };

        /// <summary>
        /// Members have no explicit values and serve only as positions into BackupLevels, so
        /// inserting a member shifts every later index.
        /// </summary>
        public enum BackupLevel
        {
            LevelFull,
            LevelCopy,
            LevelIncremental,
            LevelReplication,
            LevelDifferential,
            LevelUnknown,
            LevelRestore
        }

        /// <summary>
        /// Uses the default case-sensitive comparer, so a lookup of "Full" would throw
        /// KeyNotFoundException; the build paths only look up fullLevelName and
        /// incrementalLevelName, which are both present.
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level>
        {
            { "Unknown", BackupLevels[(int)BackupLevel.LevelUnknown] },
            { "full", BackupLevels[(int)BackupLevel.LevelFull] },
            { "copy", BackupLevels[(int)BackupLevel.LevelCopy] },
            { "differential", BackupLevels[(int)BackupLevel.LevelDifferential] },
            { "incremental", BackupLevels[(int)BackupLevel.LevelIncremental] },
            { "replication", BackupLevels[(int)BackupLevel.LevelReplication] },
            {"restore", BackupLevels[(int)BackupLevel.LevelRestore] }
        };

        /// <summary>
        /// Capture file names; each holds one JSON response per line, written by WriteCapture and
        /// read back in the same order by PlaybackCapture.
        /// </summary>
        public static string jobFileName = "job.txt";
        public static string organizationFileName = "organization.txt";
        public static string backupRepositoryFileName = "backupRepository.txt";
        public static string jobSessionFileName = "jobSession.txt";

        /// <summary>
        /// These two are the only level names the build paths assign, chosen by comparing processed
        /// objects with progress.
        /// </summary>
        public static string fullLevelName = "full";
        public static string incrementalLevelName = "incremental";
        public static string replication = "replication";
        public static string Unknown = "Unknown";


        /// <summary>
        /// Compared by exact string equality with the parsed status, so any other text, including
        /// an empty status, counts as an error.
        /// </summary>
        public static string success = "Success";
        /// <summary>
        /// Text of the extra completion event added to each successful log item's child job.
        /// </summary>
        public static string successComplete = "Request completed successfully.";

        public static string fail = "Failed";
        public static string stop = "Stopped";
        /// <summary>
        /// Sessions whose Status equals this exactly are skipped by CollectBackupData.
        /// </summary>
        public static string running = "Running";

        /// <summary>
        /// Suffix for session-level entries ("&lt;job name&gt;_parent"); client names ending in
        /// "_parent" are typed "Other" by AddUsers and GetClients.
        /// </summary>
        public static string noClient = "parent";
        /// <summary>
        /// If a job sessions response contains this text anywhere, it is parsed as a wrapper object
        /// with a results list; otherwise it is parsed as a bare JSON array.
        /// </summary>
        public static string results = "results";

        /// <summary>
        /// Set only by the collect constructor and used to build the jobs path.
        /// </summary>
        private readonly string _apiVersion;
        private RequestManager _requestManager;
        /// <summary>
        /// Created from the authenticated request manager and the API version; every live read in
        /// this class goes through it.
        /// </summary>
        private readonly IPluginVeeam _plugin;

        /// <summary>
        /// Holds session-level jobs keyed by session id and per-item jobs keyed by log item id in
        /// one map, so an id present in both would let the later write replace the earlier entry.
        /// </summary>
        private Dictionary<string, BackupJob> _backupJobs;
        /// <summary>
        /// Running maximum of the UTC end times of the sessions stored in _backupJobs.
        /// </summary>
        private DateTime _latestCompletionDate;
        /// <summary>
        /// Keyed by client name with spaces turned into underscores. Every adder checks for the
        /// name first, so the type assigned on the first sighting of a name is kept.
        /// </summary>
        private Dictionary<string, Client> _clients;
        /// <summary>
        /// Organization name mapped to a table from a user key (user name, site name, team mail,
        /// group name or folder name) to the client name used for it; ProcessLogItemCommon uses it
        /// to swap a name found in a log message for that client name.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> organizationToUsers;

        /// <summary>
        /// Inclusive UTC window for session end times in CollectBackupData. Both default to
        /// DateTime.MinValue, which keeps only sessions ending exactly at that instant, so callers
        /// set them before collecting.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public string Version { get; set; }

        //Required for the capture process
        public BackupDataCollector(string serverName)
        {
            _backupJobs = new Dictionary<string, BackupJob>();
            // Starts at the earliest DateTime value, so any stored session end later than that
            // replaces it.
            _latestCompletionDate = DateTime.MinValue.ToUniversalTime();
            _clients = new Dictionary<string, Client>();
            organizationToUsers = new Dictionary<string, Dictionary<string, string>>();

            // No Authenticate call is made and no plugin is created, so this instance suits
            // methods that only parse text through _requestManager, such as PlaybackCapture.
            _requestManager = new RequestManager(serverName);
        }

        //Required for the collect process
        public BackupDataCollector(string serverName, string userName, string password, string apiVersion, int apiPort, GrantType grantType, string refreshToken, string clientId, string assertion, string disableAntiforgeryToken)
        {
            _backupJobs = new Dictionary<string, BackupJob>();
            _latestCompletionDate = DateTime.MinValue.ToUniversalTime();
            _clients = new Dictionary<string, Client>();

            organizationToUsers = new Dictionary<string, Dictionary<string, string>>();

            _apiVersion = apiVersion;
            _requestManager = new RequestManager(serverName, userName, password, apiVersion, apiPort, grantType, refreshToken, clientId, assertion, disableAntiforgeryToken);

            // Authentication runs during construction, before the plugin that issues the reads is
            // created from this request manager.
            _requestManager.Authenticate();

            // The plugin receives apiVersion, matching the version-specific parsing in GetJobs and
            // ProcessLogItem.
            _plugin = VeeamFactory.Create(_requestManager, apiVersion);
        }

        /// <summary>
        /// Registers each backed-up user from one page of users. The display name is trimmed and
        /// its spaces become underscores, so " Ann Lee " becomes "Ann_Lee", and user.Name maps to
        /// that in the organization's table. The organization entry must already exist in
        /// organizationToUsers, or the indexer throws KeyNotFoundException; both callers create it
        /// first.
        /// </summary>
        private void AddUsers(Users users, string organizationName)
        {
            foreach (User user in users.Results)
            {
                if (user.IsBackedUp)
                {
                    string name = user.DisplayName.Trim().Replace(' ', '_');

                    // A later user with the same Name overwrites this mapping, while the client
                    // below is created only once per name.
                    organizationToUsers[organizationName][user.Name] = name;

                    if (!_clients.ContainsKey(name))
                    {
                        Client client = new Client();
                        client.ClientName = name;
                        client.ClientDescription = name;

                        // Names ending in "_parent" share the session-level suffix and are typed
                        // "Other", the same rule GetClients applies.
                        if(!String.IsNullOrEmpty(client.ClientName) && client.ClientName.EndsWith("_" + noClient))
                        {
                            client.CanonicalClientType = "Other";
                            client.ProprietaryClientType = "Other";
                        }
                        else
                        {
                            client.CanonicalClientType = "Endpoint";
                            client.ProprietaryClientType = "M365 User";
                        }

                        _clients.Add(client.ClientName, client);
                    }
                }
            }
        }
        /// <summary>
        /// Registers clients from a job's selected items, choosing the name and the map key by item
        /// type. Users and groups use the display name keyed by Name, sites use Name for both,
        /// teams use the display name keyed by Mail, and OneDrive folders use the first folder.
        /// Other types leave the name empty and are skipped. A null key from a missing property
        /// object makes the dictionary indexer throw, which ends the loop; the caller logs the
        /// error and goes on with the job.
        /// </summary>
        private void AddItemsToClients(List<Item> items, string organizationName)
        {
            foreach (Item item in items)
            {
                string clientName = string.Empty;

                switch (item.Type)
                {
                    case "User":
                        clientName = item.UserProperties?.DisplayName.Trim().Replace(' ', '_');
                        organizationToUsers[organizationName][item.UserProperties?.Name] = clientName;
                        break;
                    case "Site":
                        clientName = (item.SiteObject as Site)?.Name.Trim().Replace(' ', '_');
                        organizationToUsers[organizationName][(item.SiteObject as Site)?.Name] = clientName;
                        break;
                    case "Team":
                        clientName = item.TeamProperties?.DisplayName.Trim().Replace(' ', '_');
                        organizationToUsers[organizationName][item.TeamProperties?.Mail] = clientName;
                        break;
                    case "Group":
                        clientName = item.GroupProperties?.DisplayName.Trim().Replace(' ', '_');
                        organizationToUsers[organizationName][item.GroupProperties?.Name] = clientName;
                        break;
                    case "OneDriveFolders":
                        // With null FoldersProperties the lifted comparison null > 0 is false, so
                        // the item is skipped rather than throwing.
                        if (item.FoldersProperties?.Folders.Length > 0)                        
                        {
                            clientName = item.FoldersProperties?.Folders[0].Trim();
                            // Unlike the other cases, spaces are not replaced with underscores
                            // here, and the folder name serves as both key and client name.
                            organizationToUsers[organizationName][clientName] = clientName;
                        }
                        break;
                }

                if (!String.IsNullOrEmpty(clientName) && !_clients.ContainsKey(clientName))
                {
                    string canonicalClientType = "Endpoint";
                    // The item type goes into the label unchanged: a "Team" item gets "M365 Team"
                    // and a "OneDriveFolders" item gets "M365 OneDriveFolders".
                    string proprietaryClientType = $"M365 {item.Type}";

                    Client client = new Client
                    {
                        ClientName = clientName,
                        ClientDescription = clientName,
                        CanonicalClientType = canonicalClientType,
                        ProprietaryClientType = proprietaryClientType
                    };

                    _clients.Add(clientName, client);
                }
            }
        }
        /// <summary>
        /// Registers a client found in a log message, using the target text as its type. Mailbox,
        /// OneDrive and archive mailbox targets become "User", and a "site" target stays "site"
        /// only when the client name is an absolute URI. For example, ("Jane_Doe", "mailbox") gives
        /// "M365 User", while a site whose client name is an absolute URL gives "M365 site". Empty
        /// or already known names are ignored.
        /// </summary>
        private void AddItemToClients(string clientName, string type)
        {
            if ((!String.IsNullOrEmpty(clientName) && !_clients.ContainsKey(clientName)))
            {
                switch (type)
                {
                    case "mailbox":
                    case "OneDrive":
                    case "archiveMailbox":
                        type = "User";
                        break;
                    case "site":
                        if (!Uri.IsWellFormedUriString(clientName, UriKind.Absolute))
                        {
                            type = "User";
                        }
                        break;
                }

                string canonicalClientType = "Endpoint";
                string proprietaryClientType = $"M365 {type}";

                Client client = new Client
                {
                    ClientName = clientName,
                    ClientDescription = clientName,
                    CanonicalClientType = canonicalClientType,
                    ProprietaryClientType = proprietaryClientType
                };

                _clients.Add(clientName, client);
            }
        }

        /// <summary>
        /// Reads live data for every job and returns the shared _backupJobs map, which still holds
        /// entries from earlier calls on this instance. For each job, the organization's users are
        /// loaded once per organization name. The repository then sets the media type and
        /// retention. Each finished session inside [StartTime, EndTime] becomes a BackupJob, and
        /// its paged log items become child jobs.
        /// </summary>
        public Dictionary<string, BackupJob> CollectBackupData()
        {
            string apiPath = "/" + _apiVersion + "/Jobs";

            Logger.LogInfo($"Getting the jobs from the URL { apiPath }");

            List<Job> jobs = _plugin.GetJobs(apiPath);

            foreach (Job job in jobs)
            {
                Logger.LogInfo($"Start to process the job { job.Id }");
                string apiUrl = job.Links.Organization.Href;
                Logger.LogInfo($"Getting data from organization { apiUrl }");
                Organization organization = _plugin.GetOrganization(apiUrl);

                // Only the first job met for an organization fills its user table; later jobs of
                // the same organization reuse it, whatever their backup type.
                if(!organizationToUsers.ContainsKey(organization.Name))
                {
                    Logger.LogInfo($"Didn't found the organization in the dictionary");
                    organizationToUsers[organization.Name] = new Dictionary<string, string>();

                    Logger.LogInfo("Job BackupType: " + job.BackupType);
                    // Jobs that protect selected items register clients from the item list; other
                    // jobs register every backed-up user of the organization.
                    if (job.BackupType == "SelectedItems")
                    {
                        apiUrl = job.Links.SelectedItems.Href;
                        Logger.LogInfo($"Getting items {apiUrl}");
                        List<Item> items = _plugin.GetItems(apiUrl);

                        Logger.LogInfo("Adding items to clients");
                        // A failure here leaves the organization's table partly filled, but the
                        // job's sessions are still processed.
                        try
                        {
                            AddItemsToClients(items, organization.Name);
                            Logger.LogInfo("Done");
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError($"Error at adding items to clients. Details: { ex.Message }");
                        }
                    }                    
                    else
                    {
                        apiUrl = organization.Links.Users.Href;

                        // Follows Links.Next until a page has none; each page's users are added
                        // before the next page is requested.
                        do
                        {
                            Logger.LogInfo($"Getting users {apiUrl}");

                            Users users = _plugin.GetUsers(apiUrl);

                            Logger.LogInfo($"Adding users to organization {organization.Name}");

                            AddUsers(users, organization.Name);

                            Logger.LogInfo("Done");

                            apiUrl = null;

                            if(users.Links.Next != null)
                            {
                                apiUrl = users.Links.Next.Href;
                            }
                        }
                        while (apiUrl != null);
                    }
                }

                apiUrl = job.Links.BackupRepository.Href;
                Logger.LogInfo($"Getting backup repository {apiUrl}");
                BackupRepository backupRepository = _plugin.GetBackupRepository(apiUrl);
                Logger.LogInfo("Done");

                // Both media type fields start as disk and switch to cloud together when the
                // repository has an object storage id.
                var jobMediaType = Constants.diskType;
                var repositoryMediaType = Constants.diskType;

                if (backupRepository.ObjectStorageId != null)
                {
                    jobMediaType = Constants.cloudType;
                    repositoryMediaType = Constants.cloudType;
                }

                // Stays null for any retention type other than "Daily", which leaves
                // ExpirationDate unset on the jobs.
                int? numberOfDaysRetention = null;

                if (backupRepository.RetentionPeriodType == "Daily")
                {
                    numberOfDaysRetention = backupRepository.DailyRetentionPeriod;
                }

                apiUrl = job.Links.JobSessions.Href;
                Logger.LogInfo($"Getting job sessions {apiUrl}");
                List<JobSession> jobSessions = _plugin.GetJobSessions(job.Id);
                Logger.LogInfo($"Done. { jobSessions.Count } job sessions founded");

                foreach (JobSession jobSession in jobSessions)
                {
                    Logger.LogInfo($"JobSession { jobSession.Id }");

                    // Running sessions are skipped before the date check, so they never reach the
                    // window test.
                    if (jobSession.Status == running )
                    {
                        Logger.LogInfo($"Since the jobSession { jobSession.Id } is running, we skipped");
                        continue;
                    }

                    // ConvertTimeToUtc treats an Unspecified or Local EndTime as local time and
                    // returns a Utc one unchanged, so the window is compared in UTC.
                    DateTime jobEndDateTime = TimeZoneInfo.ConvertTimeToUtc(jobSession.EndTime);

                    // Both bounds are inclusive: a session ending exactly at StartTime or at
                    // EndTime is kept.
                    if (jobEndDateTime < StartTime || jobEndDateTime > EndTime)
                    {
                        Logger.LogInfo($"Since the jobSession { jobSession.Id } is out of the date interval, we skipped");
                        continue;
                    }

                    // Session-level entry whose client and target are "<job name>_parent": job
                    // "Daily" gives "Daily_parent", which GetClients later registers as an "Other"
                    // client.
                    BackupJob backupJob = new BackupJob
                    {
                        Key = jobSession.Id,
                        Description = $"{job.Name}_{jobSession.Id}",
                        ClientName = $"{job.Name}_{noClient}",
                        TargetName = $"{job.Name}_{noClient}",
                        GroupName = organization.Name,
                    };

                    // The level is inferred: more processed objects than Progress means full,
                    // otherwise incremental. With ProcessedObjects 120 and Progress 100 the
                    // session is full; with 100 and 100 it is incremental.
                    if (jobSession.Statistics.ProcessedObjects > jobSession.Progress) 
                    {
                        backupJob.LevelName = fullLevelName;
                    }
                    else
                    {
                        backupJob.LevelName = incrementalLevelName;
                    }

                    // Both lookups succeed because only "full" or "incremental" can be set above.
                    backupJob.LevelCode = BackupLevelNameMap[ backupJob.LevelName ].LevelCode;
                    backupJob.CanonicalLevel = BackupLevelNameMap[ backupJob.LevelName ].CanonicalName;

                    backupJob.ProprietaryType = jobMediaType;
                    backupJob.CanonicalType = repositoryMediaType;
                    backupJob.PolicyName = job.Name;
                    backupJob.ScheduleName = job.Name;
                    backupJob.ByteCount = jobSession.Statistics.TransferredDataBytes;
                    backupJob.StartDate = TimeZoneInfo.ConvertTimeToUtc(jobSession.CreationTime).ToSelrifenDate();
                    backupJob.GroupDate = backupJob.StartDate;
                    backupJob.GroupSession = jobSession.Id;
                    // Session duration runs from creation to end, with both converted to UTC and
                    // then through ToSelrifenDate.
                    backupJob.JobDuration = jobEndDateTime.ToSelrifenDate() - backupJob.StartDate;
                    backupJob.GroupDuration = backupJob.JobDuration;

                    if (numberOfDaysRetention != null)
                    {
                        // Expiration counts from creation, not from the end: a session created at
                        // day D with a 30-day daily period expires at D plus 30 days.
                        backupJob.ExpirationDate = TimeZoneInfo.ConvertTimeToUtc(jobSession.CreationTime).AddDays(numberOfDaysRetention.Value).ToSelrifenDate();
                    }

                    // Log processing must come after the fields above are set, because each child
                    // job copies level, types, policy, schedule and expiration from this parent.
                    apiUrl = jobSession.Links.Log.Href;
                    do
                    {
                        Logger.LogInfo($"Getting the log items results { apiUrl }");

                        LogItemResults logItemResults = _plugin.GetLogsItems(apiUrl);

                        foreach (LogItem logItem in logItemResults.Results)
                        {
                            // Each call adds one event to backupJob and may add a child job to
                            // _backupJobs.
                            ProcessLogItem(logItem, backupJob, organization, _apiVersion);
                        }

                        apiUrl = null;

                        if(logItemResults.Links.Next != null)
                        {
                            apiUrl = logItemResults.Links.Next.Href;                            
                        }
                    } while (apiUrl != null);
                    
                    // Stored after its logs, so it carries every event added during log
                    // processing; an entry with the same session id from an earlier call is
                    // replaced.
                    _backupJobs[backupJob.Key] = backupJob;

                    if (jobEndDateTime > _latestCompletionDate)
                    {
                        _latestCompletionDate = jobEndDateTime;
                    }
                }
                
            }

            return _backupJobs;
        }

        /// <summary>
        /// Saves the raw API responses the collect path reads, so PlaybackCapture can rebuild the
        /// same results offline. job.txt is overwritten, while the organization, repository and
        /// sessions files, the per-organization users files and the per-session log files are
        /// appended to, so reusing a folder mixes runs and shifts the line-per-job pairing. Every
        /// response is written as a single line, which lets playback read one response per
        /// ReadLine. apiVersion selects the jobs format parsed here, while the request path uses
        /// _apiVersion.
        /// </summary>
        public void WriteCapture(string path, string apiVersion)
        {
            string jobFile = Path.Combine(path, jobFileName);

            string apiPath = "/" + _apiVersion + "/Jobs";
            Logger.LogInfo($"Gettings job { apiPath }");

            string result = _plugin.GetJobsAsText(apiPath);
            Logger.LogInfo($"Done");
            

            if (!String.IsNullOrEmpty(result))
            {
                Logger.LogInfo($"Jobs founded");

                using (StreamWriter file = new StreamWriter(jobFile, false))
                {
                    // Removing CRLF pairs keeps each response on one line; a lone LF inside the
                    // text would still split it when read back.
                    file.WriteLine(result.Replace("\r\n", ""));
                }

                string organizationFile = Path.Combine(path, organizationFileName);
                
                // Jobs are parsed from the text just written, so capture walks them in the same
                // order playback will read them from job.txt.
                foreach (Job job in GetJobs(result, apiVersion))
                {
                    Logger.LogInfo($"Job { job.Id }");
                    string apiUrl = job.Links.Organization.Href;
                    Logger.LogInfo($"Get organization { apiUrl }");
                    result = _plugin.GetOrganizationAsText(apiUrl);
                    

                    // Lines are written only for non-empty responses, while playback reads one
                    // organization, repository and sessions line per job, so an empty response
                    // here moves every later job onto the wrong line.
                    if (!String.IsNullOrEmpty(result))
                    {
                        Logger.LogInfo($"Organization founded");

                        using (StreamWriter file = new StreamWriter(organizationFile, true))
                        {
                            file.WriteLine(result.Replace("\r\n", ""));
                        }

                        Organization organization = _requestManager.ParseJson<Organization>(result);

                        // Unlike CollectBackupData, capture saves the organization's users even
                        // for selected-items jobs, so playback registers users rather than items.
                        if (!organizationToUsers.ContainsKey(organization.Name))
                        {
                            Logger.LogInfo($"Organization was not into the Dictionary");

                            // The users file is named after the organization, and
                            // GetCaptureFilePath checks that the name stays inside the capture
                            // folder.
                            string organizationUsersFile = GetCaptureFilePath(path, organization.Name);

                            organizationToUsers[organization.Name] = new Dictionary<string, string>();

                            apiUrl = organization.Links.Users.Href;
                            do
                            {
                                Logger.LogInfo($"Get users { apiUrl }");

                                result = _plugin.GetUsersAsText(apiUrl);

                                using (StreamWriter file = new StreamWriter(organizationUsersFile, true))
                                {
                                    file.WriteLine(result.Replace("\r\n", ""));
                                }

                                Users users = _requestManager.ParseJson<Users>(result);

                                foreach (User user in users.Results)
                                {
                                    Logger.LogInfo($"User { user.DisplayName }");
                                    if (user.IsBackedUp)
                                    {
                                        // Filling the table here keeps later jobs of this
                                        // organization from capturing its users again.
                                        organizationToUsers[organization.Name][user.Name] = user.DisplayName.Trim().Replace(' ', '_');
                                    }
                                }

                                apiUrl = null;
                                if(users.Links.Next != null)
                                {
                                    apiUrl = users.Links.Next.Href;
                                }
                            }
                            while (apiUrl != null);
                        }
                    }

                    string backupRepositoryFile = Path.Combine(path, backupRepositoryFileName);

                    apiUrl = job.Links.BackupRepository.Href;
                    Logger.LogInfo($"Get backup repository { apiUrl }");

                    result = _plugin.GetBackupRepositoryAsText(apiUrl);

                    if (!String.IsNullOrEmpty(result))
                    {
                        using (StreamWriter file = new StreamWriter(backupRepositoryFile, true))
                        {
                            file.WriteLine(result.Replace("\r\n", ""));
                        }
                    }

                    string jobSessionFile = Path.Combine(path, jobSessionFileName);

                    apiUrl = job.Links.JobSessions.Href;
                    Logger.LogInfo($"Get job sessions { apiUrl }");

                    result = _plugin.GetJobSessionsAsText(job.Id);

                    if (!String.IsNullOrEmpty(result))
                    {
                        using (StreamWriter file = new StreamWriter(jobSessionFile, true))
                        {
                            file.WriteLine(result.Replace("\r\n", ""));
                        }

                        // A response such as {"results":[...]} is read through GetJobSessionsRsp,
                        // and a bare [...] array is read as a list; the test is a plain substring
                        // search over the whole text.
                        List<JobSession> jobSessions = result.Contains(results) ? _requestManager.ParseJson<GetJobSessionsRsp>(result).results : _requestManager.ParseJson<List<JobSession>>(result);

                        foreach(JobSession jobsSession in jobSessions)
                        {

                            Logger.LogInfo($"Job session { jobsSession.Id }");

                            apiUrl = jobsSession.Links.Log.Href;
                            // Each session's log pages go to a file named by the session id, one
                            // page per line.
                            string jobSessionLogFile = GetCaptureFilePath(path, jobsSession.Id);

                            do
                            {
                                Logger.LogInfo($"Get logs items { apiUrl }");

                                result = _plugin.GetLogsItemsAsText(apiUrl);

                                using (StreamWriter file = new StreamWriter(jobSessionLogFile, true))
                                {
                                    file.WriteLine(result.Replace("\r\n", ""));
                                }

                                LogItemResults logItemResults = _requestManager.ParseJson<LogItemResults>(result);

                                apiUrl = null;
                                // Pages are followed as in CollectBackupData; the parsed page is
                                // used only for its next link.
                                if(logItemResults.Links.Next != null)
                                {
                                    apiUrl = logItemResults.Links.Next.Href;
                                }
                            }
                            while (apiUrl != null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds BackupJob records from a capture folder with the same steps as
        /// CollectBackupData, reading lines instead of calling the API. The Nth job in job.txt is
        /// paired with the Nth line of the organization, repository and sessions files, so those
        /// files must hold exactly one line per job, in job order. Unlike the live path, running
        /// sessions are not skipped and the StartTime/EndTime window is not applied, so every
        /// captured session is built.
        /// </summary>
        public Dictionary<string, BackupJob> PlaybackCapture(string path, string apiVersion) 
        {
            string jobFile = Path.Combine(path, jobFileName);
            string result = String.Empty;

            Logger.LogInfo($"Reading the file { jobFile }");
            using (StreamReader file = new StreamReader(jobFile))
            {
                // Only the first line is read, since WriteCapture writes the whole jobs response
                // as one line.
                result = file.ReadLine();
            }

            Logger.LogInfo($"Extracting the list of jobs");
            List<Job> jobs = GetJobs(result, apiVersion);

            string organizationFile = Path.Combine(path, organizationFileName);
            string backupRepositoryFile = Path.Combine(path, backupRepositoryFileName);
            string jobSessionFile = Path.Combine(path, jobSessionFileName);

            string organizationResult = string.Empty;
            string backupRepositoryResult = string.Empty;
            string jobSessionResult = string.Empty;

            // The three readers stay open for the whole job loop, so each job advances every one
            // of them by exactly one line.
            using (StreamReader organizationStream = new StreamReader(organizationFile))
            {
                using (StreamReader backupRepositoryStream = new StreamReader(backupRepositoryFile))
                {
                    using (StreamReader jobSessionStream = new StreamReader(jobSessionFile))
                    {

                        foreach (Job job in jobs)
                        {
                            Logger.LogInfo($"Job { job.Id }" );
                            organizationResult = organizationStream.ReadLine();
                            Logger.LogInfo($"Reading the organization");
                            Organization organization = _requestManager.ParseJson<Organization>(organizationResult);

                            // Users come from the organization-named file written during capture,
                            // where each line is one page of users.
                            if (!organizationToUsers.ContainsKey(organization.Name))
                            {
                                Logger.LogInfo($"Organization is not in the dictionary { organization.Name }");
                                organizationToUsers[organization.Name] = new Dictionary<string, string>();

                                string organizationUsersFile = GetCaptureFilePath(path, organization.Name);

                                using (StreamReader organizationUsersStream = new StreamReader(organizationUsersFile))
                                {
                                    string organizationUsersResult = "";

                                    while ((organizationUsersResult = organizationUsersStream.ReadLine()) != null)
                                    {
                                        Logger.LogInfo($"Reading users");
                                        Users users = _requestManager.ParseJson<Users>(organizationUsersResult);
                                        Logger.LogInfo($"Done");

                                        Logger.LogInfo($"Adding users");

                                        AddUsers(users, organization.Name);

                                        Logger.LogInfo("Done");
                                    }
                                }
                            }

                            Logger.LogInfo($"Reading the backup repository");
                            backupRepositoryResult = backupRepositoryStream.ReadLine();
                            BackupRepository backupRepository = _requestManager.ParseJson<BackupRepository>(backupRepositoryResult);
                            Logger.LogInfo($"Done");

                            var jobMediaType = Constants.diskType;
                            var repositoryMediaType = Constants.diskType;

                            if (backupRepository.ObjectStorageId != null)
                            {
                                jobMediaType = Constants.cloudType;
                                repositoryMediaType = Constants.cloudType;
                            }

                            int? numberOfDaysRetention = null;

                            if (backupRepository.RetentionPeriodType == "Daily")
                            {
                                numberOfDaysRetention = backupRepository.DailyRetentionPeriod;
                            }

                            Logger.LogInfo($"Getting the job sessions");
                            jobSessionResult = jobSessionStream.ReadLine();
                            // Same wrapper-or-array choice as in WriteCapture.
                            List<JobSession> jobSessions = jobSessionResult.Contains(results) ? _requestManager.ParseJson<GetJobSessionsRsp>(jobSessionResult).results : _requestManager.ParseJson<List<JobSession>>(jobSessionResult);
                            Logger.LogInfo($"Done. Founded { jobSessions?.Count}");

                            foreach (JobSession jobSession in jobSessions)
                            {
                                Logger.LogInfo($"Job session { jobSession.Id }");

                                DateTime jobEndDateTime = TimeZoneInfo.ConvertTimeToUtc(jobSession.EndTime);

                                BackupJob backupJob = new BackupJob
                                {
                                    Key = jobSession.Id,
                                    Description = $"{job.Name}_{jobSession.Id}",
                                    ClientName = $"{job.Name}_{noClient}",
                                    TargetName = $"{job.Name}_{noClient}",
                                    GroupName = organization.Name,
                                };

                                // With Statistics null the lifted comparison is false, so the
                                // session counts as incremental and ByteCount gets null.
                                if (jobSession.Statistics?.ProcessedObjects > jobSession.Progress)
                                {
                                    backupJob.LevelName = fullLevelName;
                                }
                                else
                                {
                                    backupJob.LevelName = incrementalLevelName;
                                }

                                backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
                                backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;

                                backupJob.ProprietaryType = jobMediaType;
                                backupJob.CanonicalType = repositoryMediaType;
                                backupJob.PolicyName = job.Name;
                                backupJob.ScheduleName = job.Name;
                                backupJob.ByteCount = jobSession.Statistics?.TransferredDataBytes;
                                backupJob.StartDate = TimeZoneInfo.ConvertTimeToUtc(jobSession.CreationTime).ToSelrifenDate();
                                backupJob.GroupDate = backupJob.StartDate;
                                backupJob.GroupSession = jobSession.Id;
                                backupJob.JobDuration = jobEndDateTime.ToSelrifenDate() - backupJob.StartDate;
                                backupJob.GroupDuration = backupJob.JobDuration;

                                if (numberOfDaysRetention != null)
                                {
                                    backupJob.ExpirationDate = TimeZoneInfo.ConvertTimeToUtc(jobSession.CreationTime).AddDays(numberOfDaysRetention.Value).ToSelrifenDate();
                                }

                                // The log file is opened by session id; if a captured session has
                                // no log file, the StreamReader throws FileNotFoundException.
                                string jobSessionLogFile = GetCaptureFilePath(path, jobSession.Id);

                                using (StreamReader jobSessionLogFileStream = new StreamReader(jobSessionLogFile))
                                {
                                    while ((result = jobSessionLogFileStream.ReadLine()) != null)
                                    {
                                        Logger.LogInfo($"Getting the log items");
                                        LogItemResults logItemResults = _requestManager.ParseJson<LogItemResults>(result);

                                        foreach (LogItem logItem in logItemResults.Results)
                                        {
                                            // Passes this method's apiVersion where the live path
                                            // passes _apiVersion; either value selects the log
                                            // item format.
                                            ProcessLogItem(logItem, backupJob, organization, apiVersion);
                                        }
                                    }
                                }
                                _backupJobs[backupJob.Key] = backupJob;

                                if (jobEndDateTime > _latestCompletionDate)
                                {
                                    _latestCompletionDate = jobEndDateTime;
                                }
                            }
                        }
                    }
                }
            }

            return _backupJobs;
        }

        /// <summary>
        /// Builds a capture file path from a name taken from API data and rejects names that
        /// resolve outside the folder. With folder C:\cap, "orgA" resolves to C:\cap\orgA and
        /// passes, while "..\x" resolves to C:\x, fails the prefix check and throws
        /// InvalidOperationException. A separator is appended to the base so a sibling such as
        /// C:\capture is not taken as inside, and the comparison ignores case. The unresolved
        /// combination of the original arguments is returned.
        /// </summary>
        private static string GetCaptureFilePath(string path, string fileName)
        {
            // An empty or null path means the current directory.
            string basePath = Path.GetFullPath(String.IsNullOrEmpty(path) ? "." : path);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;

            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException($"The file name { fileName } resolves outside the capture folder");
            }

            return Path.Combine(path, fileName);
        }

        /// <summary>
        /// Version 8 wraps jobs in a response object with Results, while other versions return a
        /// bare array; the version passed must match the one the text came from.
        /// </summary>
        private List<Job> GetJobs(string resultText, string apiVersion)
        {
            if (apiVersion == Constants.version8)
            {
                return _requestManager.ParseJson<JobsResponse>(resultText).Results;
            }
            
            return _requestManager.ParseJson<List<Job>>(resultText);
        }

        /// <summary>
        /// Extracts a status and a message from one log item and hands them to
        /// ProcessLogItemCommon. For version 8 these are the item's Type and Message; for other
        /// versions they come from the statusMessage pattern's "status" and "message" groups in
        /// Title. A Title that does not match yields empty groups, so the status is "" and the item
        /// is treated as an error.
        /// </summary>
        private void ProcessLogItem(LogItem li, BackupJob parent, Organization organization, string apiVersion)
        {
            string status = string.Empty;
            string message = string.Empty;

            if (apiVersion == Constants.version8)
            {
                status = li.Type;
                message = li.Message;
            }
            else
            {
                Match match = Constants.statusMessage.Match(li?.Title);

                status = match?.Groups["status"].Value.Trim() ?? string.Empty;
                message = match?.Groups["message"].Value.Trim() ?? string.Empty;
            }

            ProcessLogItemCommon(li, parent, organization, status, message);
        }
        /// <summary>
        /// Records one log item as an event on the session job and, when a client and target can be
        /// read from the message, also as its own child BackupJob keyed by the log item id. The
        /// status decides both the error flag and which patterns are tried. Success messages try
        /// two client/target patterns; other messages try two failure patterns and then a stop
        /// pattern. Each pattern is tried only when the previous one failed.
        /// </summary>
        private void ProcessLogItemCommon(LogItem li, BackupJob parent, Organization organization, string status, string message) 
        {
            BackupEvent backupEvent = new BackupEvent();

            Logger.LogInfo($"LogItem { li.Id } - { status } - { message }");
            long date =  TimeZoneInfo.ConvertTimeToUtc(li.CreationTime).ToSelrifenDate();

            backupEvent.EventDate = date;
            backupEvent.MessageText = message;

            // Any status other than exactly "Success", including "", sets ErrorCount to 1 and the
            // file I/O error set.
            if(status != success)
            {
                backupEvent.ErrorCount = 1;
                backupEvent.ErrorSet = (long)ErrorSet.BACKUP_FILE_IO_ERROR.GetHashCode();
            }
            else
            {
                backupEvent.ErrorCount = 0;
                backupEvent.ErrorSet = 0;
            }

            // The same event object is also added to the child job below, so both jobs share it.
            parent.BackupEvent.Add(backupEvent);

            Logger.LogInfo($"Job session status is { status }");

            Match match = null;

            if (status == success)
            {
                match = Constants.backupClientTarget.Match(message);
                if (match == null || !match.Success)
                {
                    match = Constants.backupClientTarget1.Match(message);
                }
            }
            else
            {
                match = Constants.backupClientTargetNoSucceded.Match(message);
                if (match == null || !match.Success)
                {
                    match = Constants.backupClientTargetNoSucceded1.Match(message);
                }
                if (match == null || !match.Success)
                {
                    match = Constants.backupClientTargetStop.Match(message);
                }
            }

            if (match != null && match.Success)
            {
                Logger.LogInfo($"(match != null && match.Success)"); 
                // Spaces become underscores, as in AddUsers, and the organization table may then
                // swap a user key for its client name: a matched "user1" mapped to "User_One"
                // becomes "User_One".
                string client = match.Groups["client"].Value.Trim().Replace(' ', '_');
                Dictionary<string, string> organizationUsers;
                if(organizationToUsers.TryGetValue(organization.Name, out organizationUsers) && organizationUsers.ContainsKey(client))
                {
                    client = organizationUsers[client];
                }
                string target = match.Groups["target"].Value.Trim();

                // An unknown client triggers a second pass with the generic client and target
                // patterns, each overriding only when it matches, then cleanup and registration;
                // later items with the same name skip this step.
                if (!_clients.ContainsKey(client))
                {
                    match = Constants.backupClient.Match(message);

                    if (match != null && match.Success)
                    {
                        client = match.Groups["client"].Value.Trim().Replace(' ', '_');
                    }

                    match = Constants.backupTarget.Match(message);

                    if (match != null && match.Success)
                    {
                        target = match.Groups["target"].Value.Trim();
                    }

                    Logger.LogInfo($"ValidateClientAndTarget");
                    ValidateClientAndTarget(ref client, ref target);

                    Logger.LogInfo($"AddItemToClients");
                    // The target text, possibly extended with a team item, becomes the client
                    // type.
                    AddItemToClients(client, target);
                }

                // Child entry for this item: it copies grouping, level, types, policy, schedule
                // and expiration from the session, but takes its own client, target and start
                // time.
                BackupJob backupJob = new BackupJob();

                backupJob.Key = li.Id;
                backupJob.Description = parent.Description;

                backupJob.ClientName = client;
                backupJob.TargetName = target;

                backupJob.GroupName = parent.GroupName;
                backupJob.LevelName = parent.LevelName;
                backupJob.LevelCode = parent.LevelCode;
                backupJob.CanonicalLevel = parent.CanonicalLevel;
                backupJob.ProprietaryType = parent.ProprietaryType;
                backupJob.CanonicalType = parent.CanonicalType;
                backupJob.PolicyName = parent.PolicyName;
                backupJob.ScheduleName = parent.ScheduleName;

                backupJob.ExpirationDate = parent.ExpirationDate;
                // Per-item entries carry -1 bytes; only the session entry holds
                // TransferredDataBytes.
                backupJob.ByteCount = -1;

                backupJob.StartDate = date;
                backupJob.GroupDate = backupJob.StartDate;
                backupJob.GroupSession = parent.GroupSession;
                // Start comes from the item's creation time and duration runs to the item's end
                // time, both in ToSelrifenDate units.
                backupJob.JobDuration = TimeZoneInfo.ConvertTimeToUtc(li.EndTime).ToSelrifenDate() - backupJob.StartDate;
                backupJob.GroupDuration = backupJob.JobDuration;

                backupJob.BackupEvent.Add(backupEvent);

                // Successful items get a second, error-free event at start plus duration, which is
                // the item's UTC end time in the same units.
                if (status == success)
                {
                    backupEvent = new BackupEvent();

                    backupEvent.EventDate = backupJob.StartDate + backupJob.JobDuration;
                    backupEvent.MessageText = successComplete;
                    backupEvent.ErrorCount = 0;
                    backupEvent.ErrorSet = 0;

                    backupJob.BackupEvent.Add(backupEvent);
                }

                // Keyed by log item id, so a repeated id replaces the earlier child.
                _backupJobs[backupJob.Key] = backupJob;
            }
        }

        /// <summary>
        /// Cleans names read from log messages. A trailing "..." is cut, so "Marketing_Te..."
        /// becomes "Marketing_Te". For a "Team" target in any case, the first entry E of
        /// Constants.teamItems for which the client starts with E plus "_" is moved out of the
        /// client: client "E_Sales" becomes "Sales" and the target becomes "Team E". Only that
        /// first matching entry is applied.
        /// </summary>
        private void ValidateClientAndTarget(ref string client, ref string target)
        {
            if (client.EndsWith("..."))
            {
                client = client.Remove(client.Length-3);
            }

            if (target.Equals("Team", StringComparison.InvariantCultureIgnoreCase))
            {
                foreach (string item in Constants.teamItems)
                {
                    if (client.StartsWith(item + "_", StringComparison.InvariantCultureIgnoreCase))
                    {
                        target = target + " " + item;
                        client = client.Remove(0, item.Length + 1);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Latest UTC end time over the sessions stored by either build path on this instance; it
        /// is still the initial minimum value if no session was stored.
        /// </summary>
        public DateTime GetLatestCompletionDate()
        {
            return _latestCompletionDate;
        }

        /// <summary>
        /// Adds a client for each stored job whose client name is not yet known, then returns all
        /// clients. Session entries named "&lt;job&gt;_parent" become "Other" clients here,
        /// described by the job description, while other unknown names get the "User" type without
        /// the "M365" prefix used elsewhere. It reads _backupJobs at call time, so call it after
        /// the build methods.
        /// </summary>
        public List<Client> GetClients()
        {
            foreach (BackupJob backupJob in _backupJobs.Values) 
            {
                if (!_clients.ContainsKey(backupJob.ClientName))
                {
                    Client client = new Client();
                    client.ClientName = backupJob.ClientName;
                    client.ClientDescription = backupJob.Description;

                    if (!String.IsNullOrEmpty(client.ClientName) && client.ClientName.EndsWith("_" + noClient))
                    {
                        client.CanonicalClientType = "Other";
                        client.ProprietaryClientType = "Other";
                    }
                    else
                    {
                        client.CanonicalClientType = "Endpoint";
                        client.ProprietaryClientType = "User";
                    }

                    _clients.Add(backupJob.ClientName, client);
                }
            }           

            return _clients.Values.ToList();
        }

    }
}
