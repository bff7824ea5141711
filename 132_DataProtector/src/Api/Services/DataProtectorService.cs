/*
 * Wraps DataProtectorApi in calls that return lists of sessions, session flows, errors, objects
 * and statuses, schedules, specifications, clients, jobs, media, pools, devices and volume
 * expirations. Most methods call Authenticate first. They then either make one request or page
 * through results: each page asks for an index window of fixed size, its items are appended, and
 * paging stops at the first page shorter than that size. Most methods turn a null list into an
 * empty one. Depending on the method, page size is the constant 45 or the value parsed from
 * RestApiProperties.PageSize. GetSessionOmnidb instead runs a server command with retries and
 * builds its result through SessionOmnidbFactory.
 */
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using DataProtector.Api.Models;
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Factories;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Models.ApiResponse;
using DataProtector.RestPlugin.Utils;
using System;
using System.Collections.Generic;
using System.Threading;
using Client = DataProtector.Api.ResponseModels.Client;
using SessionStatus = DataProtector.Api.ResponseModels.SessionStatus;

namespace DataProtector.Api.Services
{
    internal class DataProtectorService
    {
        /// <summary>
        /// Page size for session, flow, error and schedule-overview paging, and the fallback when
        /// RestApiProperties.PageSize is empty.
        /// </summary>
        private const int PageSizeDefault = 45;

        private DataProtectorApi DataProtectorApi;

        /// <summary>
        /// Configured page size, used by specification, media, pool, extended media and volume
        /// expiration paging.
        /// </summary>
        private int PageSize;
        public DataProtectorService(RestApiProperties apiCredentials)
        {
            DataProtectorApi = new DataProtectorApi(apiCredentials);
            // A null or empty PageSize gives 45; any other text goes through int.Parse, which
            // throws on non-numeric text such as "abc" or on values beyond int range.
            this.PageSize = string.IsNullOrEmpty(apiCredentials.PageSize) ? PageSizeDefault : int.Parse(apiCredentials.PageSize);
        }

        /// <summary>
        /// Authenticates on the underlying API; most listing methods also authenticate on their own
        /// before requesting data.
        /// </summary>
        public void Autenticate()
        {
            DataProtectorApi.Authenticate();
        }
        /// <summary>
        /// Pages through advanced sessions in windows of 45. If the first page holds 45 items and
        /// the next holds 10, it requests (1, 46) and then (46, 91), collects 55 items, and stops
        /// because 10 &lt; 45.
        /// </summary>
        public List<SessionAdv> GetSessionsAdv(string cellManagerName, DateTime startDate, DateTime endDate)
        {
            const int pageSizeDefault = PageSizeDefault;
            DataProtectorApi.Authenticate();
            int startIndex = 1;
            int pageSize = pageSizeDefault;
            var response = new List<SessionAdv>();
            var listTempSessions = new List<SessionAdv>();

            do
            {
                listTempSessions.Clear();
                var sessionResponse = DataProtectorApi.GetSessionsAdv(cellManagerName, startDate, endDate, startIndex, startIndex + pageSize);
                startIndex += pageSize;
                // A null page counts as empty, which also ends the loop because 0 is below the
                // page size.
                listTempSessions = sessionResponse.Sessions ?? new List<SessionAdv>();
                response.AddRange(listTempSessions);
            } while (listTempSessions.Count >= pageSize);

            // Items with a null SessionStarted are placed before the others.
            response.Sort((s1, s2) => Nullable.Compare(s1.SessionStarted, s2.SessionStarted));

            return response;
        }

        internal List<ScheduleSpecification> GetScheduleSpecifications()
        {
            return DataProtectorApi.GetScheduleSpecifications().Specifications;
        }

