/*
 * Builds the backup-collection plugin. The plugin holds its settings as attributed properties, and
 * the constructor gives them starting values. LoadConfiguration can then override the logging and
 * stream flags from an XML file that sits beside the assembly. Close releases the two repository
 * connections. CreateBackupJob turns one save group and one of its save sets into a BackupJob: it
 * takes a key from a per-instance counter, totals the media operations, builds description and
 * session strings, lets the parser add messages, and then adjusts error and byte counts.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.ComponentModel;

using Selrifen.Capture;
using Capture = Selrifen.Capture.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;

namespace Networker
{
	[Selrifen.ManagedAPI.Plugin("NetWorker", "9.0", "EMC", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>", NoFactory = true)]
	public partial class NetworkerPlugin : 
        SelrifenPlugin, 
        IBackupCollector, 
        IPolicyCollector,
        ITestConnection,
        PolicyDataMining.IPolicyProperties, 
        IMediaInventoryCollector        
    {
        #region Constants

        const string savepsmMessagePattern = @"savepsm";
        /// <summary>
        /// Matches a run of digits followed by ":save: ", for example "12:save: ".
        /// </summary>
        const string saveMessagePattern = @"\d+:save: ";
        /// <summary>
        /// Matches eight groups of digits, each pair separated by one space.
        /// </summary>
        const string unformattedMessagePattern = @"\d+ \d+ \d+ \d+ \d+ \d+ \d+ \d+";

        //Start time: Wed Mar 15 13:50:22 2017
        //End time: Wed Mar 15 13:50:36 2017
        private const string const_StartTimeSearchString = "Start time: ";
        /// <summary>
        /// Both search strings are followed by a timestamp in const_DateTimeFormat, as in the
        /// sample lines above.
        /// </summary>
        private const string const_EndTimeSearchString = "End time: ";
        /// <summary>
        /// The single "d" accepts both one-digit and two-digit days, so "Wed Mar 5 13:50:22 2017"
        /// and "Wed Mar 15 13:50:22 2017" both fit.
        /// </summary>
        private const string const_DateTimeFormat = "ddd MMM d HH:mm:ss yyyy";
        /// <summary>
        /// Prefix format without a year; "dd" expects a two-digit day.
        /// </summary>
        private const string const_LinePrefixDateTimeFormat = "MMM dd HH:mm:ss";

        #endregion

        /// <summary>
        /// Public field, also returned by the explicit IPolicyProperties.CapturePath getter.
        /// </summary>
        public string CapturePath;

        /// <summary>
        /// Its connection is closed and the object disposed and cleared in Close.
        /// </summary>
        private NsrSituation NsrSituation;

        const ActivityLookBackHours DefaultActivityLookBackHours = ActivityLookBackHours.Hours2;

        #region Built-in plugin properties
		/// <summary>
		/// IsItJobQuery compares this value against two exact strings, and the Api* properties are
		/// shown only when it equals "Rest API". The constructor sets "Default: Jobquery", so a new
		/// instance counts as job query.
		/// </summary>
		[PluginProperty(Description = "collection data source", Default = "Default: Jobquery")]
		public string NetWorkerVersion { get; set; }

        /// <summary>
        /// Gets the requested NetWorker version and data source as defined by subsystem.
        /// </summary>
        public RequestedVersionInfo RequestedNetWorkerVersion { get; private set; }

		[PluginProperty(Description = "user name")]
		public string Username { get; set; }

		[PluginProperty(Description = "user password", IsPassword = true)]
		public string UserPassword { get; set; }

		[PluginProperty(Description = "save group log path", Default = "default")]
		public string SaveGroupLogPath { get; set; }

		[PluginProperty(Description = "date format", Default = DateTimeParser.DateFormats.M_D_Y)]
		public DateTimeParser.DateFormats DateFormat { get; set; }

		[PluginProperty(Description = "mminfo date format", Default = DateTimeFormat.Types.MM_DD_YY)]
		public DateTimeFormat.Types MminfoDateFormat { get; set; }

		[PluginProperty( Description = "capture source data", Default = false, IsHidden = true )]
		public bool CaptureSourceData { get; set; }
        
		[PluginProperty( Description = "delete captures after", Default = NsrSnapshotRetention.Days3, IsHidden = true )]
		public NsrSnapshotRetention DeleteCapturesAfter { get; set; }

        [PluginProperty(Description = "delete job query files after", Default = NsrSnapshotRetention.Days4, IsHidden = true)]
        public bool PlaybackCapture{ get; set; }

        /// <summary>
        /// DefaultValue only describes a default and does not assign it, so the constructor sets
        /// None explicitly. The private setter keeps it from being changed outside the class.
        /// </summary>
        [DefaultValue( PlaybackCaptureTypes.None )]
        public PlaybackCaptureTypes PlaybackCaptureType { get; private set; }

        /// <summary>
        /// Like the other ConfigProperty flags, it is set to false in the constructor because
        /// DefaultValue does not set it.
        /// </summary>
        [ConfigProperty]
        [DefaultValue( false )]
        public bool PlaybackCaptureNsrAdminClient { get; set; }

        [ConfigProperty]
        [DefaultValue( false )]
        public bool PlaybackCaptureNsrAdminConfig { get; set; }

        [ConfigProperty]
        [DefaultValue( false )]
        public bool CaptureGSTDatabase { get; set; }

        [DefaultValue( (string)null )]
        private string PlaybackGSTDatabasePath { get; set; }

		[PluginProperty(Description = "server bin path", Default = "default")]
		public string ServerBinPath { get; set; }


        /// <summary>
        /// The attribute default is a number, but the property is a string; the constructor assigns
        /// "5432".
        /// </summary>
        [PluginProperty( Description = "GST database port", Default = 5432, IsHidden = true )]
		public string GSTDatabasePort { get; set; }

		[PluginProperty( Description = "GST database name", Default = "lgto_gst", IsHidden = true )]
		public string GSTDatabaseName { get; set; }

		[PluginProperty(Description = "GST database user name", Default = "selrifen", IsHidden = true)]
		public string GSTDatabaseUserName { get; set; }

		[PluginProperty(Description = "GST database user password", Default = null, IsPassword = true, IsHidden = true)]
		public string GSTDatabaseUserPassword { get; set; }


		[PluginProperty( Description = "GST database server", Default = "default", IsHidden = true )]
		public string GSTDatabaseServer { get; set; }

		[PluginProperty(Description = "GST select server", Default = "default", IsHidden = true)]
		public string GSTSelectServer { get; set; }


        /// <summary>
        /// LoadConfiguration replaces this whenever the config file has a File section.
        /// </summary>
        [ConfigProperty]
        [DefaultValue(false)]        
        public bool UseFileStream { get; set; }


        /// <summary>
        /// LoadConfiguration replaces this, together with LogPatternMatch, whenever the config file
        /// has a Parser section.
        /// </summary>
        [ConfigProperty]
        [DefaultValue( false )]
        public bool LogParserPatterns { get; set; }

        [ConfigProperty]
        [DefaultValue( false )]
        public bool LogPatternMatch { get; set; }


        /// <summary>
        /// LoadConfiguration ORs in the file's Execution value, so the file can switch this on but
        /// never off. The result is then copied to Repository.
        /// </summary>
        [ConfigProperty]
        [DefaultValue( false )]
        public bool LogMemoryUsage { get; set; }


        [PluginProperty(Description = "playback path", Default = "default", IsHidden = true)]
		public string PlaybackPath { get; set; }

		[PluginProperty(Description = "data sources", IsHidden = true, Default = NsrDataSource.Default )]
        public NsrDataSource DataSources { get; set; }

		[PluginProperty(Description = "use policy targets", Default = true, IsHidden = true )]
		public bool UsePolicyTargets { get; set; }

		[PluginProperty(Description = "log access method", Default = LogAccessMethod.SMB)]
		public LogAccessMethod LogAccessMethod { get; set; }

		[PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true ) ]
		public ArchiveSelection ArchiveSelection { get; set; }

		[PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true ) ]
		public string ArchivePath { get; set; }

		[PluginProperty( Description = "Use date range in jobquery", Default = true, IsHidden = true )]
		public bool UseDateRangeInJobQuery { get; set; }
        
        [PluginProperty(Description = "Retrieve activity look back (hours)", Default = ActivityLookBackHours.Default, IsHidden = true)]
        public ActivityLookBackHours ActivityLookBackHours { get; set; }

        /// <summary>
        /// Maps the enum to a count of hours. Hours0 gives 0 and Default gives 2. Every other
        /// member is cast directly, so its underlying integer must equal the number of hours it
        /// stands for.
        /// </summary>
        public int GetActivityLookBackHours()
        {
            switch( this.ActivityLookBackHours )
            {
                case ActivityLookBackHours.Hours0:
                    return 0;
                case ActivityLookBackHours.Default:
                    return 2;
                default:
                    return (int)this.ActivityLookBackHours;
            }
        }
        
        /// <summary>
        /// LoadConfiguration resets any value of zero or less to 14.
        /// </summary>
        [PluginProperty( Description = "min media data retention (days)", Default = 14, DropDown = DropDown.Editable, IsHidden = true )]
		public int MinMediaDataRetentionDays { get; set; }

        /// <summary>
        /// 1440 minutes is 24 * 60, one day; the constructor uses the same product.
        /// </summary>
        [PluginProperty(Description = "media data fetch before start time (minutes)", Default = 1440, DropDown = DropDown.Editable, IsHidden = true)]
        public int MediaDataFetchBeforeStartMinutes { get; set; }

        [PluginProperty(Description = "jobquery data size multiplier", Default = 1024, DropDown = DropDown.Editable, IsHidden = true)]
        public int JobQueryDataSizeMultiplier { get; set; }

        [PluginProperty(Description = "Job Groups for alternate multiplier", Default = "", DropDown = DropDown.Editable, IsTextArea = true, IsHidden = true)]
        public string JobGroupsForAlternateMultiplier { get; set; }
        /// <summary>
        /// Static, so one list is shared by every plugin instance in the process.
        /// </summary>
        static List<String> JobGroupsAlternateMultiplier;

        [PluginProperty(Description = "Jobquery data size alternate multiplier", Default = 1, DropDown = DropDown.Editable, IsHidden = true)]
        public int JobQueryDataSizeAlternateMultiplier { get; set; }

        [PluginProperty(Description = "Retain Partial Target", Default = false, IsHidden = true)]
        public Boolean RetainPartialTargets { get; set; }

        [PluginProperty(Description = "Pseudo Saveset Targets", Default = PseudoSavesetTargetsValues.ReportAll)]
        public PseudoSavesetTargetsValues PseudoSavesetTargets{ get; set; }
        
        [PluginProperty(Description = "ignore pseudo saveset targets", Default = false, IsHidden = true)]
        public bool IgnorePseudoSavesetTargets { get; set; }

		[PluginProperty(Description = "Keep Job IDs File", Default = true, IsHidden = true)]
		public bool KeepJobIDsFile { get; set; }
        #endregion

        /// <summary>
        /// Close closes its Connection before disposing it and then clears the field.
        /// </summary>
        public NsrRepository NsrRep;
		public DateTime RunTime { get; set; }

        #region Constructors
        /// <summary>
        /// Sets most properties to the same values their attributes list as defaults. Properties
        /// not assigned here keep their type's default value.
        /// </summary>
        public NetworkerPlugin()
			          : base()
		{
			SaveGroupLogPath = "default";
			DateFormat = DateTimeParser.DateFormats.M_D_Y;

            CaptureSourceData = false;
			DeleteCapturesAfter = NsrSnapshotRetention.Days3;
			PlaybackCapture = false;
			PlaybackCaptureType = PlaybackCaptureTypes.None;
			PlaybackCaptureNsrAdminClient = false;
			PlaybackCaptureNsrAdminConfig = false;
            UseFileStream = false;
            LogPatternMatch = false;
            LogMemoryUsage = false;
			PlaybackPath = "default";
            DataSources = NsrDataSource.Default;
			UsePolicyTargets = true;
			LogAccessMethod = LogAccessMethod.SMB;
			ArchiveSelection = ArchiveSelection.DefaultOff;

			// The plugin's time zone starts as UTC.
			TimeZone = TimeZoneInfo.Utc;
			MinMediaDataRetentionDays = 14;
            MediaDataFetchBeforeStartMinutes = 24 * 60;
			
			// Takes the current UTC clock ticks but marks the kind as Unspecified, so the value
			// carries no UTC marker.
			RunTime = new DateTime(DateTime.UtcNow.Ticks, DateTimeKind.Unspecified);
			NetWorkerVersion = "Default: Jobquery";
            PlaybackGSTDatabasePath = null;
            GSTDatabasePort = "5432";
            GSTDatabaseName = "lgto_gst";
            GSTDatabaseUserName = "selrifen";
            GSTDatabaseUserPassword = null;
            // Null here, although the attribute lists "default".
            GSTDatabaseServer = null;
            GSTSelectServer = null;

            // The private setter means only this class changes the collection type; it starts as
            // Unknown.
            CollectionType = PluginCollectionTypes.Unknown;
            
            IgnorePseudoSavesetTargets = false;
            PseudoSavesetTargets = PseudoSavesetTargetsValues.ReportAll;        
        }
		#endregion

        #region Internal properties
        public PluginCollectionTypes CollectionType { get; private set; }
        #endregion

        #region IPolicyProperties Members

		String PolicyDataMining.IPolicyProperties.CapturePath
		{
            get { return CapturePath; }
		}

        #endregion

        /// <summary>
        /// Handles each repository separately, closing the connection before disposing. Clearing
        /// the fields makes a second call do nothing.
        /// </summary>
        public void Close()
        {
            if (this.NsrRep != null)
            {
                this.NsrRep.Connection.Close();
                this.NsrRep.Dispose();
                this.NsrRep = null;
            }
            if (this.NsrSituation != null)
            {
                this.NsrSituation.Connection.Close();
                this.NsrSituation.Dispose();
                this.NsrSituation = null;
            }
        }
        
        #region LoadConfiguration
        /// <summary>
        /// Builds RequestedNetWorkerVersion and fixes MinMediaDataRetentionDays before any file
        /// checks, so both happen even when no config file exists. Without an argument, the file
        /// name comes from the assembly's first module: C:\plugins\Networker.dll becomes
        /// C:\plugins\Networker.config.
        /// </summary>
        public void LoadConfiguration(string configFileName = null)
		{
            // Set on every call, whatever the file says.
            TimeLogger.ShowMemoryUsage = true;
            this.RequestedNetWorkerVersion = new RequestedVersionInfo( this );
            if (this.MinMediaDataRetentionDays <= 0)
            {
                this.MinMediaDataRetentionDays = 14;
            }
            if (configFileName == null)
            {
                Module module = this.GetType().Assembly.Modules.FirstOrDefault();
                configFileName = Path.GetFileNameWithoutExtension(module.FullyQualifiedName) + ".config";
                configFileName = Path.Combine(Path.GetDirectoryName(module.FullyQualifiedName), configFileName);
            }
            // An explicitly passed blank or whitespace name ends the load with the properties
            // unchanged.
            if (string.IsNullOrWhiteSpace(configFileName))
            {
                return;
            }
            // A missing file is not an error; the method returns before the Repository flag is
            // copied.
            if (!File.Exists(configFileName))
            {
                return;
            }
            TimeLogger.LogDomInfo("NetWorker: Loading configuration from file {0}", configFileName);
            // XmlSerializer throws InvalidOperationException if the file does not match
            // NetWorkerConfig.
            XmlSerializer serializer = new XmlSerializer(typeof(NetWorkerConfig));
            NetWorkerConfig config;
            using ( FileStream stream = File.OpenRead( configFileName ) )
            {
                config = (NetWorkerConfig)serializer.Deserialize( stream );
            }
            // Each section is optional; a missing section leaves the related properties as they
            // were.
            if (config.Execution != null)
            {
                this.LogMemoryUsage = this.LogMemoryUsage || config.Execution.LogMemoryUsage;
            }
            if (config.Parser != null)
            {
                // Unlike LogMemoryUsage, these are overwritten outright, so a false in the file
                // clears a true set earlier.
                this.LogPatternMatch = config.Parser.LogPatternMatch;
                this.LogParserPatterns = config.Parser.LogParserPatterns;
            }
            if (config.File != null)
            {
                this.UseFileStream = config.File.UseFileStream;
            }
            // save ability to log memory usage to repository
            if (this.Repository != null)
            {
                // Copied last, so Repository receives the value after the OR with the file
                // setting.
                this.Repository.LogMemoryUsage = this.LogMemoryUsage;
            }
        }
        #endregion

        /// <summary>
        /// Exact, case-sensitive comparison; a null NetWorkerVersion returns false.
        /// </summary>
        public bool IsItJobQuery()
        {
            if( (NetWorkerVersion == "9.x Jobquery output") || ( NetWorkerVersion == "Default: Jobquery" ) )
            {
                return true;
            }
            return false;
        }


        [PluginProperty(Description = "api username", IsHidden = false)]
        public string ApiUsername { get; set; }

        [PluginProperty(Description = "api password", IsHidden = false, IsPassword = true)]
        public string ApiPassword { get; set; }

        /// <summary>
        /// Shown only when NetWorkerVersion equals "Rest API", as are the next three properties.
        /// </summary>
        [PluginProperty( Description = "netWorker management web ui port", Default = 9090, IsHidden = true, MasterPropertyId = "NetWorkerVersion", VisibleIfEqualToValue = new object[] { "Rest API" } )]
        public int ApiWebUIPort { get; set; }

        [PluginProperty(Description = "API Hostname or IP", IsHidden = true, MasterPropertyId = "NetWorkerVersion", VisibleIfEqualToValue = new object[] { "Rest API" } )]
        public string ApiHostname { get; set; }

        [PluginProperty(Description = "api capture mode", Default = Capture.None, IsHidden = true, MasterPropertyId = "NetWorkerVersion", VisibleIfEqualToValue = new object[] { "Rest API" })]
        public Capture ApiCaptureMode { get; set; }

        /// <summary>
        /// Shown only when ApiCaptureMode equals "playback".
        /// </summary>
        [PluginProperty(Description = "api backup playback path", Default = "default", IsHidden = true, MasterPropertyId = "ApiCaptureMode", VisibleIfEqualToValue = new object[] { "playback" } )]
        public string ApiBackupPlaybackPath { get; set; }


        /// <summary>
        /// Per-instance counter. Each created job adds one before formatting, so the first key is
        /// "00001". The format pads to five digits, and larger numbers simply grow wider, such as
        /// "100000".
        /// </summary>
        private int CreateBackupJob_JobKey = 0;
        /// <summary>
        /// Returns null for skip-level save sets, and for error-free savegrp save sets whose target
        /// is "?". In the second case the key has already been taken from the counter. The group
        /// must have a LastEndTime value, because GroupDuration reads LastEndTime.Value.
        /// </summary>
        private Selrifen.ManagedAPI.BackupJob CreateBackupJob(SaveSetParser parser, NSRSaveGroup group, NSRSaveSet saveSet)
        {
            var level = ParserConstants.GetLevel(saveSet.Level);

            #region Skip full after synthetic incremental
            // The skip level code makes this method return null before anything else, so such save sets
            // produce no job at all and the job key counter is not advanced for them.
            if (level.LevelCode == ParserConstants.SkipLevelCode)
            {
                return null;
            }
            #endregion



            #region obtain instance uuid from savesetname
            string instanceUuid = null;
            Guid guid;
            // IndexOf(':') finds the colon at index 2 of "vm:", so the 36 characters from index 3
            // are parsed as a hyphenated GUID and stored in lower case.
            if (saveSet.SaveSetName.StartsWith("vm:") && Guid.TryParse(saveSet.SaveSetName.Substring(saveSet.SaveSetName.IndexOf(':') + 1, 36), out guid))
            {
                instanceUuid = guid.ToString().ToLowerInvariant();
            }
            #endregion

            #region create backup job
            // FileCount and ByteCount start at -1 and are replaced after the media operations are
            // totalled. A blank ActionName becomes "Unknown", and a blank MediaType falls back to
            // the canonical type string.
            var job = new Selrifen.ManagedAPI.BackupJob
              {
                  Key = (CreateBackupJob_JobKey += 1).ToString("00000"),
                  ClientName = saveSet.ClientName,
                  TargetName = saveSet.SaveSetName,
                  FileCount = -1,
                  ByteCount = -1,
                  LevelName = level.LevelName,
                  LevelCode = level.LevelCode,
                  CanonicalLevel = level.CanonicalName,
                  GroupDate = SelrifenUtils.ToSelrifenDate(group.LastStartTime),
                  GroupDuration = SelrifenUtils.ToSelrifenDate(group.LastEndTime.Value) - SelrifenUtils.ToSelrifenDate(group.LastStartTime),
                  GroupName = saveSet.GroupName,
                  ErrorSet = 0,
                  ErrorCount = 0,
                  StartDate = SelrifenUtils.ToSelrifenDate(saveSet.ActionStartTime),
                  Comment = string.Format("groupStatus={0};saveSetStatus={1};", group.Status, saveSet.Status),
                  ScheduleName = string.IsNullOrWhiteSpace(saveSet.ActionName) ? "Unknown" : saveSet.ActionName,
                  CanonicalType = saveSet.GetCanonicalType().GetStringValue(),
                  ProprietaryType = (string.IsNullOrWhiteSpace(saveSet.MediaType) ? saveSet.GetCanonicalType().GetStringValue() : saveSet.MediaType),
                  PolicyName = (string.IsNullOrWhiteSpace(saveSet.PolicyName) ? "" : saveSet.PolicyName ),
                  VMInstanceUuid = instanceUuid
              };
            #endregion

            #region get media operations



            // get desc
            string ssid = saveSet.SaveSetId;
            string ssid_with_clone = null;
            
            // Starts at DateTime.MaxValue so the first operation with a create time always
            // replaces it.
            DateTime? earliestMediaEvent = DateTime.MaxValue;

            long mmBytes = 0;
            long mmFiles = 0;

            // Each entry groups the operations for one save set id, which is the entry key written
            // into the MMInfo event.
            foreach (var saveSetMM in saveSet.MediaOperations)
            {
                // Status is tracked per entry and, once failed, stays failed. Operations with
                // flags "vF", "F" and "v" are logged as succeeded, failed and failed.
                string mmStatus = "succeeded";
                long _mmFiles = 0;
                long _mmBytes = 0;

                foreach (var mediaOp in saveSetMM.Value.OrderBy(x => x.CreateTime))
                {
                    AddMediaOperation(job, mediaOp);
                    if (!mediaOp.Flags.Contains("v"))
                    {
                        mmStatus = "failed";
                    }
                    // Within an entry the largest file and byte counts win; across entries they
                    // are added. Entry A with sizes 100 and 250, plus entry B with 300, gives 550
                    // bytes.
                    _mmFiles = Math.Max(_mmFiles, (long)mediaOp.NumberFiles);
                    _mmBytes = Math.Max(_mmBytes, (long)mediaOp.TotalSize);
                    // The first record that carries a retention time sets the expiration date.
                    // Later records never overwrite it; a record without one leaves it unset.
                    job.ExpirationDate = job.ExpirationDate ?? SelrifenUtils.ToSelrifenDate(mediaOp.RetentionTime);
                    // A null CloneID is written as clone_id="0".
                    SaveSetParser.AddJobEvent(job, 
                        string.Format("<MMInfo saveset_id=\"{0}\" clone_id=\"{1}\" size_on_media=\"{2}\" volume=\"{3}\" level=\"{4}\" status=\"{5}\" />",
                        saveSetMM.Key,
                        mediaOp.CloneID ?? 0,
                        mediaOp.SizeOnMedia,
                        mediaOp.Volume,
                        mediaOp.Level,
                        mmStatus), 
                        long.MaxValue);

                    if (mediaOp.CreateTime != null)
                    {
                        // The strict less-than keeps the first operation seen when two share a
                        // create time; that operation's SaveSetID replaces ssid later.
                        if (mediaOp.CreateTime < earliestMediaEvent)
                        {
                            earliestMediaEvent = mediaOp.CreateTime;
                            ssid_with_clone = mediaOp.SaveSetID; 
                        }
                    }

                }

                mmFiles += _mmFiles;
                mmBytes += _mmBytes;
            }
            // If media operations exist but both totals are zero, the save set's own counts are
            // used; if those are also missing, the result is -1.
            if (saveSet.MediaOperations.Count > 0)
            {
                job.FileCount = mmFiles > 0 ? mmFiles : (saveSet.NumberFiles ?? -1);
                job.ByteCount = mmBytes > 0 ? mmBytes : (saveSet.TargetSize ?? -1);
            }
            else
            {
                job.FileCount = (saveSet.NumberFiles ?? -1);
                job.ByteCount = (saveSet.TargetSize ?? -1);
            }
            #endregion

            #region generate backup job description
            // The earliest media operation's save set id takes priority over the save set's own
            // id, both in the description and in the session string.
            if (!string.IsNullOrWhiteSpace(ssid_with_clone))
                ssid = ssid_with_clone;

            // Sources are tested in a fixed order: mminfo, GST, then line number. For ssid "12345"
            // with CloneID 7, the description is "MMINFO(12345C7)"; for ActionJobID 5 and JobId 9
            // from GST, it is "GST(A5J9)".
            if (saveSet.Source.Contains("mminfo"))
            {
                if (string.IsNullOrEmpty(ssid))
                {
                    job.Description = "MMINFO(unknown)";
                }
                else
                {
                    job.Description = saveSet.CloneID != null ? string.Format("MMINFO({0}C{1})", ssid, saveSet.CloneID) : string.Format("MMINFO({0})", ssid);
                }
            }
            else if (saveSet.Source.Contains("GST"))
            {
                if (saveSet.JobId != null && saveSet.JobId > 0)
                {
                    job.Description = string.Format("GST(A{0}J{1})", saveSet.ActionJobID.Value, saveSet.JobId.Value);
                }
                else
                {
                    job.Description = string.Format("GST(A{0})", saveSet.ActionJobID.Value);
                }
            }
            else if (saveSet.LineNumber != null && saveSet.LineNumber > 0)
            {
                job.Description = string.Format("SGL(LN{0})", saveSet.LineNumber.Value);
            }
            else
            {
                job.Description = "SGL(unknown)";
            }
            #endregion

            #region generate group session
            // Collects space-separated tokens and trims the trailing space. ActionJobID 5, JobId
            // 9, LineNumber 40 and ssid "123", with no save time or clone, give "GST_A5J9 SGL_40
            // SSID_123". With no tokens at all, the result is "unknown".
            var grpses = "";
            if (saveSet.ActionJobID != null && saveSet.JobId != null && saveSet.JobId > 0)
                grpses += string.Format("GST_A{0}J{1} ", saveSet.ActionJobID.Value, saveSet.JobId.Value);
            else if (saveSet.ActionJobID != null)
                grpses += string.Format("GST_A{0} ", saveSet.ActionJobID.Value);
            if (saveSet.LineNumber != null && saveSet.LineNumber > 0)
                grpses += string.Format("SGL_{0} ", saveSet.LineNumber.Value);
            if (!string.IsNullOrWhiteSpace(ssid))
                grpses += string.Format("SSID_{0} ", ssid);
            if (!string.IsNullOrWhiteSpace(saveSet.SaveTime))
                grpses += string.Format("ST_{0} ", saveSet.SaveTime);
            if (saveSet.CloneID != null)
                grpses += string.Format("CLONE_{0} ", saveSet.CloneID);
            grpses = grpses.Trim();
            if (string.IsNullOrEmpty(grpses))
            {
                grpses = "unknown";
            }
            job.GroupSession = grpses;
            #endregion

            FixJobStartAndEndTimes(job);

            // The parser works on this job's own output messages, and the checks below read
            // ErrorSet and ErrorCount as they stand after this parse.
            var messages = parser.GetMessages(job, saveSet.Output);
            parser.Parse(messages);

            // For an unnamed target, a job with no recorded errors but an unsuccessful status gets
            // one synthetic group error, NSR_E101. A job that already has errors gets its status
            // forced to "failed", so the completion event below reports failure.
            if(job.TargetName == "?" || job.TargetName == "unknown")
            {
                if(job.ErrorSet == 0)
                {
                    if (!saveSet.KnownStatus.IsSuccessful)
                    {
                        job.ErrorCount = job.ErrorCount + 1;
                        // For an enum, GetHashCode returns its underlying integer value, which is
                        // stored as the error set.
                        job.ErrorSet = Selrifen.ManagedAPI.ErrorSet.BACKUP_GROUP_ERROR.GetHashCode();
                        job.BackupEvent.Add(new BackupEvent
                        {
                            JobKey = job.Key,
                            ErrorCount = job.ErrorCount,
                            ErrorSet = job.ErrorSet,
                            Ordinal = null,
                            EventDate = job.StartDate,
                            MessageText = string.Format("Found non-successful job with no errors, job status is \"{0}\".", saveSet.Status),
                            ProprietaryErrorCode = "NSR_E101"
                        });
                    }                    
                }
                else
                {                    
                    saveSet.Status = "failed";
                }                
            }
            // Written after the status rewrite above, so it reports the final status.
            SaveSetParser.AddJobEvent(job, "Completion status: " + saveSet.Status, long.MaxValue);

            // With errors, an unknown byte count of -1 becomes 0. Without errors, a zero or
            // missing byte count becomes -1.
            if (job.ErrorSet != 0)
            {
                if (job.ByteCount == -1)
                {
                    job.ByteCount = 0;
                }
            }
            else if (job.ByteCount.GetValueOrDefault() == 0)
            {
                if (job.ErrorSet == 0)
                {
                    job.ByteCount = -1;
                }
            }


            // An error-free job whose target is "?" and whose source contains "savegrp" is dropped
            // and returns null, like the skip-level case, but its key number is already used.
            if (job.ErrorSet == 0 && job.TargetName == "?" 
              && saveSet.Source.Contains("savegrp"))
            {
                return null;
            }
            else {
                return job;  
            }
        }
    }
}
