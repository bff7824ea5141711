/*
 * Collects in-progress backup jobs over the REST API and submits them to the repository in one
 * batch. DoCollectBackupLog stretches the configured range up to the present and captures it
 * through the date-range strategy. It then fetches advanced and plain sessions, turns them into
 * session items and keeps those reporting in progress. Next it fetches schedules for the days
 * after the range end, pairs them with all specifications and adds one job per schedule interval.
 * Any exception is logged at debug level and rethrown.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using DataProtector.Api.Models;
using DataProtector.RestPlugin.Factories;
using DataProtector.RestPlugin.Strategies;

namespace DataProtector.RestPlugin.Collectors
{
    internal class RestJobsInProgressDataCollector
    {
        private DateTime _fromDateUtc;
        private DateTime _toDateUtc;
        private readonly Repository _repository;
        /// <summary>
        /// Number of days after the range end to look ahead for scheduled jobs; nothing in this
        /// class changes it.
        /// </summary>
        private int inProgressDaysForward = 3;

        public RestJobsInProgressDataCollector(Repository repository, DateTime fromDateUtc, DateTime toDateUtc)
        {
            _repository = repository;
            _fromDateUtc = fromDateUtc;
            _toDateUtc = toDateUtc;
        }


        public void DoCollectBackupLog(string serverName, DataProtectorRestBackupUpdateType backupUpdateType,
            RestApiProperties data)
        {
            try
            {
                // Factory is called for its effect only; its return value is not kept.
                var cacheServiceFactory = new CacheServiceFactory();
                cacheServiceFactory.Factory(data);
                
                // The end of the range is pushed up to the current UTC time, so a window that
                // closed in the past still reaches the present; the start is never moved.
                var collectionRange = new Tuple<DateTime, DateTime>(_fromDateUtc, _toDateUtc < DateTime.UtcNow ? DateTime.UtcNow : _toDateUtc);

                // A start date in the year 1970 makes the call return before any capture, fetch or
                // submission, so the repository receives nothing.
                if (collectionRange.Item1.Year == 1970)
                {
                    return;
                }
 
                var dateRangeCaptureStrategy = new DateRangeCaptureStrategy(data);
                // Captures the adjusted range under the fixed name given here before any sessions
                // are fetched.
                dateRangeCaptureStrategy.Execute(collectionRange,"DataProtectorInProgressJobs");

                var collectionStatus = new CollectionStatus();
                
                var dataProtectorService = new DataProtector.Api.Services.DataProtectorService(data);
                var timezoneInfo = dataProtectorService.GetTimeZoneInfo();
                var mapStatus = new MapStatusForSessionsStrategy(dataProtectorService);
                var mapOmni = new MapOmnidbForSessionsStrategy(dataProtectorService, data);
                var sessionItemFactory = new SessionItemFactory(dataProtectorService);


                var inProgressBackupJobFactory = new InProgressBackupJobFactory();

                var jobs = new List<InProgressBackupJob>();

                // Both session lists cover the same adjusted range.
                var sessionsAdv = dataProtectorService.GetSessionsAdv(serverName, collectionRange.Item1, collectionRange.Item2);     
                var sessions = dataProtectorService.GetSessions(serverName, collectionRange.Item1, collectionRange.Item2);

                // The factory gets empty error, flow and object lists, so items are built from the
                // two session lists and the time zone alone.
                var sessionItems = sessionItemFactory.Factory(serverName, sessionsAdv, new List<DataProtector.Api.ResponseModels.SessionError>(), sessions, new List<DataProtector.Api.ResponseModels.SessionFlow>(), new List<DataProtector.Api.ResponseModels.SessionObject>(), timezoneInfo);
                // An empty result is only logged; scheduled jobs are still collected and
                // submitted.
                if (sessionItems.Count == 0)
                {
                    Logger.LogDomInfo($"No sessions between {collectionRange.Item1.ToLongDateString()} until {collectionRange.Item2.ToShortTimeString()}");

                }

                // Only sessions whose IsInProgress returns true become jobs; the rest are dropped.
                for (int i = 0; i < sessionItems.Count; i++)
                {
                    var session = sessionItems[i];
                    if (session.IsInProgress())
                    {
                        var inProgres = inProgressBackupJobFactory.Factory(session);
                        jobs.Add(inProgres);
                    }
                }
                // With the default look-ahead of 3 this is 4 days, and a look-ahead of 0 still
                // gives 1 day; a range end at time T yields schedules from T to T plus 4 days.
                var numberOfDays = inProgressDaysForward == 0 ? 1 : inProgressDaysForward + 1;
                var timeIntervalSchedules = dataProtectorService.GetAllSchedulesByTimeInterval(serverName,
                    collectionRange.Item2, collectionRange.Item2.AddDays(numberOfDays));
                // All specifications are fetched, whatever the interval, and the mapping strategy
                // pairs them with the schedules.
                var specifications = dataProtectorService.GetAllSpecifications(serverName);

               var mapScheduleItemFactory = new MapScheduleItemStrategy();
                var specs = mapScheduleItemFactory.Map(timeIntervalSchedules, specifications);
                foreach (var spec in specs)
                {
                    foreach (var sf in spec.TimeIntervalSchedule.Schedules)
                    {
                        // The occurrence number restarts at 1 for each schedule and rises by one
                        // per interval, so three intervals give jobs numbered 1, 2 and 3.
                        var occurence = 1;
                        foreach (var si in sf.ScheduleInterval)
                        {
                            var inProgres = inProgressBackupJobFactory.Factory(spec, sf, si, occurence++);
                            jobs.Add(inProgres);
                        }
                    }
                }

                // Session jobs come first in the list, then scheduled ones, and all go to the
                // repository in one call.
                _repository.SubmitInProgressBackupJobs(jobs);
            }
            catch (Exception e)
            {
                // The full original stack trace is written here before the rethrow, because throw
                // e resets the trace to this method.
                Logger.LogDebug(e + " " + e.StackTrace.ToString());
                throw e;
            }
        }
    }
}
