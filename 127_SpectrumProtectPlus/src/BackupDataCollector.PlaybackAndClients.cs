/*
 * Replays a saved capture from one directory: the job file's first line yields the protection
 * jobs, the session file supplies one line per job in the same order, and one log file per session
 * is read whole and handed to CollectLogs. The collectors share the class fields, so
 * PlaybackCapture returns _backupJobs, and GetClients then builds one Client per distinct client
 * name from those jobs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using DbLinq.Util;
using System.Security.Policy;


namespace SpectrumProtectPlus
{
    partial class BackupDataCollector
    {
        public Dictionary<string, BackupJob> PlaybackCapture(string path)
        {
            List<ProtectionJob> protectionJobs = new List<ProtectionJob>();


            // Only the first line of the job file is read, so it must hold every job as a single
            // JSON document.
            string fullFilePath = System.IO.Path.Combine(path, jobFileName);

            using (System.IO.StreamReader sr = new System.IO.StreamReader(fullFilePath))
            {
                string jobJson = sr.ReadLine();
                dynamic jobDeserialized = _serializer.DeserializeObject(jobJson);

                CollectJobs(jobDeserialized, ref protectionJobs);
            }

            string fullSessionFilePath = System.IO.Path.Combine(path, sessionFileName);
            List<Session> sessions = new List<Session>();

            using (System.IO.StreamReader sessionStreamReader = new System.IO.StreamReader(fullSessionFilePath))
            {
                // Session lines pair with jobs by position; if the session file has fewer lines
                // than there are jobs, the remaining jobs get no sessions.
                foreach (ProtectionJob protectionJob in protectionJobs)
                {
                    string sessionJson = sessionStreamReader.ReadLine();
                    if (sessionJson != null)
                    {
                        dynamic sessionDeserialized = _serializer.DeserializeObject(sessionJson);
                        // Each call adds the paired job's sessions to sessions; all of them are
                        // iterated below.
                        CollectSessions(sessionDeserialized, protectionJob, ref sessions, true);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            int counter = 1;

            string fullLogFilePath = System.IO.Path.Combine(path, logFileName);

            foreach (Session session in sessions)
            {
                List<dynamic> logs = new List<dynamic>();

                // The first session reads the file named logFileName and each later session reads
                // a numbered name, so a name such as log.txt gives log.txt, log1.txt, log2.txt in
                // turn.
                using (System.IO.StreamReader logStreamReader = new System.IO.StreamReader(fullLogFilePath))
                {
                    while (!logStreamReader.EndOfStream)
                    {
                        string logJson = logStreamReader.ReadLine();
                        dynamic logDeserialized = _serializer.DeserializeObject(logJson);
                        logs.Add(logDeserialized);
                    }
                }

                CollectLogs(logs, session);

                // Replace changes every ".txt" in the name, not just the extension.
                fullLogFilePath = System.IO.Path.Combine(path, logFileName.Replace(".txt", $"{counter}.txt"));
                counter++;
            }

            return _backupJobs;
        }

        public DateTime GetLatestCompletionDate()
        {
            return _latestCompletionDate;
        }

        public List<Client> GetClients()
        {
            foreach (BackupJob bj in _backupJobs.Values)
            {
                // The first job seen for a client name supplies its description, and later jobs
                // with that name are skipped; repeated calls add nothing already present.
                if (!_clients.ContainsKey(bj.ClientName))
                {
                    Client client = new Client();
                    client.ClientName = bj.ClientName;
                    client.ClientDescription = bj.Description;
                    _clients.Add(bj.ClientName, client);
                }
            }
            // A placeholder client named noClient is always in the returned list.
            if (!_clients.ContainsKey(noClient))
            {
                Client client = new Client();
                client.ClientName = noClient;
                client.ClientDescription = noClient;
                _clients.Add(noClient, client);
            }
            return _clients.Values.ToList();
        }
    }
}
