/*
 * Gathers copy-job records from a server's REST interface, or from files captured earlier, and
 * turns them into BackupJob entries in one dictionary that every collection and playback call adds
 * to. The constructor that takes credentials probes the older d2dservices endpoint and, when that
 * probe fails, switches to the Gen4 path served through RequestManager; the single-argument
 * constructor only prepares parsing for playback. CollectBackupData and WriteCapture branch on
 * that choice, while PlaybackCapture picks the format by whether storage.txt exists. Each parsed
 * job passes through a CollectCopyJob overload, which filters by the StartTime–EndTime window in
 * live runs only, drops pending or running jobs, and advances the latest completion date that
 * GetLatestCompletionDate reports.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Text.RegularExpressions;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Selrifen.ManagedAPI;


namespace StoreOnce
{
    class BackupDataCollector
    {
        /// <summary>
        /// Capture file names for the older API: storage.txt holds one line per service set, and
        /// the two store names start numbered series built by replacing ".txt", e.g. storeOut.txt,
        /// storeOut1.txt, storeOut2.txt, which the playback methods rebuild in the same order.
        /// </summary>
        private static string storageFileName = "storage.txt";
        private static string storeOutFileName = "storeOut.txt";
        private static string storeInFileName = "storeIn.txt";

        /// <summary>
        /// Holds the Gen4 overview response; PlaybackCapture switches to Gen4 playback when
        /// storage.txt is absent, and that playback then reads this file.
        /// </summary>
        private static string storageFileNameForGen4 = "storageForGen4.txt";

        /// <summary>
        /// Left null by the playback constructor; GetResponse then fails inside its try and reports
        /// false.
        /// </summary>
        HttpClient _client;
	JavaScriptSerializer _serializer;
	string _serverName;
        /// <summary>
        /// True when the constructor's probe of service set 1 storage returns a non-success status;
        /// the Gen4 methods then send their requests through _requestManager.
        /// </summary>
        bool _isGen4;
        RequestManager _requestManager;

	/// <summary>
	/// Accumulates across calls, keyed by job id for the older API or by a composite key for Gen4;
	/// a later record with the same key replaces the earlier one, and the collection and playback
	/// methods return this same instance.
	/// </summary>
	private Dictionary<string, BackupJob> _backupJobs;
	/// <summary>
	/// UTC end time of the newest stored job; stays at its initial value when no job has been
	/// stored.
	/// </summary>
	private DateTime _latestCompletionDate;
	/// <summary>
	/// Filled by GetClients and kept between calls.
	/// </summary>
	private Dictionary<string, Client> _clients;
        
        /// <summary>
        /// Canonical level labels for outbound copies (read side) and inbound copies (write side).
        /// </summary>
        private string repRead = "Replication Read";
        private string repWrite = "Replication Write";
        /// <summary>
        /// Direction segments inserted into Gen4 copy-job URLs, e.g.
        /// ".../store/0/direction/outbound".
        /// </summary>
        private string inbound = "inbound";
        private string outbound = "outbound";

        /// <summary>
        /// The older API scan covers service sets 1..MaxServicesets and, because the loops test
        /// storeNumber &lt;= StoreNumPerServiceset, stores 0, 1 and 2 in each, i.e. 8 × 3 = 24
        /// requests per direction.
        /// </summary>
        int MaxServicesets = 8;
        int StoreNumPerServiceset = 2;
        
	/// <summary>
	/// Window bounds for live collection, compared against SelrifenUtils.ToSelrifenDate of each
	/// job's UTC end time, so they must be in that same scale; playback ignores them.
	/// </summary>
	public long StartTime { get; set; }
	public long EndTime { get; set; }
        /// <summary>
        /// Server software version, set by the collection and playback methods; when several
        /// entries carry one, the last read wins.
        /// </summary>
        public String Version { get; set; }
	/// <summary>
	/// Playback-only constructor: creates no HttpClient and no RequestManager, so _isGen4 stays
	/// false and PlaybackCaptureForGen4 builds its own RequestManager for parsing.
	/// </summary>
	public BackupDataCollector( string serverName )
	{
            // For playback of captured data
            _backupJobs = new Dictionary<string, BackupJob>();
            _latestCompletionDate = DateTime.MinValue.ToUniversalTime();
            _clients = new Dictionary<string, Client>();
            _serializer = new JavaScriptSerializer();
            // Raises the serializer's size limit so large copy-job responses and capture lines can
            // be deserialized.
            _serializer.MaxJsonLength = Int32.MaxValue;
            _serverName = serverName;
	}

	/// <summary>
	/// Live constructor: configures a client with basic authentication, then probes service set 1
	/// storage to decide which API the server speaks.
	/// </summary>
	public BackupDataCollector( string serverName, string userName, string password )
	{
            _backupJobs = new Dictionary<string, BackupJob>();
            _latestCompletionDate = DateTime.MinValue.ToUniversalTime();
            _clients = new Dictionary<string, Client>();
            
            // This is a process-wide setting limited to TLS 1.2, so it applies to other
            // ServicePointManager-based connections in the process too.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            _client = new HttpClient();
            _client.BaseAddress = new Uri( string.Format( "https://{0}", serverName ) );
            _serializer = new JavaScriptSerializer();
            _serializer.MaxJsonLength = Int32.MaxValue;
            _serverName = serverName;
            
            // Basic credentials are "user:password" encoded as ASCII and then Base64; ASCII
            // encoding turns characters outside ASCII into '?'.
            byte[] byteArray = Encoding.ASCII.GetBytes( $"{userName}:{password}" );
            _client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue( "Basic", Convert.ToBase64String( byteArray ) );
            _client.DefaultRequestHeaders.Accept.Add( new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue( "application/json" ) );

            string requestUri = "/d2dservices/cluster/servicesets/1/storage/";
            // The probe blocks on the task; an exception from the request itself, such as a
            // connection failure, leaves the constructor, while a non-success status selects the
            // Gen4 path.
            using( var tsk = _client.GetAsync( requestUri ) )
            {
                tsk.Wait();
                if(!tsk.Result.IsSuccessStatusCode)
                {
                    // RequestManager is authenticated once here; afterwards _client stays
                    // configured but collection and capture go through the Gen4 methods instead.
                    _requestManager = new RequestManager( serverName, userName, password );
                    _requestManager.Authenticate();
                    _isGen4 = true;
                }
            }
	}
        
        

        /// <summary>
        /// Parses one older-API copy-job response. numSet is the service set number appended to the
        /// store name, e.g. origin store "StoreA" in set 2 gives TargetName "StoreA(2)". Any
        /// exception stops the rest of this response and is only logged; jobs stored before it
        /// stay.
        /// </summary>
        private void CollectCopyJob(string resultText, TimeZoneInfo timeZone, int numSet, bool outbound = true, bool playBack = false )
        {
            try
            {
                // The response repeats the key "storeCopyJob" once per job; numbering the
                // occurrences "0", "1", "2", ... in order gives each job its own key, so every job
                // becomes a separate entry of storeCopyJobs.
                Regex inRegex = new Regex( "\"storeCopyJob\"" );
                int count = 0;
                string modText = inRegex.Replace( resultText, match => string.Format( "\"{0}\"", count++ ) );
                dynamic copyResponse = _serializer.DeserializeObject( modText );

                // Iterating the deserialized dictionary yields key/value pairs, hence job.Value.
                foreach( var job in copyResponse["storeCopyJobs"] )
                {
                    var backupJob = new BackupJob();
                    var curStatus = "";
                    // Stays null when no endedTime parses; a null end date never advances the
                    // latest completion date.
                    DateTime? endedDate = null;
                    string description = string.Empty;

                    // properties is a list of property maps; each pass overwrites the same
                    // BackupJob fields, so with several entries the last one wins.
                    foreach( var properties in job.Value["properties"] )
                    {
                        long intValue = 0;

                        backupJob.Key = properties["id"];
                        curStatus = properties["status"];
                        if( outbound )
                        {
                            backupJob.TargetName = properties["originStore"] + "(" + numSet + ")";
                            backupJob.Description = properties["originItem"];

                            description = "Copy to " + properties["destStore"];
                        }
                        else
                        {
                            backupJob.TargetName = properties["destStore"] + "(" +  numSet + ")";
                            backupJob.Description = properties["destItem"];

                            description = "Copy from " + properties["originStore"];
                        }
                        backupJob.GroupName = properties["applicationId"];
                        // Unparsable numeric or date fields are skipped and leave the BackupJob
                        // defaults in place.
                        if( Int64.TryParse( properties["dataCopied"], out intValue ) )
                        {
                            backupJob.BytesBackedUp = intValue;
                            backupJob.ByteCount = intValue;
                        }
                        if( DateTime.TryParse( properties["queuedTime"], out DateTime currentDate ) )
                        {
                            // Server times carry no zone: they are marked Unspecified and
                            // converted from timeZone to UTC before ToSelrifenDate, e.g. 10:00 in
                            // a zone at UTC+2 becomes 08:00 UTC.
                            backupJob.QueuedDate = SelrifenUtils.ToSelrifenDate( TimeZoneInfo.ConvertTimeToUtc( DateTime.SpecifyKind( currentDate, DateTimeKind.Unspecified ), timeZone ) );
                        }

                        if( DateTime.TryParse( properties["startedTime"], out currentDate ) )
                        {
                            backupJob.StartDate = SelrifenUtils.ToSelrifenDate( TimeZoneInfo.ConvertTimeToUtc( DateTime.SpecifyKind( currentDate, DateTimeKind.Unspecified ), timeZone ) );
                        }

                        if( DateTime.TryParse( properties["endedTime"], out currentDate ) )
                        {
                            // Kept as a UTC DateTime because it serves both the window test and
                            // _latestCompletionDate.
                            endedDate = TimeZoneInfo.ConvertTimeToUtc( DateTime.SpecifyKind( currentDate, DateTimeKind.Unspecified ), timeZone );
                        }

                        if( Int64.TryParse( properties["jobDuration"], out intValue ) )
                        {
                            backupJob.JobDuration = intValue * 1000; // convert to milliseconds
                        }

                        // Disk bytes written fill both the post-dedup and compressed counts, as
                        // bytes copied above fill both backed-up counts.
                        if( Int64.TryParse( properties["diskBytesWritten"], out intValue ) )
                        {
                            backupJob.BytesPostDedup = intValue;
                            backupJob.BytesCompressed = intValue;
                        }
                    }

                    // Playback skips the window so a capture replays every finished job regardless
                    // of StartTime and EndTime.
                    if( !playBack )
                    {
                        // Jobs are selected by end time: one that started before StartTime but
                        // ended inside the window is kept.
                        if( ((SelrifenUtils.ToSelrifenDate( endedDate ) < StartTime) || (SelrifenUtils.ToSelrifenDate( endedDate ) > EndTime)) )
                        {
                            continue;
                        }
                    }

                    // Pending and running states (case-insensitive) are skipped entirely; only
                    // other states create a record.
                    if( string.Compare( curStatus, "Pending", true ) != 0 && string.Compare( curStatus, "Running", true ) != 0 )
                    {
                        // Every copy record shares LevelCode -1; the direction is carried by
                        // CanonicalLevel and LevelName.
                        backupJob.LevelCode = -1;
                        if( outbound )
                        {
                            backupJob.CanonicalLevel = repRead;
                            backupJob.LevelName = "Copy Source";
                        }
                        else
                        {
                            backupJob.CanonicalLevel = repWrite;
                            backupJob.LevelName = "Copy Destination";
                        }
                        // Every copy record is attributed to the server itself, which is why
                        // GetClients yields at most one client.
                        backupJob.ClientName = _serverName;
                        backupJob.ExpirationDate = null;
                        backupJob.FileCount = 1;
                        backupJob.GroupDate = backupJob.StartDate;
                        backupJob.GroupDuration = null;

                        // Each stored job gets exactly two events at its start date: the direction
                        // message, then the status, e.g. "Copy Completed" with no error or "Copy
                        // Failed" with ErrorCount 1.
                        BackupEvent e = new BackupEvent();
                        e.EventDate = backupJob.StartDate;
                        e.MessageText = description;
                        e.ErrorCount = 0;
                        e.ErrorSet = 0;
                        backupJob.BackupEvent.Add( e );

                        e = new BackupEvent();
                        e.EventDate = backupJob.StartDate;
                        e.MessageText = "Copy " + curStatus;
                        if( string.Compare( curStatus, "Completed", true ) == 0 )
                        {
                            e.ErrorCount = 0;
                            e.ErrorSet = 0;
                        }
                        else
                        {
                            e.ErrorCount = 1;
                            // Finished states other than Completed count one error but tag it with
                            // the BACKUP_NOT_AN_ERROR set value.
                            e.ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR.GetHashCode();
                        }
                        backupJob.BackupEvent.Add( e );

                        // Indexer assignment: a repeated id replaces the earlier record instead of
                        // throwing.
                        _backupJobs[backupJob.Key] = backupJob;

                        if( endedDate != null && endedDate > _latestCompletionDate )
                        {
                            _latestCompletionDate = (DateTime)endedDate;
                        }
                    }
                }
            }
            catch( Exception e )
            {
                Logger.LogInfo( "CollectCopyJob: Parsing errors." );
                Logger.LogInfo( e.Message );
            }

        }

        /// <summary>
        /// Gen4 variant working on an already typed CopyJob; the mapping matches the string
        /// overload except that fields need no parsing and TargetName has no set suffix.
        /// </summary>
        private void CollectCopyJob(CopyJob cj, TimeZoneInfo timeZone, bool outbound = true, bool playBack = false )
        {
            try
            {
                var backupJob = new BackupJob();
                string curStatus = "";
                DateTime? endedDate = null;
                string description = string.Empty;

                // Composite key of id, client IP, start time text and direction, so the same job
                // seen outbound and inbound ends in "True" and "False" and yields two records; the
                // start time text follows the current culture's format.
                backupJob.Key = cj.Id + cj.ClientIpAddress + cj.StartedDate.ToString() + outbound.ToString();
                curStatus = cj.JobStatusString;
                if( outbound )
                {
                    backupJob.TargetName = cj.Origin.StoreName;
                    backupJob.Description = cj.Origin.ItemName;
                    description = "Copy to " + cj.Destination.StoreName;
                }
                else
                {
                    backupJob.TargetName = cj.Destination.StoreName;
                    backupJob.Description = cj.Destination.ItemName;
                    description = "Copy from " + cj.Origin.StoreName;
                }
                
                backupJob.GroupName = cj.ApplicationId;
                backupJob.BytesBackedUp = cj.DataCopiedBytes;
                backupJob.ByteCount = cj.DataCopiedBytes;               
                backupJob.QueuedDate = SelrifenUtils.ToSelrifenDate( TimeZoneInfo.ConvertTimeToUtc( DateTime.SpecifyKind( cj.QueuedDate, DateTimeKind.Unspecified ), timeZone ) );
                backupJob.StartDate = SelrifenUtils.ToSelrifenDate( TimeZoneInfo.ConvertTimeToUtc( DateTime.SpecifyKind( cj.StartedDate, DateTimeKind.Unspecified ), timeZone ) );

                // EndedDate is a plain DateTime here, so endedDate is always set and always takes
                // part in the window test and the latest-date comparison.
                endedDate = TimeZoneInfo.ConvertTimeToUtc( DateTime.SpecifyKind( cj.EndedDate, DateTimeKind.Unspecified ), timeZone );
                
                // convert to milliseconds
                backupJob.JobDuration = cj.JobDurationSeconds * 1000;
                backupJob.BytesPostDedup = cj.WrittenDiskBytes;
                backupJob.BytesCompressed = cj.WrittenDiskBytes;

                if( !playBack )
                {
                    if( ((SelrifenUtils.ToSelrifenDate( endedDate ) < StartTime) || (SelrifenUtils.ToSelrifenDate( endedDate ) > EndTime)) )
                    {
                        return;
                    }
                }

                // Returns early for pending or running jobs, so everything below runs only for
                // finished states.
                if( string.Compare( curStatus, "Pending", true ) == 0 || string.Compare( curStatus, "Running", true ) == 0 )
                {
                    return;
                }
                backupJob.LevelCode = -1;
                if( outbound )
                {
                    backupJob.CanonicalLevel = repRead;
                    backupJob.LevelName = "Copy Source";
                }
                else
                {
                    backupJob.CanonicalLevel = repWrite;
                    backupJob.LevelName = "Copy Destination";
                }
                backupJob.ClientName = _serverName;
                backupJob.ExpirationDate = null;
                backupJob.FileCount = 1;
                backupJob.GroupDate = backupJob.StartDate;
                backupJob.GroupDuration = null;

                BackupEvent e = new BackupEvent();
                e.EventDate = backupJob.StartDate;
                e.MessageText = description;
                e.ErrorCount = 0;
                e.ErrorSet = 0;
                backupJob.BackupEvent.Add( e );

                e = new BackupEvent();
                e.EventDate = backupJob.StartDate;
                e.MessageText = "Copy " + curStatus;
                if( string.Compare( curStatus, "Completed", true ) == 0 )
                {
                    e.ErrorCount = 0;
                    e.ErrorSet = 0;
                }
                else
                {
                    e.ErrorCount = 1;
                    e.ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR.GetHashCode();
                }
                backupJob.BackupEvent.Add( e );

                _backupJobs[backupJob.Key] = backupJob;

                if( endedDate != null && endedDate > _latestCompletionDate )
                {
                    _latestCompletionDate = (DateTime)endedDate;
                }
            }
            catch( Exception e )
            {
                Logger.LogInfo( "CollectCopyJob: Parsing errors." );
                Logger.LogInfo( e.Message );
            }
        }

	/// <summary>
	/// Blocking GET relative to the base address. The body is read even for error statuses, so
	/// callers get the server's error text with a false result; on an exception resultText becomes
	/// the exception message.
	/// </summary>
	private bool GetResponse( string requestUri, out string resultText )
	{
            try
            {
                using( var tsk = _client.GetAsync( requestUri ) )
                {
                    tsk.Wait();
                    using( var r = tsk.Result.Content.ReadAsStringAsync() )
                    {
                        r.Wait();
                        resultText = r.Result;
                        return tsk.Result.IsSuccessStatusCode;
                    }
                }
            } catch( Exception e )
            {
                Logger.LogInfo(e.Message);
                resultText = e.Message;
                return false;
            }
	}
        
        /// <summary>
        /// Reads the version from the dashboard overview, then walks store ids from 0 upward in
        /// each direction until a request or its result throws. An exception from the overview
        /// request is not caught here.
        /// </summary>
        private Dictionary<string, BackupJob> CollectBackupDataForGen4(TimeZoneInfo timeZone)
        {
            var requestUri = "/api/v1/data-services/dashboard/overview";
            var responseContent = _requestManager.ExecuteGetRequest<Summary>( requestUri );
            Version = responseContent.HighestSoftwareVersion;
            
            int storageServiceId = 0;

            while( true )
            {
                requestUri = string.Format( "/api/v1/data-services/cat/copyjobs/store/{0}/direction/{1}", storageServiceId, outbound );
                Logger.LogInfo( "Outbound Copy Jobs:" + requestUri );
                try
                {
                    // A failed request or a null members list throws into the catch, which is the
                    // loop's only exit; CollectCopyJob catches its own errors, so a bad job does
                    // not end the walk.
                    foreach( var job in _requestManager.ExecuteGetRequest<CopyJobs>( requestUri ).members )
                    {
                        CollectCopyJob( job, timeZone, true, false );
                    }
                } catch( Exception ) { break; }
                storageServiceId++;
            }

            // The inbound walk restarts at store 0.
            storageServiceId = 0;

            while( true )
            {
                requestUri = string.Format( "/api/v1/data-services/cat/copyjobs/store/{0}/direction/{1}", storageServiceId, inbound );
                Logger.LogInfo( "Inbound Copy Jobs:" + requestUri );
                try
                {
                    foreach( var job in _requestManager.ExecuteGetRequest<CopyJobs>( requestUri ).members )
                    {
                        CollectCopyJob( job, timeZone, false, false );
                    }
                } catch( Exception ) { break; }
                storageServiceId++;
            }

            return _backupJobs;
        }
        
        /// <summary>
        /// Saves raw Gen4 responses for PlaybackCaptureForGen4, which reads only the first line of
        /// each file.
        /// </summary>
        private void WriteCaptureForGen4(string path)
        {
            var captureFile = Path.Combine( path, storageFileNameForGen4 );
            var requestUri = "/api/v1/data-services/dashboard/overview";
            var responseContent = _requestManager.ExecuteGetRequest( requestUri );

            if( !string.IsNullOrEmpty( responseContent ) )
            {
                using( StreamWriter s = new StreamWriter( captureFile, false ) )
                {
                    // Both CRLF and LF are stripped so the whole JSON sits on the single line that
                    // playback reads.
                    s.WriteLine( responseContent.Replace( "\r\n", "" ).Replace( "\n", "" ) );
                }
            }

            int storageServiceId = 0;
            var storeFile = Path.Combine( path, storeOutFileName );
            while( true )
            {
                requestUri = string.Format( "/api/v1/data-services/cat/copyjobs/store/{0}/direction/{1}", storageServiceId, outbound );
                responseContent = _requestManager.ExecuteGetRequest( requestUri );
                // An empty or null body marks the end of the stores.
                if( string.IsNullOrEmpty( responseContent ) )
                {
                    break;
                }

                // The first store goes to storeOut.txt and the next name is set after writing, so
                // store 1 lands in storeOut0.txt, store 2 in storeOut1.txt, and so on;
                // PlaybackCaptureForGen4 rebuilds the same sequence.
                using( StreamWriter s = new StreamWriter( storeFile, false ) )
                {
                    s.WriteLine( responseContent.Replace( "\n", "" ) );
                }

                storeFile = Path.Combine( path, storeOutFileName.Replace( ".txt", $"{storageServiceId}.txt" ) );
                storageServiceId++;
            }

            storageServiceId = 0;
            storeFile = Path.Combine( path, storeInFileName );
            while( true )
            {
                requestUri = string.Format( "/api/v1/data-services/cat/copyjobs/store/{0}/direction/{1}", storageServiceId, inbound );
                responseContent = _requestManager.ExecuteGetRequest( requestUri );

                if( string.IsNullOrEmpty( responseContent ) )
                {
                    break;
                }

                using( StreamWriter s = new StreamWriter( storeFile, false ) )
                {
                    s.WriteLine( responseContent.Replace( "\n", "" ) );
                }

                storeFile = Path.Combine( path, storeInFileName.Replace( ".txt", $"{storageServiceId}.txt" ) );
                storageServiceId++;
            }
        }

        /// <summary>
        /// Replays a Gen4 capture: the version from the overview file, then the outbound and
        /// inbound store files in the order WriteCaptureForGen4 named them, each with playBack
        /// true. A missing overview file throws; a missing store file ends its series.
        /// </summary>
        public Dictionary<string, BackupJob> PlaybackCaptureForGen4(string path, TimeZoneInfo timeZone)
        {
            // This RequestManager is used only for ParseJson, so no credentials are needed.
            _requestManager = new RequestManager( _serverName );

            using( StreamReader s = new StreamReader( Path.Combine( path, storageFileNameForGen4 ) ) )
            {
                string inLine = s.ReadLine();
                var responseContent = _requestManager.ParseJson<Summary>( inLine );
                Version = responseContent.HighestSoftwareVersion;
            }

            int storageServiceId = 0;
            var storeFile = Path.Combine( path, storeOutFileName );

            // Reads storeOut.txt, storeOut0.txt, storeOut1.txt, ... until a name in the sequence
            // does not exist.
            while( File.Exists( storeFile ) )
            {
                using( StreamReader s = new StreamReader( storeFile ) )
                {
                    string inLine = s.ReadLine();
                    var jobResult = _requestManager.ParseJson<CopyJobs>( inLine );
                    foreach( var job in jobResult.members )
                    {
                        CollectCopyJob( job, timeZone, true, true );
                    }
                    storeFile = Path.Combine( path, storeOutFileName.Replace( ".txt", $"{storageServiceId}.txt" ) );
                    storageServiceId++;
                }
            }

            storageServiceId = 0;
            storeFile = Path.Combine( path, storeInFileName );

            while( File.Exists( storeFile ) )
            {
                using( StreamReader s = new StreamReader( storeFile ) )
                {
                    string inLine = s.ReadLine();
                    var jobResult = _requestManager.ParseJson<CopyJobs>( inLine );
                    foreach( var job in jobResult.members )
                    {
                        CollectCopyJob( job, timeZone, false, true );
                    }
                    storeFile = Path.Combine( path, storeInFileName.Replace( ".txt", $"{storageServiceId}.txt" ) );
                    storageServiceId++;
                }
            }
            return _backupJobs;
        }
        
        /// <summary>
        /// Older API path: version from service set 1 storage, then every set/store combination in
        /// both directions; responses with a non-success status are skipped. Results add to the
        /// jobs of earlier calls.
        /// </summary>
        public Dictionary<string, BackupJob> CollectBackupData(TimeZoneInfo timeZone)
        {
            if(_isGen4)
            {
                return CollectBackupDataForGen4( timeZone );
            }
            string requestUri = "/d2dservices/cluster/servicesets/1/storage/";
            string resultText;

            if( GetResponse( requestUri, out resultText ) )
            {
                dynamic response = _serializer.DeserializeObject( resultText );

                // break leaves only the inner loop, so a later property entry carrying
                // softwareVersion overwrites an earlier one.
                foreach( var queuedDay in response["servicesets"]["serviceset"]["properties"] )
                {
                    foreach( var v in queuedDay )
                    {
                        if( v.Key == ("softwareVersion") )
                        {
                            Version = v.Value;
                            break;
                        }
                    }
                }
            }

            for( int i = 1; i <= MaxServicesets; i++ )
            {
                int storeNumber = 0;
                while( storeNumber <= StoreNumPerServiceset )
                {
                    // storeNumber++ formats the current number and then advances it; {1} is the
                    // set and {0} the store, e.g. set 3, store 0 gives
                    // ".../servicesets/3/services/cat/stores/0/copyoutjobs/".
                    requestUri = string.Format( "/d2dservices/cluster/servicesets/{1}/services/cat/stores/{0}/copyoutjobs/", storeNumber++, i );
                    Logger.LogInfo( "Outbound Copy Jobs:" + requestUri );

                    if( GetResponse( requestUri, out resultText ) )
                    {
                        // i is also the set number appended to TargetName.
                        CollectCopyJob( resultText, timeZone, i, true );
                    }
                }
            }
            
            for( int i = 1; i <= MaxServicesets; i++ )
            {
                int storeNumber = 0;
                while( storeNumber <= StoreNumPerServiceset )
                {
                    requestUri = string.Format( "/d2dservices/cluster/servicesets/{1}/services/cat/stores/{0}/copyinjobs/", storeNumber++, i );
                    Logger.LogInfo( "Inbound Copy Jobs:" + requestUri );

                    if( GetResponse( requestUri, out resultText ) )
                    {
                        CollectCopyJob( resultText, timeZone, i, false );
                    }
                }
            }

            return _backupJobs;
        }
        
        /// <summary>
        /// Saves raw older-API responses for PlaybackCapture. storage.txt gets one line per service
        /// set, requested from 1 upward until the first non-success; its line count later tells
        /// playback how many set files to read.
        /// </summary>
        public void WriteCapture( string path )
        {
            if(_isGen4)
            {
                WriteCaptureForGen4( path );
                return;
            }

            var captureFile = Path.Combine( path, storageFileName );
            string requestUri, resultText;
            int servicesets = 1;

            using( StreamWriter s = new StreamWriter( captureFile, false ) )
            {
                while( true )
                {
                    requestUri = string.Format( "/d2dservices/cluster/servicesets/{0}/storage/", servicesets++ );
                    Logger.LogInfo( "WriteCapture:" + requestUri );
                    if( !GetResponse( requestUri, out resultText ) )
                    {
                        break;
                    }
                    // LF is removed so each response occupies one line.
                    s.WriteLine( resultText.Replace( "\n", "" ) );
                }
            }

            int storeNumber = 0;
            var storeFile = Path.Combine( path, storeOutFileName ); 
            // One file per service set, one line per store. Set 1 writes storeOut.txt, set 2
            // storeOut1.txt, up to set 8 in storeOut7.txt, because the name for set i+1 is built
            // from i after set i is written.
            for( int i=1; i <= MaxServicesets; i++ )
            {
                storeNumber = 0;
                using( StreamWriter s = new StreamWriter( storeFile, false ) )
                {
                    while( storeNumber <= StoreNumPerServiceset )
                    {
                        requestUri = string.Format( "/d2dservices/cluster/servicesets/{1}/services/cat/stores/{0}/copyoutjobs/", storeNumber++, i );
                        Logger.LogInfo( "Outbound Copy Jobs:" + requestUri );
                        // The success flag is ignored: a failed store still writes a line holding
                        // the error body or exception message, keeping three lines per file
                        // whatever the outcome.
                        GetResponse( requestUri, out resultText );
                        s.WriteLine( resultText.Replace( "\n", "" ) );
                    }
                }
                
                storeFile = Path.Combine( path, storeOutFileName.Replace( ".txt", string.Format( "{0}.txt", i ) ) );
            }
            
            storeFile = Path.Combine( path, storeInFileName );
            for( int i = 1; i <= MaxServicesets; i++ )
            {
                storeNumber = 0;
                using( StreamWriter s = new StreamWriter( storeFile, false ) )
                {
                    while( storeNumber <= StoreNumPerServiceset )
                    {
                        requestUri = string.Format( "/d2dservices/cluster/servicesets/{1}/services/cat/stores/{0}/copyinjobs/", storeNumber++, i );
                        Logger.LogInfo( "Inbound Copy Jobs:" + requestUri );
                        GetResponse( requestUri, out resultText );
                        s.WriteLine( resultText.Replace( "\n", "" ) );
                    }
                }

                storeFile = Path.Combine( path, storeInFileName.Replace( ".txt", string.Format( "{0}.txt", i ) ) );
            }
            
        }

        /// <summary>
        /// Replays a capture. Without storage.txt the Gen4 reader is used; otherwise each set
        /// file's lines go through the string CollectCopyJob with playBack true.
        /// </summary>
        public Dictionary<string, BackupJob> PlaybackCapture( string path, TimeZoneInfo timeZone )
        {
            var captureFile = Path.Combine( path, storageFileName );

            if( !File.Exists( captureFile ) )
            {
                return PlaybackCaptureForGen4(path, timeZone);
            }

            // Each storage.txt line is one service set, so this count bounds the set files read
            // below, e.g. 2 lines means storeOut.txt and storeOut1.txt, then storeIn.txt and
            // storeIn1.txt.
            int playbackDays = 0;
            using( StreamReader s = new StreamReader( captureFile ) )
            {
                string line;
                while( (line = s.ReadLine()) != null )
                {
                    playbackDays++;
                    dynamic response = _serializer.DeserializeObject( line );
                    foreach( var queuedDay in response["servicesets"]["serviceset"]["properties"] )
                    {
                        foreach( var v in queuedDay )
                        {
                            // As in CollectBackupData, the last softwareVersion found across all
                            // lines wins.
                            if( v.Key == ("softwareVersion") )
                            {
                                Version = v.Value;
                                break;
                            }
                        }
                    }
                }
            }
            
            int serviceSet = 1;
            var storeFile = Path.Combine( path, storeOutFileName );
            // File number serviceSet holds that service set, so serviceSet is also passed through
            // as the set number for the store-name suffix. A missing file within the counted range
            // throws here.
            while( serviceSet <= playbackDays )
            {
                using( StreamReader s = new StreamReader( storeFile ) )
                {
                    string line;
                    while( (line = s.ReadLine()) != null )
                    {
                        CollectCopyJob( line, timeZone, serviceSet, true, true );
                    }
                    storeFile = Path.Combine( path, storeOutFileName.Replace( ".txt", $"{serviceSet}.txt" ) );
                    serviceSet++;
                }
            }

            serviceSet = 1;
            storeFile = Path.Combine( path, storeInFileName );
            // The inbound pass uses the same count and numbering.
            while( serviceSet <= playbackDays )
            {
                using( StreamReader s = new StreamReader( storeFile ) )
                {
                    string line;
                    while( (line = s.ReadLine()) != null )
                    {
                        CollectCopyJob( line, timeZone, serviceSet, false, true );
                    }
                    storeFile = Path.Combine( path, storeInFileName.Replace( ".txt", $"{serviceSet}.txt") );
                    serviceSet++;
                }
            }
            
            return _backupJobs;
        }

        /// <summary>
        /// Newest UTC end time among stored jobs; live runs count only in-window jobs, playback
        /// every finished job.
        /// </summary>
        public DateTime GetLatestCompletionDate()
	{
            return _latestCompletionDate;
        }

        /// <summary>
        /// Builds clients from stored jobs by name. Every record's ClientName is the server name,
        /// so the list has at most one client, whose description comes from whichever job was
        /// enumerated first when it was added; _clients persists, so later calls keep that first
        /// entry.
        /// </summary>
        public List<Client> GetClients()
	{
            foreach( BackupJob bj in _backupJobs.Values )
            {
                if( !_clients.ContainsKey( bj.ClientName ) )
                {
                    Client c = new Client();
                    c.ClientName = bj.ClientName;
                    c.ClientDescription = bj.Description;
                    _clients.Add( bj.ClientName, c );
                }
            }
            return new List<Client>( _clients.Values );
        }
    }
}
