/*
 * Posts an empty search filter to an application endpoint and turns the JSON reply into policy
 * data. Each database's storage profiles are matched against known policies; the database's host
 * becomes a client and the database becomes a target. Clients are grouped per policy ID, and
 * targets are deduplicated by name. A second method writes the raw successful reply to a file, and
 * FixHref trims local request URIs to a relative path. Every request blocks on Wait, and the
 * methods share the class's _client, _serializer and _clients members.
 */
namespace SpectrumProtectPlus
{
    using Selrifen.ManagedAPI;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.Http;
    using System.Text;
    using System.Web.Script.Serialization;
    using System.Linq;
    using System.Threading.Tasks;

    partial class PolicyDataCollector
    {
        public static string spFileName = "storageprofile.txt";
        public static string hvFileName = "hypervisor.txt";
        public static string clientFileName = "client.txt";
        public static string applicationFileName = "application.txt";

        /// <summary>
        /// policyInfo is keyed by storage profile name, and results are merged into the two ref
        /// collections passed in. If the status code is not a success, nothing is added and nothing
        /// is logged.
        /// </summary>
        void CollectApplicationPolicy(string requestUri, Dictionary<string, PolicyInfo> policyInfo, ref Dictionary<string, List<PolicyClient>> policyClientDictionary, ref List<PolicyTarget> policyTargetList)
        {
            StringContent jsonPayload = new StringContent(_serializer.Serialize(new
            {
                searchString = ""
            }),
                Encoding.UTF8,
                "application/json");

            using (Task<HttpResponseMessage> task = _client.PostAsync(requestUri, jsonPayload))
            {
                // Wait throws an AggregateException if the request fails, and because this happens
                // outside the try blocks below, the exception reaches the caller.
                task.Wait();
                // The body is read before the status is checked, so an error reply is read and
                // then dropped.
                using (Task<string> task2 = task.Result.Content.ReadAsStringAsync())
                {
                    task2.Wait();
                    var jsonString = task2.Result;

                    if (task.Result.IsSuccessStatusCode)
                    {
                        // Deserialize
                        dynamic results = _serializer.DeserializeObject(jsonString);

                        try
                        {
                            // retrieve the databases
                            dynamic databases;
                            try
                            {
                                // The serializer returns dictionaries, so a reply without a
                                // "databases" key throws KeyNotFoundException here, and "contents"
                                // is then read instead.
                                databases = results["databases"];
                            }
                            catch (System.Exception)
                            {
                                databases = results["contents"];
                            }

                            // for each database 
                            foreach (var database in databases)
                            {
                                // This try covers one database, so a database with a malformed
                                // entry, such as one without "storageProfiles", is logged and the
                                // loop goes on to the next database.
                                try
                                {
                                    foreach (var storageProfile in database["storageProfiles"])
                                    {
                                        PolicyInfo pi = null;

                                        // find the corresponding storage profile
                                        if (policyInfo.TryGetValue(storageProfile, out pi))
                                        {
                                            // since this is an application, the application is the client
                                            Client client = new Client();
                                            client.ClientName = database["host"];
                                            // _clients is keyed by host, so each later database on
                                            // the same host replaces that host's entry.
                                            _clients[database["host"]] = client;

                                            PolicyClient policyClient = new PolicyClient();
                                            policyClient.ClientID = database["host"];
                                            policyClient.ClientName = database["host"];
                                            policyClient.ClientPlatform = database["type"];
                                            policyClient.PolicyID = pi.PolicyID;
                                            policyClient.PolicyInfo = pi;

                                            // A client appears at most once per policy, keyed by
                                            // name. A later database on the same host under the
                                            // same policy reuses the stored client.
                                            if (!policyClientDictionary.ContainsKey(policyClient.PolicyID))
                                            {
                                                // The list is created and the first client added in
                                                // one step, so each list in the dictionary starts
                                                // with one client.
                                                policyClientDictionary.Add(policyClient.PolicyID, new List<PolicyClient>());
                                                policyClientDictionary[policyClient.PolicyID].Add(policyClient);
                                            }
                                            else if (!policyClientDictionary[policyClient.PolicyID].Exists(c => c.ClientName == policyClient.ClientName))
                                            {
                                                policyClientDictionary[policyClient.PolicyID].Add(policyClient);
                                            }

                                            // since this is an application, the database is the target
                                            PolicyTarget policyTarget = new PolicyTarget();

                                            // The target points to the policyClient stored in the
                                            // dictionary for this host and policy.
                                            policyClient = policyClientDictionary[policyClient.PolicyID].Find(c => c.ClientName == policyClient.ClientName);
                                            // Because of the Find above, a second database on a
                                            // host under the same policy gets the stored client,
                                            // not the new one. For example, with databases d1 and
                                            // d2 on host h1 under policy P, both targets end up in
                                            // the PolicyTarget list of the single client for h1 in
                                            // P.
                                            policyTarget.PolicyClient = policyClient;
                                            // The database name serves as both the ID and the name
                                            // of the target.
                                            policyTarget.TargetID = policyTarget.TargetName = database["name"];
                                            // Within one client, a target name is added only once,
                                            // even if several storage profiles of the database map
                                            // to the same policy.
                                            if (policyClient.PolicyTarget.Count(t => t.TargetName == policyTarget.TargetName) == 0)
                                            {
                                                policyClient.PolicyTarget.Add(policyTarget);
                                            }

                                            // The shared list checks names only, across all hosts
                                            // and policies. If two hosts each have a database
                                            // named db1, the second one is still added to its own
                                            // client but is kept out of this list.
                                            if (!policyTargetList.Exists(t => t.TargetName == policyTarget.TargetName))
                                            {
                                                policyTargetList.Add(policyTarget);
                                            }
                                        }
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    Logger.LogWarn($"databases: {ex.Message}");
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Logger.LogWarn($"databases: {ex.Message}");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The writer opens before the request, so the file is created, or emptied when append is
        /// false, even if the reply fails. Only a successful reply is written, as one line of raw
        /// JSON.
        /// </summary>
        void WriteApplicationPolicy(string requestUri, string fileName, bool append = false)
        {
            var jsonPayload = new StringContent(_serializer.Serialize(new
            {
                searchString = ""
            }),
                Encoding.UTF8,
                "application/json");

            using (StreamWriter file = new StreamWriter(fileName, append))
            {
                using (Task<HttpResponseMessage> task = _client.PostAsync(requestUri, jsonPayload))
                {
                    task.Wait();
                    using (Task<string> task2 = task.Result.Content.ReadAsStringAsync())
                    {
                        task2.Wait();
                        var jsonString = task2.Result;
                        if (task.Result.IsSuccessStatusCode)
                        {
                            file.WriteLine(jsonString);
                        }
                    }
                }
            }
        }

        void FixHref(ref string requestUri)
        {
            if (requestUri.IndexOf("localhost") >= 0)
            {
                int hrefIndex = requestUri.IndexOf("api");
                // A value of -1 means "api" was not found, and 0 means it starts the string; in
                // both cases the URI is left unchanged.
                if (hrefIndex > 0)
                {
                    requestUri = requestUri.Substring(hrefIndex - 1);
                }
            }
        }
    }
}