        /// <summary>
        /// Asks the server for its time zone id through GetTimezone and resolves it with
        /// OlsoTimeZone.FindById; no Authenticate call comes first.
        /// </summary>
        internal TimeZoneInfo GetTimeZoneInfo()
        {
           return DataProtector.RestPlugin.Utils.OlsoTimeZone.FindById(this.GetTimezone());
        }

        /// <summary>
        /// Same paging as GetSessionsAdv, using the 45-item constant and not the configured
        /// PageSize.
        /// </summary>
        public List<Session> GetSessions(string cellManagerName, DateTime startDate, DateTime endDate)
        {
            const int pageSizeDefault = PageSizeDefault;
            DataProtectorApi.Authenticate();
            int startIndex = 1;
            int pageSize = pageSizeDefault;
            var response = new List<Session>();
            var listTempSessions = new List<Session>();

            do
            {
                listTempSessions.Clear();
                var sessionResponse = DataProtectorApi.GetSessions(cellManagerName, startDate, endDate, startIndex, startIndex + pageSize);
                startIndex += pageSize;
                listTempSessions = sessionResponse.Sessions ?? new List<Session>();
                response.AddRange(listTempSessions);
            } while (listTempSessions.Count >= pageSize);

            // Nullable.Compare places sessions without a StartTime first; List.Sort is not stable,
            // so sessions with equal times may change order.
            response.Sort((s1, s2) => Nullable.Compare(s1.StartTime, s2.StartTime));

            return response;
        }

        public List<SessionFlow> GetSessionsFlows(string cellManagerName, DateTime startDate, DateTime endDate)
        {
            const int pageSizeDefault = PageSizeDefault;
            DataProtectorApi.Authenticate();
            int startIndex = 1;
            // The initial capacity of 45 only presizes the list; it does not cap the result.
            var response = new List<SessionFlow>(PageSizeDefault);
            var listTempSessions = new List<SessionFlow>();

            do
            {
                listTempSessions.Clear();
                var flowResponse = DataProtectorApi.GetSessionFlow(cellManagerName, startDate, endDate, startIndex, startIndex + pageSizeDefault);
                startIndex += pageSizeDefault;
                listTempSessions = flowResponse.SessionFlows ?? new List<SessionFlow>();
                response.AddRange(listTempSessions);
            } while (listTempSessions.Count >= pageSizeDefault);

            // Sorts by EndTime; items with a null EndTime are placed first.
            response.Sort((s1, s2) => Nullable.Compare(s1.EndTime, s2.EndTime));

            return response;
        }

        /// <summary>
        /// Same paging as GetSessionsFlows; errors with a null StartTime are placed first.
        /// </summary>
        public List<SessionError> GetSessionsErrors(string cellManagerName, DateTime startDate, DateTime endDate)
        {
            const int pageSizeDefault = PageSizeDefault;
            DataProtectorApi.Authenticate();
            int startIndex = 1;
            var response = new List<SessionError>(PageSizeDefault);
            var listTempSessions = new List<SessionError>();

            do
            {
                listTempSessions.Clear();
                var errorsResponse = DataProtectorApi.GetSessionsErrors(cellManagerName, startDate, endDate, startIndex, startIndex + pageSizeDefault);
                startIndex += pageSizeDefault;
                listTempSessions = errorsResponse.SessionErrors ?? new List<SessionError>();
                response.AddRange(listTempSessions);
            } while (listTempSessions.Count >= pageSizeDefault);

            response.Sort((s1, s2) => Nullable.Compare(s1.StartTime, s2.StartTime));

            return response;
        }

        /// <summary>
        /// One request with no paging: whatever the API returns for the date range is the whole
        /// result.
        /// </summary>
        public List<SessionObject> GetSessionsObjects(string cellManagerName, DateTime startDate, DateTime endDate)
        {
            DataProtectorApi.Authenticate();
            var objectsResponse = DataProtectorApi.GetSessionsObjects(cellManagerName, startDate, endDate);
            return objectsResponse.SessionObjects ?? new List<SessionObject>();
        }

