/*
 * Reads storage occupancy figures from a remote server over HTTPS and turns them into volume and
 * image inventory records. The credentialed constructor builds a Basic-auth HttpClient and probes
 * one storage path. A failing probe marks the server as Gen4 and sets up an authenticated
 * RequestManager. For Gen4, collection turns the JSON summary into one volume record and two XML
 * member lists into image records. Capture writes the same three replies to files, one line each,
 * and playback rebuilds the same records from them, so both must use the same path and file names.
 */
using Selrifen.ManagedAPI;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Xml;

namespace StoreOnce
{
    partial class OccupancyDataCollector
    {
        /// <summary>
        /// Set only by the credentialed constructor; after the single-argument constructor it stays
        /// null, so GetResponse would throw NullReferenceException.
        /// </summary>
        private HttpClient _client;
        /// <summary>
        /// Both constructors raise MaxJsonLength to int.MaxValue so that large replies are not
        /// rejected by the serializer's default length limit.
        /// </summary>
        private JavaScriptSerializer _serializer;
        private string _serverName;

        /// <summary>
        /// True only when the constructor's probe returned a non-success status; false after a
        /// successful probe and after the single-argument constructor.
        /// </summary>
        private bool _isGen4;
        /// <summary>
        /// Created by the credentialed constructor only on the Gen4 path, or by
        /// PlaybackCaptureForGen4 without credentials; collection and capture dereference it, so
        /// they need the Gen4 path.
        /// </summary>
        private RequestManager _requestManager;

        /// <summary>
        /// Blocks on the async calls with Wait. The body is read even when the status is a failure,
        /// so resultText then holds the error body and only the return value tells the cases apart;
        /// a transport failure surfaces as an AggregateException from Wait.
        /// </summary>
        private bool GetResponse(string requestUri, out string resultText)
        {
            using (Task<System.Net.Http.HttpResponseMessage> t1 = _client.GetAsync(requestUri))
            {
                t1.Wait();
                using (Task<string> t2 = t1.Result.Content.ReadAsStringAsync())
                {
                    t2.Wait();
                    resultText = t2.Result;
                    return t1.Result.IsSuccessStatusCode;
                }
            }
        }

