/*
 * Fetches SnapCenter backup, restore, clone and protection reports as lists of DTOs. Each method
 * sends a GET through the shared SnapCenterRequestManager to a relative path under api/4.4 and
 * returns the list held by the response model. It falls back to an empty list when the model or
 * its list is null. HTTP and parse failures, apart from the manager's empty-result cases, surface
 * as SnapCenterException.
 */
using NetAppSnapCenter.Api.Dto;
using NetAppSnapCenter.Api.ResponseModels;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace NetAppSnapCenter.Api
{
    public class SnapCenterRestApiClient
    {
        public static class Const
        {
            public const string ApiVersionPath = "/4.4";
            public const string ApiBasePath = "api";
            public const string ReportBackupPath = "/report/backup";
            public const string ReportRestorePath = "/report/restore";
            public const string ReportClonePath = "/report/clone";
            public const string ReportProtectionPath = "/report/protection";
            public const string BackupsPath = "/backups";
            public const string SnapCenterDateTimeFormat = "yyyy-MM-dd";
        }

        /// <summary>
        /// Every call goes through this manager, so its BaseAddress and token decide where requests
        /// are sent and how they authenticate.
        /// </summary>
        private readonly SnapCenterRequestManager _requestManager;

        public SnapCenterRestApiClient(SnapCenterRequestManager requestManager)
        {
            _requestManager = requestManager;
        }

        public List<ReportBackupDto> GetReportBackupsList(DateTime fromDate, DateTime toDate)
        {
            var method = $"api/4.4/report/backup";
            var response = _requestManager.ExecuteGetRequest<GetReportBackupsRsp>(method, GetDateRangeParams(fromDate, toDate));
            // The blank model returned on a 404 or a no-content reply may hold a null list; the ??
            // turns that into an empty list, so callers never receive null.
            return response?.Backups ?? new List<ReportBackupDto>();
        }

        public List<ReportRestoreDto> GetReportRestoresList(DateTime fromDate, DateTime toDate)
        {
            string method = $"api/4.4/report/restore";
            var response = _requestManager.ExecuteGetRequest<GetReportRestoreRsp>(method, GetDateRangeParams(fromDate, toDate));
            return response?.Restores ?? new List<ReportRestoreDto>();

        }

        public List<ReportCloneDto> GetReportClonesList(DateTime fromDate, DateTime toDate)
        {
            string method = $"api/4.4/report/clone";
            var response = _requestManager.ExecuteGetRequest<GetReportCloneRsp>(method, GetDateRangeParams(fromDate, toDate));
            return response?.Clones ?? new List<ReportCloneDto>();
        }

        public List<ReportProtectionDto> GetReportProtectionList()
        {
            string method = $"api/4.4/report/protection";
            // An empty dictionary means no query string, so the request goes to the bare report
            // path.
            var response = _requestManager.ExecuteGetRequest<GetReportProtectionRsp>(method, new Dictionary<string, string>());
            return response?.ProtectionReports ?? new List<ReportProtectionDto>();
        }

        private Dictionary<string, string> GetDateRangeParams(DateTime FromDate, DateTime ToDate)
        {
            // Only the date part is sent and the time of day is dropped; the fixed en-US culture
            // keeps Gregorian digits and dashes whatever the thread culture is, and the manager
            // URL-encodes these values when it builds the query.
            return new Dictionary<string, string>
            {
                { "FromDate", FromDate.ToString("yyyy-MM-dd", new CultureInfo("en-US"))},
                { "ToDate", ToDate.ToString("yyyy-MM-dd", new CultureInfo("en-US"))}
            };
        }
    }
}
