/*
 * Holds the compile-time constants the rest of the program shares: RSC event status, type and
 * object strings; API endpoints with token, retry and paging limits; normalized labels for backup
 * jobs; sentinel values and message codes; an object-type enum with display descriptions; and
 * three GraphQL query texts. Nothing here runs. Every member is a const field or an enum value, so
 * the nested static classes only group names and hold no state. C# copies const values into each
 * referencing assembly at compile time, so changing one means rebuilding every consumer. Two of
 * the query texts use cursor paging: callers pass $first and $after, then read pageInfo.endCursor
 * and hasNextPage to fetch the next page.
 */
using System;

namespace RubrikSecurityCloud.Common
{
    /// <summary>
    /// Outer container only. Each nested static class groups related constants, and the enum is
    /// nested here as well, so outside code refers to it as Constants.ProprietaryClientType.
    /// </summary>
    public static class Constants
    {
        // ----------------------------
        // RSC Event Constants
        // ----------------------------
        public static class ActivityStatuses
        {
            /// <summary>
            /// These upper-case values match the event status names in the commented-out
            /// lastActivityStatus filter inside Queries.Jobs_List. C# string equality is ordinal
            /// and case-sensitive by default, so "Success" would not equal Success.
            /// </summary>
            public const string Success = "SUCCESS";
            /// <summary>
            /// PARTIAL_SUCCESS joins two words with an underscore. It is the only status in this
            /// class that contains StatusTokens.Partial, since SUCCESS, FAILURE and CANCELED do
            /// not.
            /// </summary>
            public const string PartialSuccess = "PARTIAL_SUCCESS";
            public const string Failure = "FAILURE";
            /// <summary>
            /// Failure and Canceled hold the same text as StatusTokens.Failure and
            /// StatusTokens.Canceled, so comparing against either class gives the same result for
            /// those two statuses.
            /// </summary>
            public const string Canceled = "CANCELED";
        }

        /// <summary>
        /// These spellings are the same as the commented-out lastActivityType list in
        /// Queries.Jobs_List (BACKUP, REPLICATION, ARCHIVE). That query's $types variable takes
        /// values of this form.
        /// </summary>
        public static class ActivityTypes
        {
            public const string Backup = "BACKUP";
            public const string Replication = "REPLICATION";
            public const string Archive = "ARCHIVE";
        }

        /// <summary>
        /// These object type names are mixed case, unlike the upper-case status and type strings
        /// above. They are spelled differently from the similar display labels in
        /// CanonicalClientType ("VmwareVm" versus "VMWare VM", "LinuxFileset" versus "Linux
        /// FileSet", "VolumeGroup" versus "Volume Group"). As a result, no value here equals any
        /// CanonicalClientType value under ordinal comparison.
        /// </summary>
        public static class ObjectTypes
        {
            public const string VmwareVm = "VmwareVm";
            public const string VolumeGroup = "VolumeGroup";
            public const string Mssql = "Mssql";
            public const string LinuxFileset = "LinuxFileset";
        }

        // ----------------------------
        // RSC / API Constants
        // ----------------------------
        public static class ApiConstants
        {
            // SDK Config constants
            public const string ApiHostName = "company.my.rubrik.com";

            // Token constants
            public const string Token_Type = "Bearer";
            /// <summary>
            /// These values serve an OAuth 2.0 client-credentials exchange. Token_Type is the
            /// scheme word placed before the token in an Authorization header, and this grant type
            /// requests a token for a client id and secret rather than a user sign-in. ApiHostName
            /// is a bare host with no scheme or path, and the endpoint paths below have no leading
            /// slash, so forming a full address needs a scheme and a separating slash added between
            /// them.
            /// </summary>
            public const string Token_GrantType = "client_credentials";
            /// <summary>
            /// 3600 seconds is 60 minutes. With TokenRefreshSkewMinutes at 2, renewing before
            /// expiry means renewing after 58 minutes, which is 3480 seconds. The skew is in
            /// minutes and this life is in seconds, so convert one of them before subtracting.
            /// </summary>
            public const int Token_LifeSeconds = 3600; // 1 hour (typical)

            // Endpoints
            public const string EndPoint_Token = "api/client_token";
            /// <summary>
            /// This is the only GraphQL path defined here, and the strings in Queries are GraphQL
            /// documents. The token path belongs to the client-credentials exchange described
            /// above.
            /// </summary>
            public const string EndPoint_GraphQl = "api/graphql";

            // Http resiliency
            public const int RetryTimeOutSeconds = 10;
            /// <summary>
            /// RetryTimeOutSeconds counts seconds and MaxRetry counts attempts. Neither shares
            /// units with TokenRefreshSkewMinutes, which is in minutes.
            /// </summary>
            public const int MaxRetry = 5;

            // Paging
            public const int DefaultPagingSize = 200;
            /// <summary>
            /// DefaultPagingSize of 200 lies inside the MinPagingSize to MaxPagingSize range of 1
            /// to 1000, so the default never needs adjusting. A page size is what the required
            /// $first variable of Jobs_List and SlaDomains_List takes.
            /// </summary>
            public const int MinPagingSize = 1;
            /// <summary>
            /// Worked bounds: Math.Clamp(5000, MinPagingSize, MaxPagingSize) yields 1000, and
            /// Math.Clamp(0, MinPagingSize, MaxPagingSize) yields 1. Both are valid $first values
            /// under these limits.
            /// </summary>
            public const int MaxPagingSize = 1000;

            // Media types for HTTP Requests form url encoded additions
            public const string MediaType_Json = "application/json";
            /// <summary>
            /// A GraphQL request body is JSON, which matches MediaType_Json. A client-credentials
            /// token request is normally sent as a form-encoded body carrying grant_type, which
            /// matches MediaType_FormUrlEncoded.
            /// </summary>
            public const string MediaType_FormUrlEncoded = "application/x-www-form-urlencoded";

            // Token refresh skew (renew before expiry)
            public const int TokenRefreshSkewMinutes = 2;
        }

