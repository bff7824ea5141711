/*
 * Gathers occupancy inventory from a server's REST API on port 8900 and from each partner server
 * that server lists. The constructor sets process-wide TLS and certificate settings and builds an
 * HttpClient with Basic credentials and a JSON Accept header. The partner path reads addresses
 * from /api/partner, then builds a matching client for each address. Both paths pass their client
 * to the CollectOccupancyData overload that takes a client, which fills one shared pool dictionary
 * and the volume and image lists.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Script.Serialization;
using System.Net.Http.Headers;
using System.Net;
using System.Net.Security;

namespace SpectrumProtectPlus
{
    partial class OccupancyDataCollector
    {
        /// <summary>
        /// Sets up only the serializer; the client, server name and credentials are assigned by the
        /// three-argument constructor.
        /// </summary>
        public OccupancyDataCollector()
        {
            _serializer = new JavaScriptSerializer();
            _serializer.MaxJsonLength = int.MaxValue;
        }

        public OccupancyDataCollector(string serverName, string userName, string password)
        {
            Logger.LogInfo("OccupancyDataCollector: Starting the constructor.");
            // ServicePointManager settings are process-wide, so they affect every HTTP connection
            // in the application.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 |
                                                   SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            // Appends a callback that accepts a certificate only when it has no policy errors; a
            // combined delegate returns the result of the last callback invoked, which is this
            // one.
            ServicePointManager.ServerCertificateValidationCallback =
                (RemoteCertificateValidationCallback)Delegate.Combine(
                    ServicePointManager.ServerCertificateValidationCallback,
                    new RemoteCertificateValidationCallback((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None));

            _client = new HttpClient();
            _client.BaseAddress = new Uri(String.Format("https://{0}:8900", serverName));
            Logger.LogInfo(String.Format("OccupancyDataCollector: configuring API URL: {0}", _client.BaseAddress));
            _serializer = new JavaScriptSerializer();
            _serializer.MaxJsonLength = Int32.MaxValue;
            _serverName = serverName;
            _userName = userName;
            _password = password;
            Logger.LogInfo("OccupancyDataCollector: Starting to set Authorization and Accept.");
            // Basic credentials are the ASCII bytes of user:password in Base64, e.g. user a and
            // password b give a:b, then YTpi; non-ASCII characters become question marks.
            var byteArray = Encoding.ASCII.GetBytes(String.Format("{0}:{1}", userName, password));
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));

            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            Logger.LogInfo("OccupancyDataCollector: Added default headers");
        }

        public void CollectOccupancyData(ref Dictionary<String, MediaPoolInventoryRecord> mediaPools,
            ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
            // Uses the constructor's server; ref lets the callee's changes to the three
            // collections reach the caller.
            CollectOccupancyData(_client, _serverName, ref mediaPools, ref volumes, ref imageRecords);
        }

        public void CollectOccupancyDataFromPartners(ref Dictionary<String, MediaPoolInventoryRecord> mediaPools,
            ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
            string partnersURI = "/api/partner";
            List<string> partners = new List<string>();
            Logger.LogInfo("CollectOccupancyDataFromPartners: Request: " + partnersURI + ".");

            // Blocks on each task; the body is read before the status check so it can be logged on
            // success or failure.
            using (var taskToken = _client.GetAsync(partnersURI))
            {
                taskToken.Wait();
                using (var taskRead = taskToken.Result.Content.ReadAsStringAsync())
                {
                    taskRead.Wait();

                    String response = taskRead.Result;
                    Logger.LogInfo("CollectOccupancyDataFromPartners: Response: " + response + ".");
                    if (taskToken.Result.IsSuccessStatusCode)
                    {
                        dynamic data = _serializer.DeserializeObject(response);
                        // DeserializeObject turns a JSON object into a string-keyed dictionary, so
                        // a partners key must be present; entries without an address are skipped.
                        foreach (var item in data["partners"])
                        {
                            if (item.ContainsKey("address"))
                            {
                                partners.Add(item["address"]);
                            }

                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(response))
                    {
                        Logger.LogInfo("CollectOccupancyDataFromPartners: Error in response: " + response + ".");
                        // A non-blank error body goes to ThrowException; an empty one falls
                        // through to the ApplicationException, whose text holds the status line
                        // and headers.
                        ThrowException(response);
                    }
                    else
                    {
                        throw new ApplicationException(taskToken.Result.ToString());
                    }
                }
            }
            Logger.LogInfo(String.Format("CollectOccupancyDataFromPartners: found: {0} partners.",partners?.Count));
            foreach (var partner in partners)
            {
                // Each partner gets its own client with the stored credentials, and its address is
                // both host and server name, so every partner adds to the same collections.
                HttpClient partnerClient = new HttpClient();
                partnerClient.BaseAddress = new System.Uri(String.Format("https://{0}:8900", partner));
                Logger.LogInfo(String.Format("CollectOccupancyDataFromPartners: Requesting {0} ", partnerClient.BaseAddress));
                var byteArray = Encoding.ASCII.GetBytes(String.Format("{0}:{1}", _userName, _password));
                partnerClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                partnerClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                CollectOccupancyData(partnerClient, partner, ref mediaPools, ref volumes, ref imageRecords);
                Logger.LogInfo("CollectOccupancyDataFromPartners: Finished from collecting OccupancyData for Partnes ");
            }
        }
    }
}