        /// <summary>
        /// Adds one volume record built from the dashboard summary, then one image record per VTL
        /// library and per Catalyst store; mediaPools is left unchanged.
        /// </summary>
        private void CollectOccupancyDataForGen4(
            ref Dictionary<int, Selrifen.ManagedAPI.MediaPoolInventoryRecord> mediaPools,
            ref List<MediaVolumeInventoryRecord> volumes,
            ref List<MediaImageInventoryRecord> imageRecords)
        {
            string requestUri = "/api/v1/data-services/dashboard/overview";

            // This request is outside any try block, so if it fails the whole method stops before
            // any record is added.
            var resultVar = (Summary)_requestManager.ExecuteGetRequest<Summary>(requestUri);

            // BytesCleanable is capacity minus disk bytes minus free bytes; for example 1000, 600
            // and 300 give 100.
            volumes.Add(new MediaVolumeInventoryRecord
            {
                ByteCount = resultVar.OverallLocalDiskBytes,
                Capacity = resultVar.OverallLocalCapacityBytes,
                ByteCountPrecompression = resultVar.OverallLocalUserBytes,
                BytesCleanable = resultVar.OverallLocalCapacityBytes - resultVar.OverallLocalDiskBytes - resultVar.OverallLocalFreeBytes,
                CreationDate = null,
                InventoryID = 1,
                LibraryName = "",
                MediaServerName = _serverName,
                Status = 4,
                VolumeName = ""
            });

            //VTL - Library
            try
            {
                // Each section has its own try, so a failed library request still lets the stores
                // section run. Records already added before a failing member stay in the list.
                requestUri = "/api/v1/data-services/vtl/libraries";

                string result = (string)_requestManager.ExecuteGetRequest(requestUri);

                XmlDocument xml = new XmlDocument();
                xml.LoadXml(result);
                XmlNodeList memberNodes = xml.SelectNodes("/Collection/members/member");

                foreach (XmlNode memberNode in memberNodes)
                {
                    long? bytesPrecompression = null;
                    long? bytes = null;

                    // If the element is missing, the indexer returns null and InnerText throws;
                    // the catch below then ends this section.
                    var name = memberNode["name"].InnerText;

                    // TryParse leaves the value null for empty or non-numeric text: "" gives null
                    // and "12345" gives 12345. The same resultnum is reused for each field.
                    if (long.TryParse(memberNode["diskBytes"].InnerText, out long resultnum))
                    {
                        bytes = resultnum;
                    }

                    if (long.TryParse(memberNode["userBytes"].InnerText, out resultnum))
                    {
                        bytesPrecompression = resultnum;
                    }

                    // ByteCountDedup repeats the disk byte count, and the member name serves as
                    // both client and media group name.
                    imageRecords.Add(new MediaImageInventoryRecord
                    {
                        ByteCount = bytes,
                        ByteCountPrecompression = bytesPrecompression,
                        ByteCountDedup = bytes,
                        ClientName = name,
                        InventoryID = 1,
                        MediaGroupName = name,
                        MediaServerName = _serverName
                    });
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged and the method goes on to the stores section.
                Logger.LogWarn("VTL: " + ex.Message);
            }

            //Catalyst Stores - Library
            try
            {
                requestUri = "/api/v1/data-services/cat/stores";

                string result = (string)_requestManager.ExecuteGetRequest(requestUri);

                XmlDocument xml = new XmlDocument();
                xml.LoadXml(result);
                XmlNodeList memberNodes = xml.SelectNodes("/Collection/members/member");

                foreach (XmlNode memberNode in memberNodes)
                {
                    long? bytesPrecompression = null;
                    long? bytes = null;
                    long? filecount = null;

                    var name = memberNode["name"].InnerText;

                    if (long.TryParse(memberNode["diskBytes"].InnerText, out long resultnum))
                    {
                        bytes = resultnum;
                    }

                    if (long.TryParse(memberNode["userBytes"].InnerText, out resultnum))
                    {
                        bytesPrecompression = resultnum;
                    }

                    // Only stores carry numItems, so VTL records leave FileCount unset.
                    if (long.TryParse(memberNode["numItems"].InnerText, out resultnum))
                    {
                        filecount = resultnum;
                    }

                    imageRecords.Add(new MediaImageInventoryRecord
                    {
                        ByteCount = bytes,
                        ByteCountPrecompression = bytesPrecompression,
                        ByteCountDedup = bytes,
                        FileCount = filecount,
                        ClientName = name,
                        InventoryID = 1,
                        MediaGroupName = name,
                        MediaServerName = _serverName
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Catalyst Stores: " + ex.Message);
            }
        }

        /// <summary>
        /// Saves the raw summary, library and store replies under path so that
        /// PlaybackCaptureForGen4 can rebuild the same records without a server; each file is
        /// overwritten.
        /// </summary>
        public void WriteCaptureForGen4(string path)
        {
            string finalStoragePath = Path.Combine(path, storageFileNameForGen4);
            string requestUri = "/api/v1/data-services/dashboard/overview";
            string result = (string)_requestManager.ExecuteGetRequest(requestUri);

            // An empty or null reply writes nothing. Any earlier file stays in place, or none
            // exists, and playback then reads that old file or fails when it opens it.
            if (!string.IsNullOrEmpty(result))
            {
                using (var writer = new StreamWriter(finalStoragePath, false))
                {
                    // Line breaks are stripped because playback reads only the first line; a reply
                    // spread over several lines would otherwise be cut short.
                    writer.WriteLine(result.Replace("\r\n", "").Replace("\n", "").Replace("\r", ""));
                }
            }

            string finalLibraryPath = Path.Combine(path, libraryFileName);

            requestUri = "/api/v1/data-services/vtl/libraries";
            result = (string)_requestManager.ExecuteGetRequest(requestUri);

            if (!string.IsNullOrEmpty(result))
            {
                using (var writer = new StreamWriter(finalLibraryPath, false))
                {
                    writer.WriteLine(result.Replace("\r\n", "").Replace("\n", "").Replace("\r", ""));
                }
            }

            string finalStorePath = Path.Combine(path, storeFileName);

            requestUri = "/api/v1/data-services/cat/stores";
            result = (string)_requestManager.ExecuteGetRequest(requestUri);

            if (!string.IsNullOrEmpty(result))
            {
                using (var writer = new StreamWriter(finalStorePath, false))
                {
                    writer.WriteLine(result.Replace("\r\n", "").Replace("\n", "").Replace("\r", ""));
                }
            }
        }

        /// <summary>
        /// Mirrors CollectOccupancyDataForGen4 on the captured files, with the same mapping. It has
        /// no try blocks, so a missing file or malformed content makes the whole call throw.
        /// Records carry the _serverName set by the constructor.
        /// </summary>
        private void PlaybackCaptureForGen4(
            string serverName, 
            string path,
            ref Dictionary<int, MediaPoolInventoryRecord> mediaPools,
            ref List<MediaVolumeInventoryRecord> volumes,
            ref List<MediaImageInventoryRecord> imageRecords)
        {
            // Built with the server name only and used here just for ParseJson; it replaces any
            // request manager already held.
            _requestManager = new RequestManager(_serverName);
            using (var reader = new StreamReader(Path.Combine(path, storageFileNameForGen4)))
            {
                // Reads the single line that WriteCaptureForGen4 wrote; the whole reply must be on
                // that line.
                string repliesString = reader.ReadLine();
                Summary resultVar = ((Summary)_requestManager.ParseJson<Summary>(repliesString));

                volumes.Add(new MediaVolumeInventoryRecord
                {
                    ByteCount = resultVar.OverallLocalDiskBytes,
                    Capacity = resultVar.OverallLocalCapacityBytes,
                    ByteCountPrecompression = resultVar.OverallLocalUserBytes,
                    BytesCleanable = resultVar.OverallLocalCapacityBytes - resultVar.OverallLocalDiskBytes - resultVar.OverallLocalFreeBytes,
                    CreationDate = null,
                    InventoryID = 1,
                    LibraryName = "",
                    MediaServerName = _serverName,
                    Status = 4,
                    VolumeName = ""
                });
            }

            //VTL - Library
            using (var reader = new StreamReader(Path.Combine(path, libraryFileName)))
            {
                string repliesString = reader.ReadLine();

                XmlDocument xml = new XmlDocument();
                xml.LoadXml(repliesString);
                XmlNodeList memberNodes = xml.SelectNodes("/Collection/members/member");

                foreach (XmlNode memberNode in memberNodes)
                {
                    long? bytesPrecompression = null;
                    long? bytes = null;

                    var name = memberNode["name"].InnerText;

                    if (long.TryParse(memberNode["diskBytes"].InnerText, out long resultnum))
                    {
                        bytes = resultnum;
                    }

                    if (long.TryParse(memberNode["userBytes"].InnerText, out resultnum))
                    {
                        bytesPrecompression = resultnum;
                    }

                    imageRecords.Add(new MediaImageInventoryRecord
                    {
                        ByteCount = bytes,
                        ByteCountPrecompression = bytesPrecompression,
                        ByteCountDedup = bytes,
                        ClientName = name,
                        InventoryID = 1,
                        MediaGroupName = name,
                        MediaServerName = _serverName
                    });
                }
            }

            //Catalyst Stores - Library
            using (var reader = new StreamReader(Path.Combine(path, storeFileName)))
            {
                string repliesString = reader.ReadLine();

                XmlDocument xml = new XmlDocument();
                xml.LoadXml(repliesString);
                XmlNodeList memberNodes = xml.SelectNodes("/Collection/members/member");

                foreach (XmlNode memberNode in memberNodes)
                {
                    long? bytesPrecompression = null;
                    long? bytes = null;
                    long? filecount = null;

                    var name = memberNode["name"].InnerText;

                    if (long.TryParse(memberNode["diskBytes"].InnerText, out long resultnum))
                    {
                        bytes = resultnum;
                    }

                    if (long.TryParse(memberNode["userBytes"].InnerText, out resultnum))
                    {
                        bytesPrecompression = resultnum;
                    }

                    if (long.TryParse(memberNode["numItems"].InnerText, out resultnum))
                    {
                        filecount = resultnum;
                    }

                    imageRecords.Add(new MediaImageInventoryRecord
                    {
                        ByteCount = bytes,
                        ByteCountPrecompression = bytesPrecompression,
                        ByteCountDedup = bytes,
                        FileCount = filecount,
                        ClientName = name,
                        InventoryID = 1,
                        MediaGroupName = name,
                        MediaServerName = _serverName
                    });
                }
            }
        }

        /// <summary>
        /// Sets up the offline case, with no HttpClient and no request manager, as used for
        /// playback.
        /// </summary>
        public OccupancyDataCollector(string serverName)
        {
            _serializer = new JavaScriptSerializer();
            _serializer.MaxJsonLength = int.MaxValue;
            _serverName = serverName;
        }

        public OccupancyDataCollector(
            string serverName,
            string userName,
            string password)
        {

            // ServicePointManager is process-wide, so this forces TLS 1.2 for other connections in
            // the process too.
            ServicePointManager.SecurityProtocol
               = SecurityProtocolType.Tls12;

            _client = new HttpClient();
            _client.BaseAddress = new System.Uri($"https://{serverName}");

            _serializer = new JavaScriptSerializer();
            _serializer.MaxJsonLength = int.MaxValue;
            _serverName = serverName;

            // Basic credentials are "user:password" encoded as ASCII and then Base64; any
            // non-ASCII character becomes '?' before encoding.
            byte[] cred = System.Text.Encoding.ASCII.GetBytes(string.Format("{0}:{1}", userName, password));
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(cred));
            _client.DefaultRequestHeaders.Accept.Add(
                new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

            //Check if it is Gen3 else use Gen4.
            string find_str = "/d2dservices/cluster/servicesets/1/storage/";
            // A success status means the older layout, so _isGen4 stays false and no
            // RequestManager is made. Any non-success status, such as 401, 404 or 500, selects
            // Gen4, and a transport error propagates out of the constructor.
            using (Task<HttpResponseMessage> t1 = _client.GetAsync(find_str))
            {
                t1.Wait();
                if (!t1.Result.IsSuccessStatusCode)
                {
                    _requestManager = new RequestManager(_serverName, userName, password);
                    // Authenticate runs here, before any Gen4 request goes through the request
                    // manager.
                    _requestManager.Authenticate();
                    _isGen4 = true;
                }
            }
        }
    }
}