        // ----------------------------
        // Status tokens
        // ----------------------------
        public static class StatusTokens
        {
            /// <summary>
            /// These are short upper-case fragments, not whole statuses. "FAIL" is a prefix of
            /// "FAILURE" and "CANCEL" is a prefix of "CANCELED", so a substring test for the
            /// shorter token also matches the longer one. An exact-equality test needs the longer
            /// spelling as well.
            /// </summary>
            public const string Fail = "FAIL";
            public const string Failure = "FAILURE";
            public const string Cancel = "CANCEL";
            public const string Canceled = "CANCELED";
            /// <summary>
            /// PARTIAL is contained in ActivityStatuses.PartialSuccess ("PARTIAL_SUCCESS"), so a
            /// substring test finds it there, but an exact test does not.
            /// </summary>
            public const string Partial = "PARTIAL";
            /// <summary>
            /// WARN and ABORT have no counterpart in ActivityStatuses. None of the four status
            /// strings there contains either token, so these two can match only status text from
            /// outside that set.
            /// </summary>
            public const string Warn = "WARN";
            public const string Abort = "ABORT";
        }

        // ----------------------------
        // Backup job normalization defaults
        // ----------------------------
        public static class BackupJobDefaults
        {
            /// <summary>
            /// These are fallback labels. Unknown has the same text as CanonicalClientType.Unknown,
            /// so the two compare equal.
            /// </summary>
            public const string Unknown = "Unknown";
            /// <summary>
            /// UnknownSla begins with "Unknown", so a StartsWith("Unknown") test accepts both
            /// labels.
            /// </summary>
            public const string UnknownSla = "Unknown SLA";

            /// <summary>
            /// Scheduled and On Demand are two distinct labels. "On Demand" contains a space, so it
            /// is not a valid identifier or enum name and must be compared as text.
            /// </summary>
            public const string Scheduled = "Scheduled";
            public const string OnDemand = "On Demand";

            /// <summary>
            /// This is an int upper bound of 8. For example, Math.Min(20, MaxParallelismClamp)
            /// gives 8, while Math.Min(3, MaxParallelismClamp) leaves 3.
            /// </summary>
            public const int MaxParallelismClamp = 8;

            /// <summary>
            /// Mixed-case "Backup" differs from ActivityTypes.Backup ("BACKUP") under the default
            /// ordinal comparison. StringComparison.OrdinalIgnoreCase treats the two as equal.
            /// </summary>
            public const string Backup = "Backup";
        }
        /// <summary>
        /// These are level labels. "Replication Write" contains a space, and Other has the same
        /// text as CanonicalClientType.Other, so those two compare equal.
        /// </summary>
        public static class CanonicalLevel
        {
            public const string Incremental = "Incremental";
            public const string Restore = "Restore";
            public const string Full = "Full";
            public const string ReplicationWrite = "Replication Write";
            public const string Other = "Other";
        }
        /// <summary>
        /// These display labels are grouped by the comments below. Several near-synonyms are
        /// separate strings (Virtual Machine, VM and Virtual Server; NAS and NAS/Fileshare; Cloud
        /// Apps and Cloud App Services), so code that compares labels sees them as different
        /// values.
        /// </summary>
        public static class CanonicalClientType
        {
            /// <summary>
            /// Unknown and Other are distinct fallbacks with different text, so one never equals
            /// the other.
            /// </summary>
            public const string Unknown = "Unknown";
            public const string Other = "Other";

            // DB
            public const string Database = "Database";
            /// <summary>
            /// "SQL Server" is a display label and differs from ObjectTypes.Mssql ("Mssql").
            /// Nothing in this class links the two.
            /// </summary>
            public const string SqlServer = "SQL Server";
            /// <summary>
            /// All cloud database labels start with "Cloud", and so do the VM, file, storage and
            /// app cloud labels below. A StartsWith("Cloud") test therefore spans several groups
            /// rather than one.
            /// </summary>
            public const string CloudDatabase = "Cloud Database";
            public const string CloudManagedInstance = "Cloud Managed Instance";
            public const string CloudNoSqlDatabase = "Cloud NoSQL Database";
            public const string CloudSqlInVm = "Cloud SQL in VM";

            // VM
            public const string VirtualMachine = "Virtual Machine";
            /// <summary>
            /// "VMWare VM" has a capital W that ObjectTypes.VmwareVm lacks, plus a space. The two
            /// strings differ even when case is ignored.
            /// </summary>
            public const string VmWareVm = "VMWare VM";
            public const string CloudVm = "Cloud VM";
            public const string VirtualServer = "Virtual Server";

            /// <summary>
            /// VM and VM Disk are short labels alongside Virtual Machine. VM is a prefix of VM
            /// Disk, so a StartsWith("VM") test accepts both.
            /// </summary>
            public const string Vm = "VM";
            public const string VmDisk = "VM Disk";

            // Agent / Endpoint
            public const string Agent = "Agent";
            /// <summary>
            /// Endpoint is a client-type label. It differs in case and content from the EndPoint_
            /// paths in ApiConstants.
            /// </summary>
            public const string Endpoint = "Endpoint";

            // NAS / File
            public const string FileServer = "File Server";
            /// <summary>
            /// "Linux FileSet" has a capital S, unlike ObjectTypes.LinuxFileset. Ignoring case, the
            /// two still differ because of the space.
            /// </summary>
            public const string LinuxFileSet = "Linux FileSet";
            public const string WindowsFileSystem = "Windows File System";
            /// <summary>
            /// "NAS/Fileshare" contains a slash and starts with Nas ("NAS"), so a StartsWith("NAS")
            /// test matches both, while an equality test separates them.
            /// </summary>
            public const string NasFileshare = "NAS/Fileshare";
            public const string Nas = "NAS";
            public const string FileFolder = "File Folder";
            public const string CloudFileShare = "Cloud File Share";
            public const string CloudFileSystem = "Cloud File System";

            // Cloud / Storage
            public const string CloudBucket = "Cloud Bucket";
            public const string CloudVolume = "Cloud Volume";
            public const string CloudAppServices = "Cloud App Services";
            /// <summary>
            /// Both "Cloud App Services" and "Cloud Apps" start with "Cloud App", so a
            /// StartsWith("Cloud App") test matches both.
            /// </summary>
            public const string CloudApps = "Cloud Apps";
            public const string AwsStorageGateway = "AWS Storage Gateway";

            // M365
            public const string ExchangeMailbox = "Exchange Mailbox";
            public const string SharePointServer = "SharePoint Server";

