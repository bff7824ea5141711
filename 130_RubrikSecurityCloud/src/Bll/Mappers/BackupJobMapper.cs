/*
 * Converts one activity series node into a BackupJob plus the ClientMetadata for its client. Map
 * fills names, schedule, times, sizes, error bits, events and a "Backup Type" extension. It hands
 * client and target naming to ResolveClientAndTarget, which branches on the node's object type.
 * The VMware, volume group, SQL Server and Linux fileset branches read names from Location,
 * ObjectName, or single-quoted values inside the activity message or failure reason; other types
 * use generic fallbacks. The text helpers return null for blank input, so callers chain them with
 * FirstNonEmpty or ??.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using RubrikSecurityCloud.Bll.Helpers;
using RubrikSecurityCloud.Bll.Models;
using RubrikSecurityCloud.Common;
using RubrikSecurityCloud.Dto;
using System;
using System.Collections.Generic;

namespace RubrikSecurityCloud.Bll.Mappers
{
    public sealed class BackupJobMapper
    {
        /// <summary>
        /// The mapper holds no fields, so one instance can map every node; clientMetadata is
        /// assigned on every path that returns.
        /// </summary>
        public BackupJob Map(
            ActivitySeriesNode node,
            string uniqueKey,
            Dictionary<string, string> slaDomainSchedules,
            out ClientMetadata clientMetadata)
        {
            var backupJob = new BackupJob();

            backupJob.Key = uniqueKey;
            backupJob.Description = node.LastActivityMessage ?? string.Empty;

            var resolved = ResolveClientAndTarget(node);
            backupJob.ClientName = resolved.ClientName;
            backupJob.TargetName = resolved.TargetName;

            // Group and policy both carry the SLA domain name, with the same placeholder when it
            // is missing.
            backupJob.GroupName = node.SlaDomainName ?? "Unknown SLA";
            backupJob.PolicyName = node.SlaDomainName ?? "Unknown SLA";

            // On-demand wins over any SLA mapping. Next comes the schedule map lookup by SLA name.
            // Otherwise the SLA name itself is used, and "Scheduled" only when that name is null.
            if (node.IsOnDemand == true)
            {
                backupJob.ScheduleName = "On Demand";
            }
            else if (!string.IsNullOrWhiteSpace(node.SlaDomainName) &&
                     slaDomainSchedules != null &&
                     slaDomainSchedules.TryGetValue(node.SlaDomainName!, out var mappedName) == true)
            {
                backupJob.ScheduleName = mappedName;
            }
            else
            {
                backupJob.ScheduleName = node.SlaDomainName ?? "Scheduled";
            }

            // Start prefers StartTime and end prefers LastUpdated, each falling back through the
            // other timestamps. If only StartTime is set, both dates equal it and the duration is
            // 0.
            DateTime startUtc = node.StartTime ?? node.LastEventAddedAt ?? node.LastUpdated ?? DateTime.UtcNow;

            DateTime endUtc = node.LastUpdated ?? node.LastEventAddedAt ?? node.StartTime ?? startUtc;

            long startDate = SelrifenUtils.ToSelrifenDate(startUtc);
            long endDate = SelrifenUtils.ToSelrifenDate(endUtc);

            backupJob.StartDate = startDate;
            backupJob.GroupDate = endDate;

            // Negative spans, for example LastUpdated earlier than StartTime, are clamped to 0.
            long duration = endDate - startDate;
            backupJob.JobDuration = duration < 0 ? 0 : duration;

            backupJob.CanonicalLevel = "Full";
            backupJob.LevelName = node.LastActivityType ?? "Backup";
            backupJob.LevelCode = -1;
            backupJob.Comment = backupJob.Description;

            backupJob.ByteCount = node.LogicalSize;
            backupJob.BytesProtected = node.LogicalSize;
            backupJob.BytesBackedUp = node.DataTransferred;

            backupJob.GroupSession = node.ActivitySeriesId ?? node.Id?.ToString();
            backupJob.JobSession = node.Fid;
            backupJob.VMInstanceUuid = node.UrlMetadata;

            // Case-insensitive substring checks, with failure tested first: a status containing
            // both "PARTIAL" and "FAIL" gets the failure bit. A status with none of the three
            // words leaves the error fields untouched.
            var status = node.LastActivityStatus ?? string.Empty;
            if (status.IndexOf("FAIL", StringComparison.OrdinalIgnoreCase) >= 0 ||
                status.IndexOf("CANCEL", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                backupJob.ErrorCount = 1;
                // 16384 = Miscellaneous (single bit in the bitmask).
                backupJob.ErrorSet = 16384;
            }
            else if (status.IndexOf("PARTIAL", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                backupJob.ErrorCount = 1;
                // 2 = Backup/copy warning (single bit in the bitmask).
                backupJob.ErrorSet = 2;
            }

            #region EventMapping BJ
            // Populate events from ActivitySeries Items (lastActivity first, then lastTask fallback)
            EventMessageHelper.AddBackupEventsFromActivityItems(backupJob, node);
            #endregion

            // The resolver's type wins because the SQL and fileset resolvers set a fixed type name
            // even when ObjectType is spelled differently.
            string preferredType = resolved.ProprietaryType ?? node.ObjectType;

            backupJob.CanonicalType = ProprietaryClientTypeExtensions
                .GetBackupJobCanonicalTypeFromString(preferredType)
                .GetStringValue();

            // This field uses the activity type first, unlike the canonical type above, which
            // comes from the object type.
            backupJob.ProprietaryType = node.LastActivityType ?? node.ObjectType;

            var rscObjectType = preferredType;
            // The readable description falls back to the raw type and then to empty; an empty
            // value means AddExtension adds no "Backup Type" row.
            string description = rscObjectType.GetDescriptionFromString() ?? rscObjectType ?? string.Empty;

            AddExtension(backupJob, "Backup Type", description);

            // Contact is the cluster name, and GetClients later reads this record for the client's
            // types and contact.
            clientMetadata = new ClientMetadata
            {
                ClientName = resolved.ClientName,
                RscObjectType = rscObjectType,
                ProprietaryClientType = description,
                CanonicalClientType = rscObjectType.GetCanonicalTypeFromString() ?? "Unknown",
                Contact = node.Cluster?.Name ?? string.Empty
            };

            return backupJob;
        }

        /// <summary>
        /// The fallback client is the host part of Location, then Username, then the cluster name,
        /// then "Unknown". The fallback target is ObjectName, then ObjectId, then "Unknown". Type
        /// names are compared case-insensitively.
        /// </summary>
        private ResolvedNames ResolveClientAndTarget(ActivitySeriesNode node)
        {
            var resolved = new ResolvedNames();

            string objectType = node?.ObjectType ?? string.Empty;
            string fallbackClient = ExtractHostFromLocation(node?.Location) ?? node?.Username ?? node?.Cluster?.Name ?? "Unknown";
            string fallbackTarget = !string.IsNullOrWhiteSpace(node?.ObjectName) ? node!.ObjectName! :
                                    !string.IsNullOrWhiteSpace(node?.ObjectId) ? node!.ObjectId! : "Unknown";

            if (objectType.Equals("VmwareVm", StringComparison.OrdinalIgnoreCase))
            {
                var vmName = FirstNonEmpty(
                    node!.ObjectName,
                    node.ObjectId
                );

                resolved.TargetName = vmName ?? fallbackTarget;
                // For VMware objects the VM name also serves as the client name, so each VM
                // appears as its own client.
                resolved.ClientName = vmName ?? fallbackClient;
                resolved.ProprietaryType = "VmwareVm";
                return resolved;
            }

            // The target is the volume group's own name, while the client comes from the host part
            // of Location.
            if (objectType.Equals("VolumeGroup", StringComparison.OrdinalIgnoreCase))
            {
                resolved.TargetName = FirstNonEmpty(
                    node!.ObjectName,
                    node.ObjectId
                ) ?? fallbackTarget;

                // Optional cleanup:
                // if ObjectName looks like "/nutanix_volumes/10.x.x.x:3260", it is not actually the host.
                resolved.ClientName = ExtractHostFromLocation(node.Location) ?? fallbackClient;
                resolved.ProprietaryType = "VolumeGroup";
                return resolved;
            }

            // When the SQL resolver finds no database name, the generic fallbacks are used with
            // the type still marked "Mssql".
            if (objectType.Equals("Mssql", StringComparison.OrdinalIgnoreCase))
            {
                var sqlResolved = TryResolveMssqlFromNode(node);
                if (sqlResolved != null)
                {
                    return sqlResolved;
                }

                resolved.TargetName = fallbackTarget;
                resolved.ClientName = fallbackClient;
                resolved.ProprietaryType = "Mssql";
                return resolved;
            }

            // The fileset resolver returns null only when it finds neither a host nor a fileset
            // name, so this fallback covers just that case.
            if (objectType.Equals("LinuxFileset", StringComparison.OrdinalIgnoreCase))
            {
                var filesetResolved = TryResolveFilesetFromNode(node);
                if (filesetResolved != null)
                {
                    return filesetResolved;
                }

                resolved.ClientName = ExtractHostFromLocation(node!.Location) ?? fallbackClient;
                resolved.TargetName = fallbackTarget;
                resolved.ProprietaryType = "LinuxFileset";
                return resolved;
            }

            // Any other object type keeps its raw ObjectType as the proprietary type.
            resolved.ClientName = fallbackClient;
            resolved.TargetName = fallbackTarget;
            resolved.ProprietaryType = node?.ObjectType;
            return resolved;
        }

        /// <summary>
        /// Returns the first value that is not null or whitespace, unchanged and untrimmed, or null
        /// when none qualifies.
        /// </summary>
        private static string FirstNonEmpty(params string[] values)
        {
            if (values == null)
            {
                return null;
            }

            foreach (var value in values)
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    return value;
                }
            }

            return null;
        }

        /// <summary>
        /// The database name comes from ObjectName first, then from quoted text after "Database" in
        /// the message or failure reason; without it the method returns null. The host and instance
        /// come from Location first, then from quoted text after "from".
        /// </summary>
        private ResolvedNames TryResolveMssqlFromNode(ActivitySeriesNode node)
        {
            if (node == null)
            {
                return null;
            }

            var databaseCandidate = FirstNonEmpty(
                node.ObjectName,
                TryExtractSqlDatabaseName(node.LastActivityMessage),
                TryExtractSqlDatabaseName(node.FailureReason));

            if (string.IsNullOrWhiteSpace(databaseCandidate))
            {
                return null;
            }

            var hostInstanceCandidate = FirstNonEmpty(
                node.Location,
                TryExtractHostAndInstanceFromSqlMessage(node.LastActivityMessage),
                TryExtractHostAndInstanceFromSqlMessage(node.FailureReason));

            // Without any host or instance text, the client falls back to the generic chain and
            // the target is the bare database name.
            if (string.IsNullOrWhiteSpace(hostInstanceCandidate))
            {
                return new ResolvedNames
                {
                    TargetName = databaseCandidate,
                    ClientName = ExtractHostFromLocation(node.Location) ?? node.Username ?? node.Cluster?.Name ?? "Unknown",
                    ProprietaryType = "Mssql"
                };
            }

            SplitHostAndInstance(hostInstanceCandidate, out var clientName, out var instanceName);

            // Example: Location "SQL01\MSSQLSERVER" with ObjectName "Sales" gives client "SQL01"
            // and target "MSSQLSERVER\Sales"; Location "SQL01" gives target "Sales".
            var targetName = string.IsNullOrWhiteSpace(instanceName)
                ? databaseCandidate
                : $"{instanceName}\\{databaseCandidate}";

            return new ResolvedNames
            {
                ClientName = string.IsNullOrWhiteSpace(clientName) ? "Unknown" : clientName,
                TargetName = targetName,
                ProprietaryType = "Mssql"
            };
        }

        /// <summary>
        /// Splits on backslashes with empty pieces dropped. "h\i\x" gives host "h" and instance
        /// "i", and the extra piece is ignored; "\i" leaves one piece, so "i" becomes the host.
        /// </summary>
        private static void SplitHostAndInstance( string hostAndInstance, out string host, out string instance)
        {
            host = null;
            instance = null;

            if (string.IsNullOrWhiteSpace(hostAndInstance))
            {
                return;
            }

            var parts = hostAndInstance.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length >= 2)
            {
                host = parts[0].Trim();
                instance = parts[1].Trim();
                return;
            }

            if (parts.Length == 1)
            {
                host = parts[0].Trim();
            }
        }

        /// <summary>
        /// The token match ignores case, so "Database" also finds the lowercase "database" in the
        /// sample message.
        /// </summary>
        private static string TryExtractSqlDatabaseName(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return null;
            }

            // Example:
            // Successfully backed up SQL database '<database>' from machine '<host>\<instance>'.
            return TryExtractQuotedValueAfterToken(message, "Database");
        }

        /// <summary>
        /// This uses the first "from" anywhere in the message, so the quoted value that follows it
        /// must be the machine.
        /// </summary>
        private static string TryExtractHostAndInstanceFromSqlMessage(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return null;
            }

            // Example:
            // ... from machine '<host>\<instance>'.
            // This returns the value inside those quotes.
            return TryExtractQuotedValueAfterToken(message, "from");
        }

        /// <summary>
        /// Finds the first case-insensitive match of the token, then the first single-quoted value
        /// at or after it. For "backed up SQL database 'Sales' from machine 'H\I'" with token
        /// "Database", the result is "Sales". It returns null when the token or either quote is
        /// missing, or when the quoted text is blank.
        /// </summary>
        private static string TryExtractQuotedValueAfterToken( string text, string token)
        {
            if (string.IsNullOrWhiteSpace(text) || string.IsNullOrWhiteSpace(token))
            {
                return null;
            }

            var tokenIndex = text.IndexOf(token, StringComparison.OrdinalIgnoreCase);
            if (tokenIndex < 0)
            {
                return null;
            }

            var firstQuote = text.IndexOf('\'', tokenIndex);
            if (firstQuote < 0)
            {
                return null;
            }

            var secondQuote = text.IndexOf('\'', firstQuote + 1);
            if (secondQuote < 0)
            {
                return null;
            }

            // Trimming happens only after the blank check, so the returned value is never empty.
            var value = text.Substring(firstQuote + 1, secondQuote - firstQuote - 1);
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        private ResolvedNames TryResolveFilesetFromNode(ActivitySeriesNode node)
        {
            if (node == null)
            {
                return null;
            }

            // Here Location is used whole, including any backslash, unlike the host split applied
            // in the SQL branch.
            var clientCandidate = FirstNonEmpty(
                node.Location,
                TryExtractHostFromFilesetMessage(node.LastActivityMessage),
                TryExtractHostFromFilesetMessage(node.FailureReason));

            // Names taken from messages win over ObjectName for filesets; the SQL resolver uses
            // the reverse order.
            var fileSetCandidate = FirstNonEmpty(
                TryExtractFilesetName(node.LastActivityMessage),
                TryExtractFilesetName(node.FailureReason),
                node.ObjectName);

            // If only one of the two names is found, the other becomes "Unknown" rather than
            // discarding the match.
            if (string.IsNullOrWhiteSpace(clientCandidate) && string.IsNullOrWhiteSpace(fileSetCandidate))
            {
                return null;
            }

            return new ResolvedNames
            {
                ClientName = string.IsNullOrWhiteSpace(clientCandidate) ? "Unknown" : clientCandidate,
                TargetName = string.IsNullOrWhiteSpace(fileSetCandidate) ? "Unknown" : fileSetCandidate,
                ProprietaryType = "LinuxFileset"
            };
        }

        private static string TryExtractHostFromFilesetMessage(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return null;
            }

            var quoted = TryExtractQuotedValueAfterToken(message, "from");
            return string.IsNullOrWhiteSpace(quoted) ? null : quoted;
        }

        private static string TryExtractFilesetName(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return null;
            }

            // Example:
            // Successfully backed up Fileset 'Default' from machine '<host>'.
            var quoted = TryExtractQuotedValueAfterToken(message, "Fileset");
            return string.IsNullOrWhiteSpace(quoted) ? null : quoted;
        }

        /// <summary>
        /// Returns the text before the first backslash, so "SQL01\MSSQLSERVER" gives "SQL01". A
        /// location with no backslash, or one that starts with a backslash, is returned unchanged.
        /// </summary>
        private static string ExtractHostFromLocation(string location)
        {
            if (string.IsNullOrWhiteSpace(location))
            {
                return null;
            }

            var slashIndex = location.IndexOf("\\",StringComparison.Ordinal);
            if (slashIndex > 0)
            {
                return location.Substring(0, slashIndex);
            }

            return location;
        }

        /// <summary>
        /// Blank names or values are skipped silently. The extension set is created on first use,
        /// so later calls append to the same set.
        /// </summary>
        private static void AddExtension(BackupJob backupJob, string columnName, string columnValue)
        {
            if (backupJob == null || string.IsNullOrWhiteSpace(columnName) || string.IsNullOrWhiteSpace(columnValue))
            {
                return;
            }

            if (backupJob.BackupJobExtension == null)
            {
                backupJob.BackupJobExtension = new DbLinq.Data.Linq.EntitySet<BackupJobExtension>();
            }

            backupJob.BackupJobExtension.Add(new BackupJobExtension
            {
                ColumnName = columnName,
                ColumnValue = columnValue
            });
        }
    }
}
