/*
 * Static helpers for a Veeam collector. They compare and gate product version strings, find the
 * installed version in the Veeam database, normalize client and target names for NAS, UNC and copy
 * or replica jobs, and build two job lookup indexes from BJobs. Version detection tries the newest
 * OIB row first, then HostComponents queries, and keeps the higher result. LoadVendorJobNames
 * clears both dictionaries, checks the version, runs one query and sends each row through
 * BuildVendorJobRecord, ResolveVendorClientTarget and AddVendorJobName. CaptureErrorCount is
 * process-wide state, raised only by LogCaptureError.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;
using Npgsql;
using GalveDex;
using Veeam.VeeamFetch;

namespace Veeam
{
    internal static class VeeamCollectionUtility
    {
        /// <summary>
        /// Sentinel meaning no version was found. Version readers start from it and return it on an
        /// empty result, so callers compare against it to tell whether a query produced anything.
        /// </summary>
        private static string defaultVersion = "0.0.0.0";

        /// <summary>
        /// Job type codes, compared as strings against ProprietaryJobType in IsCopyOrReplicaJob,
        /// that make a job count as a replica even when its level is not a copy level.
        /// </summary>
        private static readonly HashSet<string> ReplicaLevelJobTypes = new HashSet<string>
        {
            "60",
            "61",
            "62"
        };
        public static string VeeamProductVersionColumn = "VeeamProductVersion";
        /// <summary>
        /// Table name handed to SaveCaptureToDb when a newly detected version row is recorded.
        /// </summary>
        public static string VersionCaptureTableName = "version";
        // Counts errors hit while trying to save data to the capture database.
        public static int CaptureErrorCount { get; private set; } = 0;

        /// <summary>
        /// Retry jobs are collected for 9.5 and later. A null or blank version counts as prior to
        /// 9.5 through ProductVersionPriorTo8, so it yields false.
        /// </summary>
        public static bool VersionShouldCollectRetryJobs(string productVersion)
        {
            return !ProductVersionPriorTo95(productVersion);
        }

        /// <summary>
        /// Exact, case-sensitive match of the job type string against the GalveDex NAS job type
        /// list.
        /// </summary>
        public static bool IsNASJob(string jobType)
        {
            return GalveDex.GalveDex.NASJobTypes.Exists(x => x.Equals(jobType));
        }

        /// <summary>
        /// Splits a UNC-style path into host (client) and the remainder (target). Trace with client
        /// "\\nas01\share\dir", target "Repo", empty location: the target has no backslash, so the
        /// client path is used, "\\" is stripped, and the split at the first backslash gives client
        /// "nas01" and target "share\dir". With RetainFullNasUNCPaths.On the target becomes
        /// "nas01\share\dir". Returns true only when a split was made.
        /// </summary>
        public static bool FixClientTargetForNAS(string backupClient, string backupTarget, string NAS_ObjectLocation, out string client, out string target, RetainFullNasUNCPaths retainFullNasUNCPaths)
        {
            client = null;
            target = null;

            // An object-storage token or an XML location is passed through unchanged and reported
            // as not split (false), so callers keep their own values.
            if (NAS_ObjectLocation?.StartsWith("<ObjectStorageHostPath>") == true || XmlHelper.IsValidXml(NAS_ObjectLocation))
            {
                // no need to fix token because already fixed by job util.
                client = backupClient;
                target = backupTarget;
                return false;
            }

            if (!string.IsNullOrEmpty(NAS_ObjectLocation))
            {
                // A non-empty NAS object location takes precedence over the given target as the
                // path to split.
                backupTarget = NAS_ObjectLocation;
            }

            // When only the client looks like a path, the path is taken from the client. If both
            // contain backslashes, the target is the one split. backupClient must be non-null
            // here.
            if (backupClient.Contains(@"\") && !backupTarget.Contains(@"\"))
            {
                backupTarget = backupClient;
            }

            // Nothing to split: returns false and both outputs stay null.
            if (string.IsNullOrEmpty(backupTarget))
            {
                return false;
            }

            if (backupTarget.StartsWith(@"\\"))
            {
                backupTarget = backupTarget.Substring(2);
            }

            // A path with no further backslash, such as "nas01", becomes both client and target.
            var firstIndex = backupTarget.IndexOf('\\');
            if (firstIndex == -1)
            {
                client = backupTarget;
                target = backupTarget;
            }
            else
            {
                client = backupTarget.Substring(0, firstIndex);
                target = backupTarget.Substring(firstIndex + 1);
            }

            // The retained full path is the one with its leading "\\" already removed.
            if (retainFullNasUNCPaths == RetainFullNasUNCPaths.On)
            {
                target = backupTarget;
            }

            return true;
        }

        /// <summary>
        /// Parses "\\host\...\leaf" into client "host" and target "leaf", the last non-blank
        /// segment. Example: "\\srv\share\folder\" trims, loses its first two characters, splits
        /// into ["srv","share","folder",""], and yields client "srv", target "folder". "\\srv"
        /// yields "srv" for both.
        /// </summary>
        public static bool FixClientTargetInFileShareFormat(string backupTarget, out string client, out string target)
        {
            client = null;
            target = null;

            if (string.IsNullOrEmpty(backupTarget))
            {
                return false;
            }

            var sb = new StringBuilder(backupTarget.Trim());

            // Only strings whose first non-space character is a backslash qualify. The removal
            // then drops the first two characters, whatever the second one is.
            if (sb.ToString().IndexOf(@"\") == 0)
            {
                sb.Remove(0, 2);//remove the \\
            }
            else
            {
                return false;
            }

            var patharray = sb.ToString().Split('\\');         
            
            if (patharray != null && patharray.Any())
            {
                client = patharray[0];

                // Scans from the end so trailing separators, which produce empty segments, are
                // skipped. If every segment is blank, the client may be set while the method still
                // returns false.
                for(int i = patharray.Length - 1; i >= 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(patharray[i]))
                    {
                        target = patharray[i];
                        return true;
                    }
                }
            }
            return false;
        }

        public static string GetHigherProductVersion(string version1, string version2)
        {
            if(string.IsNullOrEmpty(version1))
            {
                return version2;
            }

            if (string.IsNullOrEmpty(version2))
            {
                return version1;
            }

            string[] version1Tokens = version1.Split('.');
            string[] version2Tokens = version2.Split('.');

            var minLength = Math.Min(version1Tokens.Length, version2Tokens.Length);
            for (int i = 0; i < minLength; i++)
            {
                var version1Token = int.Parse(version1Tokens[i]);
                var version2Token = int.Parse(version2Tokens[i]);

                if (version1Token > version2Token)
                {
                    return version1;
                }
                else if (version1Token < version2Token)
                {
                    return version2;
                }
            }

            // All shared tokens are equal. If version1 has no extra tokens, version2 is returned:
            // "12.1" vs "12.1.0" gives "12.1.0", and identical strings give version2.
            if (version1Tokens.Length <= minLength)
            {
                return version2;
            }
            return version1;
        }

        public static bool SupportedVersion(string version)
        {
            if (string.IsNullOrWhiteSpace(version))
            {
                return false;
            }
            if (ProductVersionPriorTo95(version))//v9.0 or lower support
            {
                return true;
            }
            // Support 9.5, 10.0, 11.0, 12.0, 13.0
            if (version.StartsWith("9.5") || version.StartsWith("10.") || version.StartsWith("11.") ||
                version.StartsWith("12.") || version.StartsWith("13."))
            {
                return true;
            }
            return false;
        }

        public static bool ProductVersionPriorTo95(string version)
        {
            // ProductVersionPriorTo8 is checked first and returns true for null or blank, so the
            // StartsWith calls never see a null string.
            if (ProductVersionPriorTo8(version) || version.StartsWith("8.") || version.StartsWith("9.0"))
            {
                return true;
            }
            return false;
        }

        public static bool ProductVersionPriorTo8(string version)
        {
            // Blank versions are grouped with 5.x to 7.x, so version checks built on this one
            // treat a missing version as old.
            if (string.IsNullOrWhiteSpace(version) || version.StartsWith("5.") || version.StartsWith("6.") || version.StartsWith("7."))
            {
                return true;
            }
            return false;
        }

        public static bool ProductVersion8AndBeyond(string version)
        {
            // True for supported versions from 8.x through 13.x. Blank or unsupported strings give
            // false.
            if (SupportedVersion(version) && !ProductVersionPriorTo8(version))
            {
                return true;
            }
            return false;
        }

        public static string GetVersionAfterVersion8(DbConnection connection, CollectionMethod dbType,
            string serverName, HashSet<string> veeamVersions, DbCaptureUtil dbCaptureUtil, bool saveVersionsToCapture)
        {
            string version = string.Empty;
            version = GetVersionFromOIBs(connection, dbType, veeamVersions, dbCaptureUtil, saveVersionsToCapture);

            string[] sqlCommandTexts = new string[]
            {
                $@"
                SELECT DISTINCT version
	                FROM HostComponents hc WITH (NOLOCK) 
	                JOIN PhysicalHosts ph WITH (NOLOCK)
	                ON hc.physical_host_id = ph.id
	                WHERE name = 'This server'
            ",
                $@"
                SELECT DISTINCT version
	                FROM HostComponents hc WITH (NOLOCK) 
	                JOIN PhysicalHosts ph WITH (NOLOCK)
	                ON hc.physical_host_id = ph.id
	                WHERE name = '{serverName?.Replace("'", "''")}'
            ",
                $@"
                SELECT DISTINCT version
	                FROM HostComponents hc WITH (NOLOCK) 
	                JOIN PhysicalHosts ph WITH (NOLOCK)
	                ON hc.physical_host_id = ph.id
            "
            };

            if (dbType == CollectionMethod.PostgreSQL)
            {
                //require to strip out the WITH(NOLOCK) statement in the sql for EPP
                for (int i = 0; i < sqlCommandTexts.Length; i++)
                {
                    // The pattern accepts any spacing, as in "WITH(NOLOCK)" or "WITH ( NOLOCK )".
                    // It is case-sensitive and matches the uppercase form used above.
                    sqlCommandTexts[i] = Regex.Replace(sqlCommandTexts[i], @"\bWITH\s*\(\s*NOLOCK\s*\)", string.Empty);
                }

            }
        
            string versionAfter8 = string.Empty;
            foreach (string sqlCommandText in sqlCommandTexts)
            {
                // Each query returns its highest version across all rows, or the sentinel when it
                // returns no rows.
                versionAfter8 = GetVersionAfterVersion8(connection, sqlCommandText);
                if (String.Compare(versionAfter8, defaultVersion) != 0)
                {
                    if (saveVersionsToCapture)
                    {
                        ImpersonationUtils.RunAsOriginalIdentity(() =>
                        {
                            // SaveVersionToCapture runs the same query a second time to record its
                            // rows, inside ImpersonationUtils.RunAsOriginalIdentity.
                            SaveVersionToCapture(connection, veeamVersions, dbCaptureUtil, sqlCommandText);
                        });
                    }
                    break;
                }
            }
            version = GetHigherProductVersion(version, versionAfter8);
            return version;
        }

        /// <summary>
        /// Reads the product_version of the most recently created OIB, restricted to OIBs whose
        /// product id appears in VeeamProductVersion. Any failure, including one while saving to
        /// capture, is logged and becomes the sentinel, so callers can always go on to the
        /// HostComponents queries.
        /// </summary>
        public static string GetVersionFromOIBs(DbConnection connection, CollectionMethod dbType,
            HashSet<string> veeamVersions, DbCaptureUtil dbCaptureUtil, bool saveVersionsToCapture)
        {
            Selrifen.ManagedAPI.Logger.LogInfo("veeam: Getting product version using OIBs...\n");

            string version = defaultVersion;
            // The leading semicolon ends any previous T-SQL statement, which SQL Server requires
            // before a WITH common table expression.
            string sqlCommand = @"
                ;WITH RankedVersions AS (
                    SELECT
                        oib.product_version, 
                        ROW_NUMBER() OVER (ORDER BY oib.creation_time DESC) AS rn
                    FROM [Backup.Model.OIBs] oib WITH (NOLOCK)
                    JOIN [VeeamProductVersion] pv  WITH (NOLOCK) ON pv.VeeamProductID = oib.product_id
                )

                SELECT product_version as version
                FROM   RankedVersions
                WHERE  rn = 1;
            ";

            if (dbType == CollectionMethod.PostgreSQL)
            {
                // The PostgreSQL form uses quoted lowercase identifiers, casts the stored product
                // id to uuid for the join, and omits lock hints.
                sqlCommand = @"
                WITH RankedVersions AS (
                    SELECT
                        oib.product_version, 
                        ROW_NUMBER() OVER (ORDER BY oib.creation_time DESC) AS rn
                    FROM ""backup.model.oibs"" oib
                    JOIN ""veeamproductversion"" pv ON oib.product_id = pv.""veeamproductid""::uuid
                )

                SELECT product_version as version
                FROM   RankedVersions
                WHERE  rn = 1;
            ";
            }

            try
            {
                version = GetVersionAfterVersion8(connection, sqlCommand);
                if (String.Compare(version, defaultVersion) != 0)
                {
                    if (saveVersionsToCapture)
                    {
                        ImpersonationUtils.RunAsOriginalIdentity(() =>
                        {
                            SaveVersionToCapture(connection, veeamVersions, dbCaptureUtil, sqlCommand);
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogWarn("Veeam:Error getting product version using OIBs...\n");
                Selrifen.ManagedAPI.Logger.LogWarn(ex.Message);
                return defaultVersion;
            }
            return version;
        }

        /// <summary>
        /// Extension that checks, case-insensitively, whether the reader's result set has the named
        /// column, by scanning every field name. It is used for optional columns such as
        /// object_key.
        /// </summary>
        public static bool HasColumn(this DbDataReader reader, string columnName)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.GetName(i).Equals(columnName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Re-executes the query and records only versions not yet in veeamVersions. The caller's
        /// set is shared across calls, so a version found by both the OIB and HostComponents paths
        /// is captured once. The reader, positioned on the current row, is what SaveCaptureToDb
        /// receives.
        /// </summary>
        private static void SaveVersionToCapture(DbConnection connection, HashSet<string> veeamVersions, DbCaptureUtil dbCaptureUtil, string sqlCommandText)
        {
            var command = connection.CreateCommand();
            command.CommandText = sqlCommandText;
            //Save version to capture
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    string detectedVersion = reader[reader.GetOrdinal("version")].ToString();
                    if (!veeamVersions.Contains(detectedVersion))
                    {
                        veeamVersions.Add(detectedVersion);
                        dbCaptureUtil.SaveCaptureToDb(VersionCaptureTableName, reader, false);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the "version" column of every row and folds the rows with GetHigherProductVersion,
        /// starting from the sentinel. Rows "11.0.1" and "12.0.0" give "12.0.0". A DBNull value
        /// becomes an empty string, which GetHigherProductVersion ignores.
        /// </summary>
        private static string GetVersionAfterVersion8(DbConnection connection, string sqlCommandText)
        {
            var localVeeamVersions = new HashSet<string>();
            var command = connection.CreateCommand();
            string version = defaultVersion;
            command.CommandText = sqlCommandText;
            Selrifen.ManagedAPI.Logger.LogInfo("\nVeeam: Fetching version...\n");
            Selrifen.ManagedAPI.Logger.LogInfo(command.CommandText + "\n");

            Selrifen.ManagedAPI.Logger.LogInfo("Reading version...");
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var detectedVersion = reader[reader.GetOrdinal("version")].ToString();
                    if (!localVeeamVersions.Contains(detectedVersion))
                    {
                        localVeeamVersions.Add(detectedVersion);
                    }
                    version = GetHigherProductVersion(version, detectedVersion);
                }
            }
            return version;
        }

        public static void LogCaptureError(Exception ex)
        {
            // An AggregateException is expanded into all of its nested messages. Any other
            // exception contributes only its own Message.
            var errMsg = $@"Error found while storing data to capture file.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";

            CaptureErrorCount += 1;
            Logger.LogError(errMsg);
        }

        // Handles grabbing full exception message and all inner exceptions
        private static string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            try
            {
                // Flatten merges nested AggregateExceptions, and the inner loop then follows each
                // InnerException chain, writing one line per non-empty message.
                var msgBuilder = new StringBuilder();

                foreach (Exception ex in aggEx.Flatten().InnerExceptions)
                {
                    Exception innerEx = ex;
                    do
                    {
                        if (!string.IsNullOrEmpty(innerEx.Message))
                        {
                            msgBuilder.AppendLine(innerEx.Message);
                        }
                        innerEx = innerEx.InnerException;

                    } while (innerEx != null);
                }

                return msgBuilder.ToString();
            }
            catch (Exception)
            {
                // Any failure while building the text falls back to the top-level message, so
                // logging itself does not throw from here.
                return aggEx.Message;
            }
        }

        public static string Replace_SQLTransactionLogStartFilter(string cmd, int hoursOffset)
        {
            // Substitutes only the literal "{3}" placeholder with the hour offset and leaves other
            // placeholders as they are. cmd must be non-null.
            return cmd.Replace("{3}", hoursOffset.ToString());
        }

        /// <summary>
        /// Format a backup data record's Client and Target per the Veeam report-printing rules.
        /// </summary>
        public static bool ResolveVendorClientTarget(
            VeeamBackupData backupData,
            string serverName,
            RetainFullNasUNCPaths retainFullNasUNCPaths,
            out string vendorClient,
            out string vendorTarget)
        {
            vendorClient = null;
            vendorTarget = null;

            // The full job level drives both the copy or replica decision and the final target
            // fix-up.
            var proprietaryLevel = backupData.ResolveFullJobLevel();
            var isCopyOrReplica = IsCopyOrReplicaJob(backupData, proprietaryLevel);

            // Falls back to serverName only for copy or replica jobs. For other jobs an empty
            // Client ends resolution, and both outputs stay null.
            var clientName = ResolveClientName(backupData, serverName, isCopyOrReplica);
            if (string.IsNullOrEmpty(clientName))
            {
                return false; // can't identify who the backup was for
            }

            var targetName = backupData.Target;
            // Runs before the copy or replica collapse, so a UNC client is reduced to its host
            // before it is copied into the target.
            ApplyNasClientTargetSplit(backupData, retainFullNasUNCPaths, ref clientName, ref targetName);
            // Copy and replica rows use the client as target. Example: a job of type "61" with no
            // Client and server "VBR01" gets client and target both "VBR01", before
            // FixTargetNameForCopyBackup.
            if (isCopyOrReplica)
            {
                targetName = clientName;
            }

            if (!string.IsNullOrEmpty(targetName) && proprietaryLevel != null)
            {
                targetName = backupData.FixTargetNameForCopyBackup(proprietaryLevel, targetName);
            }

            vendorClient = clientName;
            vendorTarget = targetName;
            return true;
        }

        /// <summary>
        /// True when the backup level or job type indicates a copy or replica workflow.
        /// </summary>
        private static bool IsCopyOrReplicaJob(VeeamBackupData backupData, string proprietaryLevel)
        {
            // Either test is enough. The job type test guards against an empty type before the set
            // lookup.
            var isByLevel = VeeamBackupData.CopyBackupLevels.Contains(proprietaryLevel);
            var isByJobType = !string.IsNullOrEmpty(backupData.ProprietaryJobType)
                && ReplicaLevelJobTypes.Contains(backupData.ProprietaryJobType);
            return isByLevel || isByJobType;
        }

        /// <summary>
        /// Resolves the client name, falling back to the host name when allowed and unset.
        /// </summary>
        private static string ResolveClientName(VeeamBackupData backupData, string serverName, bool fallbackToServer)
        {
            var clientName = backupData.Client;
            if (string.IsNullOrEmpty(clientName) && fallbackToServer)
            {
                clientName = serverName; // repositories don't have source info
            }
            return clientName;
        }

        /// <summary>
        /// Splits a UNC-formatted client/target for NAS jobs into client/target components.
        /// </summary>
        private static void ApplyNasClientTargetSplit(
            VeeamBackupData backupData,
            RetainFullNasUNCPaths retainFullNasUNCPaths,
            ref string clientName,
            ref string targetName)
        {
            // Only NAS job types whose client starts with "\\" are rewritten. clientName is
            // non-empty here because ResolveVendorClientTarget returns earlier otherwise.
            if (!clientName.StartsWith(@"\\") || !IsNASJob(backupData.ProprietaryJobType))
            {
                return;
            }

            // The empty NAS location means no override, so FixClientTargetForNAS splits the client
            // path unless the target also contains a backslash. When it returns false, the names
            // are left untouched.
            if (FixClientTargetForNAS(clientName, targetName, string.Empty, out var nasClient, out var nasTarget, retainFullNasUNCPaths))
            {
                clientName = nasClient;
                targetName = nasTarget;
            }
        }

        /// <summary>
        /// Maps a job-names row (BJobs query) into a minimal <see cref="VeeamBackupData"/> record
        /// for indexing. Does NOT populate a full backup record; it carries just enough state to
        /// call <see cref="ResolveVendorClientTarget"/> and key by job.
        /// </summary>
        public static VeeamBackupData BuildVendorJobRecord(DbDataReader reader, out bool validJobId, out Guid objectKey)
        {
            // Column values come from DataReaderHelper.GetColumn. Client prefers client_name and
            // falls back to host_name, and Target is the repository name. The job name fills both
            // Description and PolicyName.
            var jobName = DataReaderHelper.GetColumn(reader, "job_name");
            var clientName = DataReaderHelper.GetColumn(reader, "client_name");
            var hostName = DataReaderHelper.GetColumn(reader, "host_name");
            var repositoryName = DataReaderHelper.GetColumn(reader, "repository_name");
            var jobIdString = DataReaderHelper.GetColumn(reader, "job_id");
            var jobId = Guid.Empty;
            // An empty job_id counts as valid but leaves SessionID as Guid.Empty, which
            // TryIndexVendorJobRow rejects. A non-empty value that is not a GUID sets validJobId
            // to false.
            validJobId = string.IsNullOrEmpty(jobIdString) || Guid.TryParse(jobIdString, out jobId);

            objectKey = Guid.Empty;
            if (reader.HasColumn("object_key"))
            {
                // object_key is optional. When the column is absent or unparseable, the key stays
                // Guid.Empty, and all such rows for one job share that key.
                Guid.TryParse(DataReaderHelper.GetColumn(reader, "object_key"), out objectKey);
            }

            return new VeeamBackupData(false, false, false, YesNoSelection.No)
            {
                Description = jobName,
                PolicyName = jobName,
                SessionID = jobId,
                ProprietaryJobType = DataReaderHelper.GetColumn(reader, "job_type"),
                Client = !string.IsNullOrEmpty(clientName) ? clientName : hostName,
                Target = repositoryName
            };
        }

        /// <summary>
        /// Query BJobs to populate <paramref name="vendorJobNames"/> (objectKey-keyed) and
        /// <paramref name="vendorJobNamesByClient"/> (client-keyed) for the supplied server.
        /// Applies the same <c>ResolveVendorClientTarget</c> normalization
        /// (NAS/UNC formatting, copy/replica collapse) so the keys match the backup rows.
        /// On DB error the failure is logged and no exception is raised.
        /// </summary>
        public static void LoadVendorJobNames(
            DbConnection connection,
            CollectionMethod dbType,
            string productVersion,
            string serverName,
            RetainFullNasUNCPaths retainFullNasUNCPaths,
            int commandTimeOut,
            Dictionary<Guid, Dictionary<Guid, KeyValuePair<string, string>>> vendorJobNames,
            Dictionary<Guid, Dictionary<string, KeyValuePair<string, string>>> vendorJobNamesByClient)
        {
            // Both dictionaries are cleared before the version check, so a skipped or failed load
            // leaves them empty rather than stale.
            vendorJobNames.Clear();
            vendorJobNamesByClient.Clear();

            if (!IsVendorJobNamesSupported(productVersion))
            {
                Logger.LogInfo("veeam: Vendor job names: requires v11+, found v{0}. Skipping.", productVersion);
                return;
            }

            var cmdText = SelectVendorJobNamesSql(dbType);

            Logger.LogInfo("Fetching vendor job names from BJobs...");
            try
            {
                // Any exception from executing or reading the query is logged below and not
                // rethrown. Entries added before the failure remain in the dictionaries.
                var indexed = ReadVendorJobNames(connection, cmdText, commandTimeOut, serverName,
                    retainFullNasUNCPaths, vendorJobNames, vendorJobNamesByClient);
                Logger.LogInfo("Finished fetching vendor job names from BJobs ({0} entries).", indexed);
            }
            catch (Exception ex)
            {
                Logger.LogError("Vendor job names: failed to query BJobs - {0}", ex.Message);
            }
        }

        /// <summary>
        /// Returns true when the Veeam product version is 11 or higher (BJobs is supported). The first
        /// dotted token of the product version is the major number.
        /// </summary>
        private static bool IsVendorJobNamesSupported(string productVersion)
        {
            int major;
            // Only the first dotted token is parsed: "12.1.2" gives 12, so true, and "9.5" gives
            // false. Null becomes "", which fails to parse and gives false.
            return int.TryParse((productVersion ?? string.Empty).Split('.')[0], out major) && major >= 11;
        }

        /// <summary>
        /// The PostgreSQL form drops the WITH (NOLOCK) hints and uses lowercase identifiers.
        /// </summary>
        private static string SelectVendorJobNamesSql(CollectionMethod dbType)
        {
            // object_key comes from the job's object, or else from the linked job id. Empty object
            // names count as missing, so client_name falls back to the linked source job's name
            // and host_name falls back further.
            const string selectProjectionPg = @"
                j.id as job_id
                ,j.name as job_name
                ,j.type as job_type
                ,coalesce(oij.object_id, lj.linked_job_id) as object_key
                ,coalesce(nullif(bosi.object_name, ''), ljsrc.name) as client_name
                ,coalesce(nullif(h.name, ''), bosi.object_name, ljsrc.name) as host_name
                ,br.name as repository_name
            ";
            const string selectProjectionMs = @"
                j.id AS job_id
                ,j.name AS job_name
                ,j.type AS job_type
                ,COALESCE(oij.object_id, lj.linked_job_id) AS object_key
                ,COALESCE(NULLIF(bosi.object_name, ''), ljsrc.name) AS client_name
                ,COALESCE(NULLIF(h.name, ''), bosi.object_name, ljsrc.name) AS host_name
                ,br.name AS repository_name
            ";

            // Rows whose job type is one of these codes are dropped by both dialects, which use
            // the same list.
            const string excludedJobTypesPg = "(7002, 12005, 15000, 76)";
            const string excludedJobTypesMs = "(7002, 12005, 15000, 76)";

            // Any CollectionMethod other than the enum's default value gets the lowercase,
            // hint-free form. The default value gets the T-SQL form.
            if (dbType != default(CollectionMethod))
            {
                return $@"
                select {selectProjectionPg}
                  from bjobs j
                  left join objectsinjobs oij on oij.job_id = j.id
                  left join bobjects bo on bo.id = oij.object_id
                  left join bobjectssensitiveinfo bosi on bo.id = bosi.bobject_id
                  left join hosts h on h.id = bo.host_id
                  left join backuprepositories br on br.id = j.repository_id
                  left join linkedjobs lj on lj.job_id = j.id
                  left join bjobs ljsrc on ljsrc.id = lj.linked_job_id
                  where j.type not in {excludedJobTypesPg}
            ";
            }

            // Every join is LEFT, so a job with no objects or repository still yields one row with
            // nulls. A job with several objects or linked jobs yields one row per combination.
            return $@"
                SELECT {selectProjectionMs}
                  FROM BJobs j WITH (NOLOCK)
                  LEFT JOIN ObjectsInJobs oij WITH (NOLOCK) ON oij.job_id = j.id
                  LEFT JOIN BObjects bo WITH (NOLOCK) ON bo.id = oij.object_id
                  LEFT JOIN BObjectsSensitiveInfo bosi WITH (NOLOCK) ON bo.id = bosi.bObject_id
                  LEFT JOIN Hosts h WITH (NOLOCK) ON h.id = bo.host_id
                  LEFT JOIN BackupRepositories br WITH (NOLOCK) ON br.id = j.repository_id
                  LEFT JOIN LinkedJobs lj WITH (NOLOCK) ON lj.job_id = j.id
                  LEFT JOIN BJobs ljsrc WITH (NOLOCK) ON ljsrc.id = lj.linked_job_id
                  WHERE j.type NOT IN {excludedJobTypesMs}
            ";
        }

        /// <summary>
        /// Executes the prepared command, indexes each row that resolves to a non-empty Selrifen
        /// client/target pair, and returns the count.
        /// </summary>
        private static int ReadVendorJobNames(
            DbConnection connection,
            string sql,
            int commandTimeOut,
            string serverName,
            RetainFullNasUNCPaths retainFullNasUNCPaths,
            Dictionary<Guid, Dictionary<Guid, KeyValuePair<string, string>>> vendorJobNames,
            Dictionary<Guid, Dictionary<string, KeyValuePair<string, string>>> vendorJobNamesByClient)
        {
            var indexedCount = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                // A timeout of -1 leaves the provider's default command timeout in place.
                if (commandTimeOut != -1)
                {
                    command.CommandTimeout = commandTimeOut;
                }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The count covers only rows whose primary entry was newly indexed by
                        // object key. Server variants are not counted.
                        if (TryIndexVendorJobRow(reader, serverName, retainFullNasUNCPaths, vendorJobNames, vendorJobNamesByClient))
                        {
                            indexedCount++;
                        }
                    }
                }
            }
            return indexedCount;
        }

        /// <summary>
        /// Index one BJobs row into both lookup dictionaries. Returns true if indexed; false
        /// when the row is missing a session id or resolves no vendor client.
        /// </summary>
        /// <remarks>
        /// Also indexes a copy-job server variant alongside the primary entry.
        /// Keys are added only when absent, so the primary entry always wins.
        /// </remarks>
        private static bool TryIndexVendorJobRow(
            DbDataReader reader,
            string serverName,
            RetainFullNasUNCPaths retainFullNasUNCPaths,
            Dictionary<Guid, Dictionary<Guid, KeyValuePair<string, string>>> vendorJobNames,
            Dictionary<Guid, Dictionary<string, KeyValuePair<string, string>>> vendorJobNamesByClient)
        {
            // The invalid-id and empty-id checks come first, so no entry is ever keyed by
            // Guid.Empty as a job id.
            var backupData = BuildVendorJobRecord(reader, out var validJobId, out var objectKey);
            if (!validJobId || backupData.SessionID == Guid.Empty)
            {
                return false;
            }
            if (!ResolveVendorClientTarget(backupData, serverName, retainFullNasUNCPaths, out var vendorClient, out var vendorTarget))
            {
                return false;
            }

            // The primary entry is added before the server variant so that, on shared keys, its
            // value is kept.
            var indexed = AddVendorJobName(vendorJobNames, vendorJobNamesByClient, backupData.SessionID, objectKey, vendorClient, vendorTarget);
            AddServerParentVariantIfCopyJob(backupData, serverName, vendorJobNames, vendorJobNamesByClient);
            return indexed;
        }

        /// <summary>
        /// For copy-level jobs, also index a variant keyed by the server name, with the target
        /// derived from the server name.
        /// </summary>
        private static void AddServerParentVariantIfCopyJob(
            VeeamBackupData backupData,
            string serverName,
            Dictionary<Guid, Dictionary<Guid, KeyValuePair<string, string>>> vendorJobNames,
            Dictionary<Guid, Dictionary<string, KeyValuePair<string, string>>> vendorJobNamesByClient)
        {
            // Only the copy level set is checked here. Replica job types that are not copy levels
            // get no server variant.
            var proprietaryLevel = backupData.ResolveFullJobLevel();
            if (!VeeamBackupData.CopyBackupLevels.Contains(proprietaryLevel) || string.IsNullOrEmpty(serverName))
            {
                return;
            }

            var preservedTarget = backupData.FixTargetNameForCopyBackup(proprietaryLevel, serverName);
            // The variant uses Guid.Empty as its object key. If the job already has an entry under
            // that key, only the by-client entry is added.
            AddVendorJobName(vendorJobNames, vendorJobNamesByClient, backupData.SessionID, Guid.Empty,
                serverName, preservedTarget);
        }

        /// <summary>
        /// Add a job + vendor pair to the two lookup dictionaries; skip already-indexed objects.
        /// </summary>
        /// <returns>True when the object key was newly indexed for the job; false when the client
        /// is empty or the object key was already present.</returns>
        private static bool AddVendorJobName(
            Dictionary<Guid, Dictionary<Guid, KeyValuePair<string, string>>> vendorJobNames,
            Dictionary<Guid, Dictionary<string, KeyValuePair<string, string>>> vendorJobNamesByClient,
            Guid jobId,
            Guid objectKey,
            string vendorClient,
            string vendorTarget)
        {
            // Rejects an empty client before touching either dictionary, so no job key is created
            // for it.
            if (string.IsNullOrEmpty(vendorClient))
            {
                return false;
            }

            var pair = new KeyValuePair<string, string>(vendorClient, vendorTarget);

            Dictionary<string, KeyValuePair<string, string>> byClient;
            if (!vendorJobNamesByClient.TryGetValue(jobId, out byClient))
            {
                // Client keys ignore case, so "SRV01" and "srv01" collapse into one entry, and the
                // first pair stored is kept.
                byClient = new Dictionary<string, KeyValuePair<string, string>>(StringComparer.OrdinalIgnoreCase);
                vendorJobNamesByClient[jobId] = byClient;
            }
            if (!byClient.ContainsKey(vendorClient))
            {
                byClient[vendorClient] = pair;
            }

            Dictionary<Guid, KeyValuePair<string, string>> byObject;
            if (!vendorJobNames.TryGetValue(jobId, out byObject))
            {
                byObject = new Dictionary<Guid, KeyValuePair<string, string>>();
                vendorJobNames[jobId] = byObject;
            }
            // The result reflects only the by-object index. A duplicate object key returns false
            // even if a new client entry was added just above.
            if (byObject.ContainsKey(objectKey))
            {
                return false;
            }
            byObject[objectKey] = pair;
            return true;
        }
    }
}