            // Storage Array
            public const string Lun = "LUN";
            /// <summary>
            /// "Volume Group" has a space, unlike ObjectTypes.VolumeGroup ("VolumeGroup"). It also
            /// differs in case from the description of OBJECT_TYPE_VOLUME_GROUP, which is "Volume
            /// group" with a lower-case g.
            /// </summary>
            public const string VolumeGroup = "Volume Group";
            public const string View = "View";
        }

        // ----------------------------
        // Capture tags
        // ----------------------------
        public static class CaptureTags
        {
            /// <summary>
            /// These are five tag texts and no two are equal, so each can act as a separate key.
            /// GraphQl ("GraphQL") differs in case and content from the EndPoint_GraphQl path
            /// ("api/graphql").
            /// </summary>
            public const string Jobs = "JobsTag";
            public const string ServerVersion = "ServerVersionTag";
            public const string SLADomains = "SLADomainsTag";
            public const string CompletedJobsCapture = "CompletedJobsCapture";
            public const string GraphQl = "GraphQL";
        }

        // ----------------------------
        // Validation / unavailable semantics
        // ----------------------------
        public static class DataConstants
        {
            /// <summary>
            /// Real counts are never negative, so -1 can mark a count that could not be read. Any
            /// total built by adding counts has to leave this sentinel out, because adding -1 turns
            /// a real sum of 10 into 9.
            /// </summary>
            public const long UnavailableCount = -1;
            /// <summary>
            /// Codes use the same -1 marker. Both constants are long, so comparing an int variable
            /// to them widens the int first and still compares correctly.
            /// </summary>
            public const long UnavailableCode = -1;
        }

        // ----------------------------
        // Inventory / error message codes
        // ----------------------------
        public static class DefaultErrorCodes
        {
            /// <summary>
            /// The codes share a prefix and a four-digit suffix: 0000 for standard, 0001 for error
            /// and 0002 for warning. As strings, they sort in that same order under ordinal
            /// comparison.
            /// </summary>
            public const string RSC_STANDARDMSGCODE = "RSC0000";
            public const string RSC_ERRORMSGCODE = "RSC0001";
            public const string RSC_WARNMSGCODE = "RSC0002";
        }

