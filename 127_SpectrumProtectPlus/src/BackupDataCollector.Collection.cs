/*
 * Gathers backup data from the server's REST API in passes that share one HttpClient, its session
 * header and the _backupJobs dictionary. Jobs are fetched and parsed first; each job's session
 * list is then fetched within the StartTime–EndTime filter. Each collected session then drives a
 * schedule-name lookup, a paged log download and, only when Version is still empty, a version
 * search in its CSV. Every request blocks on its task, and a non-success status skips parsing
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Script.Serialization;
using System.Text.RegularExpressions;

namespace SpectrumProtectPlus
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// Runs the passes in a fixed order: sessions depend on parsed jobs, and the later passes
        /// depend on sessions. Failures inside a session pass are logged as warnings rather than
        /// thrown, and the shared _backupJobs dictionary is returned.
        /// </summary>
        public Dictionary<string, BackupJob> CollectBackupData()
        {
            var protectionJobs = new List<ProtectionJob>();
            // DefaultRequestHeaders.Add appends values, so the headers are cleared first;
            // otherwise repeated calls would send the session header more than once.
            _client.DefaultRequestHeaders.Clear();
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            _client.DefaultRequestHeaders.Add("x-endeavour-sessionid", _sessionId);
            // A relative path, so it resolves against the client's base address.
            string url = "/api/endeavour/job";
            // The filter field is formatted with StartTime as {0} and EndTime as {1}. The result
            // is appended to every job-session URL below.
            string parameter = string.Format(filter, StartTime, EndTime);
            Logger.LogInfo($"CollectBackupData: Getting the {url}");
            using (var response = _client.GetAsync(url))
            {
                // Wait and Result block the calling thread until the request and the body read
                // finish.
                response.Wait();
                using (var content = response.Result.Content.ReadAsStringAsync())
                {
                    content.Wait();
                    var data = content.Result;
                    Logger.LogInfo($"CollectBackupData: Response {data}");
                    // On a non-success status, protectionJobs stays empty, so every later loop
                    // does nothing and _backupJobs is returned unchanged.
                    if (response.Result.IsSuccessStatusCode)
                    {
                        dynamic jobsResult = _serializer.DeserializeObject(data);
                        Logger.LogInfo($"CollectBackupData: Response parsed to Jobs. ");
                        // CollectJobs fills protectionJobs from the parsed JSON, passed by ref.
                        CollectJobs(jobsResult, ref protectionJobs);
                    }
                }
            }
            Logger.LogInfo($"CollectBackupData: Amount of Jobs parsed is: {protectionJobs?.Count}. ");
            List<Session> sessions = new List<Session>();
            foreach (var job in protectionJobs)
            {
                // The try sits inside the loop, so one failing job is logged and the remaining
                // jobs are still processed.
                try
                {
                    // Drops the last three characters of the job's session link and appends the
                    // time filter. A link shorter than three characters makes Remove throw, which
                    // the catch below logs.
                    url = job.jobsessions.Remove(job.jobsessions.Length - 3) + parameter;
                    Logger.LogInfo($"CollectBackupData: Getting the JobSessions: {url}");
                    using (var response = _client.GetAsync(url))
                    {
                        response.Wait();
                        using (var content = response.Result.Content.ReadAsStringAsync())
                        {
                            content.Wait();
                            var data = content.Result;
                            Logger.LogInfo($"CollectBackupData: JobSession Response {data}");
                            if (response.Result.IsSuccessStatusCode)
                            {
                                dynamic jobsResult = _serializer.DeserializeObject(data);
                                // CollectSessions receives the owning job and adds to the shared
                                // sessions list.
                                CollectSessions(jobsResult, job, ref sessions);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogWarn($"jobsessions: {ex.Message}");
                }
            }
            Logger.LogInfo($"CollectBackupData: Amount of JobSessions collected: {sessions?.Count}");
            // This try wraps the whole loop, so the first exception ends the schedule pass for all
            // remaining sessions.
            try
            {

                foreach (var session in sessions)
                {
                    url = session.storageworkflowHref;
                    if (url.IndexOf("localhost") >= 0)
                    {
                        int Apiindex = url.IndexOf("api");
                        if (Apiindex > 0)
                        {
                            url = url.Substring(Apiindex - 1);
                        }
                    }
                    Logger.LogInfo($"CollectBackupData: Getting the backupjobs: {url}");
                    using (var response = _client.GetAsync(url))
                    {
                        response.Wait();
                        using (var content = response.Result.Content.ReadAsStringAsync())
                        {
                            content.Wait();
                            var data = content.Result;
                            Logger.LogInfo($"CollectBackupData: Backup Response {data}");
                            if (response.Result.IsSuccessStatusCode)
                            {
                                dynamic jobsResult = _serializer.DeserializeObject(data);
                                // The Dictionary indexer throws KeyNotFoundException when
                                // session.id is missing, which the outer catch turns into a
                                // warning.
                                Selrifen.ManagedAPI.BackupJob backupjob = _backupJobs[session.id];
                                // ScheduleName is overwritten for each subpolicy, so the last
                                // subpolicy's name, trigger type and frequency are what remain.
                                foreach (dynamic policy in jobsResult["spec"]["subpolicy"])
                                {
                                    dynamic triggers = policy["trigger"];
                                    backupjob.ScheduleName = string.Format("{0} {1} {2}", policy["name"], triggers["type"], triggers["frequency"]);
                                    Logger.LogInfo($"CollectBackupData: Getting the backupjob schedule name:  {backupjob.ScheduleName}");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn($"ScheduleName: {ex.Message}");
            }

            foreach (var session in sessions)
            {
                try
                {
                    url = session.log;
                    // Accumulates every page of this session's log before parsing, so CollectLogs
                    // sees the whole set at once.
                    var Logs = new List<object>();
                    // Follows links.nextPage until a page has none. A non-success page also stops
                    // the loop, and the pages gathered so far are still passed on.
                    while (true)
                    {
                        Logger.LogInfo($"CollectBackupData: Getting the logs: {url}");
                        using (var response = _client.GetAsync(url))
                        {
                            response.Wait();
                            using (var content = response.Result.Content.ReadAsStringAsync())
                            {
                                content.Wait();
                                var data = content.Result;
                                Logger.LogInfo($"CollectBackupData: Log Response {data}");
                                if (response.Result.IsSuccessStatusCode)
                                {
                                    dynamic jobsResult = _serializer.DeserializeObject(data);
                                    Logs.Add(jobsResult);
                                    // A response without a "links" object throws here; the catch
                                    // below logs it and CollectLogs is skipped for that session.
                                    if (!jobsResult["links"].ContainsKey("nextPage"))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        url = jobsResult["links"]["nextPage"]["href"];
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                    CollectLogs(Logs, session);
                }
                catch (Exception ex)
                {
                    Logger.LogWarn($"logs: {ex.Message}");
                }
            }
            Logger.LogInfo($"CollectBackupData: Finished collecting Logs");

            // If we failed to collect the product version prior, retry by looking through the csv of sessions to try and find the version.
            if (string.IsNullOrEmpty(Version)) 
            {
                Logger.LogInfo($"CollectBackupData: Version information continues empty, trying to find it through sessions.");
                foreach (var session in sessions)
                {
                    try
                    {
                        // Sessions are tried in order until the first CSV whose text matches the
                        // SPPlusVersion pattern.
                        url = session.csv;
                        Logger.LogInfo($"CollectBackupData: Getting the Session URL: {url}");
                        using (var response = _client.GetAsync(url))
                        {
                            response.Wait();
                            using (var content = response.Result.Content.ReadAsStringAsync())
                            {
                                content.Wait();
                                var data = content.Result;
                                
                                Logger.LogInfo($"CollectBackupData: Session Response {data}");
                                if (response.Result.IsSuccessStatusCode)
                                {
                                    Match version_match = SPPlusVersion.Match(data);
                                    if (version_match != null && version_match.Success)
                                    {
                                        // Takes the "version" named group with surrounding
                                        // whitespace trimmed. The break stops requests for the
                                        // remaining sessions.
                                        Version = version_match.Groups["version"].Value.Trim();
                                        Logger.LogInfo($"CollectBackupData: Version found!  {Version}");
                                        break;
                                    }

                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogWarn($"logs: {ex.Message}");
                    }
                }
            }
            
            // Returns the same dictionary instance the passes above updated in place.
            return _backupJobs;

        }
    }
}
