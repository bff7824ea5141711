/*
 * Maps client object-type enum values to display category labels, and those labels to a coarse
 * backup-job type (Tape, Cloud or File). Callers can pass either an enum value or a loosely
 * written string. A string first goes through a lenient parser that tries a case-insensitive enum
 * parse. It then tries an exact match, and then a two-way substring match, against lowercase
 * letters-and-digits keys built from every enum name and description. The resolved value picks a
 * label from a fixed table, and the label is scanned for keyword fragments to choose the
 * backup-job type. All shared state is static readonly data built once when the class initializes.
 */
namespace RubrikSecurityCloud.Common
{
    using Selrifen.ManagedAPI;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using static Selrifen.ManagedAPI.BackupJob;
    using static RubrikSecurityCloud.Common.Constants;

    /// <summary>
    /// Every public entry point funnels into either the category table or the lenient parser, so
    /// the enum and string overloads of a method always agree for any string that parses to that
    /// enum value.
    /// </summary>
    public static class ProprietaryClientTypeExtensions
    {
        /// <summary>
        /// Fixed table from enum value to a human-readable category label; many values share a
        /// label, such as every hosted-database type mapping to "Database". A value missing from
        /// this table is not an error, because GetCanonicalType reports it as "Unknown". Any label
        /// added here is also fed, unchanged, into the keyword scan in
        /// GetBackupJobCanonicalTypeFromCanonicalClientType, so its wording decides Cloud versus
        /// File.
        /// </summary>
        private static readonly Dictionary<ProprietaryClientType, string> _canonicalTypeMap = new Dictionary<ProprietaryClientType, string>
        {
            { ProprietaryClientType.UNKNOWN_EVENT_OBJECT_TYPE, "Unknown" },
            { ProprietaryClientType.RUBRIK_SAAS_ACCOUNT, "Other" },
            { ProprietaryClientType.APP_BLUEPRINT, "Other" },
            { ProprietaryClientType.APP_FLOWS, "Other" },
            { ProprietaryClientType.OBJECT_TYPE_AUTH_DOMAIN, "Other" },
            { ProprietaryClientType.CAPACITY_BUNDLE, "Other" },
            { ProprietaryClientType.CERTIFICATE, "Other" },
            { ProprietaryClientType.CERTIFICATE_MANAGEMENT, "Other" },
            { ProprietaryClientType.CLUSTER, "Other" },
            { ProprietaryClientType.DATA_LOCATION, "Other" },
            { ProprietaryClientType.ENVOY, "Other" },
            { ProprietaryClientType.EXOCOMPUTE, "Cloud App Services" },
            { ProprietaryClientType.JOB_INSTANCE, "Other" },
            { ProprietaryClientType.LDAP, "Other" },
            { ProprietaryClientType.OBJECT_PROTECTION, "Other" },
            { ProprietaryClientType.ORGANIZATION, "Other" },
            { ProprietaryClientType.OAUTH_TOKEN, "Other" },
            { ProprietaryClientType.REPLICATION_PAIR, "Other" },
            { ProprietaryClientType.SAML_SSO, "Other" },
            { ProprietaryClientType.SLA_DOMAIN, "Other" },
            { ProprietaryClientType.SMB_DOMAIN, "Other" },
            { ProprietaryClientType.STORAGE_LOCATION, "Other" },
            { ProprietaryClientType.STORM, "Other" },
            { ProprietaryClientType.SUPPORT_BUNDLE, "Other" },
            { ProprietaryClientType.USER, "Endpoint" },
            { ProprietaryClientType.OBJECT_TYPE_UPGRADE, "Other" },
            { ProprietaryClientType.WEBHOOK, "Other" },
            { ProprietaryClientType.SNAP_MIRROR_CLOUD, "Cloud Volume" },
            { ProprietaryClientType.INTEL_FEED, "Other" },
            { ProprietaryClientType.CROSS_ACCOUNT_PAIR, "Other" },
            { ProprietaryClientType.CLOUD_ACCOUNT, "Other" },
            { ProprietaryClientType.HIGH_AVAILABILITY_POLICY, "Other" },
            { ProprietaryClientType.KMS_KEY_VAULT, "Other" },
            { ProprietaryClientType.CROWDSTRIKE_INTEGRATION, "Other" },
            { ProprietaryClientType.AWS_ACCOUNT, "Other" },
            { ProprietaryClientType.AWS_EVENT_TYPE, "Other" },
            { ProprietaryClientType.AWS_NATIVE_ACCOUNT, "Other" },
            { ProprietaryClientType.AWS_NATIVE_EC2_INSTANCE, "Cloud VM" },
            { ProprietaryClientType.AWS_NATIVE_EBS_VOLUME, "Cloud Volume" },
            { ProprietaryClientType.AWS_NATIVE_RDS_INSTANCE, "Cloud Database" },
            { ProprietaryClientType.AWS_NATIVE_S3_BUCKET, "Cloud Bucket" },
            { ProprietaryClientType.AWS_NATIVE_DYNAMODB_TABLE, "Cloud NoSQL Database" },
            { ProprietaryClientType.AWS_NATIVE_REGION, "Other" },
            { ProprietaryClientType.EC2_INSTANCE, "Cloud VM" },
            { ProprietaryClientType.COMPUTE_INSTANCE, "Cloud VM" },
            { ProprietaryClientType.PUBLIC_CLOUD_MACHINE_INSTANCE, "Cloud VM" },
            { ProprietaryClientType.RUBRIK_SAAS_EC2_INSTANCE, "Cloud VM" },
            { ProprietaryClientType.RUBRIK_SAAS_EBS_VOLUME, "Cloud Volume" },
            { ProprietaryClientType.AZURE_NATIVE_SUBSCRIPTION, "Other" },
            { ProprietaryClientType.AZURE_NATIVE_VM, "Cloud VM" },
            { ProprietaryClientType.AZURE_NATIVE_DISK, "VM Disk" },
            { ProprietaryClientType.AZURE_NATIVE_RESOURCE_GROUP, "Other" },
            { ProprietaryClientType.AZURE_NATIVE_REGION, "Other" },
            { ProprietaryClientType.AZURE_SQL_DATABASE, "Cloud Database" },
            { ProprietaryClientType.AZURE_SQL_DATABASE_SERVER, "Cloud Database" },
            { ProprietaryClientType.AZURE_SQL_MANAGED_INSTANCE, "Cloud Managed Instance" },
            { ProprietaryClientType.AZURE_SQL_MANAGED_INSTANCE_DATABASE, "Cloud Managed Instance" },
            { ProprietaryClientType.AZURE_STORAGE_ACCOUNT, "Cloud Bucket" },
            { ProprietaryClientType.AZURE_AD_DIRECTORY, "Other" },
            { ProprietaryClientType.AZURE_DEVOPS_ORGANIZATION, "Cloud App Services" },
            { ProprietaryClientType.AZURE_DEVOPS_PROJECT, "Cloud App Services" },
            { ProprietaryClientType.AZURE_DEVOPS_REPOSITORY, "Cloud App Services" },
            { ProprietaryClientType.OBJECT_TYPE_CLOUD_NATIVE_VIRTUAL_MACHINE, "Cloud VM" },
            { ProprietaryClientType.OBJECT_TYPE_CLOUD_NATIVE_VM, "Cloud VM" },
            { ProprietaryClientType.GCP_NATIVE_PROJECT, "Other" },
            { ProprietaryClientType.GCP_NATIVE_GCE_INSTANCE, "Cloud VM" },
            { ProprietaryClientType.GCP_NATIVE_DISK, "VM Disk" },
            { ProprietaryClientType.GCP_CLOUD_SQL_INSTANCE, "Cloud SQL in VM" },
            { ProprietaryClientType.MSSQL, "SQL Server" },
            { ProprietaryClientType.DB2_DATABASE, "Database" },
            { ProprietaryClientType.DB2_INSTANCE, "Database" },
            { ProprietaryClientType.ORACLE, "Database" },
            { ProprietaryClientType.ORACLE_DB, "Database" },
            { ProprietaryClientType.ORACLE_HOST, "Database" },
            { ProprietaryClientType.ORACLE_RAC, "Database" },
            { ProprietaryClientType.SAP_HANA_DB, "Database" },
            { ProprietaryClientType.SAP_HANA_SYSTEM, "Database" },
            { ProprietaryClientType.POSTGRES_DB_CLUSTER, "Database" },
            { ProprietaryClientType.MYSQLDB_INSTANCE, "Database" },
            { ProprietaryClientType.INFORMIX_INSTANCE, "Database" },
            { ProprietaryClientType.CASSANDRA_COLUMN_FAMILY, "Cloud NoSQL Database" },
            { ProprietaryClientType.CASSANDRA_KEYSPACE, "Cloud NoSQL Database" },
            { ProprietaryClientType.CASSANDRA_SOURCE, "Cloud NoSQL Database" },
            { ProprietaryClientType.MONGODB_COLLECTION, "Cloud NoSQL Database" },
            { ProprietaryClientType.MONGODB_DATABASE, "Cloud NoSQL Database" },
            { ProprietaryClientType.MONGODB_SOURCE, "Cloud NoSQL Database" },
            { ProprietaryClientType.MONGO_COLLECTION, "Cloud NoSQL Database" },
            { ProprietaryClientType.MONGO_DATABASE, "Cloud NoSQL Database" },
            { ProprietaryClientType.MONGO_SOURCE, "Cloud NoSQL Database" },
            { ProprietaryClientType.VMWARE_VM, "VMWare VM" },
            { ProprietaryClientType.VMWARE_COMPUTE_CLUSTER, "VMWare VM" },
            { ProprietaryClientType.VMWARE_HOST, "VMWare VM" },
            { ProprietaryClientType.OBJECT_TYPE_VCENTER, "VMWare VM" },
            { ProprietaryClientType.HYPERV_VM, "Virtual Machine" },
            { ProprietaryClientType.OBJECT_TYPE_HYPERV_SCVMM, "Virtual Machine" },
            { ProprietaryClientType.OBJECT_TYPE_HYPERV_SERVER, "Virtual Machine" },
            { ProprietaryClientType.NUTANIX_VM, "Virtual Machine" },
            { ProprietaryClientType.OBJECT_TYPE_NUTANIX_CLUSTER, "Virtual Machine" },
            { ProprietaryClientType.OBJECT_TYPE_NUTANIX_PRISM_CENTRAL, "Virtual Machine" },
            { ProprietaryClientType.OBJECT_TYPE_NUTANIX_ERA, "Database" },
            { ProprietaryClientType.OBJECT_TYPE_VCD, "Virtual Server" },
            { ProprietaryClientType.VCD_VAPP, "Virtual Server" },
            { ProprietaryClientType.OLVM_MANAGER, "Virtual Server" },
            { ProprietaryClientType.OLVM_DATACENTER, "Virtual Server" },
            { ProprietaryClientType.OLVM_COMPUTE_CLUSTER, "Virtual Server" },
            { ProprietaryClientType.OLVM_HOST, "Virtual Server" },
            { ProprietaryClientType.OLVM_VIRTUAL_MACHINE, "Virtual Machine" },
            { ProprietaryClientType.OPENSTACK_ENVIRONMENT, "Cloud VM" },
            { ProprietaryClientType.OPENSTACK_VIRTUAL_MACHINE, "Cloud VM" },
            { ProprietaryClientType.PROXMOX_ENVIRONMENT, "Virtual Server" },
            { ProprietaryClientType.PROXMOX_CLUSTER, "Virtual Server" },
            { ProprietaryClientType.PROXMOX_NODE, "Virtual Server" },
            { ProprietaryClientType.PROXMOX_VIRTUAL_MACHINE, "Virtual Machine" },
            { ProprietaryClientType.HOST, "File Server" },
            { ProprietaryClientType.LINUX_HOST, "File Server" },
            { ProprietaryClientType.WINDOWS_HOST, "File Server" },
            { ProprietaryClientType.NAS_HOST, "NAS" },
            { ProprietaryClientType.NAS_SYSTEM, "NAS" },
            { ProprietaryClientType.LINUX_FILESET, "Linux FileSet" },
            { ProprietaryClientType.WINDOWS_FILESET, "Windows File System" },
            { ProprietaryClientType.NAS_FILESET, "NAS/Fileshare" },
            { ProprietaryClientType.SHARE_FILESET, "NAS/Fileshare" },
            { ProprietaryClientType.CLOUD_DIRECT_NAS_EXPORT, "Cloud File Share" },
            { ProprietaryClientType.CLOUD_DIRECT_NAS_SHARE, "Cloud File Share" },
            { ProprietaryClientType.CLOUD_DIRECT_NAS_SYSTEM, "Cloud File System" },
            { ProprietaryClientType.CLOUD_DIRECT_NAS_NAMESPACE, "Cloud File System" },
            { ProprietaryClientType.CLOUD_DIRECT_NAS_BUCKET, "Cloud Bucket" },
            { ProprietaryClientType.MANAGED_VOLUME, "Volume Group" },
            { ProprietaryClientType.OBJECT_TYPE_VOLUME_GROUP, "Volume Group" },
            { ProprietaryClientType.STORAGE_ARRAY_VOLUME_GROUP, "Volume Group" },
            { ProprietaryClientType.OBJECT_TYPE_STORAGE_ARRAY, "LUN" },
            { ProprietaryClientType.OBJECT_TYPE_HDFS, "Cloud File System" },
            { ProprietaryClientType.EXCHANGE_DATABASE, "Exchange Mailbox" },
            { ProprietaryClientType.O365_MAILBOX, "Exchange Mailbox" },
            { ProprietaryClientType.O365_CALENDAR, "Exchange Mailbox" },
            { ProprietaryClientType.O365_ONEDRIVE, "Cloud File System" },
            { ProprietaryClientType.O365_SITE, "SharePoint Server" },
            { ProprietaryClientType.O365_SHARE_POINT_DRIVE, "SharePoint Server" },
            { ProprietaryClientType.O365_SHARE_POINT_LIST, "SharePoint Server" },
            { ProprietaryClientType.O365_TEAM, "Endpoint" },
            { ProprietaryClientType.O365_ORGANIZATION, "Cloud Apps" },
            { ProprietaryClientType.O365_GROUP, "Endpoint" },
            { ProprietaryClientType.M365_BACKUP_STORAGE_ORG, "Cloud Apps" },
            { ProprietaryClientType.M365_BACKUP_STORAGE_MAILBOX, "Exchange Mailbox" },
            { ProprietaryClientType.M365_BACKUP_STORAGE_ONEDRIVE, "Cloud File System" },
            { ProprietaryClientType.M365_BACKUP_STORAGE_SITE, "SharePoint Server" },
            { ProprietaryClientType.M365_BACKUP_STORAGE_GROUP, "Endpoint" },
            { ProprietaryClientType.KUPR_CLUSTER, "Cloud App Services" },
            { ProprietaryClientType.KUPR_NAMESPACE, "Cloud App Services" },
            { ProprietaryClientType.K8S_CLUSTER, "Cloud App Services" },
            { ProprietaryClientType.K8S_PROTECTION_SET, "Cloud App Services" },
            { ProprietaryClientType.K8S_VIRTUAL_MACHINE, "Virtual Machine" },
            { ProprietaryClientType.K8S_NAMESPACE_V2, "Cloud App Services" },
            { ProprietaryClientType.K8S_LABEL, "Cloud App Services" },
            { ProprietaryClientType.SALESFORCE_ORGANIZATION, "Cloud Apps" },
            { ProprietaryClientType.SALESFORCE_OBJECT, "Cloud Apps" },
            { ProprietaryClientType.SALESFORCE_METADATA, "Cloud Apps" },
            { ProprietaryClientType.D365_ORGANIZATION, "Cloud Apps" },
            { ProprietaryClientType.D365_DATAVERSE_TABLE, "Cloud Apps" },
            { ProprietaryClientType.D365_METADATA, "Cloud Apps" },
            { ProprietaryClientType.ATLASSIAN_SITE, "Cloud Apps" },
            { ProprietaryClientType.JIRA_PROJECT, "Cloud Apps" },
            { ProprietaryClientType.JIRA_SETTINGS, "Cloud Apps" },
            { ProprietaryClientType.CONFLUENCE_SPACE, "Cloud Apps" },
            { ProprietaryClientType.GOOGLE_WORKSPACE_ORGANIZATION, "Cloud Apps" },
            { ProprietaryClientType.GOOGLE_WORKSPACE_ORG_UNIT, "Cloud Apps" },
            { ProprietaryClientType.GOOGLE_WORKSPACE_USER, "Endpoint" },
            { ProprietaryClientType.GOOGLE_WORKSPACE_USER_DRIVE, "Cloud File System" },
            { ProprietaryClientType.GOOGLE_WORKSPACE_SHARED_DRIVE, "Cloud File System" },
            { ProprietaryClientType.GOOGLE_WORKSPACE_USER_MAILBOX, "Exchange Mailbox" },
            { ProprietaryClientType.GITHUB_ORGANIZATION, "Cloud Apps" },
            { ProprietaryClientType.GITHUB_REPOSITORY, "Cloud Apps" },
            { ProprietaryClientType.OKTA_TENANT, "Cloud App Services" },
            { ProprietaryClientType.ACTIVE_DIRECTORY_DOMAIN, "Other" },
            { ProprietaryClientType.ACTIVE_DIRECTORY_DOMAIN_CONTROLLER, "File Server" },
            { ProprietaryClientType.ACTIVE_DIRECTORY_FOREST, "Other" },
            { ProprietaryClientType.RSC_CHILD_ACCOUNT, "Other" },
            { ProprietaryClientType.ORION_THREAT_HUNT, "Other" },
            { ProprietaryClientType.IDP_ON_PREM_AD, "Other" },
            { ProprietaryClientType.IDP_AWS, "Other" },
            { ProprietaryClientType.IDP_ENTRA_ID, "Other" },
            { ProprietaryClientType.IDP_LOCAL_AD, "Other" },
            { ProprietaryClientType.IDP_SHAREPOINT, "Other" },
            { ProprietaryClientType.PRINCIPAL_GROUP, "Endpoint" },
            { ProprietaryClientType.PRINCIPAL_ASSUMABLE_IDENTITY, "Endpoint" },
            { ProprietaryClientType.PRINCIPAL_EXTERNAL_ACCOUNT, "Endpoint" },
            { ProprietaryClientType.PRINCIPAL_SERVICE_ACCOUNT, "Endpoint" },
            { ProprietaryClientType.PRINCIPAL_EXTERNAL_PRINCIPAL, "Endpoint" },
            { ProprietaryClientType.PRINCIPAL_PUBLIC, "Endpoint" },
            { ProprietaryClientType.PRINCIPAL_ORG_WIDE, "Endpoint" },
            { ProprietaryClientType.PRINCIPAL_GPO, "Other" },
            { ProprietaryClientType.PRINCIPAL_COMPUTER, "Endpoint" },
            { ProprietaryClientType.PRINCIPAL_CONTACT, "Endpoint" },
            { ProprietaryClientType.PRINCIPAL_CONTAINER, "Other" },
            { ProprietaryClientType.PRINCIPAL_OU, "Other" },
            { ProprietaryClientType.PRINCIPAL_ACCESS_POLICY, "Other" },
            { ProprietaryClientType.PRINCIPAL_CLASS_SCHEMA, "Other" },
            { ProprietaryClientType.PRINCIPAL_ATTRIBUTE_SCHEMA, "Other" },
            { ProprietaryClientType.PRINCIPAL_FOREIGN_SECURITY_PRINCIPAL, "Other" },
            { ProprietaryClientType.PRINCIPAL_PRINT_QUEUE, "Other" },
            { ProprietaryClientType.PRINCIPAL_VOLUME, "Volume Group" },
            { ProprietaryClientType.PRINCIPAL_NAMED_LOCATION, "Other" },
            { ProprietaryClientType.PRINCIPAL_SITE, "Other" },
            { ProprietaryClientType.PRINCIPAL_SITE_LINK, "Other" },
            { ProprietaryClientType.PRINCIPAL_SUBNET, "Other" },
            { ProprietaryClientType.PRINCIPAL_SITE_LINK_BRIDGE, "Other" },
            { ProprietaryClientType.PRINCIPAL_INTER_SITE_TRANSPORT, "Other" },
            { ProprietaryClientType.PRINCIPAL_NTDS_SITE_SETTINGS, "Other" },
            { ProprietaryClientType.PRINCIPAL_SERVER, "File Server" },
            { ProprietaryClientType.PRINCIPAL_INTER_SITE_TRANSPORT_CONTAINER, "Other" },
            { ProprietaryClientType.PRINCIPAL_SUBNET_CONTAINER, "Other" },
            { ProprietaryClientType.PRINCIPAL_SERVERS_CONTAINER, "Other" },
            { ProprietaryClientType.PRINCIPAL_LICENSING_SITE_SETTINGS, "Other" },
            { ProprietaryClientType.PRINCIPAL_DOMAIN_DNS, "Other" },
            { ProprietaryClientType.PRINCIPAL_MSDS_QUOTA_CONTAINER, "Other" },
            { ProprietaryClientType.PRINCIPAL_MSDS_QUOTA_CONTROL, "Other" },
            { ProprietaryClientType.PRINCIPAL_RID_MANAGER, "Other" },
            { ProprietaryClientType.PRINCIPAL_INFRASTRUCTURE_UPDATE, "Other" },
            { ProprietaryClientType.PRINCIPAL_TRUSTED_DOMAIN, "Other" },
            { ProprietaryClientType.PRINCIPAL_PASSWORD_SETTINGS_CONTAINER, "Other" },
            { ProprietaryClientType.PRINCIPAL_PASSWORD_SETTINGS, "Other" }
        };

