/*
 * Captures backup-policy data from the REST API into files under the given folder: storage
 * profiles, hypervisors, the VMs linked from each hypervisor, and SQL and Oracle applications.
 * Every request goes through the shared _client, blocks on the async call and writes the raw JSON
 * body only when the status is a success. The hypervisor step must run before the VM step, because
 * it collects the VM links that the VM step requests.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;

namespace SpectrumProtectPlus
{
    internal partial class PolicyDataCollector
    {
        public void WriteCapture(string path)
        {
            // Storage profiles (spec/storageprofile)
            _client.DefaultRequestHeaders.Clear();
            // The headers are cleared just above, so the Accept header and the session id are each
            // set once on the shared client, and every request below relies on them.
            _client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            _client.DefaultRequestHeaders.Add("x-endeavour-sessionid", _sessionId);

            string subUrl = "/api/spec/storageprofile";

            // Passing false overwrites any earlier file; the file is still created, and left
            // empty, when the request fails.
            using (var spStreamWriter = new StreamWriter(Path.Combine(path, spFileName), false))
            {
                using (var response = _client.GetAsync(subUrl))
                {
                    response.Wait();
                    using (var reader = response.Result.Content.ReadAsStringAsync())
                    {
                        reader.Wait();
                        var data = reader.Result;
                        // The body is read before the status check, and on a failure status it is
                        // dropped without being written.
                        if (response.Result.IsSuccessStatusCode)
                        {
                            spStreamWriter.WriteLine(data);
                        }
                    }
                }
            }

            // Hypervisors (hypervisor)
            subUrl = "/api/hypervisor";
            // This list is filled only on a successful hypervisor response; if it stays empty, the
            // VM file is left empty.
            var hypervisors = new List<HypervisorOrApplication>();
            using (var hvStreamWriter = new StreamWriter(Path.Combine(path, hvFileName), false))
            {
                using (var response = _client.GetAsync(subUrl))
                {
                    response.Wait();
                    using (var reader = response.Result.Content.ReadAsStringAsync())
                    {
                        reader.Wait();
                        var data = reader.Result;
                        if (response.Result.IsSuccessStatusCode)
                        {
                            hvStreamWriter.WriteLine(data);
                            // The parser returns nested dictionaries and arrays, which are read
                            // through dynamic; a missing "hypervisors", "name" or "links.vms.href"
                            // key throws here, outside any catch.
                            dynamic d = _serializer.DeserializeObject(data);
                            foreach (var hypervisor in d["hypervisors"])
                            {
                                var hyperv = new HypervisorOrApplication
                                {
                                    Name = hypervisor["name"],
                                    clients = hypervisor["links"]["vms"]["href"]
                                };

                                hypervisors.Add(hyperv);
                            }
                        }
                    }
                }
            }

            // VMs / Clients (vm)
            using (var clientStreamWriter = new StreamWriter(Path.Combine(path, clientFileName), false))
            {
                // One try covers the whole loop, so the first failure logs a warning and skips the
                // remaining hypervisors, while lines already written stay in the file.
                try
                {
                    foreach (var hypervisor in hypervisors)
                    {
                        subUrl = hypervisor.clients;
                        // FixHref rewrites the link in place through ref before it is used as the
                        // request URL.
                        FixHref(ref subUrl);
                        using (var response = _client.GetAsync(subUrl))
                        {
                            response.Wait();
                            using (var reader = response.Result.Content.ReadAsStringAsync())
                            {
                                reader.Wait();
                                var data = reader.Result;
                                if (data == null)
                                    continue;
                                if (response.Result.IsSuccessStatusCode)
                                {
                                    // Each successful hypervisor adds one JSON document as its own
                                    // line.
                                    clientStreamWriter.WriteLine(data);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogWarn("vm: " + ex.Message);
                }
            }

            // Applications (sql and oracle)
            string appFilePath = Path.Combine(path, applicationFileName);
            subUrl = "/api/application/search?resourceType=database&from=hlo&applicationType=sql&pageSize=10000";
            // Both application searches write to the same file, SQL first with false and then
            // Oracle with true.
            WriteApplicationPolicy(subUrl, appFilePath, false);

            subUrl = "/api/application/search?resourceType=database&from=hlo&applicationType=oracle&pageSize=10000";
            WriteApplicationPolicy(subUrl, appFilePath, true);
        }
    }
}
