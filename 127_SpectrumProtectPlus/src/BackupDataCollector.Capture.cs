using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace SpectrumProtectPlus
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// Runs in three blocking phases over the same client: fetch the job list and have
        /// CollectJobs fill jobs, then fetch the filtered sessions of each job into Session
        /// objects, then page through each session's log. Each raw JSON response is written to a
        /// file under path on its own line.
        /// </summary>
        public void WriteCapture(string path)
        {
            var jobs = new List<ProtectionJob>();

            // Common headers to all endpoints
            _client.DefaultRequestHeaders.Clear();

            // Add appends to DefaultRequestHeaders, so the Clear above keeps repeated calls from
            // stacking duplicate Accept and session-id headers; these headers go with every
            // request below.
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            _client.DefaultRequestHeaders.Add("x-endeavour-sessionid", _sessionId);

            // A relative URI, so GetAsync needs the client to have a base address.
            var jobsEndpoint = $"/api/endeavour/job";

            // Filter to only return the sessions that finished in the date range provided.
            var sessionsSuffix = string.Format(filter, StartTime, EndTime);


            // Passing false overwrites any earlier job file.
            using (var jobWriter = new StreamWriter(Path.Combine(path, jobFileName), false))
            {
                using (var jobResponse = _client.GetAsync(jobsEndpoint))
                {
                    jobResponse.Wait();

                    using (var contentTask = jobResponse.Result.Content.ReadAsStringAsync())
                    {
                        contentTask.Wait();

                        string jobResp = contentTask.Result;

                        // On a failed status nothing is written and jobs stays empty, so the later
                        // phases make no requests and leave session.txt and the log file unwritten
                        // or empty.
                        if (jobResponse.Result.IsSuccessStatusCode)
                        {
                            jobWriter.WriteLine(jobResp);

                            dynamic job = _serializer.DeserializeObject(jobResp);

                            // CollectJobs is the only place jobs gets filled; every later request
                            // derives from its entries.
                            CollectJobs(job, ref jobs);
                        }
                    }
                }
            }

            string fileName = "session.txt";
            string fullName = Path.Combine(path, fileName);

            var sessions = new List<Session>();
            using (var sessionWriter = new StreamWriter(fullName, false))
            {
                foreach (var job in jobs)
                {
                    // The comparison ignores case, so any casing of RUNNING is skipped; a null
                    // status compares as unequal and is still queried.
                    if (string.Compare(job.status, "RUNNING", true) != 0)
                    {
                        // Drops the last three characters of the jobsessions href and appends the
                        // date filter, so a 30-character href keeps its first 27. An href shorter
                        // than three characters makes Remove throw.
                        jobsEndpoint = job.jobsessions.Remove(job.jobsessions.Length - 3) + sessionsSuffix;

                        using (var jobsessionResponse = _client.GetAsync(jobsEndpoint))
                        {
                            jobsessionResponse.Wait();

                            using (var contentTask = jobsessionResponse.Result.Content.ReadAsStringAsync())
                            {
                                contentTask.Wait();

                                string sessionResp = contentTask.Result;

                                if (jobsessionResponse.Result.IsSuccessStatusCode)
                                {
                                    sessionWriter.WriteLine(sessionResp);

                                    dynamic session = _serializer.DeserializeObject(sessionResp);

                                    // Each entry under sessions becomes one Session; the numeric
                                    // fields go through Convert.ToInt64.
                                    foreach (dynamic link in session["sessions"])
                                    {
                                        var p = new Session();

                                        p.id = link["id"];

                                        p.start = Convert.ToInt64(link["start"]);

                                        p.end = Convert.ToInt64(link["end"]);

                                        p.duration = Convert.ToInt64(link["duration"]);

                                        p.expirationTime = Convert.ToInt64(link["expirationTime"]);

                                        // Only the log href is used later, in the log phase;
                                        // statistics and csv are just stored.
                                        p.statistics = link["links"]["statistics"]["href"];

                                        p.log = link["links"]["log"]["href"];

                                        p.csv = link["links"]["csv"]["href"];

                                        sessions.Add(p);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Numbers the log files of the second and later sessions.
            int lastId = 1;

            fullName = Path.Combine(path, logFileName);

            foreach (var session in sessions)
            {
                // The writer is opened without append, and fullName is only renamed after this
                // session's pages, so each session gets its own file, with the first session
                // writing to logFileName itself.
                using (var jobsessionLogWriter = new StreamWriter(fullName, false))
                {
                    jobsEndpoint = session.log;
                   
                    // Follows nextPage links, writing each page on its own line, until a page has
                    // no nextPage or a request fails.
                    while (true)
                    {                        
                        using (var jobsessionLogResponse = _client.GetAsync(jobsEndpoint))
                        {
                            jobsessionLogResponse.Wait();

                            using (var contentTask = jobsessionLogResponse.Result.Content.ReadAsStringAsync())
                            {
                                contentTask.Wait();

                                string sessionLogResp = contentTask.Result;

                                if (jobsessionLogResponse.Result.IsSuccessStatusCode)
                                {
                                    jobsessionLogWriter.WriteLine(sessionLogResp);

                                    dynamic sessionLog = _serializer.DeserializeObject(sessionLogResp);

                                    if (!sessionLog["links"].ContainsKey("nextPage"))
                                        break;

                                    jobsEndpoint = sessionLog["links"]["nextPage"]["href"];
                                }
                                else
                                    break;
                            }
                        }
                    }

                    // For a logFileName like a.txt, later sessions write a1.txt, a2.txt and so on.
                    // If the name has no .txt, Replace changes nothing and each session overwrites
                    // the same file.
                    fullName = Path.Combine(path, logFileName.Replace(".txt", $"{lastId}.txt"));

                    lastId++;
                }
            }
        }                
    }
}
