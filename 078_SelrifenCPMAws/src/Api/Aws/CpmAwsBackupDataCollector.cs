/*
 * Gathers an inventory of AWS backup-related resources per region, using one set of access-key
 * credentials. VerifyCredentials probes EC2 and RDS in each given region and throws only when
 * every probe fails. CollectAwsInformation handles up to 16 regions at once. For each region,
 * CollectEBS must succeed before RDS, EFS and DynamoDB data are gathered and the region's
 * AwsRegionData is stored under its system name. The FromAws overloads copy a few fields from SDK
 * objects into the program's own model types. The static patterns and tables at the end pull
 * client, target, policy and schedule names out of text and map level names and resource types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Amazon;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.ElasticFileSystem;
using Amazon.ElasticFileSystem.Model;
using Amazon.RDS;
using Amazon.RDS.Model;
using Selrifen.CPMAws.Aws;
using Selrifen.CPMAws.Aws.Model;
using Selrifen.ManagedAPI;

namespace Selrifen.CPMAws.Api.Aws
{
    internal class CpmAwsBackupDataCollector
    {
        // Constants
        private const int ParallelRuns = 16;

        // Required Fields
        private readonly Amazon.Runtime.BasicAWSCredentials _awsCredentials;
        private readonly JavaScriptSerializer _serializer;

        // Private Fields for Internal purposes
        private DateTime _latestCompletionDate = DateTime.MinValue.ToUniversalTime();

        // Public Fields
        public DateTime StartTime { get; set; }

        /// <summary>
        /// The credentials are built once here, so every per-region client created later shares
        /// them.
        /// </summary>
        public CpmAwsBackupDataCollector(string AccessKeyID, string SecretAccessKey, DateTime startTime)
        {
            Logger.LogInfo("CpmAwsBackupDataCollector...");

            // StartTime is later used as the lower bound when listing DynamoDB backups.
            StartTime = startTime;

            _awsCredentials = new Amazon.Runtime.BasicAWSCredentials(AccessKeyID, SecretAccessKey);

            // Setting MaxJsonLength to Int32.MaxValue lifts the serializer's default limit on JSON
            // string length.
            _serializer = new JavaScriptSerializer { MaxJsonLength = Int32.MaxValue };
        }

        /// <summary>
        /// Each region adds two entries, EC2 then RDS, and the check passes if any single entry has
        /// access, so partial permissions are accepted. With an empty region list, All is true on
        /// the empty sequence, so the method throws with an empty message.
        /// </summary>
        internal void VerifyCredentials(IList<RegionEndpoint> regionEndpoints)
        {
            Logger.LogInfo("VerifyCredentials...");

            var regionAccessList = new List<RegionAccess>();
            foreach (var aregion in regionEndpoints)
            {
                regionAccessList.Add(VerifyEC2Access(_awsCredentials, aregion));
                regionAccessList.Add(VerifyRDSAccess(_awsCredentials, aregion));
            }
            var noAccess = regionAccessList.All(ra => !ra.HasAccess);
            if (noAccess)
            {
                // Builds one Name:HasAccess pair per probe; two regions give four pairs joined by
                // a comma and a newline.
                var message = string.Join(", \n", regionAccessList.Select(ra => string.Format("{0}:{1}", ra.Endpoint.DisplayName, ra.HasAccess)));
                Logger.LogError(message);
                throw new ApplicationException(message);
            }
        }

        /// <summary>
        /// Any exception from the probe, including an authorization failure, is logged at debug
        /// level and reported as no access instead of being thrown. The DescribeInstances result is
        /// discarded; only whether the call returned matters.
        /// </summary>
        private static RegionAccess VerifyEC2Access(Amazon.Runtime.AWSCredentials awsCredentials, RegionEndpoint aregion)
        {
            Logger.LogInfo("VerifyEC2Access " + aregion.DisplayName + "...");
            bool hasAccess = false;
            try
            {
                using (var ec2 = new AmazonEC2Client(awsCredentials, aregion))
                {
                    var aRequest = new DescribeInstancesRequest();
                    ec2.DescribeInstances(aRequest);
                    hasAccess = true;
                }
            }
            catch (Exception exc)
            {
                Logger.LogDebug("VerifyEC2Access " + aregion.DisplayName + " error: " + exc.Message);
            }

            return new RegionAccess(aregion, hasAccess, "EC2");
        }

        /// <summary>
        /// Works like the EC2 probe: any exception becomes HasAccess false, and the
        /// DescribeDBInstances result itself is ignored.
        /// </summary>
        private static RegionAccess VerifyRDSAccess(Amazon.Runtime.AWSCredentials awsCredentials, RegionEndpoint aregion)
        {
            Logger.LogInfo("VerifyRDSAccess " + aregion.DisplayName + "...");
            bool hasAccess = false;
            try
            {
                using (var rds = new AmazonRDSClient(awsCredentials, aregion))
                {
                    var aRequest = new DescribeDBInstancesRequest();
                    rds.DescribeDBInstances(aRequest);
                    hasAccess = true;
                }
            }
            catch (Exception exc)
            {
                Logger.LogDebug("VerifyRDSAccess " + aregion.DisplayName + " error: " + exc.Message);
            }
            return new RegionAccess(aregion, hasAccess, "RDS");
        }

        /// <summary>
        /// Regions are chosen by matching SystemName against regionsNames. Names with no matching
        /// endpoint are dropped, and duplicate names add nothing. A region whose EBS collection
        /// fails is left out of the result even if its other services would work.
        /// </summary>
        public Dictionary<string, AwsRegionData> CollectAwsInformation(List<string> regionsNames)
        {
            var awsInformation = new Dictionary<string, AwsRegionData>();
            var regionEndPoints = RegionEndpoint.EnumerableAllRegions.Where(r => regionsNames.Contains(r.SystemName)).ToList();
            // Each region task builds its own AwsRegionData, so only the shared result dictionary
            // needs locking.
            Parallel.ForEach(regionEndPoints, new ParallelOptions { MaxDegreeOfParallelism = ParallelRuns }, aregion =>
            {
                Logger.LogDomInfo("Region {0}", aregion.DisplayName);

                var data = new AwsRegionData(aregion.SystemName);

                // A false result means an EC2 request failed, and the whole region is skipped. The
                // later collectors swallow their own errors, so they never keep a region out.
                if (CollectEBS(aregion, data))
                {
                    CollectRDS(aregion, data);
                    CollectEFS(aregion, data);
                    CollectDynamoDB(aregion, data);
                    // Dictionary is not thread-safe, so writes from parallel region tasks are
                    // serialized on it.
                    lock (awsInformation)
                    {
                        awsInformation[aregion.SystemName] = data;
                    }
                }
            });

            // Parallel.ForEach blocks until every region task has finished, so the dictionary is
            // complete here.
            return awsInformation;
        }

        /// <summary>
        /// A missing Size becomes 0 through GetValueOrDefault.
        /// </summary>
        private AwsVolume FromAws(Volume entity)
        {
            return new AwsVolume()
            {
                Size = entity.Size.GetValueOrDefault(),
                VolumeId = entity.VolumeId
            };
        }
        /// <summary>
        /// A missing VolumeSize becomes 0.
        /// </summary>
        private AwsSnapshot FromAws(Snapshot entity)
        {
            return new AwsSnapshot()
            {
                VolumeSize = entity.VolumeSize.GetValueOrDefault(),
                SnapshotId = entity.SnapshotId
            };
        }
        private AwsInstance FromAws(Amazon.EC2.Model.Instance entity)
        {
            return new AwsInstance()
            {
                InstanceId = entity.InstanceId,
                ImageId = entity.ImageId
            };
        }
        /// <summary>
        /// Pages through instances, then volumes, then owned snapshots, following NextToken until
        /// it is null or empty. Entries are keyed by id, so a repeated id overwrites the earlier
        /// one. A failure on a single item is logged and skipped. A failed request ends the method
        /// with false and leaves any items already added in data.
        /// </summary>
        private bool CollectEBS(RegionEndpoint aregion, AwsRegionData data)
        {
            try
            {
                using (var ec2 = new AmazonEC2Client(_awsCredentials, aregion))
                {
                    var instancesRequest = new DescribeInstancesRequest();
                    DescribeInstancesResponse instancesResult = ec2.DescribeInstances(instancesRequest);
                    // The first page is fetched before the loop, so each pass processes a page and
                    // then decides whether to request another.
                    do
                    {
                        foreach (var reservation in instancesResult.Reservations)
                        {
                            foreach (var instance in reservation.Instances)
                            {
                                try
                                {
                                    data.Instances[instance.InstanceId] = FromAws(instance);
                                }
                                catch (Exception exc)
                                {
                                    Logger.LogWarn(exc.Message);
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(instancesResult.NextToken))
                        {
                            // Reusing the same request with the returned token fetches the next
                            // page; the loop ends through break once no token comes back.
                            instancesRequest.NextToken = instancesResult.NextToken;
                            instancesResult = ec2.DescribeInstances(instancesRequest);
                        }
                        else
                        {
                            break;
                        }
                    } while (true);

                    var volumesRequest = new DescribeVolumesRequest();
                    DescribeVolumesResponse volumesResult = ec2.DescribeVolumes(volumesRequest);
                    do
                    {
                        foreach (var volume in volumesResult.Volumes)
                        {
                            try
                            {
                                data.Volumes[volume.VolumeId] = FromAws(volume);
                            }
                            catch (Exception exc)
                            {
                                Logger.LogWarn(exc.Message);
                            }
                        }

                        if (!string.IsNullOrEmpty(volumesResult.NextToken))
                        {
                            volumesRequest.NextToken = volumesResult.NextToken;
                            volumesResult = ec2.DescribeVolumes(volumesRequest);
                        }
                        else
                        {
                            break;
                        }
                    } while (true);

                    var snapshotsRequest = new DescribeSnapshotsRequest();
                    // The "self" owner filter limits results to snapshots owned by the calling
                    // account, so public and shared snapshots are excluded.
                    snapshotsRequest.OwnerIds.Add("self");
                    DescribeSnapshotsResponse snapshotsResult = ec2.DescribeSnapshots(snapshotsRequest);

                    do
                    {
                        foreach (var snapshot in snapshotsResult.Snapshots)
                        {
                            try
                            {
                                data.Snapshots[snapshot.SnapshotId] = FromAws(snapshot);
                            }
                            catch (Exception exc)
                            {
                                Logger.LogWarn(exc.Message);
                            }
                        }

                        if (!string.IsNullOrEmpty(snapshotsResult.NextToken))
                        {
                            snapshotsRequest.NextToken = snapshotsResult.NextToken;
                            snapshotsResult = ec2.DescribeSnapshots(snapshotsRequest);
                        }
                        else
                        {
                            break;
                        }
                    } while (true);

                    // Reached only after all three listings have been read to their last page.
                    return true;
                }
            }
            catch (Exception exc)
            {
                Logger.LogDomInfo(exc.Message);
                return false;
            }
        }

        /// <summary>
        /// For Id "abc" and tag "web" this returns "web (abc)"; a null or empty tag returns the Id
        /// alone.
        /// </summary>
        private string FormatClientName(string Id, string tagName)
        {
            if (string.IsNullOrEmpty(tagName))
            {
                return Id;
            }
            else
            {
                return tagName + " (" + Id + ")";
            }
        }

        private AwsDBSnapshot FromAws(DBSnapshot entity)
        {
            return new AwsDBSnapshot()
            {
                AllocatedStorage = entity.AllocatedStorage,
                DBSnapshotIdentifier = entity.DBSnapshotIdentifier
            };
        }
        private AwsDBInstance FromAws(DBInstance entity)
        {
            return new AwsDBInstance()
            {
                AllocatedStorage = entity.AllocatedStorage,
                DBInstanceIdentifier = entity.DBInstanceIdentifier
            };
        }

        /// <summary>
        /// Instances come from a single DescribeDBInstances call, while snapshots are paged by
        /// feeding Marker back until it is empty. Errors are only logged, so a region keeps
        /// whatever RDS data was gathered before a failure.
        /// </summary>
        private void CollectRDS(RegionEndpoint aregion, AwsRegionData data)
        {
            try
            {
                using (var rds = new AmazonRDSClient(_awsCredentials, aregion))
                {
                    var instancesRequest = new DescribeDBInstancesRequest();
                    DescribeDBInstancesResponse instancesResult = rds.DescribeDBInstances(instancesRequest);
                    foreach (var instance in instancesResult.DBInstances)
                    {
                        try
                        {
                            data.RdsInstances[instance.DBInstanceIdentifier] = FromAws(instance);
                        }
                        catch (Exception exc)
                        {
                            Logger.LogWarn(exc.Message);
                        }
                    }

                    var snapshotsRequest = new DescribeDBSnapshotsRequest();
                    DescribeDBSnapshotsResponse snapshotsResult = rds.DescribeDBSnapshots(snapshotsRequest);

                    do
                    {
                        foreach (var instance in snapshotsResult.DBSnapshots)
                        {
                            try
                            {
                                // Snapshots are keyed by DBSnapshotIdentifier, so a repeated
                                // identifier overwrites the earlier entry.
                                data.RdsSnapshots[instance.DBSnapshotIdentifier] = FromAws(instance);
                            }
                            catch (Exception exc)
                            {
                                Logger.LogWarn(exc.Message);
                            }
                        }

                        if (!string.IsNullOrEmpty(snapshotsResult.Marker))
                        {
                            snapshotsRequest.Marker = snapshotsResult.Marker;
                            snapshotsResult = rds.DescribeDBSnapshots(snapshotsRequest);
                        }
                        else
                        {
                            break;
                        }
                    } while (true);
                }
            }
            catch (Exception exc)
            {
                Logger.LogWarn(exc.Message);
            }
        }

        /// <summary>
        /// A missing BackupSizeBytes becomes 0.
        /// </summary>
        public static AwsBackupSummary FromAws(BackupSummary entity)
        {
            return new AwsBackupSummary()
            {
                BackupName = entity.BackupName,
                BackupSizeBytes = entity.BackupSizeBytes.GetValueOrDefault()
            };
        }

        /// <summary>
        /// Lists backups from StartTime onward with one ListBackups call. Backups are keyed by
        /// BackupName, so same-named backups in a region keep only the last one seen. Failures are
        /// logged and never stop the region.
        /// </summary>
        private void CollectDynamoDB(RegionEndpoint aregion, AwsRegionData data)
        {
            try
            {
                using (var dynamoDB = new AmazonDynamoDBClient(_awsCredentials, aregion))
                {
                    var backupsRequest = new ListBackupsRequest { TimeRangeLowerBound = StartTime };
                    ListBackupsResponse backupsResult = dynamoDB.ListBackups(backupsRequest);
                    foreach (var backup in backupsResult.BackupSummaries)
                    {
                        try
                        {
                            data.DynamoDbBackups[backup.BackupName] = FromAws(backup);
                        }
                        catch (Exception exc)
                        {
                            Logger.LogWarn(exc.Message);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogWarn(exc.Message);
            }
        }

        /// <summary>
        /// SizeInBytes?.Value leaves FileSystemSize null when EFS reports no size, instead of using
        /// 0.
        /// </summary>
        private AwsFileSystemDescription FromAws(FileSystemDescription entity)
        {
            return new AwsFileSystemDescription()
            {
                Name = entity.Name,
                FileSystemSize = entity.SizeInBytes?.Value
            };
        }
        /// <summary>
        /// Pages are followed via NextMarker until it is empty; file systems are keyed by FileSystemId,
        /// not by Name.
        /// </summary>
        private void CollectEFS(RegionEndpoint aregion, AwsRegionData data)
        {
            try
            {
                using (var efs = new AmazonElasticFileSystemClient(_awsCredentials, aregion))
                {
                    var fileSystemsRequest = new DescribeFileSystemsRequest();
                    DescribeFileSystemsResponse fileSystemsResult = efs.DescribeFileSystems(fileSystemsRequest);
                    do
                    {
                        foreach (var fileSystem in fileSystemsResult.FileSystems)
                        {
                            try
                            {
                                data.EfsDescriptions[fileSystem.FileSystemId] = FromAws(fileSystem);
                            }
                            catch (Exception exc)
                            {
                                Logger.LogWarn(exc.Message);
                            }
                        }

                        if (!string.IsNullOrEmpty(fileSystemsResult.NextMarker))
                        {
                            // The response's NextMarker goes back into the request's Marker to
                            // fetch the next page.
                            fileSystemsRequest.Marker = fileSystemsResult.NextMarker;
                            fileSystemsResult = efs.DescribeFileSystems(fileSystemsRequest);
                        }
                        else
                        {
                            break;
                        }
                    } while (true);
                }
            }
            catch (Exception exc)
            {
                Logger.LogWarn(exc.Message);
            }
        }

        /// <summary>
        /// Each member's integer value is used as an index into BackupLevels, so the two must stay
        /// in the same order.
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

        public const string unknownNameForScheduleName = "Manual";
        public const string automatedForScheduleName = "Automated";
        /// <summary>
        /// The greedy groups split at the last " from ". For example, "Created by CreateImage(x)
        /// for ami-1 from vol-2" gives client "ami-1" and target "vol-2".
        /// </summary>
        public static Regex backupClientTarget = new Regex(@"Created by CreateImage.* for (?<client>.*) from (?<target>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Captures the source AMI as client and the source snapshot as target. The text must also
        /// contain the trailing "Task created on" part for a match.
        /// </summary>
        public static Regex backupClientTarget1 = new Regex(@"Copied for DestinationAmi .* from SourceAmi (?<client>.*) for SourceSnapshot (?<target>.*). Task created on .*", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Captures the policy name and the rest of the text as the schedule name.
        /// </summary>
        public static Regex backupPolicySchedule = new Regex(@"Created for policy: (?<policy>.*) schedule: (?<schedule>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Captures the copied snapshot as client and the source region as target.
        /// </summary>
        public static Regex copyClient = new Regex(@"Started copy of snapshot (?<client>.*) from region (?<target>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// The match is unanchored, so the ID is everything after the first "backup/" in the text.
        /// </summary>
        public static Regex backupId = new Regex(@"backup/(?<backupID>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Captures everything after the first slash; "a/b/c" gives "b/c".
        /// </summary>
        public static Regex backupClient = new Regex(@"/(?<client>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Captures everything after the first "db:".
        /// </summary>
        public static Regex backupClient1 = new Regex(@"db:(?<client>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Captures only the alphanumeric run after "aws:"; "aws:ec2:volume" gives "ec2".
        /// </summary>
        public static Regex resourceType = new Regex(@"aws:(?<type>[a-zA-Z0-9]*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Backup levels, indexed by BackupLevel
        /// </summary>
        private static readonly List<Level> BackupLevels = new List<Level>
        {
            new Level() { LevelCode = -1, LevelName = "full", CanonicalName = "Full" },
            new Level() { LevelCode = -1, LevelName = "copy", CanonicalName = "Copy" },
            new Level() { LevelCode = -1, LevelName = "incremental", CanonicalName = "Incremental"  },
            new Level() { LevelCode = -1, LevelName = "replication", CanonicalName = "Replication Write"  },
            new Level() { LevelCode = -1, LevelName = "differential", CanonicalName = "Differential"  },
            new Level() { LevelCode = -1, LevelName = "Unknown", CanonicalName = "Unknown"  },
            new Level() { LevelCode = -1, LevelName = "restore", CanonicalName = "Restore"  },
        };

        /// <summary>
        /// Maps level names to backup levels
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level>
        {
            {"Unknown", BackupLevels[(int) BackupLevel.LevelUnknown]},
            {"full", BackupLevels[(int) BackupLevel.LevelFull]},
            {"copy", BackupLevels[(int) BackupLevel.LevelCopy]},
            {"differential", BackupLevels[(int) BackupLevel.LevelDifferential]},
            {"incremental", BackupLevels[(int) BackupLevel.LevelIncremental]},
            {"replication", BackupLevels[(int) BackupLevel.LevelReplication]},
            {"restore", BackupLevels[(int) BackupLevel.LevelRestore]}
        };


        /// <summary>
        /// These are declared before ResorceTypeMap because static initializers run in text order;
        /// if placed after it, the map would hold null values.
        /// </summary>
        private static string ebsName = "EBS";
        private static string rdsName = "RDS";
        private static string dynamoDBName = "DynamoDB";
        private static string efsName = "EFS";
        /// <summary>
        /// Maps resource types to resource class names
        /// </summary>
        public static readonly Dictionary<string, string> ResorceTypeMap = new Dictionary<string, string>
        {
            {"ec2", ebsName},
            {"rds", rdsName},
            {"dynamodb", dynamoDBName},
            {"efs", efsName}
        };

    }
}