        /// <summary>
        /// These are sentence-form messages in mixed case. An ordinal match against the upper-case
        /// StatusTokens fails on them, while a case-insensitive Contains("FAIL") finds "Failed".
        /// </summary>
        public static class ErrorMessages
        {
            public const string RequestFailed = "The requested operation has Failed";
            /// <summary>
            /// A case-insensitive Contains("PARTIAL") finds "Partially" in this text, but a
            /// case-sensitive one does not.
            /// </summary>
            public const string RequestPartial = "The requested operation completed Partially";
        }
        /// <summary>
        /// Object-type enum whose members have explicit values 0 through 221 with no gaps, each
        /// with a DescriptionAttribute. The text is read at runtime through reflection, for example
        /// GetField(name).GetCustomAttribute&lt;DescriptionAttribute&gt;(). Because every value is
        /// explicit, reordering members does not change their numbers. Casting an integer outside 0
        /// to 221 still produces a value, but Enum.IsDefined reports false for it and it has no
        /// description.
        /// </summary>
        public enum ProprietaryClientType
        {
            /// <summary>
            /// Zero is the default for any field of this enum type, so a value that was never set
            /// reads as this unknown member.
            /// </summary>
            [System.ComponentModel.Description("Unknown object type")]
            UNKNOWN_EVENT_OBJECT_TYPE = 0,
            [System.ComponentModel.Description("Rubrik SaaS account object")]
            RUBRIK_SAAS_ACCOUNT = 1,
            [System.ComponentModel.Description("App Blueprint object")]
            APP_BLUEPRINT = 2,
            [System.ComponentModel.Description("AppRecovery object")]
            APP_FLOWS = 3,
            [System.ComponentModel.Description("Auth domain object")]
            OBJECT_TYPE_AUTH_DOMAIN = 4,
            [System.ComponentModel.Description("AWS account object")]
            AWS_ACCOUNT = 5,
            [System.ComponentModel.Description("AWS object")]
            AWS_EVENT_TYPE = 6,
            [System.ComponentModel.Description("Azure native subscription object")]
            AZURE_NATIVE_SUBSCRIPTION = 7,
            [System.ComponentModel.Description("Azure native virtual machine object")]
            AZURE_NATIVE_VM = 8,
            [System.ComponentModel.Description("Azure native disk object")]
            AZURE_NATIVE_DISK = 9,
            [System.ComponentModel.Description("Azure SQL database object")]
            AZURE_SQL_DATABASE = 10,
            [System.ComponentModel.Description("Azure SQL managed instance object")]
            AZURE_SQL_MANAGED_INSTANCE = 11,
            [System.ComponentModel.Description("Azure SQL database server object")]
            AZURE_SQL_DATABASE_SERVER = 12,
            [System.ComponentModel.Description("Azure SQL managed instance database object")]
            AZURE_SQL_MANAGED_INSTANCE_DATABASE = 13,
            [System.ComponentModel.Description("Capacity bundle object")]
            CAPACITY_BUNDLE = 14,
            [System.ComponentModel.Description("Cloud-native virtual machine object")]
            OBJECT_TYPE_CLOUD_NATIVE_VIRTUAL_MACHINE = 15,
            /// <summary>
            /// Descriptions are not unique keys. This one nearly repeats the previous member's
            /// text, and the MONGODB_ and MONGO_ members below have identical texts, so mapping a
            /// description back to a member can find more than one match.
            /// </summary>
            [System.ComponentModel.Description("Cloud-native virtual machine")]
            OBJECT_TYPE_CLOUD_NATIVE_VM = 16,
            [System.ComponentModel.Description("Certificate object")]
            CERTIFICATE = 17,
            [System.ComponentModel.Description("Cluster object")]
            CLUSTER = 18,
            [System.ComponentModel.Description("Compute instance object")]
            COMPUTE_INSTANCE = 19,
            [System.ComponentModel.Description("Data location object")]
            DATA_LOCATION = 20,
            [System.ComponentModel.Description("Db2 database object")]
            DB2_DATABASE = 21,
            [System.ComponentModel.Description("Db2 instance object")]
            DB2_INSTANCE = 22,
            [System.ComponentModel.Description("EC2 instance object")]
            EC2_INSTANCE = 23,
            [System.ComponentModel.Description("Envoy object")]
            ENVOY = 24,
            [System.ComponentModel.Description("Failover cluster app")]
            FAILOVER_CLUSTER_APP = 25,
            [System.ComponentModel.Description("Exocompute object")]
            EXOCOMPUTE = 26,
            [System.ComponentModel.Description("Exchange database object")]
            EXCHANGE_DATABASE = 27,
            [System.ComponentModel.Description("HDFS object")]
            OBJECT_TYPE_HDFS = 28,
            [System.ComponentModel.Description("Host object")]
            HOST = 29,
            [System.ComponentModel.Description("HyperV SCVMM object")]
            OBJECT_TYPE_HYPERV_SCVMM = 30,
            [System.ComponentModel.Description("HyperV server object")]
            OBJECT_TYPE_HYPERV_SERVER = 31,
            [System.ComponentModel.Description("HyperV virtual machine object")]
            HYPERV_VM = 32,
            [System.ComponentModel.Description("Job instance")]
            JOB_INSTANCE = 33,
            [System.ComponentModel.Description("LDAP object")]
            LDAP = 34,
            [System.ComponentModel.Description("Linux fileset object")]
            LINUX_FILESET = 35,
            [System.ComponentModel.Description("Linux host object")]
            LINUX_HOST = 36,
            [System.ComponentModel.Description("Managed Volume object")]
            MANAGED_VOLUME = 37,
            [System.ComponentModel.Description("MsSQL Object")]
            MSSQL = 38,
            [System.ComponentModel.Description("NAS fileset object")]
            NAS_FILESET = 39,
            [System.ComponentModel.Description("Webhook object")]
            WEBHOOK = 40,
            [System.ComponentModel.Description("NAS host object")]
            NAS_HOST = 41,
            [System.ComponentModel.Description("NAS system")]
            NAS_SYSTEM = 42,
            [System.ComponentModel.Description("Nutanix cluster object")]
            OBJECT_TYPE_NUTANIX_CLUSTER = 43,
            [System.ComponentModel.Description("Nutanix virtual machine object")]
            NUTANIX_VM = 44,
            [System.ComponentModel.Description("O365 Calendar object")]
            O365_CALENDAR = 45,
            [System.ComponentModel.Description("O365 Mailbox object")]
            O365_MAILBOX = 46,
            [System.ComponentModel.Description("O365 OneDrive object")]
            O365_ONEDRIVE = 47,
            [System.ComponentModel.Description("O365 Site object")]
            O365_SITE = 48,
            [System.ComponentModel.Description("O365 SharePoint drive object")]
            O365_SHARE_POINT_DRIVE = 49,
            [System.ComponentModel.Description("O365 SharePoint list object")]
            O365_SHARE_POINT_LIST = 50,
            [System.ComponentModel.Description("O365 Team object")]
            O365_TEAM = 51,
            [System.ComponentModel.Description("O365 Organization object")]
            O365_ORGANIZATION = 52,
            [System.ComponentModel.Description("O365 Group")]
            O365_GROUP = 53,
            [System.ComponentModel.Description("Object protection")]
            OBJECT_PROTECTION = 54,
            [System.ComponentModel.Description("Oracle")]
            ORACLE = 55,
            [System.ComponentModel.Description("Oracle database object")]
            ORACLE_DB = 56,
            [System.ComponentModel.Description("Oracle host object")]
            ORACLE_HOST = 57,
            [System.ComponentModel.Description("Oracle RAC object")]
            ORACLE_RAC = 58,
            [System.ComponentModel.Description("AWS native account object")]
            AWS_NATIVE_ACCOUNT = 59,
            [System.ComponentModel.Description("AWS native EBS volume object")]
            AWS_NATIVE_EBS_VOLUME = 60,
            [System.ComponentModel.Description("AWS native EC2 instance object")]
            AWS_NATIVE_EC2_INSTANCE = 61,
            /// <summary>
            /// RUBRIK_SAAS_ and AWS_NATIVE_ members both cover EBS volumes and EC2 instances, with
            /// different values and descriptions. The numbers tell them apart.
            /// </summary>
            [System.ComponentModel.Description("Rubrik SAAS EBS volume")]
            RUBRIK_SAAS_EBS_VOLUME = 62,
            [System.ComponentModel.Description("Rubrik SAAS EC2 instance")]
            RUBRIK_SAAS_EC2_INSTANCE = 63,
            [System.ComponentModel.Description("Public cloud machine instance")]
            PUBLIC_CLOUD_MACHINE_INSTANCE = 64,
            [System.ComponentModel.Description("SAML single sign-on")]
            SAML_SSO = 65,
            [System.ComponentModel.Description("SAP HANA database")]
            SAP_HANA_DB = 66,
            [System.ComponentModel.Description("SAP HANA system")]
            SAP_HANA_SYSTEM = 67,
            [System.ComponentModel.Description("Share fileset object")]
            SHARE_FILESET = 68,
            [System.ComponentModel.Description("SLA domain")]
            SLA_DOMAIN = 69,
            [System.ComponentModel.Description("Samba domain")]
            SMB_DOMAIN = 70,
            [System.ComponentModel.Description("SnapMirror cloud")]
            SNAP_MIRROR_CLOUD = 71,
            [System.ComponentModel.Description("Storage array")]
            OBJECT_TYPE_STORAGE_ARRAY = 72,
            [System.ComponentModel.Description("Storage array Volume group")]
            STORAGE_ARRAY_VOLUME_GROUP = 73,
            [System.ComponentModel.Description("Storage location")]
            STORAGE_LOCATION = 74,
            [System.ComponentModel.Description("Storm object")]
            STORM = 75,
            [System.ComponentModel.Description("Support bundle")]
            SUPPORT_BUNDLE = 76,
            [System.ComponentModel.Description("User")]
            USER = 77,
            [System.ComponentModel.Description("Upgrade")]
            OBJECT_TYPE_UPGRADE = 78,
            [System.ComponentModel.Description("VCD")]
            OBJECT_TYPE_VCD = 79,
            [System.ComponentModel.Description("VCD vApp")]
            VCD_VAPP = 80,
            [System.ComponentModel.Description("VCenter")]
            OBJECT_TYPE_VCENTER = 81,
            [System.ComponentModel.Description("VMware compute cluster")]
            VMWARE_COMPUTE_CLUSTER = 82,
            [System.ComponentModel.Description("VMware virtual machine")]
            VMWARE_VM = 83,
            [System.ComponentModel.Description("Volume group")]
            OBJECT_TYPE_VOLUME_GROUP = 84,
            [System.ComponentModel.Description("Windows fileset")]
            WINDOWS_FILESET = 85,
            [System.ComponentModel.Description("Windows host")]
            WINDOWS_HOST = 86,
            [System.ComponentModel.Description("GCP native project")]
            GCP_NATIVE_PROJECT = 87,
            [System.ComponentModel.Description("AWS native RDS instance")]
            AWS_NATIVE_RDS_INSTANCE = 88,
            [System.ComponentModel.Description("GCP native GCE instance")]
            GCP_NATIVE_GCE_INSTANCE = 89,
            [System.ComponentModel.Description("GCP native disk")]
            GCP_NATIVE_DISK = 90,
            /// <summary>
            /// KUPR_ and K8S_ members both have Kubernetes descriptions but different values.
            /// K8S_CLUSTER reads "Kubernetes Cluster object" with a capital C, while KUPR_CLUSTER
            /// uses lower case, so only an ordinal comparison separates the texts.
            /// </summary>
            [System.ComponentModel.Description("Kubernetes cluster object")]
            KUPR_CLUSTER = 91,
            [System.ComponentModel.Description("Kubernetes namespace object")]
            KUPR_NAMESPACE = 92,
            [System.ComponentModel.Description("Cassandra column family")]
            CASSANDRA_COLUMN_FAMILY = 93,
            [System.ComponentModel.Description("Cassandra keyspace")]
            CASSANDRA_KEYSPACE = 94,
            [System.ComponentModel.Description("Cassandra source")]
            CASSANDRA_SOURCE = 95,
            [System.ComponentModel.Description("MongoDB collection")]
            MONGODB_COLLECTION = 96,
            [System.ComponentModel.Description("MongoDB database")]
            MONGODB_DATABASE = 97,
            [System.ComponentModel.Description("MongoDB source")]
            MONGODB_SOURCE = 98,
            [System.ComponentModel.Description("NAS Cloud Direct export")]
            CLOUD_DIRECT_NAS_EXPORT = 99,
            /// <summary>
            /// This has the same description as MONGODB_COLLECTION above, and the same holds for
            /// MONGO_DATABASE and MONGO_SOURCE. A reverse lookup by description cannot tell these
            /// pairs apart.
            /// </summary>
            [System.ComponentModel.Description("MongoDB collection")]
            MONGO_COLLECTION = 100,
            [System.ComponentModel.Description("MongoDB database")]
            MONGO_DATABASE = 101,
            [System.ComponentModel.Description("MongoDB source")]
            MONGO_SOURCE = 102,
            [System.ComponentModel.Description("Certificate Management")]
            CERTIFICATE_MANAGEMENT = 103,
            [System.ComponentModel.Description("AWS native S3 bucket object")]
            AWS_NATIVE_S3_BUCKET = 104,
            [System.ComponentModel.Description("Azure storage account")]
            AZURE_STORAGE_ACCOUNT = 105,
            [System.ComponentModel.Description("Kubernetes Cluster object")]
            K8S_CLUSTER = 106,
            [System.ComponentModel.Description("Kubernetes Protection Set object")]
            K8S_PROTECTION_SET = 107,
            [System.ComponentModel.Description("Azure AD Directory object")]
            AZURE_AD_DIRECTORY = 108,
            [System.ComponentModel.Description("Active Directory domain")]
            ACTIVE_DIRECTORY_DOMAIN = 109,
            [System.ComponentModel.Description("Active Directory domain controller")]
            ACTIVE_DIRECTORY_DOMAIN_CONTROLLER = 110,
            [System.ComponentModel.Description("Nutanix Prism Central object")]
            OBJECT_TYPE_NUTANIX_PRISM_CENTRAL = 111,
            [System.ComponentModel.Description("VMware host")]
            VMWARE_HOST = 112,
            [System.ComponentModel.Description("Atlassian site")]
            ATLASSIAN_SITE = 113,
            [System.ComponentModel.Description("Atlassian Jira project")]
            JIRA_PROJECT = 114,
            [System.ComponentModel.Description("Atlassian Jira settings")]
            JIRA_SETTINGS = 115,
            [System.ComponentModel.Description("Rubrik cluster replication pair")]
            REPLICATION_PAIR = 116,
            [System.ComponentModel.Description("OAuth token")]
            OAUTH_TOKEN = 117,
            [System.ComponentModel.Description("Postgres Database Cluster")]
            POSTGRES_DB_CLUSTER = 118,
            [System.ComponentModel.Description("Cross-account pair event type")]
            CROSS_ACCOUNT_PAIR = 119,
            [System.ComponentModel.Description("Salesforce organization")]
            SALESFORCE_ORGANIZATION = 120,
            [System.ComponentModel.Description("Salesforce objects")]
            SALESFORCE_OBJECT = 121,
            [System.ComponentModel.Description("Salesforce metadata")]
            SALESFORCE_METADATA = 122,
            [System.ComponentModel.Description("Orion threat feed")]
            INTEL_FEED = 123,
            [System.ComponentModel.Description("Organization object")]
            ORGANIZATION = 124,
            [System.ComponentModel.Description("Nutanix Era object")]
            OBJECT_TYPE_NUTANIX_ERA = 125,
            [System.ComponentModel.Description("Active Directory forest")]
            ACTIVE_DIRECTORY_FOREST = 126,
            [System.ComponentModel.Description("Confluence Space")]
            CONFLUENCE_SPACE = 127,
            [System.ComponentModel.Description("Microsoft 365 Backup Storage Subscription")]
            M365_BACKUP_STORAGE_ORG = 128,
            [System.ComponentModel.Description("Microsoft 365 Backup Storage Mailbox")]
            M365_BACKUP_STORAGE_MAILBOX = 129,
            [System.ComponentModel.Description("Microsoft 365 Backup Storage OneDrive")]
            M365_BACKUP_STORAGE_ONEDRIVE = 130,
            [System.ComponentModel.Description("Microsoft 365 Backup Storage SharePoint Site")]
            M365_BACKUP_STORAGE_SITE = 131,
            [System.ComponentModel.Description("Microsoft 365 Backup Storage Group")]
            M365_BACKUP_STORAGE_GROUP = 132,
            [System.ComponentModel.Description("KMS Key Vault")]
            KMS_KEY_VAULT = 133,
            [System.ComponentModel.Description("Kubernetes Virtual Machine object")]
            K8S_VIRTUAL_MACHINE = 134,
            [System.ComponentModel.Description("Kubernetes Virtual Machine namespace object")]
            K8S_NAMESPACE_V2 = 135,
            [System.ComponentModel.Description("Dynamics 365 organization")]
            D365_ORGANIZATION = 136,
            [System.ComponentModel.Description("Dynamics 365 dataverse table")]
            D365_DATAVERSE_TABLE = 137,
            [System.ComponentModel.Description("Dynamics 365 metadata")]
            D365_METADATA = 138,
            [System.ComponentModel.Description("MySQL instance")]
            MYSQLDB_INSTANCE = 139,
            [System.ComponentModel.Description("Orion threat hunt")]
            ORION_THREAT_HUNT = 140,
            [System.ComponentModel.Description("AWS native dynamoDB table")]
            AWS_NATIVE_DYNAMODB_TABLE = 141,
            [System.ComponentModel.Description("Openstack Environment")]
            OPENSTACK_ENVIRONMENT = 142,
            [System.ComponentModel.Description("Openstack Virtual Machine")]
            OPENSTACK_VIRTUAL_MACHINE = 143,
            [System.ComponentModel.Description("Informix instance")]
            INFORMIX_INSTANCE = 144,
            [System.ComponentModel.Description("Kubernetes label object")]
            K8S_LABEL = 145,
            [System.ComponentModel.Description("GCP Cloud SQL Instance")]
            GCP_CLOUD_SQL_INSTANCE = 146,
            /// <summary>
            /// Principal and identity-provider members run from 147 to 160, and later principal
            /// members resume at 179. Members of one family are therefore not contiguous, and a
            /// range check on values cannot select a whole family.
            /// </summary>
            [System.ComponentModel.Description("Group principal type")]
            PRINCIPAL_GROUP = 147,
            [System.ComponentModel.Description("Assumable identity principal type")]
            PRINCIPAL_ASSUMABLE_IDENTITY = 148,
            [System.ComponentModel.Description("External account principal type")]
            PRINCIPAL_EXTERNAL_ACCOUNT = 149,
            [System.ComponentModel.Description("Service account principal type")]
            PRINCIPAL_SERVICE_ACCOUNT = 150,
            [System.ComponentModel.Description("External principal principal type")]
            PRINCIPAL_EXTERNAL_PRINCIPAL = 151,
            [System.ComponentModel.Description("Public principal type")]
            PRINCIPAL_PUBLIC = 152,
            [System.ComponentModel.Description("Org wide principal type")]
            PRINCIPAL_ORG_WIDE = 153,
            [System.ComponentModel.Description("GPO principal type")]
            PRINCIPAL_GPO = 154,
            [System.ComponentModel.Description("Computer principal type")]
            PRINCIPAL_COMPUTER = 155,
            [System.ComponentModel.Description("On-prem AD IDP type")]
            IDP_ON_PREM_AD = 156,
            [System.ComponentModel.Description("AWS IDP type")]
            IDP_AWS = 157,
            [System.ComponentModel.Description("Entra ID IDP type")]
            IDP_ENTRA_ID = 158,
            [System.ComponentModel.Description("Local AD type")]
            IDP_LOCAL_AD = 159,
            [System.ComponentModel.Description("SharePoint IDP type")]
            IDP_SHAREPOINT = 160,
            [System.ComponentModel.Description("Google Workspace Organisation")]
            GOOGLE_WORKSPACE_ORGANIZATION = 161,
            [System.ComponentModel.Description("Google Workspace Organisation unit")]
            GOOGLE_WORKSPACE_ORG_UNIT = 162,
            [System.ComponentModel.Description("Google Workspace User")]
            GOOGLE_WORKSPACE_USER = 163,
            [System.ComponentModel.Description("Google Workspace User Drive")]
            GOOGLE_WORKSPACE_USER_DRIVE = 164,
            [System.ComponentModel.Description("Google Workspace Shared Drive")]
            GOOGLE_WORKSPACE_SHARED_DRIVE = 165,
            [System.ComponentModel.Description("Azure DevOps Organisation")]
            AZURE_DEVOPS_ORGANIZATION = 166,
            [System.ComponentModel.Description("Azure DevOps Project")]
            AZURE_DEVOPS_PROJECT = 167,
            [System.ComponentModel.Description("Azure DevOps Repository")]
            AZURE_DEVOPS_REPOSITORY = 168,
            [System.ComponentModel.Description("NAS Cloud Direct share")]
            CLOUD_DIRECT_NAS_SHARE = 169,
            [System.ComponentModel.Description("NAS Cloud Direct system")]
            CLOUD_DIRECT_NAS_SYSTEM = 170,
            [System.ComponentModel.Description("Cloud Account")]
            CLOUD_ACCOUNT = 171,
            [System.ComponentModel.Description("NAS Cloud Direct namespace")]
            CLOUD_DIRECT_NAS_NAMESPACE = 172,
            [System.ComponentModel.Description("NAS Cloud Direct bucket")]
            CLOUD_DIRECT_NAS_BUCKET = 173,
            [System.ComponentModel.Description("OLVM Manager")]
            OLVM_MANAGER = 174,
            [System.ComponentModel.Description("OLVM Datacenter")]
            OLVM_DATACENTER = 175,
            [System.ComponentModel.Description("OLVM Compute Cluster")]
            OLVM_COMPUTE_CLUSTER = 176,
            [System.ComponentModel.Description("OLVM Host")]
            OLVM_HOST = 177,
            [System.ComponentModel.Description("OLVM Virtual Machine")]
            OLVM_VIRTUAL_MACHINE = 178,
            [System.ComponentModel.Description("Contact principal type")]
            PRINCIPAL_CONTACT = 179,
            [System.ComponentModel.Description("Container principal type")]
            PRINCIPAL_CONTAINER = 180,
            [System.ComponentModel.Description("OU principal type")]
            PRINCIPAL_OU = 181,
            [System.ComponentModel.Description("Access Policy principal type")]
            PRINCIPAL_ACCESS_POLICY = 182,
            [System.ComponentModel.Description("Okta tenant")]
            OKTA_TENANT = 183,
            [System.ComponentModel.Description("Azure Native Resource Group")]
            AZURE_NATIVE_RESOURCE_GROUP = 184,
            [System.ComponentModel.Description("Azure native region")]
            AZURE_NATIVE_REGION = 185,
            [System.ComponentModel.Description("Google Workspace User Mailbox")]
            GOOGLE_WORKSPACE_USER_MAILBOX = 186,
            [System.ComponentModel.Description("RSC Child Account (Dedicated Tenant)")]
            RSC_CHILD_ACCOUNT = 187,
            [System.ComponentModel.Description("Proxmox environment")]
            PROXMOX_ENVIRONMENT = 188,
            [System.ComponentModel.Description("Proxmox cluster")]
            PROXMOX_CLUSTER = 189,
            [System.ComponentModel.Description("Proxmox node")]
            PROXMOX_NODE = 190,
            [System.ComponentModel.Description("Proxmox virtual machine")]
            PROXMOX_VIRTUAL_MACHINE = 191,
            [System.ComponentModel.Description("Class Schema principal type")]
            PRINCIPAL_CLASS_SCHEMA = 192,
            [System.ComponentModel.Description("Attribute Schema principal type")]
            PRINCIPAL_ATTRIBUTE_SCHEMA = 193,
            [System.ComponentModel.Description("Foreign Security Principal type")]
            PRINCIPAL_FOREIGN_SECURITY_PRINCIPAL = 194,
            [System.ComponentModel.Description("Print Queue principal type")]
            PRINCIPAL_PRINT_QUEUE = 195,
            [System.ComponentModel.Description("Volume principal type")]
            PRINCIPAL_VOLUME = 196,
            [System.ComponentModel.Description("AWS native region")]
            AWS_NATIVE_REGION = 197,
            [System.ComponentModel.Description("GitHub Organization")]
            GITHUB_ORGANIZATION = 198,
            [System.ComponentModel.Description("GitHub Repository")]
            GITHUB_REPOSITORY = 199,
            [System.ComponentModel.Description("Site principal type")]
            PRINCIPAL_SITE = 200,
            [System.ComponentModel.Description("Site Link principal type")]
            PRINCIPAL_SITE_LINK = 201,
            [System.ComponentModel.Description("Subnet principal type")]
            PRINCIPAL_SUBNET = 202,
            [System.ComponentModel.Description("Site Link Bridge principal type")]
            PRINCIPAL_SITE_LINK_BRIDGE = 203,
            [System.ComponentModel.Description("Inter-Site Transport principal type")]
            PRINCIPAL_INTER_SITE_TRANSPORT = 204,
            [System.ComponentModel.Description("NTDS Site Settings principal type")]
            PRINCIPAL_NTDS_SITE_SETTINGS = 205,
            [System.ComponentModel.Description("Server principal type")]
            PRINCIPAL_SERVER = 206,
            [System.ComponentModel.Description("Inter-Site Transport Container principal type")]
            PRINCIPAL_INTER_SITE_TRANSPORT_CONTAINER = 207,
            [System.ComponentModel.Description("Subnet Container principal type")]
            PRINCIPAL_SUBNET_CONTAINER = 208,
            [System.ComponentModel.Description("Servers Container principal type")]
            PRINCIPAL_SERVERS_CONTAINER = 209,
            [System.ComponentModel.Description("Licensing Site Settings principal type")]
            PRINCIPAL_LICENSING_SITE_SETTINGS = 210,
            [System.ComponentModel.Description("Domain DNS principal type")]
            PRINCIPAL_DOMAIN_DNS = 211,
            [System.ComponentModel.Description("MSDS Quota Container principal type")]
            PRINCIPAL_MSDS_QUOTA_CONTAINER = 212,
            [System.ComponentModel.Description("MSDS Quota Control principal type")]
            PRINCIPAL_MSDS_QUOTA_CONTROL = 213,
            [System.ComponentModel.Description("RID Manager principal type")]
            PRINCIPAL_RID_MANAGER = 214,
            [System.ComponentModel.Description("Infrastructure Update principal type")]
            PRINCIPAL_INFRASTRUCTURE_UPDATE = 215,
            [System.ComponentModel.Description("Trusted Domain principal type")]
            PRINCIPAL_TRUSTED_DOMAIN = 216,
            [System.ComponentModel.Description("Password Settings Container principal type")]
            PRINCIPAL_PASSWORD_SETTINGS_CONTAINER = 217,
            [System.ComponentModel.Description("Password Settings principal type")]
            PRINCIPAL_PASSWORD_SETTINGS = 218,
            /// <summary>
            /// HIGH_AVAILABILITY_POLICY sits between two principal members, 218 and 220, which is
            /// another place where families interleave in the numbering.
            /// </summary>
            [System.ComponentModel.Description("High availability policy for failover groups")]
            HIGH_AVAILABILITY_POLICY = 219,
            [System.ComponentModel.Description("Named Location principal type")]
            PRINCIPAL_NAMED_LOCATION = 220,
            /// <summary>
            /// 221 is the highest value and has no trailing comma. A member added after it needs a
            /// comma here and its own explicit value, which would be 222 to keep the run gap-free.
            /// </summary>
            [System.ComponentModel.Description("CrowdStrike integration object")]
            CROWDSTRIKE_INTEGRATION = 221
        }

