/*
 * Turns activity series nodes from the API into backup job records and keeps the client details
 * seen along the way. CollectBackupJobsAsync first loads the SLA domain schedule map. It then
 * clears both caches, pulls activity nodes for the date range normalized to UTC, and runs each
 * node through BackupJobMapper under the key the collector supplied. GetClients reads only what
 * the last collection stored, so before any collection it returns at most the optional API host
 * entry. GetServerVersionAsync works on its own and answers "Unknown" instead of throwing when the
 * call fails.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using RubrikSecurityCloud.Bll.Collectors;
using RubrikSecurityCloud.Bll.Helpers;
using RubrikSecurityCloud.Bll.Mappers;
using RubrikSecurityCloud.Common;
using RubrikSecurityCloud.Dto;
using RubrikSecurityCloud.IoC.Repositories;
using RubrikSecurityCloud.IoC.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;

namespace RubrikSecurityCloud.Bll
{
    public sealed class BackupJobService : IBackupJobService
    {
        private readonly IApiRepository apiRepository;
        private readonly ApiRepositoryOptions options;
        private readonly SlaDomainScheduleCollector slaDomainScheduleCollector;
        private readonly ActivitySeriesCollector activitySeriesCollector;
        private readonly BackupJobMapper backupJobMapper;

        /// <summary>
        /// Replaced on every CollectBackupJobsAsync call and handed to the mapper for each node; it
        /// is null until the first collection.
        /// </summary>
        private Dictionary<string, string> slaDomain_Schedules;
        /// <summary>
        /// Ordinal comparison, so two keys that differ only by case stay separate jobs.
        /// </summary>
        private readonly Dictionary<string, BackupJob> backupJobs = new Dictionary<string, BackupJob>(StringComparer.Ordinal);
        /// <summary>
        /// Case-insensitive, so client names that differ only in case share one metadata entry.
        /// </summary>
        private readonly Dictionary<string, Models.ClientMetadata> clientMetadataByClient = new Dictionary<string, Models.ClientMetadata>(StringComparer.OrdinalIgnoreCase);

        public BackupJobService(IApiRepository apiRepository, ApiRepositoryOptions options)
        {
            if (apiRepository == null)
            {
                throw new ArgumentNullException(nameof(apiRepository));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            this.apiRepository = apiRepository;
            this.options = options;

            // Both collectors share this service's repository and options, so page size and
            // parallelism settings apply to schedule and activity queries alike.
            slaDomainScheduleCollector = new SlaDomainScheduleCollector(apiRepository, options);
            activitySeriesCollector = new ActivitySeriesCollector(apiRepository, options);
            backupJobMapper = new BackupJobMapper();
        }

        public async Task<List<BackupJob>> CollectBackupJobsAsync(DateTime startDate, DateTime endDate)
        {
            // No token is accepted from callers, so a running collection cannot be cancelled from
            // outside.
            var cancellationToken = CancellationToken.None;

            Logger.LogDomInfo($"Starting Data Collection - From: {startDate} - To: {endDate}");

            // Schedules must be loaded before mapping, because the mapper looks up each node's SLA
            // domain name in this map to pick the schedule name.
            var slaSchedules = await GetSlaSchedulesAsync(cancellationToken).ConfigureAwait(false);
            slaDomain_Schedules = slaSchedules;

            Logger.LogDomInfo($"{slaDomain_Schedules.Count} Schedules found");

            return await CollectBackupJobsInternal(startDate, endDate, cancellationToken);
        }
        private async Task<List<BackupJob>> CollectBackupJobsInternal(DateTime startDate, DateTime endDate, CancellationToken cancellationToken)
        {
            // Both bounds go through ToUtc, so local, UTC and unspecified DateTime values reach
            // the collector as UTC offsets.
            var filterFrom = ToUtc(startDate);
            var filterTo = ToUtc(endDate);

            // Each run empties the shared dictionaries first, so results from an earlier run are
            // replaced rather than merged.
            backupJobs.Clear();
            clientMetadataByClient.Clear();

            Logger.LogInfo($"Page Size: {options.PageSize}");
            Logger.LogInfo($"MaxParallelism: {options.MaxParallelism}");

            // Each element holds one task's nodes, keyed by the string that becomes the backup job
            // key.
            var activityNodesByTask =
                await activitySeriesCollector
                    .CollectAsync(filterFrom, filterTo, cancellationToken)
                    .ConfigureAwait(false);

            Logger.LogDomInfo($"{activityNodesByTask.Sum(x => x.Count)} activity series nodes collected across {activityNodesByTask.Length} tasks");

            foreach (var taskNodes in activityNodesByTask)
            {
                foreach (var kvp in taskNodes)
                {
                    var backupJob = backupJobMapper.Map(kvp.Value, kvp.Key, slaDomain_Schedules, out var clientMetadata);

                    // When two tasks return the same key, the later node replaces the earlier job;
                    // the log line only records that this happened.
                    if (backupJobs.ContainsKey(backupJob.Key))
                    {
                        Logger.LogInfo($"Duplicate backup job key {backupJob.Key} — overwriting with latest node.");
                    }

                    backupJobs[backupJob.Key] = backupJob;

                    // Unlike jobs, client metadata keeps the first entry seen for a name and
                    // ignores blank names, so later nodes for the same client never overwrite it.
                    if (!string.IsNullOrWhiteSpace(clientMetadata.ClientName) &&
                        !clientMetadataByClient.ContainsKey(clientMetadata.ClientName))
                    {
                        clientMetadataByClient[clientMetadata.ClientName] = clientMetadata;
                    }
                }
            }

            return backupJobs.Values.ToList();
        }

        public List<Client> GetClients()
        {
            var clients = new List<Client>();

            // Distinct is case-insensitive and keeps the first spelling met, so "SQL01" and
            // "sql01" produce one client.
            foreach (var clientName in backupJobs.Values
                .Select(j => j.ClientName)
                .Where(n => !string.IsNullOrWhiteSpace(n))
                .Distinct(StringComparer.OrdinalIgnoreCase))
            {
                // A miss leaves metadata null, and the null-conditional defaults below then give
                // empty types, an empty contact and "Unknown" as the canonical type.
                clientMetadataByClient.TryGetValue(clientName, out var metadata);

                clients.Add(new Client
                {
                    ClientName = clientName,
                    ProprietaryClientType = metadata?.ProprietaryClientType ?? string.Empty,
                    CanonicalClientType = metadata?.CanonicalClientType ?? "Unknown",
                    Contact = metadata?.Contact ?? string.Empty
                });
            }

            // The configured API host is appended as a client of its own with only its name set,
            // and there is no check against names already in the list.
            if (!string.IsNullOrWhiteSpace(options.ApiHostOnly))
            {
                clients.Add(new Client
                {
                    ClientName = options.ApiHostOnly
                });
            }

            return clients;
        }

        public async Task<string> GetServerVersionAsync()
        {
            try
            {
                const string query = @"
                query ClustersList {
                  clusterConnection( filter : {
                    }
                  ) {
                    nodes {" + @"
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

                // The request uses CancellationToken.None, and any exception it raises is caught
                // below.
                var response = await apiRepository
                    .ExecuteAsync<RscData>(query, variables: new { first = 1 }, cancellationToken: CancellationToken.None)
                    .ConfigureAwait(false);

                // A node whose Type is exactly "Cloud" is preferred; otherwise the first node's
                // version is used. For example, nodes [A type "OnPrem" version "9.1", B type
                // "Cloud" version "9.2"] give "9.2".
                var version =
                    response?.Data?.RubrikClusters?.Nodes?
                        .FirstOrDefault(n => n.Type == "Cloud")?.Version ??
                    response?.Data?.RubrikClusters?.Nodes?
                        .FirstOrDefault()?.Version;

                // A blank or missing version gives the same "Unknown" answer as a failed request.
                return string.IsNullOrWhiteSpace(version)
                    ? "Unknown"
                    : version!;
            }
            catch (Exception ex)
            {
                // Failures are only logged, so callers must treat "Unknown" as the failure signal.
                Logger.LogDomInfo($"Failed to retrieve server version: {ex.Message}");
                return "Unknown";
            }
        }

        /// <summary>
        /// Results are not cached here; every call runs the collector again, including the call at
        /// the start of each collection.
        /// </summary>
        public async Task<Dictionary<string, string>> GetSlaSchedulesAsync(CancellationToken cancellationToken)
        {
            return await slaDomainScheduleCollector.CollectAsync(cancellationToken);
        }

        /// <summary>
        /// Utc values keep their clock time, and Local values are converted. Unspecified values are
        /// relabelled as UTC without shifting, so an unspecified 10:00 becomes 10:00+00:00.
        /// </summary>
        private static DateTimeOffset ToUtc(DateTime dt) =>
            dt.Kind switch
            {
                DateTimeKind.Utc => new DateTimeOffset(dt, TimeSpan.Zero),
                DateTimeKind.Local => new DateTimeOffset(dt.ToUniversalTime(), TimeSpan.Zero),
                _ => new DateTimeOffset(DateTime.SpecifyKind(dt, DateTimeKind.Utc))
            };
    }
}
