/*
 * Wraps a set of HTTP endpoints for cell-manager reporting, scheduling, configuration and a
 * command bridge as typed methods on a RestApi subclass. Authenticate posts a password-grant form
 * and records the token response and its expiry time in the inherited fields _apiAccessTokenRsp
 * and _tokenExpiresOn. On success it adds a Bearer Authorization default header for later
 * requests. Each remaining method builds a query-string dictionary from its arguments and passes
 * it with a relative path to the inherited ExecuteGetRequest or ExecutePostRawRequest, which
 * deserializes the reply into the named response model. Date arguments go through
 * DataProtectorFormatter before being sent.
 */
using Selrifen.ManagedAPI;
using DataProtector.Api.Models;
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin;
using DataProtector.RestPlugin.Api;
using DataProtector.RestPlugin.Models.ApiResponse;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace DataProtector.Api {
	public class DataProtectorApi : RestApi {
		/// <summary>
		/// Credentials are handed to the base class, which exposes them to this class as
		/// _apiCredentials.
		/// </summary>
		public DataProtectorApi(RestApiProperties apiCredentials) : base(apiCredentials) { }

		/// <summary>
		/// Returns true without any network call in playback mode or while IsAuthenticated already
		/// holds; otherwise requests a new token.
		/// </summary>
		public override bool Authenticate() {
			// The null-conditional with ?? false makes missing credentials count as not playback,
			// so they fall through to the normal path.
			if (_apiCredentials?.IsPlayback() ?? false) return true;
			if (IsAuthenticated()) { return true; }
			// An anonymous object holding the password-grant fields; it is posted form-encoded,
			// and each property name becomes a field name.
			dynamic form = new {
				grant_type = "password",
				client_id = _apiCredentials.ClientId,
				username = _apiCredentials.Username,
				scope = "string",
				password = _apiCredentials.Password
			};

			// The token request goes to a separate base address rather than the configured one,
			// passes false as the third argument, and disables capture.
			_apiAccessTokenRsp = ExecutePostFormEncondeRequest<GetAuthTokenRsp>(
				"auth/realms/DataProtector/protocol/openid-connect/token",
				form,
				false,
				customBaseAddress: new Uri("https://login.microsoftonline.com/"),
				executeCapture: false
			);

			// Expiry is computed from the current UTC time, e.g. an ExpiresIn of 300 sets
			// _tokenExpiresOn five minutes from now; it is set before IsAuthenticated is checked
			// again.
			_tokenExpiresOn = DateTime.UtcNow.AddSeconds(_apiAccessTokenRsp.ExpiresIn);

			bool authenticated = IsAuthenticated();
			if (authenticated) {
				// Stored as a default header, so every later request from this instance carries
				// the token without passing it explicitly.
				AddDefaultHeader("Authorization", "Bearer " + _apiAccessTokenRsp.AccessToken);	
				Logger.LogDomInfo($"Authentication complete {Environment.NewLine}");
			} else {
				// A failed authentication is logged and reported through the return value rather
				// than an exception.
				Logger.LogDomWarn($"Authenticate method returned false {Environment.NewLine}");
			}
			return authenticated;
		}

		/// <summary>
		/// startIndex and endIndex are sent as-is, letting callers page through results by moving
		/// the window.
		/// </summary>
		public GetSessionAdvResponse GetSessionsAdv(string cellManagerName, DateTime fromDate, DateTime toDate, int startIndex, int endIndex) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "fromDate", DataProtectorFormatter.formatDate(fromDate) },
				{ "toDate", DataProtectorFormatter.formatDate(toDate) },
				{ "startIndex", startIndex.ToString() },
				{ "endIndex", endIndex.ToString() }
			};
			// Returns whatever the base request method produces; errors from it propagate to the
			// caller.
			return ExecuteGetRequest<GetSessionAdvResponse>(
				"dp-reporting-gui/restws/reporting/adv-list-of-sessions",
				queryParameters
			);
		}

		/// <summary>
		/// Differs from GetSessionsAdv by the fixed aggregationBy=Daily parameter and the endpoint
		/// path.
		/// </summary>
		public GetSessionResponse GetSessions(string cellManagerName, DateTime fromDate, DateTime toDate, int startIndex, int endIndex) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "fromDate", DataProtectorFormatter.formatDate(fromDate) },
				{ "toDate", DataProtectorFormatter.formatDate(toDate) },
				{ "aggregationBy", "Daily" },
				{ "startIndex", startIndex.ToString() },
				{ "endIndex", endIndex.ToString() }
			};
			return ExecuteGetRequest<GetSessionResponse>(
				"dp-reporting-gui/restws/reporting/list-of-sessions",
				queryParameters
			);
		}

		/// <summary>
		/// Takes no paging indexes, so the whole date range is requested in one call.
		/// </summary>
		public GetSessionObjectsResponse GetSessionsObjects(string cellManagerName, DateTime fromDate, DateTime toDate) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "fromDate", DataProtectorFormatter.formatDate(fromDate) },
				{ "toDate", DataProtectorFormatter.formatDate(toDate) }
			};

			return ExecuteGetRequest<GetSessionObjectsResponse>(
				"dp-reporting-gui/restws/reporting/v1/objects-latest-backup",
				queryParameters
			);
		}

		/// <summary>
		/// Unlike every other method in this class, this one catches request failures.
		/// </summary>
		public GetSessionErrorsResponse GetSessionsErrors(string cellManagerName, DateTime fromDate, DateTime toDate, int startIndex, int endIndex) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "fromDate", DataProtectorFormatter.formatDate(fromDate) },
				{ "toDate", DataProtectorFormatter.formatDate(toDate) },
				{ "startIndex", startIndex.ToString() },
				{ "endIndex" , endIndex.ToString() },
			};

			try {
				return ExecuteGetRequest<GetSessionErrorsResponse>(
					"dp-reporting-gui/restws/reporting/v1/session-errors",
					queryParameters
				);
			} catch (Exception e) {
				// The warning repeats every query parameter, with dates in their formatted form,
				// so a failing call can be reproduced from the log.
				Logger.LogDomWarn($"REST API: \"dp-reporting-gui/restws/reporting/v1/session-errors\" failed. Paramenters: cellManagerName = {cellManagerName} | " +
					$"fromDate = {DataProtectorFormatter.formatDate(fromDate)} | toDate = {DataProtectorFormatter.formatDate(toDate)} | startIndex = {startIndex} | " +
					$"endIndex = {endIndex} | Error: {e}");
				// On any exception the caller receives an empty response object instead of an
				// exception, so it cannot tell a failure from a reply with no errors.
				return new GetSessionErrorsResponse();
			}
		}

		/// <summary>
		/// i and j are sent as startIndex and endIndex.
		/// </summary>
		public GetSessionsStatusResponse GetSessionsStatus(string cellManagerName, int i, int j) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "startIndex", i.ToString() },
				{ "endIndex", j.ToString() }
			};
			return ExecuteGetRequest<GetSessionsStatusResponse>(
				"dp-reporting-gui/restws/reporting/session-status",
				queryParameters
			);
		}

		/// <summary>
		/// Only the cell manager name is sent; there is no date range or paging.
		/// </summary>
		public GetSessionSpecificScheduleResponse GetSessionSpecificScheduleResponse(string cellManagerName) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
			};

			return ExecuteGetRequest<GetSessionSpecificScheduleResponse>(
				"dp-reporting-gui/restws/reporting/v1/session-specific-schedule",
				queryParameters
			);
		}

		/// <summary>
		/// Uses the from/to parameter names and formatDatetime, not the fromDate/toDate pair and
		/// formatDate used by the reporting calls.
		/// </summary>
		public GetAllSchedulesByTimeIntervalResponse GetSchedulesByTimeInterval(string cellManagerName, DateTime fromDate, DateTime toDate, bool? disabled) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "from", DataProtectorFormatter.formatDatetime(fromDate) },
				{ "to", DataProtectorFormatter.formatDatetime(toDate) },
			};

			// A null disabled omits the status filter entirely, so schedules in both states are
			// requested.
			if (disabled.HasValue) {
				// false maps to ENABLED and true to DISABLED; e.g. disabled = true sends
				// status=DISABLED.
				string disabledValue = (disabled.HasValue && disabled.Value == false) ? "ENABLED" : "DISABLED";
				queryParameters.Add("status", disabledValue);				
			}

			return ExecuteGetRequest<GetAllSchedulesByTimeIntervalResponse>(
				"dp-gui/dp-scheduler-gui/restws/v1/timeintervals",
				queryParameters
			);
		}

		public GetListOfSpecificationsResponse GetListOfSpecifications(string cellManagerName, int startIndex, int endIndex) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "startIndex", startIndex.ToString() },
				{ "endIndex", endIndex.ToString() }
			};
			return ExecuteGetRequest<GetListOfSpecificationsResponse>(
				"dp-reporting-gui/restws/reporting/list-of-specifications",
				queryParameters
			);
		}

		/// <summary>
		/// Takes no parameters; the timezone comes only from the service's reply.
		/// </summary>
		public GetTimezoneResponse GetTimezone() {
			return ExecuteGetRequest<GetTimezoneResponse>(
				"dp-gui/dp-scheduler-gui/restws/timezone"
			);
		}

		public GetSessionFlowResponse GetSessionFlow(string cellManagerName, DateTime fromDate, DateTime toDate, int startIndex, int endIndex) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "fromDate", DataProtectorFormatter.formatDate(fromDate) },
				{ "toDate", DataProtectorFormatter.formatDate(toDate) },
				{ "startIndex", startIndex.ToString() },
				{ "endIndex", endIndex.ToString() }
			};

			return ExecuteGetRequest<GetSessionFlowResponse>(
				"dp-reporting-gui/restws/reporting/v1/session-flow",
				queryParameters
			);
		}

		/// <summary>
		/// Unlike the GET wrappers, this posts the request object as a raw body and enables
		/// capture.
		/// </summary>
		public CommandResponse ExecuteCommand(CommandRequest request) {
			return ExecutePostRawRequest<CommandResponse>(
				"dp-rest-cli-bridge/restws/command",
				request,
				executeCapture: true,
				timeoutMiliseconds: int.Parse(request.Wait) + 100
			);
		}

		public ClientsResponse GetClients() {
			return ExecuteGetRequest<ClientsResponse>(
				"dp-config-server/restws/v1/clients"
			);
		}

		public ScheduleOverviewResponse GetScheduleOverview(string cellManagerName, int startIndex, int endIndex) {
			var queryParameters = new Dictionary<string, string>();
			// nameof yields the parameter names themselves, so the keys are cellManagerName,
			// startIndex and endIndex, matching the literal keys used elsewhere.
			queryParameters.Add(nameof(cellManagerName), cellManagerName);
			queryParameters.Add(nameof(startIndex), startIndex.ToString());
			queryParameters.Add(nameof(endIndex), endIndex.ToString());
			return ExecuteGetRequest<ScheduleOverviewResponse>(
				"dp-reporting-gui/restws/reporting/schedule-overview",
				queryParameters
			);
		}

		public ScheduleSpecificationsResponse GetScheduleSpecifications() {
			return ExecuteGetRequest<ScheduleSpecificationsResponse>(
				"/dp-gui/dp-scheduler-gui/restws/specification"
			);
		}

		/// <summary>
		/// jobType is passed through unchecked as the only query parameter.
		/// </summary>
		public GetJobsResponse GetJobsFromType(string jobType) {
			var queryParameters = new Dictionary<string, string>() { { "jobType", jobType } };
			return ExecuteGetRequest<GetJobsResponse>(
				"/dp-gui/dp-scheduler-gui/restws/dp-job",
				queryParameters
			);
		}

		public GetMediaList GetMediaList(string cellManagerName, int startIndex, int endIndex) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "startIndex", startIndex.ToString() },
				{ "endIndex", endIndex.ToString() }
			};

			return ExecuteGetRequest<GetMediaList>(
				"/dp-reporting-gui/restws/reporting/media-list",
				queryParameters
			);
		}

		/// <summary>
		/// This and the methods below are internal, so they are callable only from within the same
		/// assembly.
		/// </summary>
		internal GetIdbLibDev GetIdbLibrary() {
			return ExecuteGetRequest<GetIdbLibDev>(
				"/idb/v1/libdev"
			);
		}

		internal GetMediaPoolList GetMediaPoolList(string cellManagerName, int startIndex, int endIndex) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "startIndex", startIndex.ToString() },
				{ "endIndex", endIndex.ToString() }
			};

			return ExecuteGetRequest<GetMediaPoolList>(
				"/dp-reporting-gui/restws/reporting/pool-list",
				queryParameters
			);
		}

		internal GetExtendedMediaList GetExtendedMediaList(string cellManagerName, DateTime fromDate, DateTime toDate, int startIndex, int endIndex) {
			// The same fromDate/toDate pair bounds both the media-date and accessed-date filters,
			// so the service filters on both over one range.
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "mediaFromDate", DataProtectorFormatter.formatDate(fromDate) },
				{ "mediaToDate", DataProtectorFormatter.formatDate(toDate) },
				{ "accessedFromDate", DataProtectorFormatter.formatDate(fromDate) },
				{ "accessedToDate", DataProtectorFormatter.formatDate(toDate) },
				{ "startIndex", startIndex.ToString() },
				{ "endIndex", endIndex.ToString() }
			};

			return ExecuteGetRequest<GetExtendedMediaList>(
				"/dp-reporting-gui/restws/reporting/extended-media-list",
				queryParameters
			);
		}

		/// <summary>
		/// Same paging parameters as the media and pool lists, but with no date range.
		/// </summary>
		internal GetExpirationSummary GetMediaExpirationSummary(string cellManagerName, int startIndex, int endIndex) {
			var queryParameters = new Dictionary<string, string>() {
				{ "cellManagerName", cellManagerName },
				{ "startIndex", startIndex.ToString() },
				{ "endIndex", endIndex.ToString() }
			};

			return ExecuteGetRequest<GetExpirationSummary>(
				"/dp-reporting-gui/restws/reporting/media-expiration-summary",
				queryParameters
			);
		}

		internal GetApplicationSpecification GetApplicationSpecification() {
			return ExecuteGetRequest<GetApplicationSpecification>(
				"/dp-gui/dp-scheduler-gui/restws/application"
			);
		}

		internal GetBackupSpecification GetBackupSpecification() {
			return ExecuteGetRequest<GetBackupSpecification>(
				"/dp-gui/dp-scheduler-gui/restws/backupspec"
			);
		}
	}
}
