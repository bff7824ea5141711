/*
 * Collects activity series records for a time window by running one paged GraphQL query per
 * pairing of activity type and status, several at a time. BuildTasks crosses the enabled types
 * with four fixed statuses and gives each pairing a log depth that depends on its status.
 * CollectAsync runs those definitions through one semaphore capped at 1 to 8 concurrent queries.
 * Each CollectTaskAsync call fills its own dictionary by following page cursors, so the tasks
 * share no mutable state. The caller gets one dictionary per task, in the order BuildTasks
 * produced them.
 */
using Selrifen.ManagedAPI;
using RubrikSecurityCloud.Bll.Models;
using RubrikSecurityCloud.Common;
using RubrikSecurityCloud.Dto;
using RubrikSecurityCloud.IoC.Repositories;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static RubrikSecurityCloud.Bll.Helpers.BackupJobKeyFactory;

namespace RubrikSecurityCloud.Bll.Collectors
{
    public sealed class ActivitySeriesCollector
    {
        /// <summary>
        /// Used for every page request of every task; the constructor rejects null, so later code
        /// never checks it.
        /// </summary>
        private readonly IApiRepository apiRepository;
        /// <summary>
        /// Read for parallelism, the optional types, page size and log limits each time a
        /// collection runs, not copied at construction.
        /// </summary>
        private readonly ApiRepositoryOptions options;

        public ActivitySeriesCollector(IApiRepository apiRepository, ApiRepositoryOptions options)
        {
            if (apiRepository == null) throw new ArgumentNullException(nameof(apiRepository));
            if (options == null) throw new ArgumentNullException(nameof(options));

            this.apiRepository = apiRepository;
            this.options = options;
        }

        /// <summary>
        /// Nothing here merges the per-task dictionaries, so combining them is left to the caller.
        /// If any task throws, awaiting WhenAll rethrows and the results of the other tasks are
        /// lost.
        /// </summary>
        public async Task<Dictionary<string, ActivitySeriesNode>[]> CollectAsync(
            DateTimeOffset fromUtc,
            DateTimeOffset toUtc,
            CancellationToken cancellationToken)
        {
            // MaxParallelism is clamped to the range 1 to 8, so 0 or a negative value becomes 1
            // and 20 becomes 8. The lower bound matters because SemaphoreSlim rejects a maximum
            // count of 0.
            var maxParallelism = options.MaxParallelism;

            if (maxParallelism < 1)
            {
                maxParallelism = 1;
            }

            if (maxParallelism > 8)
            {
                maxParallelism = 8;
            }

            var tasks = BuildTasks();
            Logger.LogInfo($"Task count: {tasks.Count}");

            // The initial and maximum counts are equal, so at most maxParallelism queries run at
            // once while the remaining wrappers wait for a slot.
            var semaphore = new SemaphoreSlim(maxParallelism, maxParallelism);
            var taskList = new List<Task<Dictionary<string, ActivitySeriesNode>>>();

            // Every wrapper task is created here before any is awaited. Each lambda captures its
            // own taskDef, because a foreach variable is fresh on each pass.
            foreach (var taskDef in tasks)
            {
                taskList.Add(
                    RunTaskWithSemaphoreAsync(
                    semaphore,
                    () => CollectTaskAsync(fromUtc, toUtc, taskDef, cancellationToken)
                    )
                    );
            }

            var results = await Task.WhenAll(taskList).ConfigureAwait(false);
            return results;
        }

        /// <summary>
        /// BuildTasks yields 12 tasks when both optional types are enabled (3 types × 4 statuses)
        /// and 4 BACKUP tasks when neither is. Each definition holds exactly one type and one
        /// status.
        /// </summary>
        private List<ActivitySeriesTaskDefinition> BuildTasks()
        {
            var types = new List<string>
            {
                "BACKUP"
            };

            if (options.CollectReplication)
            {
                types.Add("REPLICATION");
            }

            if (options.CollectArchive)
            {
                types.Add("ARCHIVE");
            }

            var statuses = new List<string>
            {
               "SUCCESS",
               "PARTIAL_SUCCESS",
               "FAILURE",
               "CANCELED"
            };

            var tasks = new List<ActivitySeriesTaskDefinition>();

            foreach (var type in types)
            {
                foreach (var status in statuses)
                {
                    var logDepth = GetLogDepthForStatus(status);
                    // A depth of 0 is sent as null rather than 0, and the name reflects that, e.g.
                    // "Types=[BACKUP] Status=[FAILURE] LogDepth=null".
                    var depth = logDepth == 0 ? default(int?) : logDepth;

                    tasks.Add(
                        new ActivitySeriesTaskDefinition
                        {
                            Types = new List<string> { type },
                            Statuses = new List<string> { status },
                            LogDepth = depth,
                            Name = $"Types=[{type}] Status=[{status}] LogDepth={depth?.ToString() ?? "null"}"
                        }
                        );
                }
            }

            return tasks;
        }

