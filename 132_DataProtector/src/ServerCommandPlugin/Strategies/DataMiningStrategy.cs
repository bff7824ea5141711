/*
 * Mines every session that passes NeedProcessSession, in parallel, each inside a retry of up to
 * three attempts with a random pause between 1000 and 3000 ms. After the last failure the error is
 * logged and not rethrown, so one failing session does not stop the rest. Each attempt builds a
 * fresh command stream, DataProtectorService and DataMiningSessionStrategy, while all attempts
 * share the cache service and the context's collections.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Strategies;
using static DataProtector.Api.RestApi;
using DataProtector.BackupCollection;
using DataProtector.ServerCommandPlugin.Factories;
using DataProtector.ServerCommandPlugin.Models;
using DataProtector.ServerCommandPlugin.Services;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DataProtector.ServerCommandPlugin.Strategies
{
    internal class DataMiningStrategy
    {
        readonly int MAX_ATTEMPTS = 3;
        readonly int MIN_WAITING_TIME_MILLISECONDS = 1000;
        /// <summary>
        /// Random.Next excludes its upper bound, so pauses run from 1000 to 2999 ms.
        /// </summary>
        readonly int MAX_WAITING_TIME_MILLISECONDS = 3000;

        private SessionCacheService SessionCacheService;

        public DataMiningStrategy(SessionCacheService sessionCacheService)
        {
            this.SessionCacheService = sessionCacheService;
        }

        public void Execute(JobParameters jobParameters, CollectBackupContext collectBackupContext)
        {
            int processedSessionsCount = 0;

            var _executionStretegy = new ExecutionStrategy(jobParameters.CaptureMode);

            _executionStretegy.ForEach(
                collectBackupContext.SessionList.Where(t => BackupJobHelper.NeedProcessSession(t)),
                new ParallelOptions { MaxDegreeOfParallelism = Constants.MaxDegreeOfParallelism },
                (SessionData session) =>
                {
                    var retryStrategy = new RetryStrategy();

                    retryStrategy.Execute(() =>
                    {
                        // Built inside the retried action, so a retry gets a new command stream.
                        var commandStreamFactory = new CommandStreamFactory();

                        var dataMiningSession = new DataMiningSessionStrategy(
                            jobParameters,
                            commandStreamFactory.Factory(jobParameters),
                            new DataProtectorService(),
                            this.SessionCacheService
                        );

                        dataMiningSession.Execute(
                            session,
                            collectBackupContext.SessionsWithRestart,
                            collectBackupContext.DataListTypes,
                            collectBackupContext.AllSessionsBackupJobs,
                            collectBackupContext.MediaDevicesDict,
                            collectBackupContext.StatisticsStopwatch
                        );

                        // Added only after Execute returns, so a failed attempt adds nothing and a
                        // retried session is counted at most once.
                        Interlocked.Add(ref processedSessionsCount, dataMiningSession.ProcessedSessionsCount);
                    }, MAX_ATTEMPTS, MIN_WAITING_TIME_MILLISECONDS, MAX_WAITING_TIME_MILLISECONDS, false);
                });

            Logger.LogInfo("Processed Sessions Count: {0}", processedSessionsCount);
        }
    }
}
