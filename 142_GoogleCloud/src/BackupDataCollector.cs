/*
 * Gathers backup history from Google Cloud for one or more service account key files and turns it
 * into BackupJob, Client and VMachine records. CollectBackupData lists the projects each key can
 * see, then runs the Kubernetes, Dataflow export, Cloud SQL, Spanner and Compute snapshot
 * collectors in turn. Each collector adds to the shared _backupJobs, _clients and _vmachines
 * dictionaries, so results from every key file and project pile up in one instance. Each of these
 * collectors filters by StartTimeMinusBackfill and EndTime, so both should be set before
 * collecting. WriteCapture saves raw Compute API pages as JSON lines in five files, and
 * PlaybackCapture rebuilds snapshot jobs from those files without calling Google Cloud.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Google.Apis.Compute.v1;
using Google.Apis.Compute.v1.Data;
using Google.Apis.CloudResourceManager.v1;
using Google.Apis.CloudResourceManager.v1.Data;
using Selrifen.ManagedAPI;
using System.Text.RegularExpressions;
using GoogleCloud;
using Newtonsoft.Json;
using Google.Apis.SQLAdmin.v1;
using Google.Apis.SQLAdmin.v1.Data;
using Google.Apis.Requests;
using Google.Apis.Spanner.v1;
using Google.Apis.Util;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Spanner.v1.Data;
using Google.Apis.Dataflow.v1b3;
using Google.Apis.Dataflow.v1b3.Data;
using Container = Google.Apis.Container.v1.Data;
using BackupforGKE = Google.Apis.BackupforGKE.v1.Data;
using ContainerService = Google.Apis.Container.v1.ContainerService;
using ProjectsResource = Google.Apis.CloudResourceManager.v1.ProjectsResource;
using SpannerProjectResource = Google.Apis.Spanner.v1.ProjectsResource;
using DataflowJobsResource = Google.Apis.Dataflow.v1b3.ProjectsResource;
using Google.Apis.Container.v1;
using Google.Apis.BackupforGKE.v1;

/// <summary>
/// GoogleCloud namespace
/// </summary>
namespace GoogleCloud
{
    /// <summary>
    /// GoogleCloud class to collect data from GCP
    /// </summary>
    class BackupDataCollector
    {
        /// <summary>
        /// _serviceAccountKey
        /// </summary>
        private string _serviceAccountKey;
        /// <summary>
        /// backup level
        /// </summary>
        public enum BackupLevel
        {
            /// <summary>
            /// Each member's value is the index of its entry in BackupLevels, so the enum and that
            /// list must keep the same order; BackupLevelNameMap builds its entries by indexing
            /// BackupLevels with these casts, and a reordering would pair a name with the wrong
            /// entry.
            /// </summary>
            LevelFull = 0,
            LevelCopy = 1,
            LevelIncremental = 2,
            LevelReplication = 3,
            LevelDifferential = 4,
            LevelUnknown = 5,
            LevelRestore = 6
        }

        /// <summary>
        /// backup levels
        /// </summary>
        private static readonly List<Level> BackupLevels = new List<Level>()
        {
            new Level {LevelCode = -1, LevelName = "full", CanonicalName = "Full"},
            new Level {LevelCode = -1, LevelName = "copy", CanonicalName = "Copy"},
            new Level {LevelCode = -1, LevelName = "incremental", CanonicalName = "Incremental"},
            new Level {LevelCode = -1, LevelName = "replication", CanonicalName = "Replication Write"},
            new Level {LevelCode = -1, LevelName = "differential", CanonicalName = "Differential"},
            new Level {LevelCode = -1, LevelName = "Unknown", CanonicalName = "Unknown"},
            new Level {LevelCode = -1, LevelName = "restore", CanonicalName = "Restore"}
        };

        /// <summary>
        /// backup level name map
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level>
        {
            { BackupLevels[(int)BackupLevel.LevelUnknown].LevelName, BackupLevels[(int)BackupLevel.LevelUnknown] },
            { BackupLevels[(int)BackupLevel.LevelFull].LevelName, BackupLevels[(int)BackupLevel.LevelFull] },
            { BackupLevels[(int)BackupLevel.LevelCopy].LevelName, BackupLevels[(int)BackupLevel.LevelCopy] },
            { BackupLevels[(int)BackupLevel.LevelDifferential].LevelName, BackupLevels[(int)BackupLevel.LevelDifferential] },
            { BackupLevels[(int)BackupLevel.LevelIncremental].LevelName, BackupLevels[(int)BackupLevel.LevelIncremental] },
            { BackupLevels[(int)BackupLevel.LevelReplication].LevelName, BackupLevels[(int)BackupLevel.LevelReplication] },
            { BackupLevels[(int)BackupLevel.LevelRestore].LevelName, BackupLevels[(int)BackupLevel.LevelRestore] }
        };

        /// <summary>
        /// zone file name
        /// </summary>
        public static string zoneFileName = "zone.txt";
        /// <summary>
        /// Names of the files that WriteCapture writes under its target folder and PlaybackCapture
        /// reads back from the same folder; zoneFileName belongs to the same set.
        /// </summary>
        public static string instanceFileName = "instance.txt";
        public static string snapshotFileName = "snapshot.txt";
        public static string diskFileName = "disk.txt";
        public static string policyFileName = "policy.txt";
        /// <summary>
        /// fullLevelName and incrementalLevelName are used as keys into BackupLevelNameMap, so each
        /// must equal a LevelName in BackupLevels exactly, case included; a mismatch makes the map
        /// lookup throw KeyNotFoundException while a snapshot job is being built.
        /// </summary>
        public static string fullLevelName = "full";
        public static string incrementalLevelName = "incremental";
        public static string replication = "replication";
        public static string Unknown = "Unknown";

        /// <summary>
        /// StartTimeMinusBackfill
        /// </summary>
        public DateTime StartTimeMinusBackfill { get; set; }

        /// <summary>
        /// EndTime
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Every collector writes here by BackupJob.Key, so a later job with the same key replaces
        /// an earlier one instead of adding a duplicate; CollectBackupData and PlaybackCapture both
        /// return this same dictionary.
        /// </summary>
        private Dictionary<string, BackupJob> _backupJobs;
        /// <summary>
        /// Newest snapshot creation time seen by CollectVM or PlaybackCapture; it starts at
        /// DateTime.MinValue so any real timestamp replaces it, and GetLatestCompletionDate weighs
        /// it against the jobs' start dates.
        /// </summary>
        private DateTime _latestCompletionDate;
        /// <summary>
        /// Projects for the key file being processed; CollectBackupData clears and refills it per
        /// key file before calling the Collect methods, and each of them iterates it, so they find
        /// nothing to do unless it was filled first.
        /// </summary>
        private List<Google.Apis.CloudResourceManager.v1.Data.Project> _projects;
        /// <summary>
        /// Clients keyed by client name. CollectVM and PlaybackCapture keep the first client seen
        /// for a name, while the mapper-based collectors and GetClients' assignments overwrite or
        /// add by name.
        /// </summary>
        private Dictionary<string, Client> _clients;
        /// <summary>
        /// Virtual machines keyed by the Compute instance id written as a string; only CollectVM
        /// fills it.
        /// </summary>
        private Dictionary<string, VMachine> _vmachines;
        /// <summary>
        /// Converts Cloud SQL, Spanner, Dataflow and Kubernetes API objects into BackupJob and
        /// Client records; callers drop any result that is null or has an empty key or client name.
        /// </summary>
        private GoogleToSelrifenMapper _mapper;

        /// <summary>
        /// BackupDataCollector constructor
        /// </summary>
        public BackupDataCollector()
        {
            // Starts with empty collections and leaves _serviceAccountKey unset, although
            // CollectBackupData and WriteCapture read that field to find their key files.
            _backupJobs = new Dictionary<string, BackupJob>();
            _latestCompletionDate = DateTime.MinValue.ToUniversalTime();
            _projects = new List<Google.Apis.CloudResourceManager.v1.Data.Project>();
            _clients = new Dictionary<string, Client>();
            _vmachines = new Dictionary<string, VMachine>();
            _mapper = new GoogleToSelrifenMapper();
        }

        /// <summary>
        /// BackupDataCollector constructor
        /// </summary>
        /// <param name="serviceAccountKey">service account key</param>
        public BackupDataCollector(string serviceAccountKey)
        {
            // Same initial state as the parameterless constructor, plus the key path that the
            // collection and capture methods later read.
            _backupJobs = new Dictionary<string, BackupJob>();
            _latestCompletionDate = DateTime.MinValue.ToUniversalTime();
            _projects = new List<Google.Apis.CloudResourceManager.v1.Data.Project>();
            _clients = new Dictionary<string, Client>();
            _vmachines = new Dictionary<string, VMachine>();
            _mapper = new GoogleToSelrifenMapper();

            // assign service account key
            _serviceAccountKey = serviceAccountKey;

            // read the project
            string[] serviceAccountKeyFiles = new string[] { _serviceAccountKey };

            // The key path may be a single JSON key file or a folder; for a folder every *.json
            // file directly inside it is used.
            if (System.IO.Directory.Exists(_serviceAccountKey))
            {
                serviceAccountKeyFiles = System.IO.Directory.GetFiles(_serviceAccountKey, "*.json");
            }

            // get list of projects
            var crmService = new CloudResourceManagerService(new Google.Apis.Services.BaseClientService.Initializer
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(serviceAccountKeyFiles[0]),
            });

            // The project listing here uses only the first key file, even when the folder holds
            // several.
            var listReq = crmService.Projects.List();

            ListProjectsResponse response;
            do
            {
                response = listReq.Execute();
                if (response.Projects != null)
                {
                    listReq.PageToken = response.NextPageToken;
                }
            } while (response.NextPageToken != null);
        }

        /// <summary>
        /// Collects Compute Engine snapshots as BackupJobs for every project in _projects, plus a
        /// Client and a VMachine per instance. Per project it pages through zones, then through the
        /// instances of each zone to build the disk-to-instance map, then through all snapshots of
        /// the project. Each kept snapshot costs one Disks.Get call and, when auto-created, one
        /// ResourcePolicies.Get per matching attached policy.
        /// </summary>
        private void CollectVM(string keyFile)
        {
            var service = new ComputeService(new Google.Apis.Services.BaseClientService.Initializer
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(keyFile),
            });

            // Zones, instances, the disk map and snapshots are handled project by project, while
            // _clients, _vmachines and _backupJobs persist across projects and key files.
            foreach (var p in _projects)
            {
                List<Zone> zones = new List<Zone>();

                // get list of zones
                Logger.LogInfo("Collecting Zones...");
                // Zones are listed in full first because the instance listing below needs a zone
                // name for every call.
                var zonesReq = service.Zones.List(p.ProjectId);
                ZoneList zonesRes;
                do
                {
                    zonesRes = zonesReq.Execute();
                    if (zonesRes.Items != null)
                    {
                        zones.AddRange(zonesRes.Items);
                    }
                    zonesReq.PageToken = zonesRes.NextPageToken;
                } while (zonesRes.NextPageToken != null);

                // iterate through each zone getting instances and related disk images
                Logger.LogDomInfo("Collecting VM Instances...");
                // Maps a disk resource name to its instance name. The map is shared across all zones
                // of the project, so a disk name seen again later points to the instance seen
                // last.
                Dictionary<string, string> diskMap = new Dictionary<string, string>();
                foreach (var zone in zones)
                {
                    string zoneName = zone.Name;
                    var instancesReq = service.Instances.List(p.ProjectId, zoneName);
                    InstanceList instancesRes;
                    do
                    {
                        instancesRes = instancesReq.Execute();
                        if (instancesRes.Items != null)
                        {
                            foreach (var item in instancesRes.Items)
                            {
                                // The numeric instance id becomes the VMachine key and the
                                // client's Vm_Uuid.
                                var id = item.Id.ToString();
                                // Clients are keyed by instance name, so when the same name turns
                                // up in another zone or project the first instance seen keeps the
                                // client record, including its zone description and Vm_Uuid.
                                if (!_clients.ContainsKey(item.Name))
                                {
                                    Client c = new Client();
                                    c.ClientName = item.Name;
                                    c.ClientDescription = zoneName;
                                    // When the MachineType URL matches the pattern only its
                                    // machineType group is kept as the client OS; otherwise the
                                    // whole MachineType string is stored.
                                    Match m = Constants.MachineType.Match(item.MachineType);
                                    if ((m != null) && (m.Success))
                                    {
                                        c.ClientOs = m.Groups["machineType"].Value.Trim();
                                    }
                                    else
                                    {
                                        c.ClientOs = item.MachineType;
                                    }
                                    c.Vm_Uuid = id;
                                    _clients.Add(item.Name, c);
                                }

                                // VMachines are keyed by instance id, so two instances that share
                                // a name in different zones still get one machine each, even
                                // though they share a single client.
                                if (!_vmachines.ContainsKey(id))
                                {
                                    VMachine v = new VMachine();
                                    v.VMKey = id;
                                    v.UUID = id;
                                    v.InstanceUUID = id;
                                    // Null when the instance has no network interfaces, through
                                    // the null-conditional operators, rather than throwing.
                                    v.PrimaryIPAddress = item.NetworkInterfaces?.FirstOrDefault()?.NetworkIP;
                                    v.VMName = item.Name;
                                    _vmachines.Add(id, v);
                                }
                                // create disk to instance mapping
                                foreach (var disk in item.Disks)
                                {
                                    // The key is the last path segment of the disk source, or of
                                    // the device name when there is no source; for example a
                                    // source ending in /disks/data-1 maps data-1 to this instance.
                                    // Snapshots later resolve their client through this key.
                                    diskMap[(disk.Source ?? disk.DeviceName).Split('/').Last()] = item.Name;
                                }
                            }
                            instancesReq.PageToken = instancesRes.NextPageToken;
                        }
                    } while (instancesRes.NextPageToken != null);
                }

                // get snapshots for project, which have a zone and disk source
                Logger.LogDomInfo("Collecting VM Snapshots...");
                // Snapshots are listed per project, not per zone; the zone and disk of each come
                // from its SourceDisk.
                var snpReq = service.Snapshots.List(p.ProjectId);
                SnapshotList snpRes;
                do
                {
                    snpRes = snpReq.Execute();
                    if (snpRes.Items != null)
                    {
                        foreach (var item in snpRes.Items)
                        {
                            // DateTime.Parse turns the offset-bearing creation timestamp into
                            // local time, and that local value is the one compared with the
                            // window, stored as StartDate and used for expiry.
                            var ts = DateTime.Parse(item.CreationTimestamp);
                            // Only snapshots created inside StartTimeMinusBackfill to EndTime,
                            // both bounds included, are kept, and snapshots still in the UPLOADING
                            // state are skipped.
                            if (ts < StartTimeMinusBackfill || ts > EndTime) continue;
                            if (item.Status == "UPLOADING") continue;

                            // A snapshot whose SourceDisk does not match the zone and disk pattern
                            // produces no job and no disk call.
                            Match m = Constants.ZoneDisk.Match(item.SourceDisk);
                            if ((m != null) && (m.Success))
                            {
                                var zone = m.Groups["Zone"].Value.Trim();
                                var disk = m.Groups["Disk"].Value.Trim();

                                // get disk
                                var diskReq = service.Disks.Get(p.ProjectId, zone, disk);
                                // One Disks.Get call per kept snapshot; the disk supplies the name
                                // used for the client lookup and the resource policies read for
                                // automated snapshots.
                                var diskRes = diskReq.Execute();

                                // create new BackupJob
                                BackupJob bj = new BackupJob();
                                // The snapshot id is the job key, so collecting the same snapshot
                                // again overwrites its job rather than adding a second one.
                                bj.Key = item.Id.ToString();
                                // Without a description the job is labelled name, underscore, id;
                                // for example snapshot snap-a with id 123 gives snap-a_123.
                                bj.Description = (item.Description != null) ? item.Description : item.Name + "_" + item.Id.ToString();
                                // The disk's resource name is looked up among the instances'
                                // attached disk names. When no instance claims it, the disk name itself
                                // becomes the client name.
                                bj.ClientName = (diskMap.ContainsKey(diskRes.Name)) ? diskMap[diskRes.Name] : diskRes.Name;
                                bj.TargetName = diskRes.Name;
                                // The first storage location is used as the group name when there
                                // is one; otherwise the zone parsed from SourceDisk is used.
                                bj.GroupName = (item.StorageLocations.Count > 0) ? item.StorageLocations[0] : zone;
                                bj.ProprietaryType = Constants.vmName;
                                // CanonicalType holds the project's display name here, while
                                // PlaybackCapture stores Constants.canonicalType instead.
                                bj.CanonicalType = p.Name;
                                bj.ByteCount = item.StorageBytes;
                                // GroupDate and GroupSession repeat the start date and the key, so
                                // each snapshot forms a group of its own.
                                bj.StartDate = SelrifenUtils.ToSelrifenDate(ts);
                                bj.GroupDate = bj.StartDate;
                                bj.GroupSession = bj.Key;
                                BackupEvent be;
                                // A snapshot counts as manual when AutoCreated is null or false:
                                // manual ones are full backups whose expiry is DateTime.MaxValue,
                                // while auto-created ones are incremental and take their schedule
                                // and expiry from the disk's policies.
                                if (item.AutoCreated == null || !item.AutoCreated.Value)
                                {
                                    // manual snapshot
                                    bj.LevelName = fullLevelName;
                                    bj.ExpirationDate = SelrifenUtils.ToSelrifenDate(DateTime.MaxValue);
                                    bj.PolicyName = "Manual";
                                    bj.ScheduleName = "Manual";
                                }
                                else
                                {
                                    // scheduled snapshot
                                    bj.LevelName = incrementalLevelName;
                                    bj.PolicyName = "Automated";
                                    bj.ScheduleName = "Automated";

                                    // policy is dependent on whether there are policies in the disk before considering the region in the source
                                    foreach (var resource in diskRes.ResourcePolicies)
                                    {
                                        // Each attached policy URL that matches the region and
                                        // policy pattern is fetched; with several matches the last
                                        // one processed sets ScheduleName and, when it has a
                                        // retention, ExpirationDate.
                                        m = Constants.RegionResourcePolicy.Match(resource);
                                        if ((m != null) && (m.Success))
                                        {
                                            var region = m.Groups["Region"].Value.Trim();
                                            var resourcePolicy = m.Groups["ResourcePolicy"].Value.Trim();
                                            var resourcePolReq = service.ResourcePolicies.Get(p.ProjectId, region, resourcePolicy);
                                            var resourcePolRes = resourcePolReq.Execute();
                                            // Expiry is creation time plus MaxRetentionDays; for
                                            // example a snapshot taken at noon with a retention of
                                            // 7 expires at noon seven days later. With no
                                            // retention, or no matching policy, ExpirationDate
                                            // stays unset.
                                            var retentionCountDays = resourcePolRes.SnapshotSchedulePolicy.RetentionPolicy.MaxRetentionDays;
                                            bj.ScheduleName = resourcePolicy;
                                            if (retentionCountDays != null)
                                            {
                                                bj.ExpirationDate = SelrifenUtils.ToSelrifenDate(ts.AddDays((int)retentionCountDays));
                                            }
                                        }
                                    }
                                }

                                // Both values come from the BackupLevels entry for the level name;
                                // every entry there has LevelCode -1, so each snapshot job gets -1
                                // as its level code.
                                bj.LevelCode = BackupLevelNameMap[bj.LevelName].LevelCode;
                                bj.CanonicalLevel = BackupLevelNameMap[bj.LevelName].CanonicalName;

                                // backup event
                                be = new BackupEvent();
                                be.ErrorCount = 0;
                                be.ErrorSet = 0;
                                // Only READY counts as success; any other status that passed the
                                // UPLOADING filter, such as CREATING or FAILED, is recorded with
                                // ErrorCount 1 and the default error text.
                                if (item.Status == "READY")
                                {
                                    be.MessageText = Constants.successComplete;
                                }
                                else
                                {
                                    be.ErrorCount = 1;
                                    be.ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR.GetHashCode();
                                    be.MessageText = Constants.DefaultError;
                                }
                                // The event is dated at the snapshot's start date, the only time
                                // this method records for a snapshot.
                                be.EventDate = bj.StartDate;
                                bj.BackupEvent.Add(be);

                                // insert into container
                                _backupJobs[bj.Key] = bj;

                                // Keeps the newest creation time among the kept snapshots for
                                // GetLatestCompletionDate.
                                if (ts > _latestCompletionDate) { _latestCompletionDate = ts; }

                            }
                        }
                        snpReq.PageToken = snpRes.NextPageToken;
                    }
                } while (snpRes.NextPageToken != null);
            }
        }

        /// <summary>
        /// Collects Cloud SQL instances as clients and their backup runs as jobs for every project
        /// in _projects, handing both conversions to _mapper.
        /// </summary>
        private void CollectCloudSQL(string keyFile)
        {
            var service = new SQLAdminService(new Google.Apis.Services.BaseClientService.Initializer
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(keyFile),
            });

            foreach (var p in _projects)
            {
                Logger.LogDomInfo("Collecting Cloud SQL Instances for the project: " + p.ProjectId + "...");

                Dictionary<string, DatabaseInstance> cloudSQLMap = new Dictionary<string, DatabaseInstance>();
                var instancesReq = service.Instances.List(p.ProjectId);
                InstancesListResponse instancesRes;
                do
                {
                    instancesRes = instancesReq.Execute();
                    if (!(instancesRes?.Items?.Any() ?? false)) continue;
                    foreach (var item in instancesRes.Items)
                    {
                        // Clients are stored by name, so a later instance mapped to the same name
                        // replaces the earlier one.
                        Client client = _mapper.MapCloudSqlInstanceToBackupClient(item, p.ProjectId);
                        if (!String.IsNullOrEmpty(client?.ClientName)) _clients[client.ClientName] = client;
                        cloudSQLMap[item.Name] = item;
                    }
                    instancesReq.PageToken = instancesRes.NextPageToken;
                } while (instancesRes.NextPageToken != null);

                Logger.LogDomInfo("Collecting Cloud SQL Backup Jobs for the project: " + p.ProjectId + "...");

                // use hyphen (-) for the SQL instance name to aggregate all backup jobs within a project
                var runsReq = service.BackupRuns.List(p.ProjectId, "-");
                BackupRunsListResponse runsRes;
                do
                {
                    runsRes = runsReq.Execute();
                    if (!(runsRes?.Items?.Any() ?? false)) continue;
                    // Keeps runs whose span overlaps the window: ended at or after
                    // StartTimeMinusBackfill and started at or before EndTime, so a run that began
                    // before the window but ended inside it is kept.
                    var items = runsRes.Items
                        .Where(x => x.EndTime.ToDotNetDate() >= StartTimeMinusBackfill && x.StartTime.ToDotNetDate() <= EndTime)
                        .ToList();
                    foreach (var item in items)
                    {
                        // A null mapping result or an empty key drops the run; otherwise it
                        // overwrites any job already stored under that key.
                        BackupJob job = _mapper.MapCloudSqlBackupRunToBackupJob(item, p.ProjectId);
                        if (!String.IsNullOrEmpty(job?.Key)) _backupJobs[job.Key] = job;
                        // BackupJob mapping for the item
                    }
                    runsReq.PageToken = runsRes.NextPageToken;
                } while (runsRes.NextPageToken != null);


            }
        }

        /// <summary>
        /// Collects Spanner backup and restore operations as jobs and Spanner databases as clients.
        /// Per project it lists instances, then for each instance its databases, its finished
        /// backup operations and its finished restore operations, with the time window applied by
        /// the API filter.
        /// </summary>
        private void CollectSpannerRegular(string keyFile)
        {
            var service = new SpannerService(new Google.Apis.Services.BaseClientService.Initializer
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(keyFile),
            });

            foreach (var p in _projects)
            {
                List<Google.Apis.Spanner.v1.Data.Instance> instances = new List<Google.Apis.Spanner.v1.Data.Instance>();

                // Get a list of instances within the project.
                Logger.LogDomInfo("Collecting Spanner Instances for the project: " + p.ProjectId + "...");
                // Instances are addressed by a projects/ prefix followed by the project id.
                var instancesReq = service.Projects.Instances.List("projects/" + p.ProjectId);
                ListInstancesResponse instancesRes = new ListInstancesResponse();
                do
                {
                    // A failed instance listing is logged as a warning instead of leaving the
                    // method, so the other steps for the project still run.
                    try
                    {
                        instancesRes = instancesReq.Execute();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomWarn("Spanner get instances API issue for the project: " + p.ProjectId + ". " + ex.Message);
                    }
                    if (!(instancesRes?.Instances?.Any() ?? false)) continue;
                    instances.AddRange(instancesRes.Instances);
                    instancesReq.PageToken = instancesRes.NextPageToken;
                } while (instancesRes.NextPageToken != null);

                // iterate through each instance getting databases
                Logger.LogDomInfo("Collecting databases and backup jobs for each Spanner Instance...");
                // Databases of all instances in the project collect here and are mapped to clients
                // only after every instance has been processed.
                List<Google.Apis.Spanner.v1.Data.Database> databaseList = new List<Google.Apis.Spanner.v1.Data.Database>();

                // Each instance needs three paged listings of its own: databases, backup
                // operations and restore operations.
                foreach (var instance in instances)
                {
                    // get databases
                    var databasesReq = service.Projects.Instances.Databases.List("projects/" + p.ProjectId + "/instances/" + instance.DisplayName);
                    ListDatabasesResponse databasesRes;
                    do
                    {
                        databasesRes = databasesReq.Execute();
                        if (!(databasesRes?.Databases?.Any() ?? false)) continue;
                        databaseList.AddRange(databasesRes.Databases);
                        databasesReq.PageToken = databasesRes.NextPageToken;

                    } while (databasesRes.NextPageToken != null);

                    // get completed backup jobs and filter for incomplete and not in backfill range
                    // note that if a backup job was created prior to say the earliest start date and only completed within range we should capture it. A previous run would have captured a job that started within
                    var backupJobsReq = service.Projects.Instances.BackupOperations.List("projects/" + p.ProjectId + "/instances/" + instance.DisplayName);
                    // The API filter keeps only finished CreateBackup operations whose progress
                    // ended after StartTimeMinusBackfill and started before EndTime, both bounds
                    // exclusive and written in the yyyy-MM-ddTHH:mm:ssZ pattern; an operation that
                    // started before the window but ended inside it matches.
                    backupJobsReq.Filter = "(metadata.@type=type.googleapis.com/google.spanner.admin.database.v1.CreateBackupMetadata) AND (done=true) AND (metadata.progress.endTime > \"" + StartTimeMinusBackfill.ToString("yyyy-MM-ddTHH:mm:ssZ") +
                    "\") AND (metadata.progress.startTime < \"" + EndTime.ToString("yyyy-MM-ddTHH:mm:ssZ") + "\")";
                    ListBackupOperationsResponse backupJobsRes;
                    do
                    {
                        backupJobsRes = backupJobsReq.Execute();
                        if (!(backupJobsRes?.Operations?.Any() ?? false)) continue;
                        Logger.LogInfo("Mapping Spanner backup jobs for instance " + instance.DisplayName + "...");

                        foreach (var backupJob in backupJobsRes.Operations)
                        {
                            // The mapper receives the operation together with its instance; a null
                            // result or empty key is dropped.
                            BackupJob job = _mapper.MapSpannerOperationToBackupJob(backupJob, instance);
                            if (!String.IsNullOrEmpty(job?.Key)) _backupJobs[job.Key] = job;
                        }

                        backupJobsReq.PageToken = backupJobsRes.NextPageToken;
                    } while (backupJobsRes.NextPageToken != null);

                    // get restored backup jobs and filter for incomplete and not in backfill range - capture backup jobs for restores
                    var restoredBackupJobsReq = service.Projects.Instances.DatabaseOperations.List("projects/" + p.ProjectId + "/instances/" + instance.DisplayName);
                    // Same window as the backup listing, applied to finished RestoreDatabase
                    // operations, which the mapper turns into restore jobs.
                    restoredBackupJobsReq.Filter = "(metadata.@type=type.googleapis.com/google.spanner.admin.database.v1.RestoreDatabaseMetadata) AND (done=true) AND (metadata.progress.endTime > \"" + StartTimeMinusBackfill.ToString("yyyy-MM-ddTHH:mm:ssZ") +
                    "\") AND (metadata.progress.startTime < \"" + EndTime.ToString("yyyy-MM-ddTHH:mm:ssZ") + "\")";
                    ListDatabaseOperationsResponse restoredBackupJobsRes;
                    do
                    {
                        restoredBackupJobsRes = restoredBackupJobsReq.Execute();
                        if (!(restoredBackupJobsRes?.Operations?.Any() ?? false)) continue;
                        Logger.LogInfo("Mapping Spanner restore jobs for instance " + instance.DisplayName + "...");
                        foreach (var resBackupJob in restoredBackupJobsRes.Operations)
                        {
                            BackupJob job = _mapper.MapSpannerRestoreOperationToBackupJob(resBackupJob, instance);
                            if (!String.IsNullOrEmpty(job?.Key)) _backupJobs[job.Key] = job;
                        }

                        restoredBackupJobsReq.PageToken = restoredBackupJobsRes.NextPageToken;
                    } while (restoredBackupJobsRes.NextPageToken != null);
                }

                // insert client data
                Logger.LogInfo("Mapping Spanner backup clients...");
                // Each database becomes a client; a later database mapped to the same client name
                // replaces the earlier one.
                foreach (var db in databaseList)
                {
                    Client client = _mapper.MapSpannerInstanceToBackupClient(db);
                    if (!String.IsNullOrEmpty(client?.ClientName)) _clients[client.ClientName] = client;
                }

            }
        }
        /// <summary>
        /// Collects Dataflow jobs that export Spanner data to buckets. The aggregated listing
        /// returns terminated jobs across all locations of the project, which are then filtered by
        /// time in memory. Each remaining job needs a Get with the description view and a
        /// GetMetrics call, and the mapper turns that pair into a BackupJob.
        /// </summary>
        private void CollectSpannerToBucketsExports(string keyFile)
        {
            var service = new DataflowService(new Google.Apis.Services.BaseClientService.Initializer
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(keyFile),
            });

            foreach (var p in _projects)
            {
                List<Job> jobs = new List<Job>();
                Logger.LogDomInfo("Collecting Dataflow Spanner jobs for the project: " + p.ProjectId + "...");
                var jobsReq = service.Projects.Jobs.Aggregated(p.ProjectId);
                // Only jobs in a terminated state are requested, so running jobs are never mapped.
                jobsReq.Filter = DataflowJobsResource.JobsResource.AggregatedRequest.FilterEnum.TERMINATED;
                ListJobsResponse jobsRes = new ListJobsResponse();
                do
                {
                    try
                    {
                        jobsRes = jobsReq.Execute();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomWarn("Dataflow Spanner get jobs API issue for the project: " + p.ProjectId + ". " + ex.Message);
                    }
                    if (!(jobsRes?.Jobs?.Any() ?? false)) continue;
                    jobs.AddRange(jobsRes.Jobs);
                    jobsReq.PageToken = jobsRes.NextPageToken;
                } while (jobsRes.NextPageToken != null);

                // filter jobs by completion and created date time
                jobs = jobs.Where(x => x.CurrentStateTime.ToDotNetDate() >= StartTimeMinusBackfill && x.CreateTime.ToDotNetDate() <= EndTime).ToList();

                // have to get the details of the job to know if it was a spanner to bucket export since that info is not in the flattened jobs response, and get metrics
                Logger.LogDomInfo("Collecting Dataflow Spanner job details...");
                // Jobs here passed the in-memory filter: last state change at or after
                // StartTimeMinusBackfill and created at or before EndTime. Each costs two more
                // calls using its own location and id, and an exception from either call leaves
                // this method, so CollectBackupData logs it and the remaining jobs are not
                // collected.
                foreach (var j in jobs)
                {
                    var jobReq = service.Projects.Locations.Jobs.Get(p.ProjectId, j.Location, j.Id);
                    jobReq.View = DataflowJobsResource.LocationsResource.JobsResource.GetRequest.ViewEnum.JOBVIEWDESCRIPTION;
                    var job = jobReq.Execute();
                    // Jobs whose details or id come back null, or whose metrics are null, produce
                    // no backup job.
                    if (job is null) continue;
                    if (job.Id is null) continue;

                    // get job metrics
                    var metricsReq = service.Projects.Locations.Jobs.GetMetrics(p.ProjectId, j.Location, j.Id);
                    var metrics = metricsReq.Execute();
                    if (metrics is null) continue;

                    // map dataflow job to backup job
                    BackupJob job1 = _mapper.MapDataFlowJobToBackupJob(job, metrics);

                    // insert into container
                    if (!String.IsNullOrEmpty(job1?.Key)) _backupJobs[job1.Key] = job1;
                }
            }
        }
        /// <summary>
        /// Collects Backup for GKE backups as jobs and GKE clusters as clients for every project in
        /// _projects. Backups are queried only for projects whose cluster listing returned at least
        /// one cluster; a failed listing is logged and treated as having none.
        /// </summary>
        private void CollectKubernetes(string keyFile)
        {
            var service = new ContainerService(new Google.Apis.Services.BaseClientService.Initializer
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(keyFile),
            });

            foreach (var p in _projects)
            {
                List<Container.Cluster> clusters = new List<Container.Cluster>();

                Logger.LogDomInfo("Collecting Kubernetes Clusters for the project: " + p.ProjectId + "...");

                // -- passed in a "-" character to aggregate the project  
                var clustersReq = service.Projects.Locations.Clusters.List("projects/" + p.ProjectId + "/locations/-");
                Container.ListClustersResponse clustersRes = new Container.ListClustersResponse();
                try
                {
                    clustersRes = clustersReq.Execute();
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn("Kubernetes get clusters API issue for the project: " + p.ProjectId + ". " + ex.Message);
                }

                // A project without clusters, or whose cluster listing failed, gets neither backup
                // jobs nor cluster clients.
                if (clustersRes?.Clusters?.Any() ?? false)
                {
                    clusters.AddRange(clustersRes.Clusters);

                    Logger.LogDomInfo("Collecting backup jobs for Kubernetes clusters...");

                    // -- passed in "-" for the backup items
                    BackupforGKE.ListBackupsResponse backupJobsRes;
                    // Backups are read through the separate Backup for GKE API, which gets its own
                    // client built from the same key file.
                    var serviceBk = new BackupforGKEService(new Google.Apis.Services.BaseClientService.Initializer
                    {
                        HttpClientInitializer = Utility.GetCredentialExplicit(keyFile),
                    });
                    // The two wildcards cover every location and every backup plan of the project
                    // in one listing.
                    var backupJobsReq = serviceBk.Projects.Locations.BackupPlans.Backups.List("projects/" + p.ProjectId + "/locations/-/backupPlans/-");
                    // The API filter keeps backups completed after StartTimeMinusBackfill and
                    // created before EndTime whose state is either the successful or the failed
                    // constant, so backups in any other state are left out.
                    backupJobsReq.Filter = "(completeTime > \"" + StartTimeMinusBackfill.ToString("yyyy-MM-ddTHH:mm:ssZ") +
                        "\") AND (createTime < \"" + EndTime.ToString("yyyy-MM-ddTHH:mm:ssZ") + "\") AND (state = \"" + Constants.KubernetesSuccessfulStatus + "\" OR state = \"" +
                        Constants.KubernetesFailedStatus + "\")";
                    do
                    {
                        backupJobsRes = backupJobsReq.Execute();
                        if (!(backupJobsRes?.Backups?.Any() ?? false)) continue;

                        foreach (var backupJob in backupJobsRes.Backups)
                        {
                            // Each backup becomes a job under the key the mapper chooses; a null
                            // result or empty key drops it.
                            BackupJob job = _mapper.MapKubernetesBackupToBackupJob(backupJob, p.ProjectId);
                            if (!String.IsNullOrEmpty(job?.Key)) _backupJobs[job.Key] = job;
                        }

                        backupJobsReq.PageToken = backupJobsRes.NextPageToken;
                    } while (backupJobsRes.NextPageToken != null);

                    Logger.LogInfo("Mapping Kubernetes backup clients...");
                    foreach (var cl in clusters)
                    {
                        Client client = _mapper.MapKubernetesClusterToBackupClient(cl, p.ProjectId);
                        if (!String.IsNullOrEmpty(client?.ClientName)) _clients[client.ClientName] = client;
                    }

                }

            }
        }


        /// <summary>
        /// Collect backup data from GCP
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, BackupJob> CollectBackupData()
        {
            // iterate through whole directory or single file
            string[] serviceAccountKeyFiles = new string[] { _serviceAccountKey };

            // A folder yields all of its *.json files; any other path is taken as one key file.
            if (System.IO.Directory.Exists(_serviceAccountKey))
            {
                serviceAccountKeyFiles = System.IO.Directory.GetFiles(_serviceAccountKey, "*.json");
            }

            // Each key file is processed fully before the next one; _projects is reset per file
            // while jobs, clients and machines keep piling up across files.
            foreach (var f in serviceAccountKeyFiles)
            {
                // Clearing keeps a key file's collectors limited to the projects that key itself
                // can list.
                _projects.Clear();
                Logger.LogInfo("Collect project: {0}", f);

                // get list of projects
                var crmService = new CloudResourceManagerService(new Google.Apis.Services.BaseClientService.Initializer
                {
                    HttpClientInitializer = Utility.GetCredentialExplicit(f),
                });

                var listReq = crmService.Projects.List();

                ListProjectsResponse response;
                do
                {
                    response = listReq.Execute();
                    if (response.Projects != null)
                    {
                        _projects.AddRange(response.Projects);
                        listReq.PageToken = response.NextPageToken;
                    }
                } while (response.NextPageToken != null);

                // Each collector runs in its own try block, so a failure in one service is logged
                // and the rest still run; when two collectors yield the same job key, the one that
                // runs later wins.
                try
                {
                    CollectKubernetes(f);
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn("Kubernetes collection issue: " + ex.Message);
                }
                try
                {
                    CollectSpannerToBucketsExports(f);
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn("Spanner to Buckets Export collection issue: " + ex.Message);
                }
                try
                {
                    CollectCloudSQL(f);
                }
                catch (Exception ex)
                {
                    Logger.LogWarn("Cloud SQL collection issue: " + ex.Message);
                }
                try
                {
                    CollectSpannerRegular(f);
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn("Spanner Regular collection issue: " + ex.Message);
                }

                try
                {
                    CollectVM(f);
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn("VM collection issue: " + ex.Message);
                }

            }
            // Returns the internal dictionary itself, so later collection calls on the same
            // instance keep adding to the object the caller holds.
            return _backupJobs;
        }

        /// <summary>
        /// Records the raw Compute API responses for every project visible to the first key file as
        /// JSON lines, so PlaybackCapture can rebuild snapshot jobs offline. Each line in the zone,
        /// instance and snapshot files is one serialized page; the disk file gets one Disk per
        /// snapshot whose SourceDisk matches, and the policy file one ResourcePolicy per matching
        /// policy of an auto-created snapshot. No time window or status filter is applied.
        /// </summary>
        public void WriteCapture(string path)
        {
            // read the project
            string[] serviceAccountKeyFiles = new string[] { _serviceAccountKey };

            if (System.IO.Directory.Exists(_serviceAccountKey))
            {
                serviceAccountKeyFiles = System.IO.Directory.GetFiles(_serviceAccountKey, "*.json");
            }

            // get list of projects
            var crmService = new CloudResourceManagerService(new Google.Apis.Services.BaseClientService.Initializer
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(serviceAccountKeyFiles[0]),
            });

            var listReq = crmService.Projects.List();

            // get all projects
            ListProjectsResponse response;
            do
            {
                response = listReq.Execute();
                if (response.Projects != null)
                {
                    _projects.AddRange(response.Projects);
                    listReq.PageToken = response.NextPageToken;
                }
            } while (response.NextPageToken != null);

            // The first key file's credentials serve both the project listing and all Compute
            // calls.
            var service = new ComputeService(new Google.Apis.Services.BaseClientService.Initializer
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(serviceAccountKeyFiles[0]),
            });

            // The five files are emptied first and every later write appends, so after the call
            // they hold the data of all projects.
            System.IO.File.WriteAllText(System.IO.Path.Combine(path, zoneFileName), string.Empty);
            System.IO.File.WriteAllText(System.IO.Path.Combine(path, instanceFileName), string.Empty);
            System.IO.File.WriteAllText(System.IO.Path.Combine(path, snapshotFileName), string.Empty);
            System.IO.File.WriteAllText(System.IO.Path.Combine(path, diskFileName), string.Empty);
            System.IO.File.WriteAllText(System.IO.Path.Combine(path, policyFileName), string.Empty);

            // get each project's zones
            foreach (var p in _projects)
            {
                List<Zone> zones = new List<Zone>();

                // get list of zones
                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(path, zoneFileName), true))
                {
                    var zonesReq = service.Zones.List(p.ProjectId);
                    ZoneList zonesRes;
                    do
                    {
                        zonesRes = zonesReq.Execute();
                        if (zonesRes.Items != null)
                        {
                            zones.AddRange(zonesRes.Items);
                            // The whole page, not single zones, is serialized onto one line;
                            // PlaybackCapture parses each line back as a ZoneList.
                            sw.WriteLine(JsonConvert.SerializeObject(zonesRes));
                        }
                        zonesReq.PageToken = zonesRes.NextPageToken;
                    } while (zonesRes.NextPageToken != null);
                }

                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(path, instanceFileName), true))
                {
                    // get list of instances
                    foreach (var zone in zones)
                    {
                        string zoneName = zone.Name;
                        var instancesReq = service.Instances.List(p.ProjectId, zoneName);
                        InstanceList instancesRes;
                        do
                        {
                            instancesRes = instancesReq.Execute();
                            if (instancesRes.Items != null)
                            {
                                // One line per page of instances; pages without items are not
                                // written.
                                sw.WriteLine(JsonConvert.SerializeObject(instancesRes));
                                instancesReq.PageToken = instancesRes.NextPageToken;
                            }
                        } while (instancesRes.NextPageToken != null);
                    }
                }

                // get list of snapshots
                string snapshotFile = System.IO.Path.Combine(path, snapshotFileName);
                string diskFile = System.IO.Path.Combine(path, diskFileName);
                string policyFile = System.IO.Path.Combine(path, policyFileName);

                // The snapshot writer stays open across all pages of a project, while the disk and
                // policy writers are reopened in append mode for every record.
                using (StreamWriter ss = new StreamWriter(snapshotFile, true))
                {
                    var snpReq = service.Snapshots.List(p.ProjectId);
                    SnapshotList snpRes;
                    do
                    {
                        snpRes = snpReq.Execute();
                        if (snpRes.Items != null)
                        {
                            foreach (var item in snpRes.Items)
                            {
                                var ts = DateTime.Parse(item.CreationTimestamp);
                                Match m = Constants.ZoneDisk.Match(item.SourceDisk);
                                if ((m != null) && (m.Success))
                                {
                                    var zone = m.Groups["Zone"].Value.Trim();
                                    var disk = m.Groups["Disk"].Value.Trim();

                                    // get disk
                                    var diskReq = service.Disks.Get(p.ProjectId, zone, disk);
                                    var diskRes = diskReq.Execute();
                                    // A disk line is written for every snapshot with a matching
                                    // SourceDisk, even when snapshots share a disk, because
                                    // playback consumes exactly one disk line per such snapshot.
                                    using (StreamWriter ds = new StreamWriter(diskFile, true))
                                    {
                                        ds.WriteLine(JsonConvert.SerializeObject(diskRes));
                                    }

                                    // get retention policies
                                    if (item.AutoCreated != null && item.AutoCreated.Value)
                                    {
                                        foreach (var resource in diskRes.ResourcePolicies)
                                        {
                                            m = Constants.RegionResourcePolicy.Match(resource);
                                            if ((m != null) && (m.Success))
                                            {
                                                var region = m.Groups["Region"].Value.Trim();
                                                var resourcePolicy = m.Groups["ResourcePolicy"].Value.Trim();
                                                var resourcePolReq = service.ResourcePolicies.Get(p.ProjectId, region, resourcePolicy);
                                                var resourcePolRes = resourcePolReq.Execute();
                                                using (StreamWriter pf = new StreamWriter(policyFile, true))
                                                {
                                                    pf.WriteLine(JsonConvert.SerializeObject(resourcePolRes));
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            // The snapshot page is written after its disks and policies; its item
                            // order fixes the order in which playback consumes the disk and policy
                            // lines.
                            ss.WriteLine(JsonConvert.SerializeObject(snpRes));
                            snpReq.PageToken = snpRes.NextPageToken;
                        }
                    } while (snpRes.NextPageToken != null);
                }

            }
        }

        /// <summary>
        /// Rebuilds Compute snapshot jobs and instance clients from files written by WriteCapture,
        /// applying the same manual and automated rules as CollectVM but with no time window or
        /// UPLOADING filter and without calling Google Cloud. The disk and policy files are read in
        /// step with the snapshot items, so all files must come from one WriteCapture run; a line
        /// out of step pairs a snapshot with the wrong disk or policy.
        /// </summary>
        public Dictionary<string, BackupJob> PlaybackCapture(string path)
        {

            string zoneFile = System.IO.Path.Combine(path, zoneFileName);

            string line = string.Empty;
            List<Zone> zones = new List<Zone>();

            // Each line holds one serialized ZoneList page as written by WriteCapture.
            using (StreamReader sr = new StreamReader(zoneFile))
            {
                while ((line = sr.ReadLine()) != null)
                {
                    var data = Utility.ParseJson<ZoneList>(line);
                    zones.AddRange(data.Items);
                }
            }

            Dictionary<string, string> diskMap = new Dictionary<string, string>();
            string instanceFile = System.IO.Path.Combine(path, instanceFileName);

            using (StreamReader sr = new StreamReader(instanceFile))
            {
                while ((line = sr.ReadLine()) != null)
                {
                    // Each line is one InstanceList page; clients are keyed by name as in
                    // CollectVM, but the description is the instance's own description rather than
                    // its zone, and no VMachine or Vm_Uuid is recorded.
                    var data = Utility.ParseJson<InstanceList>(line);

                    foreach (var item in data.Items)
                    {
                        if (!_clients.ContainsKey(item.Name))
                        {
                            Client c = new Client();
                            c.ClientName = item.Name;
                            c.ClientDescription = item.Description;
                            Match m = Constants.MachineType.Match(item.MachineType);
                            if ((m != null) && (m.Success))
                            {
                                c.ClientOs = m.Groups["machineType"].Value.Trim();
                            }
                            else
                            {
                                c.ClientOs = item.MachineType;
                            }
                            _clients.Add(item.Name, c);
                        }

                        // create disk to instance mapping
                        foreach (var disk in item.Disks)
                        {
                            // Same key rule as in CollectVM: last path segment of the disk source,
                            // or of the device name when there is no source.
                            diskMap[(disk.Source ?? disk.DeviceName).Split('/').Last()] = item.Name;
                        }
                    }
                }
            }

            string snapshotFile = System.IO.Path.Combine(path, snapshotFileName);
            string diskFile = System.IO.Path.Combine(path, diskFileName);
            string policyFile = System.IO.Path.Combine(path, policyFileName);

            string sline = string.Empty;

            // The three readers advance together: one disk line per snapshot with a matching
            // SourceDisk, and one policy line per matching policy of an auto-created snapshot,
            // mirroring the order WriteCapture wrote them in.
            using (StreamReader fsl = new StreamReader(snapshotFile))
            using (StreamReader fdl = new StreamReader(diskFile))
            using (StreamReader fpl = new StreamReader(policyFile))
            {
                while ((sline = fsl.ReadLine()) != null)
                {
                    var snpRes = Utility.ParseJson<SnapshotList>(sline);
                    foreach (var item in snpRes.Items)
                    {
                        var ts = DateTime.Parse(item.CreationTimestamp);
                        // The parsed time is turned into UTC, and that UTC value is what gets
                        // stored, tracked and used for expiry, while CollectVM uses the parsed
                        // local time.
                        var tsUniversalTime = ts.ToUniversalTime();
                        Match m = Constants.ZoneDisk.Match(item.SourceDisk);
                        if ((m != null) && (m.Success))
                        {
                            var zone = m.Groups["Zone"].Value.Trim();

                            // create new BackupJob
                            BackupJob bj = new BackupJob();
                            bj.Key = item.Id.ToString();
                            bj.Description = (item.Description != null) ? item.Description : item.Name + "_" + item.Id.ToString();

                            // Reads the next disk line; it belongs to this snapshot only because
                            // WriteCapture wrote one disk per matching snapshot in the same order.
                            var diskRes = Utility.ParseJson<Disk>(fdl.ReadLine());

                            bj.ClientName = (diskMap.ContainsKey(diskRes.Name)) ? diskMap[diskRes.Name] : diskRes.Name;
                            bj.TargetName = diskRes.Name;
                            bj.GroupName = (item.StorageLocations.Count > 0) ? item.StorageLocations[0] : zone;
                            bj.ProprietaryType = Constants.vmName;
                            // The canonical type is the fixed Constants.canonicalType here, not a
                            // project name as in CollectVM.
                            bj.CanonicalType = Constants.canonicalType;
                            bj.ByteCount = item.StorageBytes;
                            bj.StartDate = SelrifenUtils.ToSelrifenDate(tsUniversalTime);
                            bj.GroupDate = bj.StartDate;
                            bj.GroupSession = bj.Key;


                            BackupEvent be;
                            if (item.AutoCreated == null || !item.AutoCreated.Value)
                            {
                                // manual snapshot
                                bj.LevelName = fullLevelName;
                                bj.ExpirationDate = SelrifenUtils.ToSelrifenDate(DateTime.MaxValue);
                                bj.PolicyName = "Manual";
                                bj.ScheduleName = "Manual";
                            }
                            else
                            {
                                // scheduled snapshot
                                bj.LevelName = incrementalLevelName;
                                bj.PolicyName = "Automated";
                                bj.ScheduleName = "Automated";

                                foreach (var resource in diskRes.ResourcePolicies)
                                {
                                    m = Constants.RegionResourcePolicy.Match(resource);
                                    if ((m != null) && (m.Success))
                                    {
                                        var resourcePolicy = m.Groups["ResourcePolicy"].Value.Trim();

                                        // Consumes one policy line per matching policy, the same
                                        // count WriteCapture wrote for this snapshot, so the
                                        // region group is not needed here.
                                        var resourcePolRes = Utility.ParseJson<ResourcePolicy>(fpl.ReadLine());
                                        var retentionCountDays = resourcePolRes.SnapshotSchedulePolicy.RetentionPolicy.MaxRetentionDays;
                                        bj.ScheduleName = resourcePolicy;
                                        if (retentionCountDays != null)
                                        {
                                            // Expiry is the UTC creation time plus the retention
                                            // days; for example a MaxRetentionDays of 14 puts
                                            // expiry exactly 14 days after creation.
                                            bj.ExpirationDate = SelrifenUtils.ToSelrifenDate(tsUniversalTime.AddDays((double)retentionCountDays));
                                        }
                                    }
                                }
                            }

                            // Same level table lookup as in CollectVM, giving a LevelCode of -1
                            // for both full and incremental.
                            bj.LevelCode = BackupLevelNameMap[bj.LevelName].LevelCode;
                            bj.CanonicalLevel = BackupLevelNameMap[bj.LevelName].CanonicalName;

                            // backup event
                            be = new BackupEvent();
                            be.ErrorCount = 0;
                            be.ErrorSet = 0;
                            if (item.Status == "READY")
                            {
                                be.MessageText = Constants.successComplete;
                            }
                            else
                            {
                                be.ErrorCount = 1;
                                be.ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR.GetHashCode();
                                be.MessageText = Constants.DefaultError;
                            }
                            be.EventDate = bj.StartDate;
                            bj.BackupEvent.Add(be);

                            // insert into container
                            _backupJobs[bj.Key] = bj;

                            // Tracks the newest UTC creation time for GetLatestCompletionDate.
                            if (tsUniversalTime > _latestCompletionDate) { _latestCompletionDate = tsUniversalTime; }

                        }
                    }
                }
            }

            return _backupJobs;
        }

        /// <summary>
        /// Returns the later of the newest job StartDate and _latestCompletionDate. Jobs without a
        /// StartDate are ignored, and with no jobs the Max is DateTime.MinValue, so the tracked
        /// snapshot time wins; for example jobs starting at 10:00 and 12:00 with a tracked 11:00
        /// give 12:00.
        /// </summary>
        public DateTime GetLatestCompletionDate()
        {
            DateTime latestDate = _backupJobs.Where(x => x.Value.StartDate != null)
            .Select(x => SelrifenUtils.FromSelrifenDate((long)x.Value.StartDate))
            .DefaultIfEmpty(DateTime.MinValue)
            .Max();

            if (latestDate > _latestCompletionDate)
            {
                return latestDate;
            }
            else
            {
                return _latestCompletionDate;
            }
        }

        /// <summary>
        /// Adds a minimal client, named after the job and described by its Description, for every
        /// job whose ClientName has no client yet, then returns all clients; when several such jobs
        /// share one name, the first job reached sets the description.
        /// </summary>
        public List<Client> GetClients()
        {
            // in case clients are not already provided by mapper in GCP for whatever reason
            // name should be same as the client name in the job
            foreach (var j in _backupJobs.Values)
            {
                if (!_clients.ContainsKey(j.ClientName))
                {
                    Client c = new Client();
                    c.ClientName = j.ClientName;
                    c.ClientDescription = j.Description;
                    _clients.Add(j.ClientName, c);
                }
            }

            return _clients.Values.ToList();
        }

        /// <summary>
        /// Returns a new list of the machines found by CollectVM, so changing the list does not
        /// change the stored dictionary; PlaybackCapture adds no machines.
        /// </summary>
        public List<VMachine> GetVMachines()
        {
            return _vmachines.Values.ToList();
        }
    }
}
