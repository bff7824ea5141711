/*
 * Turns JSON from a backup server's REST API into model classes through Newtonsoft attributes, and
 * turns the list of backup repositories into media pool and volume inventory records.
 * OccupancyDataCollector gets that list in one of three ways: a live typed GET through
 * RequestManager, or WriteCapture saving the raw JSON to a file that PlaybackCapture later reads
 * back. Live collection and playback both pass the parsed list to CollectData, which fills
 * dictionaries and lists the caller supplies. The constructor that takes credentials authenticates
 * at once, so requests made after it run on an authenticated RequestManager.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Link = VeeamO365.Link;
using VeeamO365.Entities;
using System.IO;

namespace VeeamO365
{
    //********************************************
    //******         VeeamO365                 ***
    //********************************************

    #region Master

    public class Link
    {
        /// <summary>
        /// Required.Always makes Newtonsoft throw during deserialization when href is missing or
        /// null inside a link object that is present; a parent whose link property is simply absent
        /// is not affected.
        /// </summary>
        [JsonProperty("href", Required = Required.Always)]
        public string Href { get; set; }
    }

    public class JobSessionLink
    {
        [JsonProperty("organization")]
        public Link Organization { get; set; }

        [JsonProperty("backupRepository")]
        public Link BackupRepository { get; set; }

        [JsonProperty("jobsessions")]
        public Link JobSessions { get; set; }

        [JsonProperty("selectedItems")]
        public Link SelectedItems { get; set; }

        [JsonProperty("excludedItems")]
        public Link ExcludedItems { get; set; }
    }

    public class Job
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("isEnabled")]
        public bool IsEnabled { get; set; }

        [JsonProperty("BackupType")]
        public string BackupType { get; set; }

        /// <summary>
        /// The initializer gives a non-null Links when the response has no _links key; an explicit
        /// JSON null would still overwrite it with null.
        /// </summary>
        [JsonProperty("_links")]
        public JobSessionLink Links { get; set; } = new JobSessionLink();
    }

    public class JobsResponse
    {
        [JsonProperty("offset")]
        public int Offset { get; set; }

        [JsonProperty("limit")]
        public int Limit { get; set; }

        [JsonProperty("_links")]
        public JobSessionLink Links { get; set; }

        [JsonProperty("results")]
        public List<Job> Results { get; set; }
    }

    public class LogLink
    {
        [JsonProperty("log")]
        public Link Log { get; set; }
    }

    public class SessionStatistics
    {
        [JsonProperty("transferredDataBytes")]
        public long TransferredDataBytes { get; set; }

        [JsonProperty("processedObjects")]
        public int ProcessedObjects { get; set; }
    }

    public class GetJobSessionsRsp
    {
        [JsonProperty("results")]
        public List<JobSession> results { get; set; }
    }

    public class JobSession
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// CreationTime and EndTime are non-nullable, so a missing key leaves DateTime.MinValue,
        /// while a JSON null here fails deserialization.
        /// </summary>
        [JsonProperty("creationTime")]
        public DateTime CreationTime { get; set; }

        [JsonProperty("endTime")]
        public DateTime EndTime { get; set; }

        [JsonProperty("progress")]
        public int Progress { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("statistics")]
        public SessionStatistics Statistics { get; set; }

        /// <summary>
        /// Defaults to an empty LogLink for sessions whose JSON omits _links, so Links.Log can be
        /// read without a null check on Links.
        /// </summary>
        [JsonProperty("_links")]
        public LogLink Links { get; set; } = new LogLink();
    }

    public class LogItem
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("usn")]
        public int usn { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("creationTime")]
        public DateTime CreationTime { get; set; }

        [JsonProperty("endTime")]
        public DateTime EndTime { get; set; }
    }

    public class LogItemResults
    {
        [JsonProperty("results")]
        public List<LogItem> Results { get; set; } = new List<LogItem>();

        /// <summary>
        /// Next comes from the _links.next object and stays null when the response has none, which
        /// gives callers a point to stop paging log items.
        /// </summary>
        [JsonProperty("_links")]
        public NextLink Links { get; set; } = new NextLink();
    }

    public class User
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("isBackedUp")]
        public bool IsBackedUp { get; set; }
    }

    public class NextLink
    {
        [JsonProperty("next")]
        public Link Next { get; set; }
    }

    public class Users
    {
        [JsonProperty("results")]
        public List<User> Results { get; set; } = new List<User>();

        /// <summary>
        /// Same paging shape as LogItemResults: a null Links.Next means the response carried no
        /// next page link.
        /// </summary>
        [JsonProperty("_links")]
        public NextLink Links { get; set; } = new NextLink();
    }

    public class UsersLink
    {
        [JsonProperty("users")]
        public Link Users { get; set; }
    }

    public class Organization
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("_links")]
        public UsersLink Links { get; set; } = new UsersLink();
    }

    public class BackupRepository
    {
        [JsonProperty("objectStorageId")]
        public string ObjectStorageId { get; set; }

        [JsonProperty("objectStorageCachePath")]
        public string ObjectStorageCachePath { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("capacityBytes")]
        public long CapacityBytes { get; set; }

        [JsonProperty("freeSpaceBytes")]
        public long FreeSpaceBytes { get; set; }

        [JsonProperty("retentionPeriodType")]
        public string RetentionPeriodType { get; set; }

        [JsonProperty("dailyRetentionPeriod")]
        public int DailyRetentionPeriod { get; set; }

        [JsonProperty("retentionFrequencyType")]
        public string RetentionFrequencyType { get; set; }
    }

    public class Site
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("url")]
        public string URL { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("isCloud")]
        public bool IsCloud { get; set; }
    }

    public class Group
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("locationType")]
        public string LocationType { get; set; }
    }

    public class Team
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("mail")]
        public string Mail { get; set; }
    }

    public class Folder
    {
        [JsonProperty("folders")]
        public string[] Folders { get; set; }
    }

    public class ItemResponse
    {
        [JsonProperty("offset")]
        public int Offset { get; set; }

        [JsonProperty("limit")]
        public int Limit { get; set; }

        [JsonProperty("_links")]
        public ItemLink Links { get; set; }

        [JsonProperty("results")]
        public List<Item> Results { get; set; }
    }

    public class ItemLink
    {
        [JsonProperty("self")]
        public Link Self { get; set; }
    }

    public class Item
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft keeps the site JSON as a JToken (a JObject for an object
        /// value) rather than binding it to the Site class.
        /// </summary>
        [JsonProperty("site")]
        public object SiteObject { get; set; }

        [JsonProperty("group")]
        public Group GroupProperties { get; set; }

        [JsonProperty("user")]
        public User UserProperties { get; set; }

        [JsonProperty("team")]
        public Team TeamProperties { get; set; }

        [JsonProperty("folders")]
        public Folder FoldersProperties { get; set; }
    }

    internal class Constants
    {
        public static string diskType = "Disk";
        public static string cloudType = "Cloud";

        //Versions
        public static string version5 = "v5";
        public static string version6 = "v6";
        public static string version7 = "v7";
        public static string version8 = "v8";

        //Backup types

        public const string backupTypeAllOrganization = "entireOrganization";
        public const string backupTypePartialOrganization = "partialOrganization";
        public const string backupTypeSelectedItems = "SelectedItems";

        //Item Types

        public const string itemSite = "Site";
        public const string itemGroup = "Group";
        public const string itemUser = "User";
        public const string itemTeam = "Team";
        public const string itemODFolders = "OneDriveFolders";

        //Types

        public const string proprietaryClientTypeStruct = "M365 {0}";
        public const string canonicalClientTypeDefault = "Endpoint";

        //Reglar expressions

        public static Regex backupClientTarget = new Regex(@"Processing (?<target>.*): (?<client>.*) \(", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Like backupClientTarget but needs no parenthesis, so client runs to the end of the line,
        /// and any "(...)" suffix is part of the client.
        /// </summary>
        public static Regex backupClientTarget1 = new Regex(@"Processing (?<target>.*): (?<client>.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// target is the first run of non-space characters, client is the lazy text up to "(", then
        /// a parenthesised part and the "completed/finished with warning/error: " phrase;
        /// "Processing Site user1 (x) completed with warning: msg" gives target "Site", client
        /// "user1 " with its trailing space, and warning "msg".
        /// </summary>
        public static Regex backupClientTargetNoSucceded = new Regex(@"Processing (?<target>\S+)(?:\s*(?<client>[^(]*?)\([^)]*\)[^\n]*)(?: (?:completed|finished) with (?:warning|error)): (?<warning>[^\n]*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Same as backupClientTargetNoSucceded without the parenthesised part: client is the
        /// shortest text before " completed with" or " finished with", and warning takes the rest
        /// of that line.
        /// </summary>
        public static Regex backupClientTargetNoSucceded1 = new Regex(@"Processing (?<target>\S+)(?:\s*(?<client>.*?))(?: (?:completed|finished) with (?:warning|error)): (?<warning>[^\n]*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// target stops at the first colon, and client lazily takes the rest of the input up to an
        /// optional "..", optional spaces and "was interrupted" at the end; without
        /// RegexOptions.Multiline, $ means the end of the input and not of each line.
        /// </summary>
        public static Regex backupClientTargetStop = new Regex(@"Processing (?<target>[^:]+): (?<client>.*?)(?:\.\.\s*was interrupted)?$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// The greedy group runs to the last ")" in the text, so client can include closing
        /// parentheses that come earlier.
        /// </summary>
        public static Regex backupClient = new Regex(@"name: (?<client>.*)\)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// target only takes word characters, so "Processing Mailbox: x" yields "Mailbox" without
        /// the colon.
        /// </summary>
        public static Regex backupTarget = new Regex(@"Processing (?<target>\w+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// status is greedy up to the last "] " in the line; "[Warning] text" gives status
        /// "Warning" and message "text".
        /// </summary>
        public static Regex statusMessage = new Regex(@"\[(?<status>.*)\] (?<message>.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Unanchored, so it matches the first "at " anywhere in the text, and date takes the rest
        /// of that line; CollectData only uses the result when DateTime.TryParse accepts it.
        /// </summary>
        public static Regex creationDate = new Regex(@"at (?<date>.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public static string[] teamItems = new string[] { "files", "posts" };
    }

    #endregion

    #region OccupancyDataCollector

    internal class OccupancyDataCollector
    {
        string _serverName;

        string _apiVersion = null;
        RequestManager _requestManager = null;

        /// <summary>
        /// Shared by WriteCapture and PlaybackCapture, so playback finds the file that capture
        /// wrote in the same directory.
        /// </summary>
        public static string backupRepositoryFileName = "backupRepository.txt";

        /// <summary>
        /// Neither authenticates nor sets _apiVersion; the version stays null and becomes an empty
        /// segment in the request paths built by the other methods.
        /// </summary>
        public OccupancyDataCollector(string serverName)
        {
            _serverName = serverName;

            _requestManager = new RequestManager(serverName);
        }

        /// <summary>
        /// The RequestManager gets every connection and grant setting; Authenticate runs before the
        /// constructor returns, so later requests follow it.
        /// </summary>
        public OccupancyDataCollector(string serverName, string userName, string password, string apiVersion, int apiPort,
                                      GrantType grantType, string refreshToken, string clientId, string assertion, string disableAntiforgeryToken)
        {
            _serverName = serverName;
            _apiVersion = apiVersion;

            _requestManager = new RequestManager(serverName, userName, password, apiVersion, apiPort, grantType, refreshToken, clientId, assertion, disableAntiforgeryToken);
            _requestManager.Authenticate();
        }

        /// <summary>
        /// Makes one pool per repository and at most one volume, changing the passed collections in
        /// place; a null repositories list makes the foreach throw NullReferenceException.
        /// </summary>
        private void CollectData(List<BackupRepository> repositories,
                                 ref Dictionary<string, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes)
        {
            foreach (BackupRepository repository in repositories)
            {
                string proprietaryType = Constants.diskType;
                string canonicalType = Constants.diskType;

                // Any non-null ObjectStorageId, the empty string included, marks the repository as
                // cloud; otherwise both types stay "Disk".
                if (repository.ObjectStorageId != null) // Cloud
                {
                    proprietaryType = Constants.cloudType;
                    canonicalType = Constants.cloudType;
                }

                // ByteCount is the used space, capacity minus free: 1000 capacity bytes and 250
                // free bytes give 750.
                MediaPoolInventoryRecord mediaPool = new MediaPoolInventoryRecord()
                {
                    ByteCount = repository.CapacityBytes - repository.FreeSpaceBytes,
                    Capacity = repository.CapacityBytes,
                    InventoryID = 1,
                    PoolName = repository.Name,
                    ProprietaryType = proprietaryType,
                    CanonicalType = canonicalType
                };

                // Keyed by repository Id, so a duplicate Id replaces the earlier pool and a null
                // Id makes the Dictionary indexer throw ArgumentNullException.
                mediaPools[repository.Id] = mediaPool;

                // Repositories with an empty local Path fall back to their object storage cache
                // path for the volume name.
                string path = string.IsNullOrEmpty(repository.Path) ? repository.ObjectStorageCachePath : repository.Path;

                // try convert the date to check it's valid
                Match m = Constants.creationDate.Match(repository.Description ?? string.Empty);

                // Stays null unless the description holds a date that TryParse accepts under the
                // current culture.
                long? date = null;

                if (m != null && m.Success && DateTime.TryParse(m.Groups["date"].Value.Trim(), out DateTime createDate))
                {
                    // A parsed value of kind Unspecified is treated as local time by
                    // ConvertTimeToUtc before being turned into the inventory date format.
                    date = TimeZoneInfo.ConvertTimeToUtc(createDate).ToSelrifenDate();
                }

                // With neither Path nor cache path, the repository yields a pool but no volume
                // record.
                if (!string.IsNullOrEmpty(path))
                {
                    volumes.Add(new MediaVolumeInventoryRecord()
                    {
                        ByteCount = mediaPool.ByteCount,
                        Capacity = mediaPool.Capacity,
                        CreationDate = date,
                        InventoryID = 1,
                        MediaServerName = _serverName,
                        PoolName = mediaPool.PoolName,
                        Status = 4,
                        VolumeName = path
                    });
                }
            }
        }

        /// <summary>
        /// Fetches the repository list from the configured API version and passes it through
        /// CollectData, the same path playback uses.
        /// </summary>
        public void CollectOccupancyData(ref Dictionary<string, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
            //Get - Veeam API Call
            string url = $"/{_apiVersion}/BackupRepositories";
            List<BackupRepository> data = _requestManager.ExecuteGetRequest<List<BackupRepository>>(url);

            CollectData(data, ref mediaPools, ref volumes);
        }

        /// <summary>
        /// Saves the raw repository JSON so PlaybackCapture can rebuild the same records later
        /// without a server.
        /// </summary>
        public void WriteCapture(string path)
        {
            string outputFile = System.IO.Path.Combine(path, backupRepositoryFileName);

            // Get - Veeam API Call
            string url = $"/{_apiVersion}/BackupRepositories";
            string resultJson = _requestManager.ExecuteGetRequest(url);

            // An empty or null response writes nothing, leaving any earlier capture file in place.
            if (!string.IsNullOrEmpty(resultJson))
            {
                using (StreamWriter writer = new StreamWriter(outputFile, false)) // Set append to false to overwrite existing file
                {
                    // CRLF pairs are removed so that, in the usual case, the JSON lands on the
                    // single line that PlaybackCapture reads back.
                    writer.WriteLine(resultJson.Replace("\r\n", ""));
                }
            }
        }

        /// <summary>
        /// Replays a file written by WriteCapture; volumes get this instance's _serverName as
        /// MediaServerName and not the name of the server that was captured.
        /// </summary>
        public void PlaybackCapture(string path, ref Dictionary<string, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
            string inputFile = System.IO.Path.Combine(path, backupRepositoryFileName);
            string json = string.Empty;

            // StreamReader throws FileNotFoundException when no capture exists in path.
            using (StreamReader reader = new StreamReader(inputFile))
            {
                // Only the first line is read, which matches the one line WriteCapture writes; an
                // empty file gives null here.
                json = reader.ReadLine();
            }

            // Parsing goes through the same RequestManager as live requests, so replayed data is
            // bound to BackupRepository just as a live response would be.
            List<BackupRepository> data = _requestManager.ParseJson<List<BackupRepository>>(json);

            CollectData(data, ref mediaPools, ref volumes);
        }
    }

    #endregion
}