        /// <summary>
        /// These three GraphQL documents are verbatim strings. The string keeps the leading newline
        /// and indentation, but GraphQL ignores that whitespace. Lines starting with # are GraphQL
        /// comments the server skips, so commented fields are neither requested nor returned.
        /// </summary>
        public static class Queries
        {
            /// <summary>
            /// Fetches activity series updated strictly between $from and $to, because the filter
            /// uses lastUpdatedTimeGt and lastUpdatedTimeLt. A series updated exactly at a boundary
            /// is excluded, so adjacent windows that share a boundary both skip that instant.
            /// $after is nullable: it stays null for the first page and takes pageInfo.endCursor
            /// afterwards while hasNextPage is true. $types and $statuses are non-null lists of
            /// enum names, so the passed strings must match those names exactly. $logDepth caps the
            /// activity entries returned per series.
            /// </summary>
            public const string Jobs_List = @"
                query ActivitySeries(
                  $first: Int!,
                  $after: String,
                  $from: DateTime!,
                  $to: DateTime!,

                  $types: [EventType!]!,
                  $statuses: [EventStatus!]!,
                  $logDepth: Int
                ) {
                  activitySeriesConnection(
                    first: $first,
                    after: $after,
                    filters: {
                      lastUpdatedTimeGt: $from,
                      lastUpdatedTimeLt: $to,
                      lastActivityType: $types,
                      lastActivityStatus: $statuses
                      #lastActivityType: [BACKUP, REPLICATION, ARCHIVE],
                      #lastActivityStatus: [SUCCESS, PARTIAL_SUCCESS, FAILURE, CANCELED]
                    }
                  ) {
                    nodes {
                      fid
                      id
                      activitySeriesId
                      objectId
                      objectName
                      objectType
                      location

                      lastActivityType
                      lastActivityStatus
                      lastActivityMessage
                      severity
                      progress

                      startTime
                      lastUpdated
                      lastEventAddedAt
                      lastVerifiedAt

                      slaDomainName
                      username

                      logicalSize
                      dataTransferred
                      effectiveThroughput

                      isCancelable
                      isOnDemand
                      isPolarisEventSeries
                      isTransactionLogEventSeries
                      attemptNumber
                      urlMetadata

                      failureReason
                      causeErrorCode
                      causeErrorMessage
                      causeErrorReason
                      causeErrorRemedy

                      cluster {
                        id
                        name
                      }

                      activityConnection(first: $logDepth) {
                        nodes {
                          objectId
                          objectType
                          type
                          status
                          message
                          errorInfo
                          time
                        }
                      }
                    }

                    pageInfo {
                      hasNextPage
                      endCursor
                    }
                  }
                }";


