/*
 * Holds the shared names, numbers, formats and patterns that the AWS collector uses to label
 * services, build Cost Explorer queries, format role ARNs and parse snapshot and image
 * descriptions. Members declared const are fixed at compile time, and the static string fields can
 * be reassigned at run time. The regular expressions are compiled once when the class is first
 * touched. They are case-insensitive and not anchored, so each one finds its first match anywhere
 * in the input. AwsRegionToUsageTypePrefix maps a region system name to the prefix Cost Explorer
 * puts on usage types; for example, "eu-west-1" gives "EUW1".
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AwsNative
{
    /// <summary>
    /// The class has no instance state, so every member is read through the type name, and static
    /// initializers run before the first such read.
    /// </summary>
    public class AwsConstants
    {
        /// <summary>
        /// This negative value lies outside any real byte count, so it can't be confused with a
        /// measured size, including zero.
        /// </summary>
        public static int UnknownBytesCount = -1;
        /// <summary>
        /// These are plain static fields, not const, so they can't appear in switch case labels or
        /// attribute arguments, and any code can overwrite them.
        /// </summary>
        public static string canonicalType = "AWS Cloud";
        public static string ebsName = "EBS";
        public static string ec2Name = "EC2";
        public static string dynamoDBName = "DynamoDB";
        public static string efsName = "EFS";
        public static string rsName = "Redshift";
        public static string fsName = "FSx";
        public static string BucketSubtype = "Bucket";
        public static string awsBackupName = "AWS Backup";
        /// <summary>
        /// This is the same text that CostDataCollector uses as its fallback account number, but
        /// that code writes its own literal rather than reading this constant.
        /// </summary>
        public const string UnknownName = "Unknown";

        /// <summary>
        /// The labels from here come in pairs: each Amazon product label is followed by a generic
        /// cloud category label.
        /// </summary>
        public static string ec2Instance = "Amazon EC2 Instance";
        public static string cloudVM = "Cloud VM";
        public static string ebsVolume = "Amazon EBS Volume";
        public static string cloudVolume = "Cloud Volume";
        public static string awsRDS = "Amazon RDS";
        public static string cloudDatabase = "Cloud Database";
        public static string awsDynamoDB = "Amazon DynamoDB";
        public static string cloudNoSQLDatabase = "Cloud NoSQL Database";
        public static string awsRedshift = "Amazon Redshift";
        public static string cloudDataWarehouse = "Cloud Data Warehouse";
        public static string awsFSx = "Amazon FSx";
        public static string cloudFileSystem = "Cloud File System";
        public static string awsEFS = "Amazon EFS";
        public static string OrphanVolume = "No Instance";
        public static string AmiStart = "ami-";

        /// <summary>
        /// From here on the names are const, so their values are copied into each caller at compile
        /// time, and changing one means rebuilding every assembly that uses it.
        /// </summary>
        public const string rdsName = "RDS";
        public const string s3Name = "S3";
        public const string auroraName = "Aurora";
        public const string cloudFormationName = "CloudFormation";
        public const string documentDBName = "DocumentDB";
        public const string neptuneName = "Neptune";
        /// <summary>
        /// Unlike the other pairs, this short name and its type label below carry the same text.
        /// </summary>
        public const string sapHanaName = "SAP HANA on Amazon EC2";
        public const string storageGatewayName = "Storage Gateway";
        public const string timestreamName = "Timestream";
        public const string vmName = "VirtualMachine";
        public const string AmazonS3Type = "Amazon S3";
        public const string AuroraType = "Amazon Aurora";
        public const string CloudFormationType = "AWS CloudFormation";
        public const string DocumentDBType = "Amazon DocumentDB";
        public const string NeptuneType = "Amazon Neptune";
        public const string SapHanaType = "SAP HANA on Amazon EC2";
        public const string StorageGatewayType = "AWS Storage Gateway";
        public const string TimestreamType = "Amazon Timestream";
        public const string cloudBucketType = "Cloud Bucket";

        /// <summary>
        /// These are the metric, namespace and dimension names plus the statistic for a bucket size
        /// query; the StorageType dimension value limits that query to StandardStorage.
        /// </summary>
        public const string S3Size_MetricName = "BucketSizeBytes";
        public const string S3Size_Namespace = "AWS/S3";
        public const string S3Size_BucketName = "BucketName";
        public const string S3Size_DimensionType = "StorageType";
        public const string S3Size_Storage = "StandardStorage";
        public const int S3Size_periodDayWindow = 63;
        public const int S3Size_periodBefDayWin = 300;
        public const int S3Size_periodAfterDayWin = 3600;
        public const string S3Size_Statistic = "Average";

        /// <summary>
        /// In this composite format, {0} takes the account id and {1} the role name; for example,
        /// account "123456789012" and role "Reader" give arn:aws:iam::123456789012:role/Reader.
        /// </summary>
        public const string ArnAssumeRolFormat = "arn:aws:iam::{0}:role/{1}";
        public const string OrganizationRoot = "root";

        public const string uSEast1Region = "us-east-1";

        // Metrics and dimensions for Cost Explorer
        public const int costCollectionLookBackDefault = 4;
        /// <summary>
        /// These are Cost Explorer dimension keys as strings. CostDataCollector builds its filters
        /// with the SDK's Dimension values but uses dimensionResource as the GroupBy key.
        /// </summary>
        public const string dimensionLinkedAccount = "LINKED_ACCOUNT";
        public const string dimensionService = "SERVICE";
        public const string dimensionRegion = "REGION";
        public const string dimensionResource = "RESOURCE_ID";
        public const string dimensionUsage = "USAGE_TYPE";
        /// <summary>
        /// This is the metric requested from Cost Explorer and also the key used to read each
        /// group's amount back from the response, so both uses depend on this one value.
        /// </summary>
        public const string metricUnblendedCost = "UnblendedCost";
        /// <summary>
        /// DAILY makes each ResultsByTime entry cover one day, and that day's start becomes the
        /// date stored on each cost row.
        /// </summary>
        public const string costGranularity = "DAILY";
        /// <summary>
        /// These values are compared with the SERVICE dimension in the query filter, so they must
        /// equal the billing service names character for character.
        /// </summary>
        public const string ceServiceEC2 = "EC2 - Other";
        public const string ceServiceRDS = "Amazon Relational Database Service";
        /// <summary>
        /// These are the unprefixed usage types. CostDataCollector filters on both this form and
        /// the region-prefixed form returned by AWSUtils.GetPrefixedUsageType, so either spelling
        /// in the billing data matches.
        /// </summary>
        public const string ceUsageTypeForBackupCostEC2 = "EBS:SnapshotUsage";
        public const string ceUsageTypeForBackupCostRDS = "RDS:ChargedBackupUsage";
        /// <summary>
        /// These are tag keys used with AWS Backup resources; the job-id key starts with the plain
        /// backup key, so a prefix test on the shorter one also matches the longer.
        /// </summary>
        public const string awsBackupTagName = "aws:backup";
        public const string awsBackupTagJobName = "aws:backup:job-id";
        public const string unknownNameForScheduleName = "Manual";
        public const string automatedForScheduleName = "Automated";
        // Products

        public static string productName = "AWS Native";

        // Activities

        public static string backupActivity = "Backup";
        /// <summary>
        /// These are activity names that sit next to backupActivity.
        /// </summary>
        public static string inProgressJobs = "In Progress Jobs";
        public static string policy = "Policy Data Collection";
        public static string mediaInventory = "Media Inventory";
        public static string testConnection = "Test Connection";

        /// <summary>
        /// These are the two status texts; nothing in these constants defines a third state.
        /// </summary>
        public static string successStatus = "Success";
        public static string failureStatus = "Failure";

        public static string regionType = "Region";
        public static string accountType = "Account";

        public static string noAccess = "No access";

        // Regular expression patterns
        public static Regex backupClientTarget = new ("Created by CreateImage\\((?<instance>.*)\\) for (?<client>.*) from (?<target>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// For "Copied for DestinationAmi ami-1 from SourceAmi ami-2 for SourceSnapshot snap-3.
        /// Task created on x", this gives destination ami-1, client ami-2 and target snap-3. The
        /// greedy target group backs off only as far as the last point where any one character
        /// followed by " Task created on" still fits.
        /// </summary>
        public static Regex backupClientTarget1 = new ("Copied for DestinationAmi (?<destination>.*) from SourceAmi (?<client>.*) for SourceSnapshot (?<target>.*). Task created on .*", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // Match Instance i-xxx
        public static Regex instance = new ("Instance (?<instance>[^ ]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // Match vol-xxx (used for target/source volume)
        public static Regex volume = new ("vol-(?<volume>[^ .\\|]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // Match region xxx-yyy-zz
        public static Regex region = new ("region (?<region>[^ .\\|]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // Match Created for policy [policyname/alt] schedule [schedulename/alt]
        public static Regex backupPolicySchedule = new ("Created for policy: (?<policy>.*) schedule: (?<schedule>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // Match backupId
        public static Regex backupId = new ("backup/(?<backupID>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // Match client
        public static Regex backupClient = new ("/(?<client>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // Match client for RDS manual copy
        public static Regex backupClient1 = new ("db:(?<client>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // Match destinationRegion
        public static Regex destinationRegion = new ("backup:(?<region>[^:]+):.*", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // Match phoenixDRSnapshot
        public const string phoenixDRSnapshot = "PhoenixDRSnapshot";

        /// <summary>
        /// The job extension column that carries the backup type.
        /// </summary>
        public const string BACKUP_TYPE_COLUMN = Selrifen.ManagedAPI.BackupExtensionKeys.Keys.BackupType;

        /// <summary>
        /// Maps AWS region names to Cost Explorer USAGE_TYPE prefixes.
        /// Used by <see cref="AwsNative.Utils.AWSUtils.GetPrefixedUsageType(string, string)"/>.
        /// </summary>
        public static readonly Dictionary<string, string> AwsRegionToUsageTypePrefix = new()
        {
            { "us-east-1",      "USE1"  },
            { "us-east-2",      "USE2"  },
            { "us-west-1",      "USW1"  },
            { "us-west-2",      "USW2"  },
            { "af-south-1",     "AFS1"  },
            { "ap-east-1",      "APE1"  },
            { "ap-south-2",     "APS2"  },
            { "ap-southeast-3", "APS3"  },
            { "ap-southeast-4", "APS4"  },
            { "ap-south-1",     "APS1"  },
            { "ap-northeast-3", "APN3"  },
            { "ap-northeast-2", "APN2"  },
            { "ap-southeast-1", "APS1"  },
            { "ap-southeast-2", "APS2"  },
            { "ap-northeast-1", "APN1"  },
            { "ca-central-1",   "CAN1"  },
            { "cn-north-1",     "CNN1"  },
            { "cn-northwest-1", "CNW1"  },
            { "eu-central-1",   "EUC1"  },
            { "eu-west-1",      "EUW1"  },
            { "eu-west-2",      "EUW2"  },
            { "eu-south-1",     "EUS1"  },
            { "eu-west-3",      "EUW3"  },
            { "eu-south-2",     "EUS2"  },
            { "eu-north-1",     "EUN1"  },
            { "il-central-1",   "ILC1"  },
            { "me-south-1",     "MES1"  },
            { "me-central-1",   "MEC1"  },
            { "sa-east-1",      "SAE1"  }
        };
    }
}
