using System.Collections.Generic;

namespace VeeamO365.Collector
{
    /// <summary>
    /// Implementation of IPluginVeeam for Veeam version 7.
    /// </summary>
    internal class PluginVeeam7 : IPluginVeeam
    {
        // Request manager used to execute HTTP requests
        private readonly RequestManager _requestManager;

        // Constructor to initialize the plugin with the given RequestManager
        public PluginVeeam7(RequestManager requestManager)
        {
            _requestManager = requestManager;
        }

        // Retrieves backup repository information
        public BackupRepository GetBackupRepository(string requestUri)
        {
            // Execute GET request and parse the response as BackupRepository
            return _requestManager.ExecuteGetRequest<BackupRepository>(requestUri);
        }

        // Retrieves backup repository info as raw text
        public string GetBackupRepositoryAsText(string requestUri)
        {
            // Execute GET request and return raw text response
            return _requestManager.ExecuteGetRequest(requestUri);
        }

        // Retrieves a list of items from a given endpoint
        public List<Item> GetItems(string requestUri)
        {
            // Deserialize response into a list of Item objects
            return _requestManager.ExecuteGetRequest<List<Item>>(requestUri);
        }

        // Retrieves item list as text
        public string GetItemsAsText(string requestUri)
        {
            // Retrieve raw response as string
            return _requestManager.ExecuteGetRequest(requestUri);
        }

        // Retrieves a list of backup jobs
        public List<Job> GetJobs(string requestUri)
        {
            // Deserialize response into a list of Job objects
            return _requestManager.ExecuteGetRequest<List<Job>>(requestUri);
        }

        // Retrieves jobs as raw text
        public string GetJobsAsText(string requestUri)
        {
            // Return jobs data as plain text
            return _requestManager.ExecuteGetRequest(requestUri);
        }

        // Returns the endpoint path to query job sessions for a specific job-ID
        private string GetJobSessionsEndpointPath(string jobId)
        {
            string jobSessionsEndpointPath = $"/{Constants.version7}/JobSessions?jobId={jobId}&jobType=Backup&limit=30&offset=0";
            return jobSessionsEndpointPath;
        }

        // Retrieves a list of job sessions for a specific job
        public List<JobSession> GetJobSessions(string jobId)
        {
            var jobSessionsEndpointPath = GetJobSessionsEndpointPath(jobId);

            // Retrieve raw response
            var responseText = _requestManager.ExecuteGetRequest(jobSessionsEndpointPath);

            // If result does not contain "results", assume plain JSON array
            if (!responseText.Contains(BackupDataCollector.results))
                return _requestManager.ParseJson<List<JobSession>>(responseText);

            // Otherwise parse as GetJobSessionsRsp and return .results
            return _requestManager.ParseJson<GetJobSessionsRsp>(responseText).results;
        }

        // Retrieves job sessions as raw text for a specific job
        public string GetJobSessionsAsText(string jobId)
        {
            var jobSessionsEndpointPath = GetJobSessionsEndpointPath(jobId);
            // Return raw job session data as text
            return _requestManager.ExecuteGetRequest(jobSessionsEndpointPath);
        }

        // Retrieves log item collection
        public LogItemResults GetLogsItems(string requestUri)
        {
            // Deserialize response into a LogItemResults object
            return _requestManager.ExecuteGetRequest<LogItemResults>(requestUri);
        }

        // Retrieves log items as raw text
        public string GetLogsItemsAsText(string requestUri)
        {
            // Return log items as plain text
            return _requestManager.ExecuteGetRequest(requestUri);
        }

        // Retrieves organization information
        public Organization GetOrganization(string requestUri)
        {
            // Deserialize response into Organization object
            return _requestManager.ExecuteGetRequest<Organization>(requestUri);
        }

        // Retrieves organization info as raw text
        public string GetOrganizationAsText(string requestUri)
        {
            // Return organization data as plain text
            return _requestManager.ExecuteGetRequest(requestUri);
        }

        // Retrieves user list
        public Users GetUsers(string requestUri)
        {
            // Deserialize response into a Users object
            return _requestManager.ExecuteGetRequest<Users>(requestUri);
        }

        // Retrieves users as raw text
        public string GetUsersAsText(string requestUri)
        {
            // Return users data as plain text
            return _requestManager.ExecuteGetRequest(requestUri);
        }
    }
}