        /// <summary>
        /// The caller picks the index window, and no further pages are requested.
        /// </summary>
        public List<SessionStatus> GetSessionsStatus(string cellManagerName, int initialIndex, int endIndex)
        {
            DataProtectorApi.Authenticate();
            var sessionStatusResponse = DataProtectorApi.GetSessionsStatus(cellManagerName, initialIndex, endIndex);
            var list = sessionStatusResponse.SessionsStatus;
            return list == null ? new List<SessionStatus>() : list;
        }

        /// <summary>
        /// Reads the SessionsStatus property of the specific-schedule response, typed as
        /// SessionSpecificSchedule, and returns an empty list when it is null.
        /// </summary>
        public List<SessionSpecificSchedule> GetSessionsSpecificSchedules(string cellManagerName)
        {
            DataProtectorApi.Authenticate();
            var sessionStatusResponse = DataProtectorApi.GetSessionSpecificScheduleResponse(cellManagerName);
            var list = sessionStatusResponse.SessionsStatus;
            return list == null ? new List<SessionSpecificSchedule>() : list;
        }

        /// <summary>
        /// Walks backwards from endDate one day at a time, querying each window from the day before
        /// to the current day in UTC with disabled left null, and appends results newest day first.
        /// The loop runs while currDate is after startDate, so an endDate 2.5 days after startDate
        /// makes three requests, the last starting half a day before startDate. It does not call
        /// Authenticate.
        /// </summary>
        public List<TimeIntervalSchedule> GetAllSchedulesByTimeIntervalByDay(string cellManagerName, DateTime startDate, DateTime endDate)
        {
            var currDate = endDate;
            var timeIntervalSchedules = new List<TimeIntervalSchedule>();
            while (currDate > startDate)
            {
                var prevDate = currDate.AddDays(-1);
                var timeIntervalScheduleResponse = DataProtectorApi.GetSchedulesByTimeInterval(cellManagerName: cellManagerName, fromDate: prevDate.ToUniversalTime(), toDate: currDate.ToUniversalTime(), disabled: null);
                if (timeIntervalScheduleResponse != null && timeIntervalScheduleResponse.TimeIntervals?.Count > 0)
                {
                    timeIntervalSchedules.AddRange(timeIntervalScheduleResponse.TimeIntervals);
                }
                currDate = prevDate;
            }
            return timeIntervalSchedules;
        }

        /// <summary>
        /// One request for the whole range with disabled set to false; unlike the by-day variant,
        /// the dates are passed as given and not converted to UTC, and a null response also yields
        /// an empty list.
        /// </summary>
        public List<TimeIntervalSchedule> GetAllSchedulesByTimeInterval(string cellManagerName, DateTime startDate, DateTime endDate)
        {
            DataProtectorApi.Authenticate();
            var timeIntervalScheduleResponse = DataProtectorApi.GetSchedulesByTimeInterval(cellManagerName: cellManagerName, fromDate: startDate, toDate: endDate, disabled: false);
            var list = timeIntervalScheduleResponse?.TimeIntervals;
            return list == null ? new List<TimeIntervalSchedule>() : list;
        }

        /// <summary>
        /// Pages with the configured PageSize and not 45; with PageSize 100 the windows are (1,
        /// 101), (101, 201) and so on, until a page holds fewer than 100.
        /// </summary>
        public List<Specification> GetAllSpecifications(string cellManagerName)
        {
            DataProtectorApi.Authenticate();
            int startIndex = 1;
            int pageSize = PageSize;
            var response = new List<Specification>();
            var listTempSpecifications = new List<Specification>();

            do
            {
                listTempSpecifications.Clear();
                var specificationResponse = DataProtectorApi.GetListOfSpecifications(cellManagerName, startIndex, startIndex + pageSize);
                startIndex += pageSize;
                listTempSpecifications = specificationResponse.Specifications ?? new List<Specification>();
                response.AddRange(listTempSpecifications);
            } while (listTempSpecifications.Count >= pageSize);

            return response;
        }

