/*
 * Gathers storage occupancy from a JSON REST API: appliance capacity becomes pool and volume
 * records, and each customer's backup-policy sizes become image records, all added to collections
 * the caller passes in. The public CollectOccupancyData first lists appliances and customers. It
 * then makes one follow-up request per appliance Id and per customer Id, and the private overload
 * maps each appliance body. WriteCapture makes the same requests but stores each raw body in its
 * own file. PlaybackCapture reads those files back in the same order and runs the same mapping, so
 * captured data can be replayed without a server.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace JalveVo
{
    /// <summary>
    /// An instance built with the four-argument constructor keeps one client, one set of
    /// credentials and one server name for every later call.
    /// </summary>
    class OccupancyDataCollector
    {
        /// <summary>
        /// Every request goes through this client, so the Basic credentials and JSON Accept header
        /// set in the constructor travel with each one.
        /// </summary>
        private HttpClient _client;
        /// <summary>
        /// JavaScriptSerializer turns JSON objects into string-keyed dictionaries and arrays into
        /// object arrays, which the dynamic indexing below relies on.
        /// </summary>
        private JavaScriptSerializer _serializer;
        /// <summary>
        /// Copied into volume and image records as MediaServerName; pool records do not carry it.
        /// </summary>
        private string _serverName;

        /// <summary>
        /// This constructor leaves _client and _serverName unset. Only PlaybackCapture can run on
        /// an instance built this way; it sets _serverName from its serverName argument, and the
        /// records it builds take MediaServerName from it.
        /// </summary>
        public OccupancyDataCollector()
        {
            _serializer = new JavaScriptSerializer();
            // Raising MaxJsonLength removes the serializer's default limit on input length, so
            // large appliance or report bodies still deserialize.
            _serializer.MaxJsonLength = int.MaxValue;
        }

        public OccupancyDataCollector(string serverName, string userName, string password, string apiUrl )
        {
            // ServicePointManager is process-wide, so this assignment limits every later HTTP
            // connection in the process to TLS 1.2, not just this client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            _client = new HttpClient();
            _client.BaseAddress = new Uri( apiUrl );
            _serializer = new JavaScriptSerializer();
            _serializer.MaxJsonLength = int.MaxValue;
            _serverName = serverName;

            // add autherization
            byte[] asciiBytes = ASCIIEncoding.ASCII.GetBytes( $"{userName}:{password}" );
            // The credentials become "user:password" in ASCII and then Base64; ASCII encoding
            // replaces any non-ASCII character with '?'.
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue( "Basic", Convert.ToBase64String( asciiBytes ) );

            _client.DefaultRequestHeaders.Accept.Add( new MediaTypeWithQualityHeaderValue( "application/json" ) );

        }

        /// <summary>
        /// Always throws. A body with an "error" object gives the message "type: message"; any
        /// other body must hold a top-level "Message" value, which becomes the exception text.
        /// </summary>
        private void ThrowException( string resultText )
        {
            dynamic query = _serializer.DeserializeObject( resultText );
            if ( query.ContainsKey( "error" ) )
            {
                throw new ApplicationException( string.Format( "{0}: {1}", query["error"]["type"], query["error"]["message"] ) );
            }
            throw new ApplicationException( query[ "Message" ] );
        }

        /// <summary>
        /// Maps one appliance detail body to a volume record and a pool record that share the same
        /// used and total byte counts. The collections are changed in place, never replaced, and
        /// must not be null.
        /// </summary>
        private void CollectOccupancyData( string resultText, ref Dictionary<int, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes )
        {
            dynamic response = _serializer.DeserializeObject( resultText );

            // The space fields are scaled by 1,048,576 into bytes: TotalStorageSpace 2048 and
            // AvailableStorageSpace 512 give total 2,147,483,648 and used 1,610,612,736.
            long total = ( long ) ( Convert.ToInt64( response[ "TotalStorageSpace" ] ) * 1024 * 1024 );
            long used = ( long ) ( total - Convert.ToInt64( response[ "AvailableStorageSpace" ] ) * 1024 * 1024 );

            volumes.Add( new MediaVolumeInventoryRecord()
            {
                ByteCount = used,
                Capacity = total,
                InventoryID = 1,
                MediaServerName = _serverName,
                PoolName = response[ "Name" ],
                Status = 4,
                VolumeName = response[ "Name" ]
            } );

            // JavaScriptSerializer returns a small whole-number Id as an int, which the dynamic
            // indexer below needs in order to match the dictionary's int key.
            dynamic poolView = response[ "Id" ];

            // The pool is stored under the appliance Id, so a second body with the same Id
            // overwrites the earlier pool, while its volume record is still appended.
            mediaPools[ poolView ] = new MediaPoolInventoryRecord
            {
                ByteCount = used,
                Capacity = total,
                InventoryID = 1,
                PoolName = response[ "Name" ],
                ProprietaryType = "Disk",
                CanonicalType = "Disk"
            };
        }

        /// <summary>
        /// Runs four request phases in order: the appliance list, each appliance's detail, the
        /// customer list, and each customer's advanced-server report. Every request blocks on Wait,
        /// so failures surface as AggregateException. Only a failed appliance-list request throws;
        /// failed detail, customer or report requests add nothing.
        /// </summary>
        public void CollectOccupancyData( ref Dictionary<int, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords )
        {
            Dictionary<int, dynamic> appliances = new Dictionary<int, dynamic>();
            string url = "/api/v1/appliances";

            // get all the pools and there volumes
            using ( Task<HttpResponseMessage> getResponseTask = _client.GetAsync( url ) )
            {
                getResponseTask.Wait();
                using ( Task<string> resultTask = getResponseTask.Result.Content.ReadAsStringAsync() )
                {
                    resultTask.Wait();
                    string resultText = resultTask.Result;

                    if ( getResponseTask.Result.IsSuccessStatusCode )
                    {
                        dynamic query = _serializer.DeserializeObject( resultText );

                        // If one list entry cannot be read, the loop stops there with a warning.
                        // Appliances stored before it are still processed.
                        try
                        {
                            foreach ( var q in query )
                            {
                                // Entries are keyed by Id, so a repeated Id keeps only the last
                                // entry.
                                appliances[ q[ "Id" ] ] = q;
                            }
                        }
                        catch ( Exception e )
                        {
                            Logger.LogWarn( "appliances: " + e.Message );
                        }
                    }
                    else if ( !string.IsNullOrWhiteSpace( resultText ) )
                    {
                        // A failed request whose body has text is turned into an
                        // ApplicationException built from the body's error fields.
                        ThrowException( resultText );
                    }
                    else
                    {
                        // With no body to read, the response's own ToString, which includes the
                        // status code, becomes the message.
                        throw new ApplicationException( getResponseTask.Result.ToString() );
                    }
                }
            };


            foreach ( KeyValuePair<int, dynamic> keyValue in appliances )
            {
                url = $"/api/v1/appliances/{keyValue.Key}";

                // get all the pools and there volumes
                using ( Task<HttpResponseMessage> getResponseTask = _client.GetAsync( url ) )
                {
                    getResponseTask.Wait();
                    using ( Task<string> resultTask = getResponseTask.Result.Content.ReadAsStringAsync() )
                    {
                        resultTask.Wait();
                        string resultText = resultTask.Result;

                        // A failed detail request is skipped without a log entry, so that
                        // appliance contributes no pool or volume.
                        if ( getResponseTask.Result.IsSuccessStatusCode )
                        {
                            CollectOccupancyData( resultText, ref mediaPools, ref volumes );
                        }
                    }
                };
            }

            Dictionary<int, dynamic> customers = new Dictionary<int, dynamic>();
            url = "/api/v1/customers";
            // get all the customers
            using ( Task<HttpResponseMessage> getResponseTask = _client.GetAsync( url ) )
            {
                getResponseTask.Wait();
                using ( Task<string> resultTask = getResponseTask.Result.Content.ReadAsStringAsync() )
                {
                    resultTask.Wait();
                    string resultText = resultTask.Result;

                    // Unlike the appliance list, a failed customer-list request neither throws nor
                    // logs; the customer dictionary stays empty and no reports are fetched.
                    if ( getResponseTask.Result.IsSuccessStatusCode )
                    {

                        dynamic query = _serializer.DeserializeObject( resultText );

                        foreach ( var q in query )
                        {
                            customers[ q[ "Id" ] ] = q;
                        }

                    }
                }
            };

            foreach ( var customer in customers )
            {
                url = $"/api/v1/reports/advancedserver/{customer.Key}";
                // get the backup policies of the customer
                using ( Task<HttpResponseMessage> getResponseTask = _client.GetAsync( url ) )
                {
                    getResponseTask.Wait();
                    using ( Task<string> resultTask = getResponseTask.Result.Content.ReadAsStringAsync() )
                    {
                        resultTask.Wait();
                        string resultText = resultTask.Result;

                        if ( getResponseTask.Result.IsSuccessStatusCode )
                        {
                            dynamic query = _serializer.DeserializeObject( resultText );

                            foreach ( var q in query )
                            {
                                // One image record is made per report entry. ByteCount and
                                // ByteCountDedup both take BackupPolicySizeOnVaults, and each
                                // dynamic value is converted at run time to the property's type.
                                imageRecords.Add( new MediaImageInventoryRecord()
                                {
                                    ByteCount = q[ "BackupPolicySizeOnVaults" ],
                                    ByteCountPrecompression = q[ "BackupPolicySize" ],
                                    ByteCountDedup = q[ "BackupPolicySizeOnVaults" ],
                                    ClientName = q[ "ServerName" ],
                                    InventoryID = 1,
                                    MediaGroupName = q[ "BackupPolicyName" ],
                                    MediaServerName = _serverName
                                } );
                            }


                        }
                    }
                };
            }
        }

 
        /// <summary>
        /// WriteCapture and PlaybackCapture both build file names from these static fields, so
        /// changing them between a capture and its playback makes playback look for files that were
        /// never written.
        /// </summary>
        public static string applianceFileName = "appliance.txt";
        public static string customerFileName = "customer.txt";

        /// <summary>
        /// Needs the four-argument constructor, since it uses _client. Each body is written to its
        /// own file under path: appliance.txt, "{Id}appliance.txt", customer.txt and
        /// "{Id}advancedserver.txt". Failed requests raise no exception, unlike the live appliance
        /// list.
        /// </summary>
        public void WriteCapture( string path )
        {
            string applianceFile = Path.Combine( path, applianceFileName );
            Dictionary<int, dynamic> appliances = new Dictionary<int, dynamic>();

            // build up the url
            string url = $"/api/v1/appliances";

            // get it
            using ( StreamWriter dump = new StreamWriter( applianceFile, false ) )
            using ( Task<HttpResponseMessage> getResponseTask = _client.GetAsync( url ) )
            {
                getResponseTask.Wait();
                using ( Task<string> resultTask = getResponseTask.Result.Content.ReadAsStringAsync() )
                {
                    resultTask.Wait();
                    string resultText = resultTask.Result;

                    // WriteLine adds a line break after the body, and playback reads back only the
                    // first line, so a capture replays whole only while each body is a single line
                    // of JSON.
                    if ( getResponseTask.Result.IsSuccessStatusCode )
                    {
                        // dump it
                        dump.WriteLine( resultText );

                        dynamic query = _serializer.DeserializeObject( resultText );

                        foreach ( var q in query )
                        {
                            appliances[ q[ "Id" ] ] = q;
                        }
                    }
                }
            };

            foreach ( var appliance in appliances )
            {
                // For appliance Id 7 this is "7appliance.txt". The writer opens, truncating the
                // file, before the request is sent, so a failed request leaves an empty file.
                string file = Path.Combine( path, $"{appliance.Key}{applianceFileName}" );
                url = $"/api/v1/appliances/{appliance.Key}";

                // get it
                using ( StreamWriter dump = new StreamWriter( file, false ) )
                using ( Task<HttpResponseMessage> getResponseTask = _client.GetAsync( url ) )
                {
                    getResponseTask.Wait();
                    using ( Task<string> resultTask = getResponseTask.Result.Content.ReadAsStringAsync() )
                    {
                        resultTask.Wait();
                        string resultText = resultTask.Result;

                        if ( getResponseTask.Result.IsSuccessStatusCode )
                        {
                            // dump it
                            dump.WriteLine( resultText );

                        }
                    }
                };
            }

            string customerFile = Path.Combine( path, customerFileName );
            Dictionary<int, dynamic> customers = new Dictionary<int, dynamic>();

            // build up the url
            url = $"/api/v1/customers";

            // get it
            using ( StreamWriter dump = new StreamWriter( customerFile, false ) )
            using ( Task<HttpResponseMessage> getResponseTask = _client.GetAsync( url ) )
            {
                getResponseTask.Wait();
                using ( Task<string> resultTask = getResponseTask.Result.Content.ReadAsStringAsync() )
                {
                    resultTask.Wait();
                    string resultText = resultTask.Result;

                    if ( getResponseTask.Result.IsSuccessStatusCode )
                    {
                        // dump it
                        dump.WriteLine( resultText );

                        dynamic query = _serializer.DeserializeObject( resultText );

                        foreach ( var q in query )
                        {
                            customers[ q[ "Id" ] ] = q;
                        }
                    }
                }
            };

            foreach ( var customer in customers )
            {
                url = $"/api/v1/reports/advancedserver/{customer.Key}";
                // For customer Id 12 the report is stored as "12advancedserver.txt", next to
                // customer.txt.
                string file = Path.Combine( path, $"{customer.Key.ToString()}advancedserver.txt" );

                // get it
                using ( StreamWriter dump = new StreamWriter( file, false ) )
                using ( Task<HttpResponseMessage> getResponseTask = _client.GetAsync( url ) )
                {
                    getResponseTask.Wait();
                    using ( Task<string> resultTask = getResponseTask.Result.Content.ReadAsStringAsync() )
                    {
                        resultTask.Wait();
                        string resultText = resultTask.Result;

                        if ( getResponseTask.Result.IsSuccessStatusCode )
                        {
                            // dump it
                            dump.WriteLine( resultText );

                        }
                    }
                };
            }

        }

        /// <summary>
        /// Replays a capture written by WriteCapture in the same order and with the same record
        /// mapping. A missing file throws FileNotFoundException, and an empty list file yields a null
        /// first line; an empty appliance or report file (its request failed) is skipped, as live.
        /// </summary>
        public void PlaybackCapture( string serverName, string path, ref Dictionary<int, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords )
        {
            // Set before any record is built, so replayed volume and image records carry this name
            // instead of any name given to a constructor.
            _serverName = serverName;
            string applianceFile = Path.Combine( path, applianceFileName );
            Dictionary<int, dynamic> appliances = new Dictionary<int, dynamic>();

            dynamic query;
            using ( StreamReader dump = new StreamReader( applianceFile ) )
            {
                // Only the first line is read, matching the single WriteLine that WriteCapture
                // uses for each body.
                string resultText = dump.ReadLine();

                query = _serializer.DeserializeObject( resultText );

                foreach ( var q in query )
                {
                    appliances[ q[ "Id" ] ] = q;
                }
            }

            foreach ( var appliance in appliances )
            {
                string file = Path.Combine( path, $"{appliance.Key}{applianceFileName}" );

                using ( StreamReader dump = new StreamReader( file ) )
                {
                    string resultText = dump.ReadLine();

                    // The empty-file check handles the empty file a failed detail request leaves
                    // behind in the capture.
                    if ( !string.IsNullOrWhiteSpace( resultText ) )
                    {
                        // Replay goes through the same private mapping as the live path, so pools
                        // and volumes come out identical for identical bodies.
                        CollectOccupancyData( resultText, ref mediaPools, ref volumes );
                    }
                }
            }

            string customerFile = Path.Combine( path, customerFileName );
            Dictionary<int, dynamic> customers = new Dictionary<int, dynamic>();

            using ( StreamReader dump = new StreamReader( customerFile ) )
            {
                string resultText = dump.ReadLine();

                query = _serializer.DeserializeObject( resultText );

                foreach ( var q in query )
                {
                    customers[ q[ "Id" ] ] = q;
                }
            }

            foreach ( var customer in customers )
            {
                string file = Path.Combine( path, $"{customer.Key.ToString() }advancedserver.txt" );

                using ( StreamReader dump = new StreamReader( file ) )
                {
                    string resultText = dump.ReadLine();
                    // Skips the empty file left by a failed report request, matching the live
                    // path, where a failed report adds no image records.
                    if ( string.IsNullOrWhiteSpace( resultText ) )
                        continue;
                    dynamic querys = _serializer.DeserializeObject( resultText );

                    foreach ( var q in querys )
                    {
                        imageRecords.Add( new MediaImageInventoryRecord()
                        {
                            ByteCount = q[ "BackupPolicySizeOnVaults" ],
                            ByteCountPrecompression = q[ "BackupPolicySize" ],
                            ByteCountDedup = q[ "BackupPolicySizeOnVaults" ],
                            ClientName = q[ "ServerName" ],
                            InventoryID = 1,
                            MediaGroupName = q[ "BackupPolicyName" ],
                            MediaServerName = _serverName
                        } );
                    }

                }
            };

        }
    }
}
