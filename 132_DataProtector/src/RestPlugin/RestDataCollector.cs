/*
 * Runs one backup-log collection pass for a cell manager in two phases that share a single cache
 * service. The constructor builds the services and strategies once and hands the same cache, job
 * and API services to each. DoCollectBackupLog records the requested range, converts it to UTC
 * with the user's zone, then runs the date-range collection and afterwards the recheck of
 * unfinished target items. Each phase calls Init on the cache from the capture path, persists it
 * on success and disposes it in a finally block.
 */
using Selrifen.ManagedAPI;
using DataProtector.Api.Models;
using DataProtector.Api.Services;
using DataProtector.RestPlugin.Factories;
using DataProtector.RestPlugin.Services;
using DataProtector.RestPlugin.Strategies;
using System;

namespace DataProtector.RestPlugin
{
    public class RestDataCollector
    {
        readonly RecheckUnfinishedTargetItemsStrategy _recheckUnfinishedTargetItemsStrategy;
        readonly DataProtector.RestPlugin.Services.ICacheService _sessionCacheService;
        readonly DataProtectorService _dataProtectorService;
        readonly DateRangeCollectionStrategy _dateRangeCollectionStrategy;
        readonly BackupJobsService _backupJobsService;
        readonly DateRangeWithDeltaFactory _dateRangeStrategy;
        readonly SessionItemsFactory _sessionItemsFactory;
        readonly UserDateRangeFactory _userDateRangeFactory;

        readonly RestApiProperties _restApiProperties;

        /// <summary>
        /// Build order matters: the cache and services must exist before SessionItemsFactory, which
        /// the date-range strategy needs, which the recheck strategy needs in turn.
        /// </summary>
        public RestDataCollector(Repository repository, RestApiProperties restApiProperties)
        {
            this._restApiProperties = restApiProperties;
            _userDateRangeFactory = new UserDateRangeFactory();
            _sessionCacheService = new CacheServiceFactory().Factory(restApiProperties);
            _backupJobsService = new BackupJobsService(repository);
            _dataProtectorService = new DataProtectorService(restApiProperties);
            _sessionItemsFactory = new SessionItemsFactory(_backupJobsService, _dataProtectorService, _sessionCacheService, restApiProperties);
            _dateRangeCollectionStrategy = new DateRangeCollectionStrategy(_sessionItemsFactory, _backupJobsService, _sessionCacheService);
            _recheckUnfinishedTargetItemsStrategy = new RecheckUnfinishedTargetItemsStrategy(_sessionCacheService, _dateRangeCollectionStrategy);
            _dateRangeStrategy = new DateRangeWithDeltaFactory();
        }

        public void DoCollectBackupLog(string cellManagerName, Tuple<DateTime, DateTime> dateRange, TimeZoneInfo userTimeZoneInfo)
        {
            // Returns before any capture, API call or cache work happens.
            if (dateRange.Item1.Year == 1970) // Do not collect
            {
                return;
            }

            var dateRangeCaptureStrategy = new DateRangeCaptureStrategy(_restApiProperties);
            // Runs with the range as passed in, before any time zone conversion.
            dateRangeCaptureStrategy.Execute(dateRange, name: "DataProtectorCollectJobs");

            // Two zones are in play: the one DataProtectorService reports and the caller's
            // userTimeZoneInfo; both are passed on to the factories and strategies.
            var timeZoneInfo = _dataProtectorService.GetTimeZoneInfo();
            var userUtcDateRange = _userDateRangeFactory.FactoryUtc(dateRange, userTimeZoneInfo);

            Logger.LogDebug("Running DateRangeCollectionStrategy...");
            try
            {
                // Init must come before Execute; if Execute throws, Persist is skipped but Dispose
                // still runs, and the exception leaves the method, so the recheck phase does not
                // run.
                _sessionCacheService.Init(_restApiProperties.CapturePath);

                var dateRangeDeltaLoadFactory = _dateRangeStrategy.Factory(userUtcDateRange, userTimeZoneInfo, timeZoneInfo);

                _dateRangeCollectionStrategy.Execute(cellManagerName, dateRangeDeltaLoadFactory, timeZoneInfo, userTimeZoneInfo, userUtcDateRange, null);

                _sessionCacheService.Persist();
            }
            finally
            {
                _sessionCacheService.Dispose();
            }
            Logger.LogDebug("Finished DateRangeCollectionStrategy");

            Logger.LogDebug("Running RecheckUnfinishedTargetItemsStrategy...");

            try
            {
                // The same cache object is opened again after the Dispose above; this phase takes
                // no date range.
                _sessionCacheService.Init(_restApiProperties.CapturePath);

                _recheckUnfinishedTargetItemsStrategy.Execute(cellManagerName, timeZoneInfo, userTimeZoneInfo);

                _sessionCacheService.Persist();
            }
            finally
            {
                _sessionCacheService.Dispose();
            }
            Logger.LogDebug("Finished RecheckUnfinishedTargetItemsStrategy");
        }
    }
}
