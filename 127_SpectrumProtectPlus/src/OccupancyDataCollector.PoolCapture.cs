/*
 * Fetches the pool list from a REST endpoint through the given HttpClient, blocking on each task,
 * writes the raw JSON to the pool file and collects size records keyed by pool id. It then
 * requests each collected pool's detail resource and writes each successful body as one line of
 * the detail file. The dictionary from the first phase is the only input to the second, so a
 * failed pool-list request yields an empty detail file. Errors in the first phase are logged and
 * swallowed, while errors in the second phase reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace SpectrumProtectPlus
{
    internal partial class OccupancyDataCollector
    {
        private void WritePoolCapture(HttpClient client, string serverName,
            string poolFileFullName, string detailFileFullName)
        {
            // Keyed by each pool's "id" value, so a repeated id replaces the earlier record.
            Dictionary<string, Selrifen.ManagedAPI.MediaPoolInventoryRecord> mediaPoolPropertiesDict = new Dictionary<string, Selrifen.ManagedAPI.MediaPoolInventoryRecord>();

            string requestMediaPoolInventoryFileUri = "/api/pool";

            Selrifen.ManagedAPI.Logger.LogInfo("WriteCapture: requesting media pool information through: " + requestMediaPoolInventoryFileUri + "." );
            try
            {
                // Opened with append false before the request, so the pool file is truncated even
                // if the request fails.
                using (var writer = new StreamWriter(poolFileFullName, false))
                {
                    using (var responseTask = client.GetAsync(requestMediaPoolInventoryFileUri))
                    {
                        responseTask.Wait();
                        using (var asyncResult = responseTask.Result.Content.ReadAsStringAsync())
                        {
                            asyncResult.Wait();
                            var response = asyncResult.Result;

                            Selrifen.ManagedAPI.Logger.LogInfo("WriteCapture: Response: " + response + ".");
                            // Non-success bodies are logged above but neither written nor parsed,
                            // which leaves the dictionary empty.
                            if (responseTask.Result.IsSuccessStatusCode)
                            {
                                // Removing newlines keeps the whole response on one line of the
                                // capture file.
                                writer.WriteLine(response.Replace("\n", ""));
                                dynamic item = _serializer.DeserializeObject(response);

                                // Expects a "pools" array whose entries carry id, name, pool_type,
                                // size_used and size_total.
                                foreach (var obj in item["pools"])
                                {
                                    Selrifen.ManagedAPI.Logger.LogInfo(string.Format("WriteCapture: Getting the media pool: {0}.", obj["name"]));
                                    //get media pools themselves
                                    mediaPoolPropertiesDict[obj["id"]] = new Selrifen.ManagedAPI.MediaPoolInventoryRecord()
                                    {
                                        ByteCount = Convert.ToInt64(obj["size_used"]),
                                        Capacity = Convert.ToInt64(obj["size_total"]),
                                        InventoryID = 1,
                                        PoolName = obj["name"],
                                        TypeName = obj["pool_type"],
                                    };
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception partway through the loop keeps the records added so far, and the
                // detail phase still runs for them.
                Selrifen.ManagedAPI.Logger.LogError("WriteCapture: Error while requesting media pool information from " + requestMediaPoolInventoryFileUri + ". Error: " + e.Message);
                if (e.InnerException != null)
                {
                    Selrifen.ManagedAPI.Logger.LogError("WriteCapture: Inner exception: " + e.InnerException.Message);
                }
            }

            Selrifen.ManagedAPI.Logger.LogInfo(String.Format("WriteCapture: Obtained {0} media pools.", mediaPoolPropertiesDict.Count));

            using (var writer = new StreamWriter(detailFileFullName, false))
            {
                foreach (var pool in mediaPoolPropertiesDict)
                {
                    // The path is built from the id, e.g. id "abc" gives "/api/pool/abc".
                    string requestMediaPoolDetailsUri = requestMediaPoolInventoryFileUri + "/" + pool.Key;
                    Selrifen.ManagedAPI.Logger.LogInfo("WriteCapture: requesting media pool details information through: " + requestMediaPoolDetailsUri + ".");

                    using (var responseTask = client.GetAsync(requestMediaPoolDetailsUri))
                    {
                        responseTask.Wait();
                        using (var asyncResult = responseTask.Result.Content.ReadAsStringAsync())
                        {
                            asyncResult.Wait();
                            var response = asyncResult.Result;
                            Selrifen.ManagedAPI.Logger.LogInfo("WriteCapture: Response: " + response + ".");
                            // A failed detail request is only logged, so that pool gets no line
                            // and the loop moves on.
                            if (responseTask.Result.IsSuccessStatusCode)
                            {
                                writer.WriteLine(response.Replace("\n", ""));
                            }
                        }
                    }
                }
            }
        }
    }
}
