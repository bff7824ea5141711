/*
 * Collects backup jobs for a date range in two phases. The first phase loads jobs and pools and
 * pairs each finished job with its pool, resolving the pool through parent jobs where needed. It
 * turns these pairs into backup jobs, records incomplete and complete jobs in the job cache, and
 * submits the jobs to the repository. The second phase re-checks the unfinished jobs held in the
 * cache. Each phase opens the cache with Init and disposes it in a finally block. An error in the
 * first phase is rethrown, so the second phase does not run; an error in the second phase is only
 * logged.
 */
using System;
using Selrifen.ManagedAPI;
using Networker.RestApi.Api;
using Networker.RestApi.Factories;
using Networker.RestApi.Models;
using Networker.RestApi.Services;
using Networker.RestApi.Strategies;

namespace Networker.RestApi.Collectors
{
    internal class RestBackupLogCollector
    {
        private readonly Repository _repository;
        private readonly RestApiProperties _restApiProperties;
        /// <summary>
        /// Created once in the constructor and shared with the recheck strategy, so both phases
        /// work on the same cache instance.
        /// </summary>
        private ICacheService _jobCacheService;
        private RecheckUnfinishedJobsStrategy _recheckUnfinishedJobsStrategy;
        private NetworkerService networkerServices;

        public RestBackupLogCollector(Repository repository, RestApiProperties restApiProperties)
        {
            _repository = repository;
            _restApiProperties = restApiProperties;

            var jobCacheFactory = new CacheServiceFactory();
            _jobCacheService = jobCacheFactory.Factory(restApiProperties);

            var api = new NetworkerApi(_restApiProperties);
            networkerServices = new NetworkerService(api);

            _recheckUnfinishedJobsStrategy = new RecheckUnfinishedJobsStrategy(networkerServices, _jobCacheService, repository);
        }

        public void Collect(Tuple<DateTime, DateTime> dateRange, TimeZoneInfo userTimeZoneInfo)
        {
            Logger.LogDomInfo("Running Collect Backup Job...");

            try
            {
                // Must run before the factories and strategies below, because they read from or
                // write to this cache.
                _jobCacheService.Init(_restApiProperties.CapturePath);

                var jobItemfactory = new JobItemFactory(networkerServices);
                var jobContextFactory = new JobContextFactory(networkerServices);
                var context = jobContextFactory.FactoryAll(dateRange.Item1, dateRange.Item2);
                // Only the finished jobs (filtered by end time) become job items. The jobs grouped
                // by unfinished state stay in the context and are handled by
                // StoreIncompleteJobsStrategy.
                var jobItems = jobItemfactory.FactoryAll(context, context.FinishedJobs);

                var backupJobFactory = new BackupJobFactory(_jobCacheService);
                var backupJobs = backupJobFactory.FactoryAll(jobItems, userTimeZoneInfo);

                var storeIncompleteJobs = new StoreIncompleteJobsStrategy(_jobCacheService);
                storeIncompleteJobs.Persist(context);

                var backupEventFactory = new BackupEventFactory(new ErrorBackupEventFactory());
                var backupEvents = backupEventFactory.FactoryAll(jobItems, userTimeZoneInfo);

                var storeCompleteJobs = new StoreCompleteJobsStrategy(_jobCacheService);
                storeCompleteJobs.Persist(jobItems);

                _repository.SubmitBackupJobs(backupJobs);
                // Runs only after the submit succeeds; an exception in any earlier step skips both
                // calls.
                _repository.SetComputedLatestCompletionDate(dateRange.Item1, dateRange.Item2);

                // Writes the cache only when every step above succeeded. On an exception the cache
                // is disposed without being persisted.
                _jobCacheService.Persist();
            }
            catch (Exception ex)
            {
                Logger.LogDomError("Collect Backup Job Error: " + ex.ToString());
                Logger.LogError("Collect Backup Job Error: " + ex.ToString() + " " + ex.StackTrace.ToString());
                throw ex;
            }
            finally
            {
                // Runs on both success and failure, which is why the second phase calls Init again
                // before using the cache.
                _jobCacheService.Dispose();
            }

            Logger.LogDomInfo("Finished Collect Backup Job");

            Logger.LogDomInfo("Running RecheckUnfinishedTargetItemsStrategy...");
            try
            {
                _jobCacheService.Init(_restApiProperties.CapturePath);
                // Uses the cache that was just reopened. Its failures are logged as a warning and
                // swallowed, so Collect still completes.
                _recheckUnfinishedJobsStrategy.Execute(userTimeZoneInfo);

                _jobCacheService.Persist();
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn("RecheckUnfinishedTargetItemsStrategy Error: " + ex.ToString());
                Logger.LogError("RecheckUnfinishedTargetItemsStrategy Error: " + ex.ToString() + " " + ex.StackTrace.ToString());
            }
            finally
            {
                _jobCacheService.Dispose();
            }

            Logger.LogDomInfo("Finished RecheckUnfinishedTargetItemsStrategy");
        }
    }
}