        /// <summary>
        /// Returns 0 when LimitJobMessages is off or the status is blank. Otherwise SUCCESS and
        /// PARTIAL_SUCCESS (matched ignoring case) use SuccessLogLimit and every other status uses
        /// FailedLogLimit. Negative limits are clamped, so FailedLogLimit = -5 gives 0, which
        /// BuildTasks then turns into a null depth.
        /// </summary>
        private int GetLogDepthForStatus(string status)
        {
            if (!options.LimitJobMessages || string.IsNullOrWhiteSpace(status))
            {
                return 0;
            }

            if (status.Equals("SUCCESS", StringComparison.OrdinalIgnoreCase)
                || status.Equals("PARTIAL_SUCCESS", StringComparison.OrdinalIgnoreCase))
            {
                return Math.Max(0, options.SuccessLogLimit);
            }

            return Math.Max(0, options.FailedLogLimit);
        }

        /// <summary>
        /// The action is not invoked until a slot is free, so no query starts early. The finally
        /// releases the slot even when the action throws; without it, each failure would
        /// permanently shrink the available parallelism.
        /// </summary>
        private static async Task<T> RunTaskWithSemaphoreAsync<T>(SemaphoreSlim semaphoreSlim, Func<Task<T>> action)
        {
            await semaphoreSlim.WaitAsync().ConfigureAwait(false);
            try
            {
                return await action().ConfigureAwait(false);
            }
            finally
            {
                semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Pages through activitySeriesConnection by cursor, sending the previous EndCursor as
        /// $after. Paging stops on an empty or missing page, on absent PageInfo or HasNextPage
        /// false, or on a blank cursor. Keys are compared ordinally.
        /// </summary>
        private async Task<Dictionary<string, ActivitySeriesNode>> CollectTaskAsync(
            DateTimeOffset fromUtc,
            DateTimeOffset toUtc,
            ActivitySeriesTaskDefinition taskDef,
            CancellationToken cancellationToken)
        {
            var localNodes = new Dictionary<string, ActivitySeriesNode>(StringComparer.Ordinal);
            // A null cursor asks for the first page.
            var after = (string)null;

            Selrifen.ManagedAPI.Logger.LogInfo("Starting task: " + taskDef.Name);

            do
            {
                const string query = @"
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

                // Both bounds are sent as round-trip "o" strings, which keep the UTC offset. The
                // filter uses greater-than and less-than, so both ends of the window are
                // exclusive.
                var variables = new
                {
                    first = options.PageSize,
                    after = after,
                    from = fromUtc.ToString("o"),
                    to = toUtc.ToString("o"),
                    types = taskDef.Types,
                    statuses = taskDef.Statuses,
                    logDepth = taskDef.LogDepth
                };

                // The logged range counts distinct keys collected so far, not pages fetched. After
                // two pages of 100 it logs "from: 200 to 300", or less if keys repeated.
                Selrifen.ManagedAPI.Logger.LogDomInfo($"{taskDef.Name} - Querying from: {localNodes.Count} to {localNodes.Count + options.PageSize}");

                var result = await apiRepository.ExecuteAsync<ActivitySeriesDataRoot>(query, variables, cancellationToken).ConfigureAwait(false);
                // A null result, Data or connection is treated like an empty page and ends this
                // task normally instead of throwing.
                var connection = result?.Data?.ActivitySeriesConnection;

                if (connection == null || connection.Nodes == null || connection.Nodes.Count == 0)
                {
                    break;
                }

                foreach (var node in connection.Nodes)
                {
                    var key = CreateKey(node);

                    // A later node with the same key replaces the earlier one, so across pages the
                    // dictionary keeps the last node seen for each key.
                    if (localNodes.ContainsKey(key))
                    {
                        Selrifen.ManagedAPI.Logger.LogInfo("Duplicate activity series key within task '" + taskDef.Name + "': " + key + " — overwriting with latest node.");
                        localNodes[key] = node;
                    }
                    else
                    {
                        localNodes.Add(key, node);
                    }
                }

                if (connection.PageInfo == null || !connection.PageInfo.HasNextPage)
                {
                    break;
                }

                // If HasNextPage is true but EndCursor is null or blank, the loop condition below
                // ends paging rather than re-requesting the first page.
                after = connection.PageInfo.EndCursor;
            }
            while (!string.IsNullOrWhiteSpace(after));

            Selrifen.ManagedAPI.Logger.LogDomInfo($"Finished task: {taskDef.Name} - Collected: {localNodes.Count}");

            return localNodes;
        }
    }
}
