/*
 * Implements IPluginVeeam for version 8 of the backup REST API by passing every call to one shared
 * RequestManager. Each resource has a typed getter, which lets the manager deserialize the
 * response, and an AsText twin, which returns the raw response string. For jobs and items the
 * typed getter returns only the Results list of the response wrapper. Job sessions differ: the
 * caller passes a job id, and the request URI is built here.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using VeeamO365;

namespace VeeamO365.Collector
{
    internal class PluginVeeam8 : IPluginVeeam
    {
        private readonly RequestManager _requestManager;

        /// <summary>
        /// The request manager is kept for the object's lifetime and used by every method, so it
        /// must already be set up for the target server before any getter is called.
        /// </summary>
        public PluginVeeam8(RequestManager requestManager)
        {
            _requestManager = requestManager;
        }

        public BackupRepository GetBackupRepository(string requestUri)
        {
            var result = _requestManager.ExecuteGetRequest<BackupRepository>(requestUri);
            return result;
        }

        public string GetBackupRepositoryAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }

        /// <summary>
        /// Deserializes into the ItemResponse wrapper and returns only its Results list, so any
        /// other wrapper fields are dropped.
        /// </summary>
        public List<Item> GetItems(string requestUri)
        {
            var result = _requestManager.ExecuteGetRequest<ItemResponse>(requestUri);
            return result.Results;
        }

        public string GetItemsAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }

        /// <summary>
        /// Deserializes into the JobsResponse wrapper and returns only its Results list.
        /// </summary>
        public List<Job> GetJobs(string requestUri)
        {
            var result = _requestManager.ExecuteGetRequest<JobsResponse>(requestUri);
            return result.Results;
        }

        public string GetJobsAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }

        /// <summary>
        /// Builds a relative URI for the first page of at most 30 backup sessions of one job. For
        /// job id abc, the result is a slash, then Constants.version8, then
        /// /JobSessions?jobId=abc&amp;jobType=Backup&amp;limit=30&amp;offset=0. The id is
        /// concatenated exactly as given.
        /// </summary>
        private string GetJobSessionsEndpointPath(string jobId)
        {
            var requestUri = "/" + Constants.version8 + "/JobSessions?jobId=" + jobId + "&jobType=Backup&limit=30&offset=0";
            return requestUri;
        }

        /// <summary>
        /// Fetches the raw body first so either response shape can be handled. If the body lacks
        /// the text in BackupDataCollector.results, it is parsed as a bare list of sessions;
        /// otherwise it is parsed as a GetJobSessionsRsp wrapper and that wrapper's results list is
        /// returned.
        /// </summary>
        public List<JobSession> GetJobSessions(string jobId)
        {
           
            var requestUri = GetJobSessionsEndpointPath(jobId);
            var jsonResponse = _requestManager.ExecuteGetRequest(requestUri);

            if (!jsonResponse.Contains(BackupDataCollector.results))
            {                
                var result = _requestManager.ParseJson<List<JobSession>>(jsonResponse);
                return result;
            }
            else
            {
                var result = _requestManager.ParseJson<GetJobSessionsRsp>(jsonResponse);
                return result.results;
            }
         
        }

        /// <summary>
        /// Uses the same built URI as GetJobSessions but returns the body unparsed, whichever shape
        /// it has.
        /// </summary>
        public string GetJobSessionsAsText(string jobId)
        {
            var requestUri = GetJobSessionsEndpointPath(jobId);
            var jsonResponse = _requestManager.ExecuteGetRequest(requestUri);
            return jsonResponse;
        }

        public LogItemResults GetLogsItems(string requestUri)
        {
            var result = _requestManager.ExecuteGetRequest<LogItemResults>(requestUri);
            return result;
        }

        public string GetLogsItemsAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }

        public Organization GetOrganization(string requestUri)
        {
            var response = _requestManager.ExecuteGetRequest<Organization>(requestUri);
            return response;
        }

        public string GetOrganizationAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }

        public Users GetUsers(string requestUri)
        {
            var result = _requestManager.ExecuteGetRequest<Users>(requestUri);
            return result;
        }

        public string GetUsersAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }
    }
}
