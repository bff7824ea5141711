/*
 * Maps numeric job types, classification names and session names onto client types and media
 * types. Small predicates recognize copy, tape, Catalyst replication and tape administrative work
 * through exact type names, case-insensitive substrings and session names.
 * GetClientTypesForWorkload and GetClientTypesForTaskWorkload combine these predicates in a fixed
 * precedence and fall back to the range mapping in InferClientTypeId. ShouldOverrideClientType
 * decides when a later client type may replace an earlier one.
 */
using System;
using Veeam.VeeamFetch;

namespace Veeam.PowerShell
{
    internal static class PowerShellWorkloadClassifier
    {
        private const string CatalystReplicationSessionPrefix = "Catalyst-Rep-job";
        private const string TapeDatabaseCleanupSessionName = "Tape Database Cleanup";
        private const string TapeLibraryDiscoverySessionName = "Tape Library Discovery";
        /// <summary>
        /// Exact JobTypeName values treated as copy jobs, compared ignoring case; unlisted names
        /// can still match through the substring checks in IsCopyLikeJob.
        /// </summary>
        private static readonly string[] ExplicitCopyJobTypeNames =
        {
            "Copy",
            "BackupSync",
            "SimpleBackupCopyWorker",
            "SimpleBackupCopyPolicy",
            "SimpleBackupCopyParentWorker",
            "SimpleSqlBackupCopyWorker",
            "SimpleOracleBackupCopyWorker",
            "SimplePostgresBackupCopyWorker",
            "SimpleMongoBackupCopyWorker",
            "StorageCopyPolicy",
            "StorageCopyWorker",
            "StorageCopyParentWorker",
            "StorageCopyLogWorker",
            "RepoCopyPolicy",
            "NasBackupCopy",
            "DirectBackupSync"
        };

        /// <summary>
        /// Exact JobTypeName values treated as tape jobs, compared ignoring case.
        /// </summary>
        private static readonly string[] ExplicitTapeJobTypeNames =
        {
            "FileTapeBackup",
            "FileTapeRestore",
            "TapeValidate",
            "TapeInventory",
            "VmTapeBackup",
            "VmTapeRestore",
            "TapeTenantRestore",
            "TapeCopy",
            "TapeDeletedObjectsCleanUp",
            "TapeErase",
            "TapeEject",
            "TapeExport",
            "TapeImport",
            "TapeCatalog",
            "TapeLibrariesDiscover",
            "TapeCatalogue",
            "TapeBackup"
        };

        /// <summary>
        /// Maps a numeric job type to a client type id by range. 13000–13007 gives 8; 4000–4021,
        /// 4030–4048, 12000–12010, 12100 and 12101 give 6; everything else, including the gap
        /// 4022–4029, gives 1.
        /// </summary>
        internal static int InferClientTypeId(int jobType)
        {
            if (jobType >= 13000 && jobType <= 13007)
            {
                return 8;
            }

            if ((jobType >= 4000 && jobType <= 4021) ||
                (jobType >= 12000 && jobType <= 12010) ||
                jobType == 12100 || jobType == 12101)
            {
                return 6;
            }

            if (jobType >= 4030 && jobType <= 4048)
            {
                return 6;
            }

            return 1;
        }

        /// <summary>
        /// Translates the inferred id into canonical and proprietary client type names through
        /// VeeamCanonicalInfo.
        /// </summary>
        internal static void GetClientTypesForJobType(int jobType, out string canonicalClientType, out string proprietaryClientType)
        {
            int clientTypeId = InferClientTypeId(jobType);
            canonicalClientType = VeeamCanonicalInfo.GetCanonicalClientType(clientTypeId);
            proprietaryClientType = VeeamCanonicalInfo.GetProprietaryClientType(clientTypeId);
        }

