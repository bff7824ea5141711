using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Zerto
{
    /// <summary>
    /// Thin wrapper over one authenticated RequestManager. Each resource has three forms: a typed
    /// pull, a raw JSON pull so the response can be recorded, and a parse of that JSON so a
    /// recording can be played back.
    /// </summary>
    class DataPulls_Rest
    {
        private static string vmsRequestUri = "/v1/vms";
        private static string siteRequestUri = "/v1/localsite";
        /// <summary>
        /// {0} is filled with the VPG identifier by string.Format, so an identifier containing
        /// braces or URL-reserved characters goes into the path unescaped.
        /// </summary>
        private static string vpgCheckpointsUri = "/v1/vpgs/{0}/Checkpoints";
        private static string alertsRequestUri = "/v1/alerts";
        private static string vpgsRequestUri = "/v1/vpgs";
        private static string eventsRequestUri = "/v1/events";

        // These parms are used to build the query strings for pulling date filtered data
        private static string alertStartDateParm = "startDate";
        /// <summary>
        /// Alerts and events both use these names, so one date-parameter helper serves both
        /// endpoints.
        /// </summary>
        private static string alertEndDateParm = "endDate";

        private RequestManager _requestManager;

        /// <summary>
        /// Passes empty user name, password and port, so authentication runs with whatever
        /// RequestManager does for blank credentials.
        /// </summary>
        public DataPulls_Rest(string serverName)
            : this(serverName, "", "", "")
        {
        }

        public DataPulls_Rest(string serverName, string userName, string password, string port)
        {
            _requestManager = new RequestManager(serverName, userName, password, port);
            // Authentication happens in the constructor, so building this object already makes a
            // network call and can throw before any pull.
            _requestManager.Authenticate();
        }

        public DataPulls_Rest(string consoleURL, string userName, string password, string clientId, int retryWaitTimeoutSeconds, int retryCount)
        {
            this._requestManager = new RequestManager(consoleURL, userName, password, clientId, retryWaitTimeoutSeconds, retryCount);
            this._requestManager.Authenticate();
        }
        /// <summary>
        /// Given date strings build a dictionary of parameters to use in query strings to filter data by dates
        /// </summary>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <param name="requestParams"></param>
        private void AddDateParameters(DateTime dateFrom, DateTime dateTo, Dictionary<string, string> requestParams)
        {
            // Round-trip format keeps the DateTime Kind. A Utc value ends in "Z", a Local one
            // carries its offset, and an Unspecified one has no zone at all.
            string formattedDateFrom = dateFrom.ToString("o");
            string formattedDateTo = dateTo.ToString("o");

            // Dictionary.Add throws on a duplicate key, so a dictionary passed in must not already
            // hold the start or end parameter.
            requestParams.Add(alertStartDateParm, formattedDateFrom);
            requestParams.Add(alertEndDateParm, formattedDateTo);
        }

        /// <summary>
        /// Pull alerts in a time interval and deserialize them into C# objects
        /// </summary>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <returns></returns>
        public List<Alert> PullAlerts(DateTime dateFrom, DateTime dateTo)
        {
            Dictionary<string, string> requestParams = new Dictionary<string, string>();
            AddDateParameters(dateFrom, dateTo, requestParams);
            // The trailing 0 is passed the same way on every request in this class.
            List<Alert> alerts = _requestManager.ExecuteGetRequest<List<Alert>>(alertsRequestUri, requestParams, 0);
            return alerts;
        }

        /// <summary>
        /// Pull alerts in a time interval and return as a JSON string
        /// </summary>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <returns></returns>
        public String PullAlertsAsJsonString(DateTime dateFrom, DateTime dateTo)
        {
            Dictionary<string, string> requestParams = new Dictionary<string, string>();
            AddDateParameters(dateFrom, dateTo, requestParams);
            String alerts = _requestManager.ExecuteGetRequest(alertsRequestUri, requestParams, 0);
            return alerts;
        }
        /// <summary>
        /// Parse an array of Alert objects from JSON string.
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public List<Alert> ParseAlertsFromJsonString(String json)
        {
            List<Alert> alerts = _requestManager.ParseJson<List<Alert>>(json);
            return alerts;
        }

        /// <summary>
        /// Pull events in a time interval and deserialize them into C# objects
        /// </summary>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <returns></returns>
        public List<Event> PullEvents(DateTime dateFrom, DateTime dateTo)
        {
            Dictionary<string, string> requestParams = new Dictionary<string, string>();
            AddDateParameters(dateFrom, dateTo, requestParams);
            List<Event> events = _requestManager.ExecuteGetRequest<List<Event>>(eventsRequestUri, requestParams, 0);
            return events;
        }

        /// <summary>
        /// Pull events in a time interval and return them as a JSON string
        /// </summary>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <returns></returns>
        public String PullEventsAsJsonString(DateTime dateFrom, DateTime dateTo)
        {
            Dictionary<string, string> requestParams = new Dictionary<string, string>();
            AddDateParameters(dateFrom, dateTo, requestParams);
            String events = _requestManager.ExecuteGetRequest(eventsRequestUri, requestParams, 0);
            return events;
        }

        /// <summary>
        /// Parse an array of Event objects
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public List<Event> ParseEventsFromJsonString(String json)
        {
            List<Event> events = _requestManager.ParseJson<List<Event>>(json);
            return events;
        }

        /// <summary>
        /// Pull the list of VMs
        /// </summary>
        /// <returns></returns>
        public List<Vm> PullVms()
        {
            List<Vm> vms = _requestManager.ExecuteGetRequest<List<Vm>>(vmsRequestUri, null, 0);
            return vms;
        }
        /// <summary>
        /// PULL VMS AS JSON STRING
        /// </summary>
        /// <returns></returns>
        public String PullVmsAsJsonString()
        {
            String vms = _requestManager.ExecuteGetRequest(vmsRequestUri, null, 0);
            return vms;
        }
        /// <summary>
        /// Parse an array of Vm objects from JSON string.
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public List<Vm> ParseVmsFromJsonString(String json)
        {
            List<Vm> vms = new List<Vm>();
            // Null or empty JSON gives an empty list here instead of being handed to the parser.
            // The other Parse methods do not make this check.
            if (String.IsNullOrEmpty(json) == false)
            {
                vms = _requestManager.ParseJson<List<Vm>>(json);
            }
            return vms;
        }
        /// <summary>
        /// Pull list of Vpg.
        /// </summary>
        /// <returns>List of VPGs</returns>
        public List<Vpg> PullVpgs()
        {

            var vpgsResult = _requestManager.ExecuteGetRequest<List<Vpg>>(vpgsRequestUri, null, 0);
            return vpgsResult;
        }

        /// <summary>
        /// Returns VPG list response as a JSON string
        /// </summary>
        /// <returns></returns>
        public String PullVpgsAsJsonString()
        {
            var vpgList = _requestManager.ExecuteGetRequest(vpgsRequestUri, null, 0);
            return vpgList;
        }
        /// <summary>
        /// Parse array of VPGs from JSON formatted string
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public List<Vpg> ParseVpgsFromJsonString(String json)
        {
            return _requestManager.ParseJson<List<Vpg>>(json);
        }

        /// <summary>
        /// Pull the details for the site to whom we are connected.
        /// </summary>
        /// <returns></returns>
        public Site PullSite()
        {
            var site = _requestManager.ExecuteGetRequest<Site>(siteRequestUri, null, 0);
            return site;
        }
        /// <summary>
        /// Pull site information and return as JSON formatted string
        /// </summary>
        /// <returns></returns>
        public String PullSiteAsJsonString()
        {
            var siteJson = _requestManager.ExecuteGetRequest(siteRequestUri, null, 0);
            return siteJson;
        }
        /// <summary>
        /// Parse site information from JSON formatted string
        /// </summary>
        /// <param name="siteJson"></param>
        /// <returns></returns>
        public Site ParseSiteFromJsonString(String siteJson)
        {
            return _requestManager.ParseJson<Site>(siteJson);
        }
        /// <summary>
        /// Pull the list of checkpoints for a VPG.
        /// </summary>
        /// <param name="vpgIdentifier"></param>
        /// <returns></returns>
        public List<Checkpoint> PullCheckpointsForVpg(String vpgIdentifier)
        {
            string checkpointsUri = string.Format(vpgCheckpointsUri, vpgIdentifier);
            try
            {
                var checkpointsResults = _requestManager.ExecuteGetRequest<List<Checkpoint>>(checkpointsUri, null, 0);
                return checkpointsResults;
            }
            catch (Exception ex)
            {
                // The inner message is appended directly after the URI with no separator, and the
                // original exception is not kept as InnerException.
                throw new ApplicationException(" - Unable to get checkpoints for VPG ["+vpgIdentifier+"] URI: "+checkpointsUri+ex.Message);
            }
        }
        /// <summary>
        /// Pull checkpoint for VPG and return as a JSON string.
        /// </summary>
        /// <param name="vpgIdentifier"></param>
        /// <returns></returns>
        public String PullCheckpointForVpgAsJsonString(String vpgIdentifier)
        {
            string checkpointsUri = string.Format(vpgCheckpointsUri, vpgIdentifier);
            var checkpoints = _requestManager.ExecuteGetRequest(checkpointsUri, null, 0);
            return checkpoints;
        }
        /// <summary>
        /// Parse an array of Checkpoint objects from JSON string.
        /// </summary>
        /// <param name="checkpointsJson"></param>
        /// <returns></returns>
        public List<Checkpoint> ParseCheckpointsFromJsonString(String checkpointsJson)
        {
            return _requestManager.ParseJson<List<Checkpoint>>(checkpointsJson);
        }
    }
}
