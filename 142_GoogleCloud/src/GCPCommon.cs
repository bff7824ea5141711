/*
 * Collects storage occupancy from Google Cloud for the projects that one or more service account
 * key files can list, turning persistent disks into volume records and Cloud Storage buckets into
 * bucket inventory records. CollectOccupancyData drives the flow: for each key file it
 * authenticates, refills the shared project list by paging through Resource Manager, then runs
 * CollectVM and CollectBucket, which read that list and append to lists the caller owns and passes
 * by ref. Utility builds credentials scoped to cloud-platform and unwraps JSON that may arrive as
 * an encoded string. Constants holds shared labels, formats and the regexes that cut names out of
 * resource URLs.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Services;
using Google.Apis.CloudResourceManager.v1;
using Google.Apis.CloudResourceManager.v1.Data;
using Google.Apis.Compute.v1;
using Google.Apis.Compute.v1.Data;
using Google.Apis.SQLAdmin.v1;
using Google.Apis.SQLAdmin.v1.Data;
using Google.Apis.Spanner.v1;
using Google.Apis.Spanner.v1.Data;
using Google.Apis.Container.v1;
using Google.Apis.Dataflow.v1b3;
using Google.Apis.Storage.v1;
using Google.Apis.Storage.v1.Data;
using Selrifen.ManagedAPI;
using System.Linq;
using Google.Apis.BackupforGKE.v1;
using Google.Apis.BackupforGKE.v1.Data;
using Newtonsoft.Json;
using Project = Google.Apis.CloudResourceManager.v1.Data.Project;

namespace GoogleCloud
{

    /// <summary>
    /// Static helpers for authentication and JSON decoding shared by the collectors.
    /// </summary>
    class Utility
    {
        /// <summary>
        /// Uses Application Default Credentials, blocking on the async lookup with
        /// Task.Run(...).Result so callers stay synchronous; any failure is logged and null is
        /// returned, so callers must handle a null credential.
        /// </summary>
        public static GoogleCredential GetCredential()
        {
            try
            {
                var credential = Task.Run(() => GoogleCredential.GetApplicationDefaultAsync()).Result;
                // Credentials that need explicit scopes get the cloud-platform scope, which covers
                // every Google API client used in this file.
                if (credential.IsCreateScopedRequired)
                {
                    credential = credential.CreateScoped(new[] { "https://www.googleapis.com/auth/cloud-platform" });
                }
                return credential;
            }
            catch (Exception ex)
            {
                Logger.LogDomInfo(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Loads credentials from one key file path; unlike GetCredential, any failure is rethrown
        /// as CollectBackupException carrying the original message, so a bad key stops the caller
        /// instead of yielding null.
        /// </summary>
        public static GoogleCredential GetCredentialExplicit(string serviceAccountKey)
        {
            try
            {
                var credential = Task.Run(() => GoogleCredential.FromFile(serviceAccountKey)).Result;
                if (credential.IsCreateScopedRequired)
                {
                    credential = credential.CreateScoped(new[] { "https://www.googleapis.com/auth/cloud-platform" });
                }
                return credential;
            }
            catch (Exception ex)
            {
                Logger.LogDomInfo(serviceAccountKey);
                Logger.LogDomInfo(ex.Message);
                throw new CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Accepts JSON either raw or wrapped as a JSON string literal: a payload starting with a
        /// quote is first decoded to its inner text, e.g. "\"{\\\"a\\\":1}\"" becomes {"a":1},
        /// which is then deserialized into T; a null json throws on StartsWith.
        /// </summary>
        public static T ParseJson<T>(string json) where T : class, new()
        {
            var dataToDeserialize = json;
            if (dataToDeserialize.StartsWith("\""))
            {
                dataToDeserialize = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(dataToDeserialize);
            }
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(dataToDeserialize);
        }
    }

    class Constants
    {
        public static string diskType = "Disk";
        public static string cloudType = "Cloud";
        public static string canonicalType = "GCP Cloud";
        public static string vmName = "Compute Engine";
        public static string sqlName = "SQL";
        public static string SpannerBackupTypeName = "Spanner";
        public static string KubernetesBackupTypeName = "Kubernetes";
        public const string NotAvailableString = "n/a";
        public const string unknownNameForScheduleName = "Manual";
        public const string automatedForScheduleName = "Automated";
        public const string GoogleDateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ";
        /// <summary>
        /// Each regex captures the tail of a resource URL with a greedy named group, so everything
        /// after the marker is kept, e.g. "projects/p/zones/z/machineTypes/e2-medium" yields
        /// machineType "e2-medium".
        /// </summary>
        public static Regex MachineType = new Regex("machineTypes/(?<machineType>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        public static Regex ZoneDisk = new Regex("zones/(?<Zone>.*)/disks/(?<Disk>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        public static Regex RegionResourcePolicy = new Regex("regions/(?<Region>.*)/resourcePolicies/(?<ResourcePolicy>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Used by CollectVM to turn a disk's attached-user URL such as
        /// ".../zones/z/instances/web-1" into "web-1".
        /// </summary>
        public static Regex Instance = new Regex("instances/(?<Instance>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        public static string success = "SUCCESSFUL";
        public static string fail = "Failed";
        public static string stop = "Stopped";
        public static string running = "Running";
        public static string successComplete = "Request completed successfully.";
        public static string DefaultError = "Request failed.";
        public static string KubernetesSuccessfulStatus = "SUCCEEDED";
        public static string KubernetesFailedStatus = "FAILED";
        public static string BucketSubtype = "Container";
        public const ushort BackfillHoursDefault = 6;
        public const string statusReady = "READY";
        public const string statusUploading = "UPLOADING";
    }

    /// <summary>
    /// Holds the key path and the project list for the key file being processed; CollectVM and
    /// CollectBucket depend on _projects having been filled by CollectOccupancyData first.
    /// </summary>
    internal class OccupancyDataCollector
    {
        private string _serviceAccountKey = null;
        private Dictionary<string, Client> _clients = new Dictionary<string, Client>();
        private List<Project> _projects = new List<Project>();
        public OccupancyDataCollector() { }

        /// <summary>
        /// Resolves the key path and authenticates with the first key file; for a directory only
        /// the first *.json found is used here, and a directory with no .json files makes files[0]
        /// throw IndexOutOfRangeException.
        /// </summary>
        public OccupancyDataCollector(string serviceAccountKey)
        {
            _serviceAccountKey = serviceAccountKey;
            string[] files = new[] { _serviceAccountKey };
            // A directory path stands for several key files, each read as its own credential set.
            if (Directory.Exists(_serviceAccountKey))
            {
                files = Directory.GetFiles(_serviceAccountKey, "*.json");
            }
            // A key file that cannot be loaded surfaces here as CollectBackupException from
            // GetCredentialExplicit.
            var cloudResourceMgrService = new CloudResourceManagerService(new BaseClientService.Initializer()
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(files[0]),
            });

            var response = cloudResourceMgrService.Projects.List();
            ListProjectsResponse listResponse;
            do
            {
                listResponse = response.Execute();
                if (listResponse.Projects != null)
                {
                    response.PageToken = listResponse.NextPageToken;
                }
            } while (listResponse.NextPageToken != null);
        }

        /// <summary>
        /// For each project, first gathers every zone, then lists disks zone by zone and adds one
        /// volume record per disk whose resolved name is non-empty.
        /// </summary>
        private void CollectVM(string keyFile, ref List<MediaVolumeInventoryRecord> volumes)
        {
            var service = new ComputeService(
               new BaseClientService.Initializer()
               {
                   HttpClientInitializer = Utility.GetCredentialExplicit(keyFile),
               });
            foreach (var project in _projects)
            {
                List<Zone> zones = new List<Zone>();
                var zoneList = service.Zones.List(project.ProjectId);
                ZoneList zoneResponse = new ZoneList();

                do
                {
                    // A failed zone listing is logged and ends zone paging for this project only;
                    // zones gathered before the failure are still scanned for disks.
                    try
                    {
                        zoneResponse = zoneList.Execute();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomWarn("Compute Service get zones API issue for the project: " + project.ProjectId + ". " + ex.Message);
                        break;
                    }
                    if (zoneResponse != null && zoneResponse.Items is not null && zoneResponse.Items.Any())
                    {
                        zones.AddRange(zoneResponse.Items);
                    }
                    // The page token advances after every page, even one without items.
                    zoneList.PageToken = zoneResponse.NextPageToken;
                } while (zoneResponse.NextPageToken != null);
                foreach (var zone in zones)
                {
                    var zoneName = zone.Name;
                    var diskList = service.Disks.List(project.ProjectId, zoneName);
                    DiskList diskResponse;
                    do
                    {
                        diskResponse = diskList.Execute();
                        if (diskResponse.Items != null)
                        {
                            foreach (var disk in diskResponse.Items)
                            {
                                // Prefers the first attached user, an instance URL trimmed to the
                                // instance name by the Instance regex; a disk with no users falls
                                // back to its own name. This name only decides whether a record is
                                // added, while VolumeName always takes disk.Name.
                                var name = disk.Users != null && disk.Users.Count > 0 ? disk.Users[0] : disk.Name;
                                var m = Constants.Instance.Match(name);
                                if (m != null && m.Success)
                                {
                                    name = m.Groups["Instance"].Value.Trim();
                                }
                                // The RFC 3339 timestamp is parsed, which can yield local time,
                                // and then converted back to UTC before the Selrifen date
                                // conversion.
                                var creation = DateTime.Parse(disk.CreationTimestamp);
                                DateTime universal = creation.ToUniversalTime();
                                // SizeGb is in GiB, so it is multiplied by 2^30, e.g. 10 becomes
                                // 10,737,418,240 bytes; casting to long? first keeps a missing
                                // size null rather than failing. The same figure fills capacity
                                // and both byte counts.
                                var usedCapacity = (long?)disk.SizeGb * 1024 * 1024 * 1024;
                                if (!string.IsNullOrEmpty(name))
                                {
                                    volumes.Add(new MediaVolumeInventoryRecord
                                    {
                                        Capacity = usedCapacity,
                                        ByteCount = usedCapacity,
                                        ByteCountPrecompression = usedCapacity,
                                        CreationDate = SelrifenUtils.ToSelrifenDate(universal),
                                        InventoryID = 1,
                                        MediaServerName = project.Name,
                                        Status = 4,
                                        VolumeName = disk.Name
                                    });
                                }
                            }
                            diskList.PageToken = diskResponse.NextPageToken;
                        }
                    } while (diskResponse.NextPageToken != null);
                }
            }
        }

        /// <summary>
        /// For each project, lists its buckets, then lists every object in each bucket to total
        /// their sizes and count them, producing one bucket record per bucket.
        /// </summary>
        private void CollectBucket(string keyFile, ref List<MediaBucketInventory> buckets)
        {
            var service = new StorageService(
                new BaseClientService.Initializer()
                {
                    HttpClientInitializer = Utility.GetCredentialExplicit(keyFile),
                });
            foreach (var project in _projects)
            {
                List<Bucket> bucketList = new List<Bucket>();
                var bucketRequest = service.Buckets.List(project.ProjectId);
                Buckets bucketResponse= new Buckets();
                do
                {
                    // A failed bucket listing is logged and stops bucket paging for this project
                    // only; buckets already gathered are still measured.
                    try
                    {
                        bucketResponse = bucketRequest.Execute();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomWarn("Storage Service get buckets API issue for the project: " + project.ProjectId + ". " + ex.Message);
                        break;
                    }
                    if (bucketResponse != null && bucketResponse.Items is not null && bucketResponse.Items.Any())
                    {
                        bucketList.AddRange(bucketResponse.Items);
                    }
                    bucketRequest.PageToken = bucketResponse.NextPageToken;
                } while (bucketResponse.NextPageToken != null);
                foreach (var b in bucketList)
                {
                    var objectInfo = new List<Google.Apis.Storage.v1.Data.Object>();
                    var objectRequest = service.Objects.List(b.Name);
                    Google.Apis.Storage.v1.Data.Objects objectResponse;
                    // Object listing has no try/catch, so an error here propagates out through
                    // CollectOccupancyData and ends the whole collection.
                    do
                    {
                        objectResponse = objectRequest.Execute();
                        if (objectResponse != null && objectResponse.Items is not null && objectResponse.Items.Any())
                        {
                            objectInfo.AddRange(objectResponse.Items);
                            objectRequest.PageToken = objectResponse.NextPageToken;
                        }
                    } while (objectResponse.NextPageToken != null);
                    // Size is the sum of object sizes in bytes, e.g. objects of 100 and 250 bytes
                    // give Size 350 and ObjectCount 2; a bucket with no objects gives 0 and 0.
                    buckets.Add(new MediaBucketInventory
                    {
                        BucketName = b.Name,
                        BucketCreationDate = SelrifenUtils.ToSelrifenDate(b.TimeCreated.Value.ToUniversalTime()),
                        AccountId = project.ProjectId,
                        Region = b.Location,
                        Size = objectInfo.Sum(o => (long)o.Size),
                        ObjectCount = objectInfo.Count,
                        BucketSubtype = Constants.BucketSubtype
                    });
                }
            }
        }

        /// <summary>
        /// Entry point for collection: for each key file it lists that key's projects into
        /// _projects, then runs CollectVM and then CollectBucket with the same key. Results
        /// accumulate across all key files in the lists the caller passes in.
        /// </summary>
        public void CollectOccupancyData(ref Dictionary<string, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords, ref List<MediaBucketInventory> buckets)
        {
            string[] files = new[] { _serviceAccountKey };
            if (Directory.Exists(_serviceAccountKey))
            {
                files = Directory.GetFiles(_serviceAccountKey, "*.json");
            }
            foreach (var file in files)
            {
                // Clearing stops projects found with an earlier key from being scanned again with
                // the next key's credentials.
                _projects.Clear();
                Logger.LogInfo("Collect project: {0}", file);
                var cloudResourceMgrService = new CloudResourceManagerService(new BaseClientService.Initializer()
                {
                    HttpClientInitializer = Utility.GetCredentialExplicit(file),
                });

                // Every page of projects is appended before the disk and bucket passes start,
                // since both iterate _projects.
                var response = cloudResourceMgrService.Projects.List();
                ListProjectsResponse listResponse;
                do
                {
                    listResponse = response.Execute();
                    if (listResponse.Projects != null)
                    {
                        _projects.AddRange(listResponse.Projects);
                        response.PageToken = listResponse.NextPageToken;
                    }
                } while (listResponse.NextPageToken != null);
                // Both passes build their own service client from the same key file rather than
                // reusing the Resource Manager client.
                CollectVM(file, ref volumes);
                CollectBucket(file, ref buckets);
            }
        }

        public void WriteCapture(string path)
        {
        }

        public void PlaybackCapture(string path, ref Dictionary<string, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
        }
    }
}