        internal static bool IsCatalystReplicationSession(string sessionName)
        {
            return !string.IsNullOrEmpty(sessionName) &&
                   sessionName.StartsWith(CatalystReplicationSessionPrefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A null classification goes straight to the session-name test, while a non-null one must
        /// also be copy-like. So "Catalyst-Rep-job 1" counts with no classification or with a copy
        /// classification, but not with a plain backup one.
        /// </summary>
        internal static bool IsCatalystReplicationFallback(JobClassification jobClass, string sessionName)
        {
            if (jobClass != null && !IsCopyLikeJob(jobClass))
            {
                return false;
            }

            return IsCatalystReplicationSession(sessionName);
        }

        /// <summary>
        /// Exact, case-insensitive match against the two administrative session names.
        /// </summary>
        internal static bool IsTapeAdministrativeSession(string sessionName)
        {
            return string.Equals(sessionName, TapeDatabaseCleanupSessionName, StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(sessionName, TapeLibraryDiscoverySessionName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks the exact list first, then a JobTargetType of "Copy", then "Copy" anywhere in
        /// TypeToString or JobTypeName. ContainsWord is a substring test, so "BackupCopyJob"
        /// matches as well.
        /// </summary>
        internal static bool IsCopyLikeJob(JobClassification jobClass)
        {
            if (jobClass == null)
            {
                return false;
            }

            if (HasExactJobTypeName(jobClass.JobTypeName, ExplicitCopyJobTypeNames))
            {
                return true;
            }

            if (string.Equals(jobClass.JobTargetType, "Copy", StringComparison.OrdinalIgnoreCase) ||
                ContainsWord(jobClass.TypeToString, "Copy") ||
                ContainsWord(jobClass.JobTypeName, "Copy"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// TypeToString values such as "Tape Backup" match by substring, while JobTypeName matches
        /// only exactly.
        /// </summary>
        internal static bool IsTapeLikeJob(JobClassification jobClass)
        {
            if (jobClass == null)
            {
                return false;
            }

            if (HasExactJobTypeName(jobClass.JobTypeName, ExplicitTapeJobTypeNames))
            {
                return true;
            }

            if (string.Equals(jobClass.JobTargetType, "Tape", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(jobClass.JobTypeName, "TapeBackup", StringComparison.OrdinalIgnoreCase) ||
                ContainsWord(jobClass.TypeToString, "Tape"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The order of checks decides the result. Catalyst replication gives Other first; tape
        /// administrative sessions, job type 2 and NasBackup give VM Disk. NasBackupCopy gives
        /// Other even though it is in the copy list, because it is checked before IsCopyLikeJob.
        /// Any non-null classification then ends in VM Disk, so the numeric mapping is reached only
        /// with a null classification and a job type outside the listed ranges; 13003, for example,
        /// maps through id 8.
        /// </summary>
        internal static void GetClientTypesForWorkload(
            int jobType,
            JobClassification jobClass,
            string sessionName,
            out string canonicalClientType,
            out string proprietaryClientType)
        {
            if (IsCatalystReplicationFallback(jobClass, sessionName))
            {
                canonicalClientType = "Other";
                proprietaryClientType = "Other";
                return;
            }

            if (IsTapeAdministrativeSession(sessionName))
            {
                canonicalClientType = "VM Disk";
                proprietaryClientType = "VM Disk";
                return;
            }

            if (jobType == 2)
            {
                canonicalClientType = "VM Disk";
                proprietaryClientType = "VM Disk";
                return;
            }

            if (jobClass != null)
            {
                if (string.Equals(jobClass.JobTypeName, "NasBackup", StringComparison.OrdinalIgnoreCase))
                {
                    canonicalClientType = "VM Disk";
                    proprietaryClientType = "VM Disk";
                    return;
                }

                if (string.Equals(jobClass.JobTypeName, "NasBackupCopy", StringComparison.OrdinalIgnoreCase))
                {
                    canonicalClientType = "Other";
                    proprietaryClientType = "Other";
                    return;
                }

                if (IsCopyLikeJob(jobClass))
                {
                    canonicalClientType = "VM Disk";
                    proprietaryClientType = "VM Disk";
                    return;
                }
            }

            if ((jobType >= 4000 && jobType <= 4021) ||
                (jobType >= 12000 && jobType <= 12010) ||
                jobType == 12100 || jobType == 12101 ||
                (jobType >= 4030 && jobType <= 4048) ||
                jobClass != null)
            {
                canonicalClientType = "VM Disk";
                proprietaryClientType = "VM Disk";
                return;
            }

            GetClientTypesForJobType(jobType, out canonicalClientType, out proprietaryClientType);
        }

        /// <summary>
        /// First sends administrative sessions, job type 2 and the ranged job types to VM Disk. A
        /// classification whose TypeToString is "VMware Backup" and that is neither copy-like nor
        /// NAS then uses the numeric mapping instead of the VM Disk result
        /// GetClientTypesForWorkload would give it; job type 0, for example, maps through id 1.
        /// Everything else defers to GetClientTypesForWorkload.
        /// </summary>
        internal static void GetClientTypesForTaskWorkload(
            int jobType,
            JobClassification jobClass,
            string sessionName,
            out string canonicalClientType,
            out string proprietaryClientType)
        {
            if (IsTapeAdministrativeSession(sessionName) ||
                jobType == 2 ||
                (jobType >= 4000 && jobType <= 4021) ||
                (jobType >= 12000 && jobType <= 12010) ||
                jobType == 12100 || jobType == 12101 ||
                (jobType >= 4030 && jobType <= 4048))
            {
                canonicalClientType = "VM Disk";
                proprietaryClientType = "VM Disk";
                return;
            }

            if (jobClass != null &&
                string.Equals(jobClass.TypeToString, "VMware Backup", StringComparison.OrdinalIgnoreCase) &&
                !IsCopyLikeJob(jobClass) &&
                !string.Equals(jobClass.JobTypeName, "NasBackup", StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(jobClass.JobTypeName, "NasBackupCopy", StringComparison.OrdinalIgnoreCase) &&
                !IsCatalystReplicationFallback(jobClass, sessionName) &&
                !IsTapeAdministrativeSession(sessionName))
            {
                GetClientTypesForJobType(jobType, out canonicalClientType, out proprietaryClientType);
                return;
            }

            GetClientTypesForWorkload(jobType, jobClass, sessionName, out canonicalClientType, out proprietaryClientType);
        }

        /// <summary>
        /// An empty incoming type never overrides. An empty existing type, or one equal to the
        /// default under ordinal ==, is always replaced. "Virtual Machine" may be replaced only by
        /// "VM Disk" or "Other", ignoring case, and every other existing value is kept.
        /// </summary>
        internal static bool ShouldOverrideClientType(string existingType, string incomingType)
        {
            if (string.IsNullOrEmpty(incomingType))
            {
                return false;
            }

            if (string.IsNullOrEmpty(existingType) ||
                existingType == GalveDex.GalveDex.ClientTypeDefault)
            {
                return true;
            }

            if (string.Equals(existingType, "Virtual Machine", StringComparison.OrdinalIgnoreCase))
            {
                if (string.Equals(incomingType, "VM Disk", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(incomingType, "Other", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Job type 24 or a tape-like classification reports "Tape"; otherwise the repository
        /// description is returned unchanged, even when it is null.
        /// </summary>
        internal static string GetEffectiveMediaType(string repoTypeDesc, int jobType, JobClassification jobClass)
        {
            if (jobType == 24)
            {
                return "Tape";
            }

            if (IsTapeLikeJob(jobClass))
            {
                return "Tape";
            }

            return repoTypeDesc;
        }

        /// <summary>
        /// Case-insensitive substring test; a null or empty value gives false.
        /// </summary>
        private static bool ContainsWord(string value, string token)
        {
            return !string.IsNullOrEmpty(value) && value.IndexOf(token, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Exact, case-insensitive membership test; a null or empty name matches nothing.
        /// </summary>
        private static bool HasExactJobTypeName(string jobTypeName, string[] allowedJobTypeNames)
        {
            if (string.IsNullOrEmpty(jobTypeName))
            {
                return false;
            }

            return Array.Exists(allowedJobTypeNames, candidate =>
                string.Equals(candidate, jobTypeName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