            /// <summary>
            /// Lists clusters with an empty filter object, so no criteria narrow the result. It
            /// declares no variables and selects no pageInfo, so only one response page is read,
            /// with name, id, type and version per node. The uncommented closing brace after the
            /// commented ipmiInfo block ends the nodes selection. Re-enabling a nested block such
            /// as ipmiInfo, geoLocation or metric therefore also needs that block's commented
            /// closing brace restored to keep the braces balanced.
            /// </summary>
            public const string Clusters_List = @"
                query ClustersList {
                  clusterConnection( filter : {
                    }
                  ) {
                    nodes {
                      name
                      id
                      type
                      version
                    #  defaultAddress
                    #  ipmiInfo {
                    #    isAvailable
                    #    usesIkvm
                    #    usesHttps
                      }
                    #  systemStatus
                    #  status
                    #  subStatus
                    #  pauseStatus
                    #  encryptionEnabled
                    #  eosDate
                    #  eosStatus
                    #  registrationTime
                    #  registeredMode
                    #  estimatedRunway
                    #  geoLocation {
                    #    address
                    #    latitude
                    #    longitude
                    #  }
                    #  metric {
                    #    totalCapacity
                    #    availableCapacity
                    #    usedCapacity
                    #    snapshotCapacity
                    #    liveMountCapacity
                    #    miscellaneousCapacity
                    #    pendingSnapshotCapacity
                    #    cdpCapacity
                    #    lastUpdateTime
                    #    averageDailyGrowth
                    #  }
                     # clusterNodeConnection {
                     #   nodes {
                     #     hostname
                     #     id
                     #     brikId
                     #     ipAddress
                     #     status
                     #   }
                     # }
                   # }
                  }
                }";

