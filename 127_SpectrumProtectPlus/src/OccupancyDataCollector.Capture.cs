/*
 * Writes capture files for the connected server and for each partner server it reports.
 * WriteCapture first writes the main pool and detail captures through the existing client. It then
 * blocks on a GET of /api/partner on that client and collects every partner "address". For each
 * address it builds a separate client and writes numbered pool and detail files through
 * WritePoolCapture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Script.Serialization;
using System.Threading.Tasks;
using System.Linq;

using Selrifen.ManagedAPI;

namespace SpectrumProtectPlus
{
    partial class OccupancyDataCollector
    {
        #region Public Methods
        public void WriteCapture(string path)
        {
            string poolFilePath = Path.Combine(path, poolFileName);
            string detailedFilePath = Path.Combine(path, detailFileName);

            WritePoolCapture( _client, _serverName, poolFilePath, detailedFilePath);

            const string urlPartner = "/api/partner";
            List<string> partnerAddressList = new List<string>();

            Logger.LogInfo($"WriteCapture: get data from {urlPartner}.");

            // Both waits block, so the partner list is complete before any partner capture starts.
            using (Task<HttpResponseMessage> partnerResponseTask = _client.GetAsync(urlPartner))
            {
                partnerResponseTask.Wait();
                using (Task<string> partnerResponseBodyTask = partnerResponseTask.Result.Content.ReadAsStringAsync())
                {
                    partnerResponseBodyTask.Wait();
                    string partnerResponseBody = partnerResponseBodyTask.Result;
                    Logger.LogInfo($"WriteCapture: Response: {partnerResponseBody}.");

                    // On a non-success status the body is still logged, but the list stays empty
                    // and only the main capture is written.
                    if (partnerResponseTask.Result.IsSuccessStatusCode)
                    {
                        dynamic partnerResult = _serializer.DeserializeObject(partnerResponseBody);

                        foreach (var partner in partnerResult["partners"])
                        {
                            // Partners without an "address" key are skipped and use up no file
                            // number.
                            if (partner.ContainsKey("address"))
                            {
                                partnerAddressList.Add(partner["address"]);
                            }
                        }
                    }
                }
            }

            Logger.LogInfo($"WriteCapture: Finished getting partnerAddress, count: {partnerAddressList?.Count}.");

            int counterPartner = 1;
            foreach (string item in partnerAddressList)
            {
                // Replace changes every ".txt" in the name, so "pool.txt" becomes "pool1.txt" for
                // the first partner and "pool2.txt" for the second.
                poolFilePath = Path.Combine(path, poolFileName.Replace(".txt", $"{counterPartner}.txt"));
                detailedFilePath = Path.Combine(path, detailFileName.Replace(".txt", $"{counterPartner}.txt"));
                Logger.LogInfo($"WriteCapture: Adding capture file for pool: {poolFilePath} and for detail: {detailedFilePath}.");

                counterPartner++;

                // Each partner client targets port 8900 on that address, sends the same user name
                // and password as Basic credentials, and accepts JSON.
                HttpClient newHttpClient = new HttpClient();
                newHttpClient.BaseAddress = new Uri($"https://{item}:8900");
                byte[] byteUserPasswd = Encoding.ASCII.GetBytes($"{_userName}:{_password}");
                newHttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteUserPasswd));
                newHttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                // The partner address stands in as the server name for this capture.
                WritePoolCapture( newHttpClient, item, poolFilePath, detailedFilePath);
            }

            Logger.LogInfo($"WriteCapture: Finishing the capture.");
        }
        #endregion
    }
}
