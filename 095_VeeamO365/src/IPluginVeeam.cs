/*
 * Defines the contract for a version-specific API client. Each resource is offered as a typed
 * getter and as an AsText twin that returns the raw response string.
 */
using System.Collections.Generic;

namespace VeeamO365
{
    public interface IPluginVeeam
    {
        List<Job> GetJobs(string requestUri);

        string GetJobsAsText(string requestUri);

        Organization GetOrganization(string requestUri);

        string GetOrganizationAsText(string requestUri);

        List<Item> GetItems(string requestUri);

        string GetItemsAsText(string requestUri);

        Users GetUsers(string requestUri);

        string GetUsersAsText(string requestUri);

        BackupRepository GetBackupRepository(string requestUri);

        string GetBackupRepositoryAsText(string requestUri);


        /// <summary>
        /// PluginVeeam8 treats this argument as a job id and builds the request URI itself.
        /// </summary>
        List<JobSession> GetJobSessions(string requestUri);

        string GetJobSessionsAsText(string requestUri);

        
        LogItemResults GetLogsItems(string requestUri);

        string GetLogsItemsAsText(string requestUri);
    }
}
