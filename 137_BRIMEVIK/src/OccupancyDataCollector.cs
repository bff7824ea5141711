/*
 * Builds storage-pool and volume inventory records from the server's REST targets list, or replays
 * that list from a capture file. InitHttpClient must run before any live collection: it configures
 * the shared HttpClient and probes the targets endpoint, and ExecuteCapturedMethod refuses to go
 * live without that client. CollectOccupancyData sends GetTargets through ExecuteCapturedMethod,
 * so a playback run reads the recorded result instead of calling the server, and a capture run
 * writes the live result to disk. Each target becomes one pool record and one matching volume
 * record, appended to the caller's lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using BRIMEVIK.Targets;

namespace BRIMEVIK
{
    /// <summary>
    /// BRIMEVIK capture format is pretty messy involving traversing a bunch of media types. Rather than infer the underlying dump cycle schema, we will just string together the calls that make it possible to derive storage consumption info and move along.
    /// </summary>
    class OccupancyDataCollector
    {
        /// <summary>
        /// Relative path, resolved against the client's BaseAddress; it is used both for the
        /// connection probe in InitHttpClient and for GetTargets.
        /// </summary>
        public static string targetsUri = "/rest/v1.0/targets/";

        private HttpClient _client;
        private string _serverName;
        private string CaptureName { get; set; }
        /// <summary>
        /// Set in the constructor only; MediaInventory is the one type that also sets CaptureName.
        /// </summary>
        private MINOVORestBackupUpdateType _backupUpdateType;

        /// <summary>
        /// Retrieve a JSON response from the given URI
        /// </summary>
        /// <returns>True if the URI return a success status code</returns>
        private bool GetResponse(string requestUri, out string resultText)
        {
            // Blocks on both async calls, so callers get a synchronous result; a transport failure
            // surfaces from Wait as an AggregateException rather than a false return.
            using (Task<HttpResponseMessage> aTask = _client.GetAsync(requestUri))
            {
                aTask.Wait();
                using (Task<string> readStringTask = aTask.Result.Content.ReadAsStringAsync())
                {
                    readStringTask.Wait();
                    // The body is read and returned even for a non-success status, so the caller
                    // decides whether to use it.
                    resultText = readStringTask.Result;
                    return aTask.Result.IsSuccessStatusCode;
                }
            }
        }

        /// <summary>
        /// Keys are upper case; GetCanonicalType is passed an upper-cased target type, so "nfs" and
        /// "NFS" both map to "Disk".
        /// </summary>
        Dictionary<string, string> TypesMap = new Dictionary<string, string>()
        {
            {"AZURE", "Azure Cloud" },
            {"AWS",  "AWS Cloud"    },
            {"NFS",  "Disk"         },
            {"DATA_DOMAIN","Data Domain"  },
        };

        public OccupancyDataCollector(string serverName, MINOVORestBackupUpdateType backupUpdateType)
        {
            _serverName = serverName;
            _backupUpdateType = backupUpdateType;

            // For other update types CaptureName stays null and is passed as is to
            // CaptureUtil.Get.
            if (backupUpdateType == MINOVORestBackupUpdateType.MediaInventory)
                CaptureName = CaptureData.MediaInventoryCapture;
        }

        public void InitHttpClient(string userName, string password, string port)
        {
            // These ServicePointManager settings are process-wide, not per client, so they affect
            // every connection in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Removing before adding keeps exactly one registration when several collectors are
            // initialized, as TestConnection does.
            ServicePointManager.ServerCertificateValidationCallback -= ValidateServerCertificate;
            ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;

            _client = new HttpClient();
            _client.BaseAddress = new Uri(string.Format("https://{0}:{1}", _serverName, port));
            // Basic authentication: "user:pass" is ASCII-encoded, then Base64-encoded into the
            // Authorization header sent on every request.
            byte[] byteArray = Encoding.ASCII.GetBytes(string.Format("{0}:{1}", userName, password));
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            var requestUri = targetsUri;
            // This probe makes a bad host, port or credential fail here, which TestConnection
            // relies on to report failure.
            using (var getTargetsTask = _client.GetAsync(requestUri))
            {
                getTargetsTask.Wait();
                if (!getTargetsTask.Result.IsSuccessStatusCode)
                {
                    throw new ApplicationException(getTargetsTask.Result.ToString());
                }
            }
        }

        public void CollectOccupancyData(ref List<MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
            // In playback this returns the recorded Rootobject without touching _client; a null
            // result, from a failed request or a parse error, yields no records.
            var targets = ExecuteCapturedMethod(() =>
            {
                return GetTargets();
            },
            "GetTargets");

            if (targets != null)
            {
                if (targets.entities != null)
                {
                    foreach (var target in targets.entities)
                    {
                        // Used is total minus free, e.g. total 100 and free 40 give 60; if both
                        // sizes are missing it stays UnavailableBytes.
                        long bytesUsed = Constants.UnavailableBytes;
                        if (target.totalSizeInBytes.HasValue && target.freeSizeInBytes.HasValue)
                            bytesUsed = target.totalSizeInBytes.Value - target.freeSizeInBytes.Value;
                        else if (target.totalSizeInBytes.HasValue)
                            bytesUsed = target.totalSizeInBytes.Value;
                        else if(target.freeSizeInBytes.HasValue)
                            bytesUsed = target.freeSizeInBytes.Value;

                        // InventoryID 1 links these rows to the single header inventory row that
                        // Plugin inserts with the same ID.
                        mediaPools.Add(new MediaPoolInventoryRecord()
                        {
                            ByteCount = bytesUsed,
                            Capacity = target.totalSizeInBytes,
                            InventoryID = 1,
                            PoolName = target.name,
                            ProprietaryType = target.targetType,
                            CanonicalType = GetCanonicalType(target.targetType.ToUpper()),
                        });

                        volumes.Add(new MediaVolumeInventoryRecord()
                        {
                            ByteCount = bytesUsed,
                            Capacity = target.totalSizeInBytes,
                            CreationDate = target.created,
                            InventoryID = 1,
                            MediaServerName = _serverName,
                            Status = string.Compare(target.status, "Active", true) == 0 ? 4L : 0L,
                            VolumeName = target.name,                       
                        });
                    }
                }
            }
        }

        private Rootobject GetTargets()
        {
            // Stays null when the status is not a success or when parsing throws; exceptions are
            // logged and swallowed, not rethrown.
            Rootobject r = null;
            try
            {
                var requestUri = targetsUri;
                string resultText;
                if (this.GetResponse(requestUri, out resultText))
                {
                    r = Utility.ParseJson<Rootobject>(resultText);
                }
            }
            catch (Exception ex)
            {
                Logger.LogInfo("GetTargets: Parsing errors.");
                Logger.LogInfo(ex.Message);
            }
            return r;
        }

        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when the chain, name and availability checks all
            // reported no errors.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private string GetCanonicalType(string targetType)
        {
            if (TypesMap.ContainsKey(targetType))
                return TypesMap[targetType];

            return "Unknown";
        }

        /// <summary>
        /// Order matters: playback is checked first so replays need no client, the client check
        /// comes before the live call, and only a live result is ever written to the capture.
        /// </summary>
        private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
        {
            var captureUtil = CaptureUtil.Get(CaptureName);
            if (captureUtil.PlayingBack(tag))
            {
                return captureUtil.DataContractDeserializeObject<T>(captureUtil.ReadPlayback(tag));
            }

            if (_client == null)
            {
                throw new CollectBackupException("Http client was not provided for getting data");
            }

            var result = mapperFunc.Invoke();

            if (captureUtil.Capturing(tag))
            {
                captureUtil.WriteCapture(tag, captureUtil.DataContractSerializeObject(result));
            }

            return result;
        }

        static class CaptureData
        {
            public const string MediaInventoryCapture = "MediaInventoryCapture";
        }
    }
}