            /// <summary>
            /// Pages SLA domains with the same $first and $after cursor pattern as Jobs_List, but
            /// without a time window. Two inline fragments select identical fields, one for
            /// GlobalSlaReply and one for ClusterSlaDomain nodes. A node of any other concrete type
            /// returns only id and name, so the schedule and window fields can be absent. Every
            /// level carries frequency, retention and retentionUnit, and weekly through yearly add
            /// calendar placement fields. Any field change in one fragment must be mirrored in the
            /// other so both types keep the same shape.
            /// </summary>
            public const string SlaDomains_List = @"
                query SlaDomains($first: Int!, $after: String) {
                  slaDomains(first: $first, after: $after) {
                    nodes {
                      id
                      name
                      ... on GlobalSlaReply {
                        snapshotSchedule {
                          minute { basicSchedule { frequency retention retentionUnit } }
                          hourly { basicSchedule { frequency retention retentionUnit } }
                          daily  { basicSchedule { frequency retention retentionUnit } }
                          weekly { basicSchedule { frequency retention retentionUnit } dayOfWeek }
                          monthly { basicSchedule { frequency retention retentionUnit } dayOfMonth }
                          quarterly { basicSchedule { frequency retention retentionUnit } dayOfQuarter quarterStartMonth }
                          yearly { basicSchedule { frequency retention retentionUnit } dayOfYear yearStartMonth }
                        }
                        backupWindows {
                          durationInHours
                          startTimeAttributes { hour minute }
                        }
                        firstFullBackupWindows {
                          durationInHours
                          startTimeAttributes { hour minute dayOfWeek { day } }
                        }
                      }
                      ... on ClusterSlaDomain {
                        snapshotSchedule {
                          minute { basicSchedule { frequency retention retentionUnit } }
                          hourly { basicSchedule { frequency retention retentionUnit } }
                          daily  { basicSchedule { frequency retention retentionUnit } }
                          weekly { basicSchedule { frequency retention retentionUnit } dayOfWeek }
                          monthly { basicSchedule { frequency retention retentionUnit } dayOfMonth }
                          quarterly { basicSchedule { frequency retention retentionUnit } dayOfQuarter quarterStartMonth }
                          yearly { basicSchedule { frequency retention retentionUnit } dayOfYear yearStartMonth }
                        }
                        backupWindows {
                          durationInHours
                          startTimeAttributes { hour minute }
                        }
                        firstFullBackupWindows {
                          durationInHours
                          startTimeAttributes { hour minute dayOfWeek { day } }
                        }
                      }
                    }
                    pageInfo { endCursor hasNextPage }
                  }
                }";
        }
    }
}