        /// <summary>
        /// Built from the enum itself rather than from the category table, so a value missing from
        /// that table can still be parsed. It is a list, not a dictionary, so duplicate normalized
        /// keys are allowed and the earlier entry wins in every scan. Static initializers run in
        /// textual order, so BuildNormalizedLookup must not read CloudIndicators, which is still
        /// null at that point.
        /// </summary>
        private static readonly List<KeyValuePair<string, ProprietaryClientType>> _normalizedLookup = BuildNormalizedLookup();
        /// <summary>
        /// Lowercase fragments searched for, case-insensitively, inside a category label; one hit
        /// anywhere in the label makes it Cloud. Matching is by substring, not whole word, so a
        /// short fragment can hit inside a longer word. For example, "Exchange Mailbox" matches
        /// "exchange" and "SharePoint Server" matches "sharepoint", while "Database" and "VMWare
        /// VM" match nothing and fall to File.
        /// </summary>
        private static readonly string[] CloudIndicators = new[]
        {
            "cloud",
            "saas",
            "aws",
            "amazon",
            "ec2",
            "s3",
            "azure",
            "microsoft azure",
            "gcp",
            "google cloud",
            "microsoft 365",
            "office 365",
            "o365",
            "m365",
            "google workspace",
            "g suite",
            "gmail",
            "drive",
            "onedrive",
            "sharepoint",
            "teams",
            "exchange",
            "bucket",
            "object storage",
            "blob",
            "storage account",
            "kubernetes",
            "aks",
            "eks",
            "gke"
        };

