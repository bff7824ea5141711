using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace VeeamO365.Collector
{
    /// <summary>
    /// Implementation of IPluginVeeam for Veeam version 5 and 6.
    /// </summary>
    internal class PluginVeeam5_6 : IPluginVeeam
    {
        private readonly RequestManager _requestManager;
        private readonly string _apiVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginVeeam5_6"/> class.
        /// </summary>
        /// <param name="requestManager">The request manager responsible for HTTP operations.</param>
        /// <param name="apiVersion">The API version used to build endpoint paths.</param>
        public PluginVeeam5_6(RequestManager requestManager, string apiVersion)
        {
            _requestManager = requestManager;
            _apiVersion = apiVersion;
        }

        /// <summary>
        /// Retrieves a single backup repository based on the request URI.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>A deserialized <see cref="BackupRepository"/> object.</returns>
        public BackupRepository GetBackupRepository(string requestUri)
        {
            return _requestManager.ExecuteGetRequest<BackupRepository>(requestUri);
        }

        /// <summary>
        /// Retrieves raw text from a backup repository endpoint.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>Raw string content.</returns>
        public string GetBackupRepositoryAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }


        /// <summary>
        /// Retrieves a list of items based on the request URI.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>A list of <see cref="Item"/> objects.</returns>
        public List<Item> GetItems(string requestUri)
        {
            return _requestManager.ExecuteGetRequest<List<Item>>(requestUri);
        }

        /// <summary>
        /// Retrieves raw text from the items endpoint.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>Raw string content.</returns>
        public string GetItemsAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }

        /// <summary>
        /// Retrieves a list of jobs based on the request URI.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>A list of <see cref="Job"/> objects.</returns>
        public List<Job> GetJobs(string requestUri)
        {
            return _requestManager.ExecuteGetRequest<List<Job>>(requestUri);
        }

        /// <summary>
        /// Retrieves raw text from the jobs endpoint.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>Raw string content.</returns>
        public string GetJobsAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }


        /// <summary>
        /// Returns the endpoint path to query job sessions for a specific job.
        /// </summary>
        /// <param name="jobId">The identifier of the job.</param>
        /// <returns>The formatted endpoint path.</returns>
        private string GetJobSessionsEndpointPath(string jobId)
        {
            string jobSessionsEndpointPath = $"/{_apiVersion}/Jobs/{jobId}/JobSessions";
            return jobSessionsEndpointPath;
        }

        /// <summary>
        /// Retrieves a list of job sessions for a specific job.
        /// </summary>
        /// <param name="jobId">The identifier of the job.</param>
        /// <returns>A list of <see cref="JobSession"/> objects.</returns>
        public List<JobSession> GetJobSessions(string jobId)
        {
            var jobSessionsEndpointPath = GetJobSessionsEndpointPath(jobId);
            var responseText = _requestManager.ExecuteGetRequest(jobSessionsEndpointPath);
            if (!responseText.Contains(BackupDataCollector.results))
                return _requestManager.ParseJson<List<JobSession>>(responseText);

            return _requestManager.ParseJson<GetJobSessionsRsp>(responseText).results;
        }

        /// <summary>
        /// Retrieves raw text from a job session endpoint.
        /// </summary>
        /// <param name="jobId">The identifier of the job.</param>
        /// <returns>Raw string content.</returns>
        public string GetJobSessionsAsText(string jobId)
        {
            var jobSessionsEndpointPath = GetJobSessionsEndpointPath(jobId);
            return _requestManager.ExecuteGetRequest(jobSessionsEndpointPath);
        }



        /// <summary>
        /// Retrieves a collection of log items based on the request URI.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>A <see cref="LogItemResults"/> object.</returns>
        public LogItemResults GetLogsItems(string requestUri)
        {
            return _requestManager.ExecuteGetRequest<LogItemResults>(requestUri);
        }

        /// <summary>
        /// Retrieves raw text from the log items endpoint.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>Raw string content.</returns>
        public string GetLogsItemsAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }


        /// <summary>
        /// Retrieves organization information based on the request URI.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>An <see cref="Organization"/> object.</returns>
        public Organization GetOrganization(string requestUri)
        {
            return _requestManager.ExecuteGetRequest<Organization>(requestUri);
        }

        /// <summary>
        /// Retrieves raw text from the organization endpoint.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>Raw string content.</returns>
        public string GetOrganizationAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }


        /// <summary>
        /// Retrieves a list of users based on the request URI.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>A <see cref="Users"/> object.</returns>
        public Users GetUsers(string requestUri)
        {
            return _requestManager.ExecuteGetRequest<Users>(requestUri);
        }

        /// <summary>
        /// Retrieves raw text from the users endpoint.
        /// </summary>
        /// <param name="requestUri">The endpoint to request from.</param>
        /// <returns>Raw string content.</returns>
        public string GetUsersAsText(string requestUri)
        {
            return _requestManager.ExecuteGetRequest(requestUri);
        }
    }
}