        public string GetTimezone()
        {
            var timeInfo = DataProtectorApi.GetTimezone();
            return timeInfo.Timezone;
        }

        /// <summary>
        /// Runs the omnidb command for one session with the -detail option and hands its output to
        /// SessionOmnidbFactory together with timeZoneInfo. It makes up to three attempts. An
        /// exception or a response that is not completed is logged, then the method sleeps five
        /// seconds, including after the third attempt. After three failures it logs a warning and
        /// returns an empty list.
        /// </summary>
        public List<SessionOmnidb> GetSessionOmnidb(string sessionId, TimeZoneInfo timeZoneInfo)
        {
            const int maxAttempts = 3;
            for (int attempt = 1; attempt <= maxAttempts; attempt++)
            {
                // Declared inside the loop so each retry log reports only that attempt's status,
                // or "(response null)" when the call threw before assigning it.
                CommandResponse response = null;
                try
                {
                    var commandRequest = new CommandRequest
                    {
                        Name = "omnidb",
                        Options = "-session " + sessionId + " -detail",
                        Wait = "140000"
                    };

                    response = DataProtectorApi.ExecuteCommand(commandRequest);

                    // Only a completed response is parsed; any other status falls through to the
                    // retry log and sleep.
                    if (response.IsCompleted())
                    {
                        return new SessionOmnidbFactory().FactoryList(response.CommandResult.Output, timeZoneInfo);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogVerbose($"During attempt of command execution: {attempt} - Error ignored: {e}");
                }

                Logger.LogVerbose($"Retry: {attempt} For session {sessionId} the server command did not run: {response?.Status() ?? "(response null)"}");
                Thread.Sleep(TimeSpan.FromSeconds(5));
            }

           Logger.LogDomWarn("Error during GetSessionOmnidb - for session: " + sessionId);

            return new List<SessionOmnidb>();
        }

        /// <summary>
        /// Single unpaged request; a null Clients list becomes an empty one.
        /// </summary>
        public List<Client> GetClients()
        {
            DataProtectorApi.Authenticate();
            var response = DataProtectorApi.GetClients();
            return response.Clients == null ? new List<Client>() : response.Clients;
        }

        /// <summary>
        /// Pages with the constant 45, not the configured PageSize.
        /// </summary>
        public List<ScheduleOverview> GetScheduleOverview(string cellManagerName)
        {
            DataProtectorApi.Authenticate();
            int startIndex = 1;
            int pageSize = PageSizeDefault;
            var response = new List<ScheduleOverview>();
            var listTemp = new List<ScheduleOverview>();

            do
            {
                listTemp.Clear();
                var result = DataProtectorApi.GetScheduleOverview(cellManagerName, startIndex, startIndex + pageSize);
                startIndex += pageSize;
                listTemp = result.Data ?? new List<ScheduleOverview>();
                response.AddRange(listTemp);
            } while (listTemp.Count >= pageSize);

            return response;
        }

        /// <summary>
        /// No Authenticate call; a null response or a null Applications list yields an empty list.
        /// </summary>
        public List<DataProtector.RestPlugin.Models.ApiResponse.Application> GetApplications()
        {
            var response = DataProtectorApi.GetApplicationSpecification();
            return response?.Applications ?? new List<DataProtector.RestPlugin.Models.ApiResponse.Application>();
        }

        /// <summary>
        /// Authenticates once, then makes one request per job type in the order given and
        /// concatenates the jobs. A type with a null or empty reply adds nothing, and jobs that
        /// appear under several types are kept each time.
        /// </summary>
        public List<Job> GetJobsFromTypes(IEnumerable<string> jobTypes)
        {
            DataProtectorApi.Authenticate();
            var response = new List<Job>();
            foreach (var jobType in jobTypes)
            {
                var restResponse = DataProtectorApi.GetJobsFromType(jobType);
                if (restResponse?.Jobs?.Count > 0)
                {
                    response.AddRange(restResponse.Jobs);
                }
            }
            return response;
        }

        /// <summary>
        /// Pages media with the configured PageSize; an empty first page returns an empty list
        /// after one request.
        /// </summary>
        internal List<Media> GetMedias(string cellManagerName)
        {
            DataProtectorApi.Authenticate();
            int startIndex = 1;
            int pageSize = this.PageSize;
            var response = new List<Media>();
            var listTemp = new List<Media>();

            do
            {
                listTemp.Clear();
                var result = DataProtectorApi.GetMediaList(cellManagerName, startIndex, startIndex + pageSize);
                startIndex += pageSize;
                listTemp = result.Data ?? new List<Media>();
                response.AddRange(listTemp);
            } while (listTemp.Count >= pageSize);

            return response;
        }

        /// <summary>
        /// Unpaged and without Authenticate; a null reply, a null Data or an empty list each give a
        /// new empty list.
        /// </summary>
        internal List<Device> GetDevices()
        {
            var deviceResponse = DataProtectorApi.GetIdbLibrary();
            return deviceResponse?.Data?.Count > 0 ? deviceResponse.Data : new List<Device>();
        }

        /// <summary>
        /// Same paging as GetMedias, using the configured PageSize.
        /// </summary>
        internal List<Pool> GetPools(string cellManagerName)
        {
            DataProtectorApi.Authenticate();
            int startIndex = 1;
            int pageSize = this.PageSize;
            var response = new List<Pool>();
            var listTemp = new List<Pool>();

            do
            {
                listTemp.Clear();
                var result = DataProtectorApi.GetMediaPoolList(cellManagerName, startIndex, startIndex + pageSize);
                startIndex += pageSize;
                listTemp = result.Data ?? new List<Pool>();
                response.AddRange(listTemp);
            } while (listTemp.Count >= pageSize);

            return response;
        }       

        /// <summary>
        /// Fixes the window to the 90 days ending at snapshotDate, so a snapshot at noon covers
        /// noon 90 days earlier up to that noon, then pages it with the configured PageSize.
        /// </summary>
        internal List<ExtendedMedia> GetExtendedMediaListFromLast90days(DateTime snapshotDate, string cellManagerName)
        {
            DataProtectorApi.Authenticate();
            var startDate = snapshotDate.AddDays(-90);
            var end = snapshotDate;
            int startIndex = 1;
            int pageSize = PageSize;
            var response = new List<ExtendedMedia>();
            var listTemp = new List<ExtendedMedia>();

            do
            {
                listTemp.Clear();
                var result = DataProtectorApi.GetExtendedMediaList(cellManagerName, startDate, end, startIndex, startIndex + pageSize);
                startIndex += pageSize;
                listTemp = result.Data ?? new List<ExtendedMedia>();
                response.AddRange(listTemp);
            } while (listTemp.Count >= pageSize);

            return response;
        }
        /// <summary>
        /// Pages the expiration summary with the configured PageSize; unlike the date-bound
        /// queries, no date range is sent.
        /// </summary>
        internal List<VolumeExpiration> GetVolumeExpirations(string cellManagerName)
        {
            DataProtectorApi.Authenticate();
            int startIndex = 1;
            int pageSize = this.PageSize;
            var response = new List<VolumeExpiration>();
            var listTemp = new List<VolumeExpiration>();

            do
            {
                listTemp.Clear();
                var result = DataProtectorApi.GetMediaExpirationSummary(cellManagerName, startIndex, startIndex + pageSize);
                startIndex += pageSize;
                listTemp = result.Data ?? new List<VolumeExpiration>();
                response.AddRange(listTemp);
            } while (listTemp.Count >= pageSize);

            return response;
        }
    }
}