        /// <summary>
        /// Plain dictionary lookup, so it is constant time and never returns null. Any value
        /// without an entry, including an undefined number cast to the enum, yields "Unknown", the
        /// same label the table gives UNKNOWN_EVENT_OBJECT_TYPE itself.
        /// </summary>
        public static string GetCanonicalType(this ProprietaryClientType value)
        {
            return _canonicalTypeMap.TryGetValue(value, out var canonical)
                ? canonical
                : "Unknown";
        }

        /// <summary>
        /// Accepts an enum name, a description or a near miss; for example "aws native ec2
        /// instance" normalizes to the key built from AWS_NATIVE_EC2_INSTANCE and so returns "Cloud
        /// VM". Null, blank or unmatched input returns "Unknown", so callers cannot tell a failed
        /// parse from a value that legitimately maps to "Unknown".
        /// </summary>
        public static string GetCanonicalTypeFromString(this string enumName)
        {
            if (TryParseFlexible(enumName, out var result))
            {
                return GetCanonicalType(result);
            }

            return "Unknown";
        }

        /// <summary>
        /// Returns the DescriptionAttribute text on the enum member, or the member name when the
        /// attribute is absent. Reflection runs on every call, so hot paths should cache the
        /// result.
        /// </summary>
        public static string GetDescription(this ProprietaryClientType value)
        {
            // GetField finds a member only when ToString produces a single defined name. For an
            // undefined numeric value ToString yields digits, and for a combined flags value it
            // yields a comma list; in both cases field is null and the ToString text is returned
            // instead.
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        /// <summary>
        /// Unlike GetCanonicalTypeFromString, failure here returns null rather than a placeholder
        /// string, so callers must null-check the result.
        /// </summary>
        public static string GetDescriptionFromString(this string enumName)
        {
            if (TryParseFlexible(enumName, out var result))
            {
                return GetDescription(result);
            }

            return null;
        }

        /// <summary>
        /// Adds one entry per enum value for its normalized name and a second entry for its
        /// normalized description, but only when the description normalizes to something different.
        /// For example, a description "Cloud VM" on a value named CLOUD_VM normalizes to "cloudvm"
        /// both ways and adds no second entry.
        /// </summary>
        private static List<KeyValuePair<string, ProprietaryClientType>> BuildNormalizedLookup()
        {
            var lookup = new List<KeyValuePair<string, ProprietaryClientType>>();

            // Enum.GetValues returns values in ascending numeric order, not declaration order, and
            // that order decides which entry wins when two keys collide or when several keys
            // satisfy the substring match.
            foreach (ProprietaryClientType enumValue in Enum.GetValues(typeof(ProprietaryClientType)))
            {
                // Add normalized enum name
                var normalizedName = Normalize(enumValue.ToString());
                lookup.Add(new KeyValuePair<string, ProprietaryClientType>(normalizedName, enumValue));

                // Add normalized description if available
                var description = enumValue.GetDescription();
                // GetDescription falls back to the member name, so this check mainly guards
                // against an empty or whitespace attribute text.
                if (!string.IsNullOrWhiteSpace(description))
                {
                    var normalizedDescription = Normalize(description);
                    if (normalizedDescription != normalizedName)
                    {
                        lookup.Add(new KeyValuePair<string, ProprietaryClientType>(normalizedDescription, enumValue));
                    }
                }
            }

            return lookup;
        }

        /// <summary>
        /// Drops every character that is not a letter or digit and lowercases the rest with
        /// invariant culture, so "Linux FileSet", "LINUX_FILESET" and "linux-fileset" all become
        /// "linuxfileset". char.IsLetterOrDigit accepts non-ASCII letters, so accented input keeps
        /// those letters rather than dropping them. Null or empty input yields an empty string,
        /// which the caller treats as no match.
        /// </summary>
        private static string Normalize(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }

            var sb = new StringBuilder(s.Length);
            foreach (var ch in s)
            {
                if (char.IsLetterOrDigit(ch))
                {
                    sb.Append(char.ToLowerInvariant(ch));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Tries three tiers in order and stops at the first hit. The tiers are a strict
        /// case-insensitive enum parse, then an exact normalized key, then a substring match in
        /// either direction. Each later tier is looser and more likely to pick an unintended value.
        /// Each tier after the first is a linear scan over all lookup entries, so cost grows with
        /// the enum size.
        /// </summary>
        private static bool TryParseFlexible(string input, out ProprietaryClientType result)
        {
            // Callers read result only when the method returns true. A failed Enum.TryParse below
            // overwrites this with the enum's zero value, so the out value on a false return is
            // not guaranteed to be UNKNOWN_EVENT_OBJECT_TYPE.
            result = ProprietaryClientType.UNKNOWN_EVENT_OBJECT_TYPE;

            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }

            // With ignoreCase true this accepts "vmware_vm" as well as "VMWARE_VM". Enum.TryParse
            // also accepts a plain numeric string such as "42" even if no member has that value;
            // that value then has no table entry and comes out as "Unknown".
            if (Enum.TryParse<ProprietaryClientType>(input, true, out result))
            {
                return true;
            }

            // Reached for inputs with spaces, dashes or description text. For example
            // "Azure-Native VM" becomes "azurenativevm" and can match the key from AZURE_NATIVE_VM
            // exactly.
            var normalized = Normalize(input);
            // Input made only of punctuation or spaces normalizes to empty and would otherwise
            // match nothing in the exact scan but everything in the substring scan, so it is
            // rejected here.
            if (string.IsNullOrEmpty(normalized))
            {
                return false;
            }

            // Try exact match first
            foreach (var pair in _normalizedLookup)
            {
                // The first equal key in enum-value order wins, so if a description of one member
                // normalizes to another member's name, the lower numeric value is returned.
                if (pair.Key == normalized)
                {
                    result = pair.Value;
                    return true;
                }
            }

            // Try contains match only if input is at least 4 characters to avoid false positives
            if (normalized.Length >= 4)
            {
                // Both lengths must be at least 4, so "vm" or "s3" alone never reach this tier,
                // while a key such as "host" still can. The match runs in both directions.
                // "vmware" hits the first key containing it, and a longer "my linux host box" hits
                // the first key it contains, such as "linuxhost" or "host". In each case the
                // winner is whichever entry sorts first by enum value.
                foreach (var pair in _normalizedLookup)
                {
                    // Ensure the key also has minimum length to avoid very short keys matching
                    if (pair.Key.Length >= 4)
                    {
                        // Match if either the key contains the input or the input contains the key
                        if (pair.Key.Contains(normalized) || normalized.Contains(pair.Key))
                        {
                            // The first qualifying entry returns immediately with no ranking by
                            // closeness, so the result depends on enum numeric order rather than
                            // on how well the key fits.
                            result = pair.Value;
                            return true;
                        }
                    }
                }
            }

            // Reached when no tier matched; the out value may hold the zero value left by
            // Enum.TryParse and must be ignored.
            return false;
        }

        /// <summary>
        /// Two-step mapping through the category label; for example a VMWARE_VM value gives "VMWare
        /// VM", which contains no cloud fragment, so the result is File.
        /// </summary>
        public static CanonicalTypes GetBackupJobCanonicalType(this ProprietaryClientType value)
        {
            return GetBackupJobCanonicalTypeFromCanonicalClientType(value.GetCanonicalType());
        }

        /// <summary>
        /// Not an extension method, unlike its siblings. A string that fails to parse becomes
        /// "Unknown", which contains no keyword and therefore yields File rather than an error.
        /// </summary>
        public static CanonicalTypes GetBackupJobCanonicalTypeFromString(string proprietaryClientType)
        {
            return GetBackupJobCanonicalTypeFromCanonicalClientType(GetCanonicalTypeFromString(proprietaryClientType));
        }

        /// <summary>
        /// The order of checks sets priority: a label containing "tape" returns Tape even if it
        /// also holds a cloud fragment. Otherwise the first cloud fragment found returns Cloud, and
        /// anything else is File. For example "Cloud NoSQL Database" hits "cloud" and returns
        /// Cloud, while "NAS/Fileshare" hits no fragment and returns File.
        /// </summary>
        private static CanonicalTypes GetBackupJobCanonicalTypeFromCanonicalClientType(string canonicalClientType)
        { 
            // Also guards ContainsIgnoreCase, which calls IndexOf on the label and would throw on
            // null.
            if (string.IsNullOrWhiteSpace(canonicalClientType))
            {
                return CanonicalTypes.File;
            }

            if (ContainsIgnoreCase(canonicalClientType, "tape"))
            {
                return CanonicalTypes.Tape;
            }

            // Fragments are checked in array order but any hit gives the same Cloud result, so
            // their order does not change the outcome.
            foreach (var indicator in CloudIndicators)
            {
                if (ContainsIgnoreCase(canonicalClientType, indicator))
                {
                    return CanonicalTypes.Cloud;
                }
            }

            // File is the default bucket, covering labels such as "Other", "Unknown", "Database",
            // "Virtual Machine" and "Endpoint".
            return CanonicalTypes.File;
        }

        /// <summary>
        /// Ordinal case-insensitive search, so culture settings do not affect matching; source must
        /// be non-null, which the whitespace check in the caller ensures.
        /// </summary>
        private static bool ContainsIgnoreCase(string source, string value)
        {
            return source.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

    }
}
