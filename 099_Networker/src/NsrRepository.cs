/*
 * Turns captured NetWorker command output, held in a SQLite work database, into client, save
 * group, save set and media records. It does this through a DbLinq data context whose main
 * constructor first rebuilds the schema through UpgradeNsrRepositoryDatabase and _buildDB.
 * AcquirePlaybackData must run before Initialize or InitializeForMedia, because it sets LocalZone,
 * ServerName and VersionInfo, and the parsers and branch choices read those values. Initialize
 * parses nsradmin client output, then a savegrp log or GST action rows, then mminfo lines, stages
 * the results in tables, and merges them into the in-memory SaveGroups, ClientMap and ClientIdMap
 * dictionaries. Parsed mminfo records are written to the nsr_mm_info table of the separate
 * NsrSituation context, and MergeMMInfoData reads them back from there by date range. Several
 * parsing methods are lazy iterators, so their work runs only when a bulk insert enumerates them.
 */
#pragma warning disable 1591

namespace Networker
{
	using Selrifen.ManagedAPI;
	using Selrifen.ManagedAPI.Extensions;
	using Newtonsoft.Json;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Data.Linq.Mapping;
	using System.Data.SQLite;
	using System.Linq;
	using System.Text;

	using DbLinq.Data.Linq;
	using DbLinq.Vendor;

	/// <summary>
	/// Data context over the work database: the Table properties below expose the tables created by
	/// _buildDB, and the dictionaries and staging list hold the merged state that Initialize builds
	/// up.
	/// </summary>
	public class NsrRepository : SelrifenDataContext
	{
		/// <summary>
		/// Schema version written into db_versions by _buildDB; UpgradeNsrRepositoryDatabase
		/// refuses any database that already records a higher version.
		/// </summary>
		const long const_dbVersion = 3;

		/// <summary>
		/// Second context whose connection holds nsr_mm_info: DumpMMInfo checks it for records
		/// already cached, Initialize bulk inserts new mminfo records into it, and MergeMMInfoData
		/// updates and reads it.
		/// </summary>
		NsrSituation NsrSituation;

		public int NextPolicyId = 0;
		public int NextPolicyWorkflowId = 0;
		public int NextPolicyActionId = 0;

		/// <summary>
		/// Number of parsed jobquery rows buffered before each bulk insert in PrepareJobsDumpInDb;
		/// 2,500 rows, for example, go in as inserts of 1000 and 1000, then a final flush of 500.
		/// </summary>
		const int BATCH_JOBQUERY_SIZE = 1000;

		/// <summary>
		/// Supplies the settings the parsers read (LogPatternMatch, DateFormat, MMInfoFields,
		/// RunTime, RequestedNetWorkerVersion, the capture flags); Initialize and
		/// InitializeForMedia replace it with the plugin they are given.
		/// </summary>
		public NetworkerPlugin NetworkerPlugin;

		/// <summary>
		/// Holds the same string that the constructor passes to this(fileName) as the connection
		/// string.
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// Chains to the connection-string constructor, which calls OnCreated, then stores the
		/// plugin and situation before upgrading the schema on this context's own Connection.
		/// </summary>
		public NsrRepository( NetworkerPlugin networkerPlugin, NsrSituation nsrSituation, string fileName )
			: this( fileName )
		{
			NetworkerPlugin = networkerPlugin;
			NsrSituation = nsrSituation;
			FileName = fileName;

			// Runs on every construction, so the tables that _buildDB drops come back empty, while
			// those created with IF NOT EXISTS keep their captured playback data.
			UpgradeNsrRepositoryDatabase( Connection );
		}

		public static void UpgradeNsrRepositoryDatabase(
			DbConnection connection
			)
		{
			// Only a Closed connection is opened here, and it is left open afterwards for the
			// script below and for later queries.
			if( connection.State == ConnectionState.Closed )
				connection.Open();

			// Upgrade the database if necessary.

			if( connection.HasSQLiteTable( "db_versions" ) )
			{
				// This is a newly created database if the table is not present.
				// Once the version table is created, check for the version id.
				long? db_version = connection.ExecuteScalar( "SELECT MAX(version_id) FROM db_versions" ) as long?;
				// MAX over an empty db_versions returns NULL, which the as long? cast turns into
				// null, so a version table with no rows is rejected.
				if( !db_version.HasValue )
					throw new Exception( "Playback db3 file has a version table 'db_versions' but no version information." );
				else if( const_dbVersion < db_version.Value )
					throw new Exception( $"Cannot playback newer work repository file." );
			}

			// Executed after the version checks pass and also when db_versions is missing, which
			// is the case for a database that has not been built yet.
			connection.ExecuteNonQuery( _buildDB, new SQLiteParameter( "@dbVersion", const_dbVersion ) );
		}

		#region Manage Pre-Parsed Data

		/// <summary>
		/// Lazily parses nsradmin client records from the rows of NSRClientOutput and yields one
		/// NSRClientInfo per record that IsValidClient accepts. Nothing runs until the sequence is
		/// enumerated, which Initialize does inside NSRClientInfo.BulkInsert. During that
		/// enumeration ProcessNsrAdminLine also bulk inserts the aliases and save sets of each
		/// client as side effects, so all three tables fill in the same pass.
		/// </summary>
		public IEnumerable<NSRClientInfo> DumpNsrClientInfo()
		{
			// LogPrefix stays null when pattern-match logging is off; a line containing "type: NSR
			// client" in any letter case starts a new record, and each new record takes
			// this.ServerName as its default server.
			var parser = new NsrAdminParser<NSRClientInfo>()
			{
				LogPrefix = NetworkerPlugin.LogPatternMatch ? "NsrAdminClient" : null,
				IsNewInfo = ( ( line ) => line.IndexOf( "type: NSR client", StringComparison.OrdinalIgnoreCase ) >= 0 ),
				InitializeInfo = ( client )
					=> client.ServerName = this.ServerName,
				IsValidInfo = ( client ) => IsValidClient( client ),
				ProcessField = ( client, fieldName, fieldValue ) =>
				{
					ProcessNsrAdminLine( client, fieldName, fieldValue );
				}
			};

			foreach( var line in parser.DumpInfo( NSRClientOutput.Select( record => record.Line ) ) )
				yield return line;
		}

		/// <summary>
		/// Accepts a client only when it is non-null, has a GroupName, and has at least one of
		/// ClientID or ClientName. As a side effect it fills a missing ClientID, so every later
		/// check or insert for the same object sees the generated id.
		/// </summary>
		private bool IsValidClient( NSRClientInfo c )
		{
			if( c == null || ( ( string.IsNullOrEmpty( c.ClientID ) && string.IsNullOrEmpty( c.ClientName ) ) || string.IsNullOrEmpty( c.GroupName ) ) )
				return false;

			if( string.IsNullOrEmpty( c.ClientID ) )
			{
				// Example: group "Daily" and name "hostA" with no client id give the id
				// "Daily_hostA".
				c.ClientID = $"{c.GroupName}_{c.ClientName}";
				TimeLogger.LogDebug( "NetWorker: No client id found for client {0}. Using {1} as client id", c.ClientName, c.ClientID );
			}

			return true;
		}

		/// <summary>
		/// Copies one nsradmin field onto the client by exact, case-sensitive field name and
		/// ignores any name not listed. Fields are applied in the order they appear in the output,
		/// which matters for the "save set" and "aliases" cases below.
		/// </summary>
		private void ProcessNsrAdminLine( NSRClientInfo client, string fieldName, string fieldValue )
		{
			switch( fieldName )
			{
				// Both spellings set GroupName, so if a record carries both, the one that appears
				// later wins.
				case "protection group list":
				case "group":
					{
						client.GroupName = fieldValue;
						break;
					}
				case "client id":
					{
						client.ClientID = fieldValue;
						break;
					}
				case "server":
					{
						client.ServerName = fieldValue;
						break;
					}
				case "name":
					{
						client.ClientName = fieldValue;
						break;
					}
				case "comment":
					{
						client.Comment = fieldValue;
						break;
					}
				case "scheduled backup":
					{
						// Lower-cases before comparing, so "Enabled" and "enabled" both give true
						// and any other text gives false; the yes/no fields below work the same
						// way against "yes".
						client.ScheduledBackup = fieldValue.ToLowerInvariant() == "enabled";
						break;
					}
				case "save operations":
					{
						client.SaveOperations = fieldValue;
						break;
					}
				case "archive services":
					{
						client.ArchiveServices = fieldValue;
						break;
					}
				case "schedule":
					{
						client.Schedule = fieldValue;
						break;
					}
				case "browse policy":
					{
						client.BrowsePolicy = fieldValue;
						break;
					}
				case "retention policy":
					{
						client.RetentionPolicy = fieldValue;
						break;
					}
				case "statistics":
					{
						client.Statistics = fieldValue;
						break;
					}
				case "client os type":
					{
						client.ClientOsType = fieldValue;
						break;
					}
				case "cpus":
					{
						// A value that is not an integer leaves Cpus as it was instead of failing
						// the record.
						int cpus;
						if( int.TryParse( fieldValue, out cpus ) )
							client.Cpus = cpus;
						break;
					}
				case "directive":
					{
						client.Directive = fieldValue;
						break;
					}
				case "enabler in use":
					{
						client.EnablerInUse = fieldValue.ToLowerInvariant() == "yes";
						break;
					}
				case "ndmp":
					{
						client.NDMP = fieldValue.ToLowerInvariant() == "yes";
						break;
					}
				case "networker version":
					{
						client.NetWorkerVersion = fieldValue;
						break;
					}
				case "virtual client":
					{
						client.VirtualClient = fieldValue.ToLowerInvariant() == "yes";
						break;
					}
				case "save set":
					{
						// The rows are written immediately, so the client must already be valid
						// when this field arrives; if its group, name or id lines come later in
						// the record, this save set list is dropped.
						if( !IsValidClient( client ) )
							break;
						// Splits on commas with empty entries removed, trims spaces and double
						// quotes, and turns each double backslash into one. Example: the text
						// "C:\\data", "D:\\" becomes the rows C:\data and D:\, all carrying the
						// client's id and inserted within this.Transaction.
						this.SqlVendor.BulkInsert( NSRClientSaveSet, fieldValue.Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Select( t => new NSRClientSaveSet { ClientID = client.ClientID, SaveSetName = t.Trim( new char[] { ' ', '\"' } ).Replace( @"\\", @"\" ) } ), 0, this.Transaction );
						break;
					}
				case "aliases":
					{
						if( !IsValidClient( client ) )
							break;
						// Aliases are split on commas but not trimmed, so "a, b" is stored as "a"
						// and " b".
						this.SqlVendor.BulkInsert( NSRClientAlias, fieldValue.Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Select( t => new NSRClientAlias { ClientID = client.ClientID, ClientAlias = t } ), 0, this.Transaction );
						break;
					}
				default:
					{
						break;
					}
			}
		}

		/// <summary>
		/// Same parsing scheme as DumpNsrClientInfo, applied to the directive output; the
		/// "directive" field is listed as quoted and multi-line, so its value may span several
		/// output lines.
		/// </summary>
		public IEnumerable<NSRDirectiveInfo> DumpNsrDirectiveInfo()
		{
			var parser = new NsrAdminParser<NSRDirectiveInfo>()
			{
				QuotedMultiLineFieldNames = new List<string> { "directive" },
				LogPrefix = NetworkerPlugin.LogPatternMatch ? "NsrAdminDirective" : null,
				IsNewInfo = ( ( line ) => line.IndexOf( "type: NSR directive", StringComparison.OrdinalIgnoreCase ) >= 0 ),
				InitializeInfo = ( directive )
					=> directive.ServerName = this.ServerName,
				IsValidInfo = ( directive ) => IsValidDirective( directive ),
				ProcessField = ( directive, fieldName, fieldValue ) =>
				{
					ProcessNsrDirectiveLine( directive, fieldName, fieldValue );
				}
			};

			foreach( var line in parser.DumpInfo( NSRDirectiveOutput.Select( record => record.Line ) ) )
				yield return line;
		}

		/// <summary>
		/// A directive needs a non-blank ServerName, which the parser copies from this.ServerName,
		/// and a non-blank name; AcquirePlaybackData therefore has to run first, or every directive
		/// is rejected.
		/// </summary>
		public bool IsValidDirective( NSRDirectiveInfo directive )
		{
			if( directive == null )
				return false;

			if( string.IsNullOrWhiteSpace( directive.ServerName ) )
				return false;

			if( string.IsNullOrWhiteSpace( directive.DirectiveName ) )
				return false;

			return true;
		}

		/// <summary>
		/// Blank or whitespace-only comments and definitions are stored as null rather than as
		/// empty text; unknown field names are ignored.
		/// </summary>
		private void ProcessNsrDirectiveLine( NSRDirectiveInfo directive, string fieldName, string fieldValue )
		{
			switch( fieldName )
			{
				case "name":
					{
						directive.DirectiveName = fieldValue;
						break;
					}
				case "comment":
					{
						directive.DirectiveComment = ( string.IsNullOrWhiteSpace( fieldValue ) ? null : fieldValue );
						break;
					}
				case "directive":
					{
						directive.DirectiveDefinition = ( string.IsNullOrWhiteSpace( fieldValue ) ? null : fieldValue );
						break;
					}
				default:
					{
						break;
					}
			}
		}

		/// <summary>
		/// Counts every MMInfoOutput row consumed, including the skipped ":mminfo: " rows.
		/// DumpMMInfo resets it, reports it in parse errors, and compares it before and after a
		/// read to detect the end of the rows.
		/// </summary>
		long _mminfoLineNumber = 0L;

		/// <summary>
		/// Returns the next trimmed row that does not contain ":mminfo: ", skipping rows that do. A
		/// blank row trims to "" and is returned just like the end of data, so callers treat an
		/// empty result as the end. When the rows run out, the result is the last row read in this
		/// call, or "" if none was left.
		/// </summary>
		string MMInfoReadLine( IEnumerator<MMInfoOutput> reader )
		{
			string line = "";
			while( reader.MoveNext() )
			{
				_mminfoLineNumber++;

				line = reader.Current.Line.Trim();
				if( !line.Contains( ":mminfo: " ) )
					break;
			}
			return line;
		}

		/// <summary>
		/// Reads one line per entry of NetworkerPlugin.MMInfoFields while each line passes that
		/// field's ValidateField. The first line that fails is the first record's client name and
		/// is returned as the header. If every field line validates, the next line is read as the
		/// header instead, and if an empty line ended the pass early, one more line is still read.
		/// Output with no records gives an empty header, so DumpMMInfo's loop never runs.
		/// </summary>
		string SkipMMInfoHeader( IEnumerator<MMInfoOutput> reader )
		{
			string header = null;
			// Skip the header fields.
			foreach( var mmInfoField in NetworkerPlugin.MMInfoFields )
			{
				var line = MMInfoReadLine( reader );
				// Data section exhausted or nothing recorded in mminfo output file.
				if( string.IsNullOrEmpty( line ) )
					break;

				if( !mmInfoField.ValidateField( line ) )
				{
					// We've read past the first line of the header, so process it.
					header = line;
					break;
				}
			}

			if( header == null )
				header = MMInfoReadLine( reader );

			return header;
		}

		/// <summary>
		/// Limits the missing policy/schedule warning: failures 1 to 10 are logged, the 10th also
		/// logs a suppression notice, and later ones are silent for the life of this instance.
		/// </summary>
		int ParseMMInfoAttrs_PolicyScheduleWarnCount = 0;
		private const int const_ParseMMInfoAttrs_MaxPolicyScheduleWarnCount = 10;

		public IEnumerable<NSRMMInfo> DumpMMInfo( DateTime startDate, DateTime endDate )
		{
			// Dates are read with the plugin's DateFormat in LocalZone, so AcquirePlaybackData
			// must have set the zone first.
			DateTimeParser dateparser = new DateTimeParser( NetworkerPlugin.DateFormat, LocalZone );
			string currentLine = null;
			long saveSetSize = 0;

			if( NsrSituation.Connection.State == ConnectionState.Closed )
				NsrSituation.Connection.Open();

			// One prepared existence query is reused for every record; only its two parameter
			// values change before each ExecuteScalar.
			using( var sql = NsrSituation.Connection.CreateCommand() )
			{
				sql.CommandType = CommandType.Text;
				sql.CommandText = @"SELECT 1 FROM nsr_mm_info WHERE save_set_id = @saveSetId AND volume_id = @volumeId";

				sql.Parameters.Add( new SQLiteParameter( "@saveSetId", "" ) );
				sql.Parameters.Add( new SQLiteParameter( "@volumeId", System.Data.DbType.AnsiString ) );

				sql.Prepare();

				// Find fields we need.
				var cloneidField = NetworkerPlugin.MMInfoFields.First( fs => fs.FieldName == "cloneid" );

				_mminfoLineNumber = 0L;
				// Paired with the removal after the loop; tracking stays off for as long as the
				// raw lines are being streamed.
				AddEntityToObjectTrackingDisabledList<MMInfoOutput>(); // Speed up queries, this table could be very big.

				using( var reader = this.MMInfoOutput.GetEnumerator() )
				{
					var header = SkipMMInfoHeader( reader );

					// Each pass consumes one record and then reads the next client name; an empty
					// line ends the loop.
					while( !string.IsNullOrEmpty( header ) )
					{
						var mminfo = new NSRMMInfo();

						try
						{
							mminfo.ClientName = header;
							mminfo.NsrCacheTime = NetworkerPlugin.RunTime;
							mminfo.SaveSetName = MMInfoReadLine( reader );
							mminfo.isVCenterClient = false;
							Guid tmpGuid;
							// A save set named "vm:" followed by a 36-character GUID gets that
							// GUID appended in lower case, so client "esx01" becomes "esx01:" plus
							// the GUID. A "vm:" name shorter than 39 characters makes Substring
							// throw, which the catch below turns into the end of parsing.
							if( mminfo.SaveSetName.StartsWith( "vm:" ) && Guid.TryParse( mminfo.SaveSetName.Substring( mminfo.SaveSetName.IndexOf( ':' ) + 1, 36 ), out tmpGuid ) )
							{
								mminfo.isVCenterClient = true;
								mminfo.ClientName = mminfo.ClientName + ":" + tmpGuid.ToString().ToLowerInvariant();
							}

							mminfo.GroupName = MMInfoReadLine( reader );
							mminfo.CreateTime = dateparser.Parse( MMInfoReadLine( reader ) );
							var completeTime = dateparser.Parse( MMInfoReadLine( reader ) );
							// The complete time is never earlier than the create time: a create
							// time of 10:00 with a complete time of 09:58 stores 10:00 as
							// CompleteTime.
							mminfo.CompleteTime = mminfo.CreateTime <= completeTime ? completeTime : mminfo.CreateTime;
							mminfo.SaveSetID = MMInfoReadLine( reader );
							mminfo.SaveTime = MMInfoReadLine( reader );
							mminfo.Level = MMInfoReadLine( reader );
							mminfo.Flags = MMInfoReadLine( reader );
							currentLine = MMInfoReadLine( reader );
							// Sizes go through SelrifenUtils.TryParseFileSize first; if it rejects
							// the text, long.Parse is used, and a non-numeric value throws into
							// the catch, ending the parse. Capacity and SizeOnMedia below follow
							// the same rule.
							if( SelrifenUtils.TryParseFileSize( currentLine, out saveSetSize ) )
								mminfo.TotalSize = saveSetSize;
							else
								mminfo.TotalSize = long.Parse( currentLine );
							mminfo.NumberFiles = long.Parse( MMInfoReadLine( reader ) );
							var tmp = MMInfoReadLine( reader );
							// The retention text "forever" leaves RetentionTime unset; any other
							// value must parse as a date.
							if( tmp != "forever" )
								mminfo.RetentionTime = dateparser.Parse( tmp );
							mminfo.Volume = MMInfoReadLine( reader );
							mminfo.Pool = MMInfoReadLine( reader );
							mminfo.Location = MMInfoReadLine( reader );
							mminfo.BarCode = MMInfoReadLine( reader );
							currentLine = MMInfoReadLine( reader );
							if( SelrifenUtils.TryParseFileSize( currentLine, out saveSetSize ) )
								mminfo.Capacity = saveSetSize;
							else
								mminfo.Capacity = long.Parse( currentLine );
							currentLine = MMInfoReadLine( reader );
							if( SelrifenUtils.TryParseFileSize( currentLine, out saveSetSize ) )
								mminfo.SizeOnMedia = saveSetSize;
							else
								mminfo.SizeOnMedia = long.Parse( currentLine );
							mminfo.LabeledDate = dateparser.Parse( MMInfoReadLine( reader ) );
							mminfo.VolumeID = long.Parse( MMInfoReadLine( reader ) );
							// Empty defaults let ParseMMInfoAttrs tell when the attributes
							// supplied no policy or schedule.
							mminfo.ScheduleName = "";
							mminfo.PolicyName = "";
							string attrsString = MMInfoReadLine( reader );
							// This warning is logged for every such record and is not limited like
							// the ParseMMInfoAttrs warnings.
							if( string.IsNullOrEmpty( attrsString ) )
							{
								TimeLogger.LogDomWarn( "NetWorker: mminfo attributes string not found. No policy or schedule data will be available" );
							}
							else
							{
								ParseMMInfoAttrs( mminfo, attrsString ); // find policy and schedule name

								//processes corrupted vm_info base64 encoded data, can have the newline char embedded
								if( attrsString.StartsWith( "**" ) && attrsString.Contains( "*vm_info:{" ) )
								{
									// Reads and discards continuation lines until one ends with
									// "+"; if a read consumed no row, the counter is unchanged,
									// which means the rows are exhausted, and the loop stops. Only
									// the first line was passed to ParseMMInfoAttrs.
									while( !attrsString.EndsWith( "+" ) )
									{
										var previousLineNumber = _mminfoLineNumber;
										attrsString = MMInfoReadLine( reader );
										if( previousLineNumber == _mminfoLineNumber )
											break;
									}
								}
							}


							//clone_id exists in some NW versions.
							if( cloneidField.FieldFound )
							{
								// This extra line is read only when the cloneid field was
								// detected; otherwise the next line belongs to the following
								// record. A non-numeric value leaves CloneID unset but still
								// consumes the line.
								currentLine = MMInfoReadLine( reader );
								long cloneid = 0;
								if( long.TryParse( currentLine, out cloneid ) )
									mminfo.CloneID = cloneid;
							}
						}
						catch( Exception ex )
						{
							TimeLogger.LogDomWarn( "NetWorker: Parsing of mminfo failed with {0}:{1}", ex.GetType().Name, ex.Message );
							TimeLogger.LogDomWarn( "NetWorker: Parsing of mminfo on line {0}: {1}", _mminfoLineNumber, reader.Current.Line );
							TimeLogger.LogDebug( ex.ToString() );
							// break ends the whole while loop, so the tracking reset after the
							// loop still runs, but every record after the failing one is lost.
							break;
						}


						// Read before the flag filter so the line position stays aligned with the
						// next record even when this one is skipped.
						header = MMInfoReadLine( reader );

						// ignore incomplete save sets - don't provide valuable information
						if( ( mminfo.Flags.Contains( 'I' ) ) || ( !mminfo.Flags.Contains( 'F' ) ) )
						{
							continue;
						}

						// The check is made against nsr_mm_info only, so two records with the same
						// ids in this one output are both yielded.
						sql.Parameters[ "@saveSetId" ].Value = mminfo.SaveSetID;
						sql.Parameters[ "@volumeId" ].Value = mminfo.VolumeID;
						// ignore information we already have from previous parses
						if( sql.ExecuteScalar() == null )
							yield return mminfo;
					}
				}

				RemoveEntityFromObjectTrackingDisabledList<MMInfoOutput>();
			}

			yield break;
		}

		/// <summary>
		/// Scans ';'-separated attributes for "*policy action name" (stored as ScheduleName) and
		/// "*policy name" (stored as PolicyName), taking the text between the first and second
		/// colon. Example: "*policy name:Gold" gives "Gold", "*policy name: Gold" keeps the leading
		/// space, and "*policy name:Gold:x" gives "Gold". An entry with no colon throws
		/// IndexOutOfRange, which is caught and logged.
		/// </summary>
		public void ParseMMInfoAttrs( NSRMMInfo mminfo, string attrsString )
		{
			foreach( var attr in attrsString.Split( new char[] { ';' } ) )
			{
				if( attr.Trim().StartsWith( "*policy action name" ) )
				{
					try
					{
						mminfo.ScheduleName = attr.Split( new char[] { ':' } )[ 1 ];
					}
					catch
					{
						TimeLogger.LogDomWarn( string.Format( "NetWorker: Failed to parse schedule attributes string: {0}", attr ) );
					}
				}
				else if( attr.Trim().StartsWith( "*policy name" ) )
				{
					try
					{
						mminfo.PolicyName = attr.Split( new char[] { ':' } )[ 1 ];
					}
					catch
					{
						TimeLogger.LogDomWarn( string.Format( "NetWorker: Failed to parse policy attributes string: {0}", attr ) );
					}
				}
			}

			// Runs when either name is still empty after the scan; save sets named RMAN… or DB2…
			// get "client_defined" for both names, overwriting any one that was found.
			if( string.IsNullOrEmpty( mminfo.ScheduleName ) || string.IsNullOrEmpty( mminfo.PolicyName ) )
			{
				// Database backups define their own schedule and policy.
				if( mminfo.SaveSetName.StartsWith( "RMAN" ) || mminfo.SaveSetName.StartsWith( "DB2" ) )
				{
					mminfo.ScheduleName = "client_defined";
					mminfo.PolicyName = "client_defined";
					return;
				}

				ParseMMInfoAttrs_PolicyScheduleWarnCount++;
				if( ParseMMInfoAttrs_PolicyScheduleWarnCount <= const_ParseMMInfoAttrs_MaxPolicyScheduleWarnCount )
				{
					TimeLogger.LogDomWarn( string.Format( "NetWorker: Failed to identify schedule or policy info from attributes string: {0}", attrsString ) );
					if( ParseMMInfoAttrs_PolicyScheduleWarnCount == const_ParseMMInfoAttrs_MaxPolicyScheduleWarnCount )
						TimeLogger.LogDomWarn( "Networker: Suppressing any more failure to identify schedule or policy info from attributes warnings." );
				}
			}
		}

		/// <summary>
		/// Set by AcquirePlaybackData from timezone_offset rows; LocalZone drives all mminfo date
		/// parsing, while ServerZone is only logged in this class.
		/// </summary>
		public TimeZoneInfo LocalZone { get; set; }
		public TimeZoneInfo ServerZone { get; set; }

		/// <summary>
		/// Can be set by the caller; AcquirePlaybackData replaces it only when the config output
		/// gives a non-blank server name.
		/// </summary>
		public string ServerName { get; set; }

		public OSTypes OSType { get; private set; }

		public NSRConfigInfo.VersionInfo VersionInfo { get; private set; }

		/// <summary>
		/// Applies captured configuration: the time zones from timezone_offset, then the server
		/// name, OS type and processing version from the first NSRConfigInfo row. It must run
		/// before Initialize, InitializeForMedia and the parsers, which read these values.
		/// </summary>
		public void AcquirePlaybackData()
		{
			TimeLogger.LogInfo( "-------------------------------------------------------------------------------------------- {0}", "Applying configuration begin" );

			foreach( var timeZoneConfiguration in this.TimeZoneOffset )
			{
				TimeLogger.LogDomInfo( $"Evaluating timezone_offset record '{timeZoneConfiguration.ServerType}' time zone as '{timeZoneConfiguration.DisplayName}' with offset {timeZoneConfiguration.GMTOffsetInMinutes}." );
				// The stored offset is negated before conversion: a row holding 300 passes -300 to
				// ConvertTimeZone. Rows whose type is neither "local" nor "server" (in any letter
				// case) are ignored, and a later row of the same type overwrites an earlier one.
				var zone = SelrifenUtils.ConvertTimeZone( timeZoneConfiguration.DisplayName, timeZoneConfiguration.DisplayName, ( int )timeZoneConfiguration.GMTOffsetInMinutes * ( -1 ) );
				switch( timeZoneConfiguration.ServerType.ToLowerInvariant() )
				{
					case "local":
						TimeLogger.LogDomInfo( $"   Setting '{timeZoneConfiguration.ServerType}' time zone as '{zone.DisplayName}'." );
						LocalZone = zone;
						break;
					case "server":
						TimeLogger.LogDomInfo( $"   Setting '{timeZoneConfiguration.ServerType}' time zone as '{zone.DisplayName}'." );
						ServerZone = zone;
						break;
				}
			}

			// Both zones must have been set by a row above or by the caller, since DisplayName is
			// read here without a null check.
			TimeLogger.LogDebug( "NetWorker: DCS time zone: {0}", this.LocalZone.DisplayName );
			TimeLogger.LogDebug( "NetWorker: Server time zone: {0}", this.ServerZone.DisplayName );

			// With no config rows the OS type is unknown and the version comes only from the
			// requested NetWorker version; otherwise only the first row is used.
			if( !this.NSRConfigInfo.Any() )
			{
				TimeLogger.LogDomWarn( @"Server configuration file ""NsrAdminConfig.out"" is empty, not defined, or does not contain server name in field ""name"". Command ""nsradmin.exe"" is used to generate this file." );
				OSType = OSTypes.unknown;
				VersionInfo = new NSRConfigInfo.VersionInfo( null, NetworkerPlugin.RequestedNetWorkerVersion );
			}
			else
			{
				NSRConfigInfo cfg = this.NSRConfigInfo.First();

				var name = cfg.ServerName;
				if( string.IsNullOrWhiteSpace( name ) )
					TimeLogger.LogDomWarn( $@"Cannot obtain server name from NSRAdmin output. Command ""nsradmin.exe"" did not provide a value for field ""name"". Using server name parameter value ""{ServerName}""." );
				else
					ServerName = name;

				var osType = cfg.OsType;
				if( string.IsNullOrWhiteSpace( osType ) )
				{
					OSType = OSTypes.unknown;
					TimeLogger.LogDomWarn( @"Cannot obtain OS type from NSRAdmin output. NSRAdmin did not provide a value for field ""server OS type"" in file ""NsrAdminConfig.out"". OS is undefined." );
				}
				else
				{
					// Any OS text containing "windows" in any letter case maps to windows, and
					// everything else maps to unix, so "Linux" gives unix.
					OSType = osType.IndexOf( "windows", StringComparison.InvariantCultureIgnoreCase ) < 0 ? OSTypes.unix : OSTypes.windows;
				}

				VersionInfo = cfg.CreateVersionInfo( NetworkerPlugin.RequestedNetWorkerVersion );

				// Processing stops here when no valid processing version can be determined, before
				// any data is parsed.
				if( !VersionInfo.CheckProcessVersionValid( true ) )
					throw new Exception( "Cannot determine processing version, aborting." );
			}

			TimeLogger.LogDomInfo( $"Server name detected from NSR configuration: {ServerName}" );
			TimeLogger.LogDomInfo( $"OS type detected from NSR configuration: {this.OSType.ToString()}" );
			TimeLogger.LogDomInfo( $"NetWorker version: {VersionInfo.ToString()}" );

			TimeLogger.LogInfo( "-------------------------------------------------------------------------------------------- {0}", "Applying configuration end" );
		}

		/// <summary>
		/// Loads only media data: when the version processes mminfo, the parsed records are bulk
		/// inserted into NsrSituation. Because DumpMMInfo is lazy, the parse itself runs inside the
		/// timed BulkInsert. VersionInfo must already be set by AcquirePlaybackData.
		/// </summary>
		public void InitializeForMedia( NetworkerPlugin networkerPlugin, DateTime startDate, DateTime endDate )
		{
			IEnumerable<NSRMMInfo> mmInfoStaging = null;
			NetworkerPlugin = networkerPlugin;

			if( VersionInfo.ProcessMMInfo )
			{
				mmInfoStaging = DumpMMInfo( startDate, endDate );
			}

			if( mmInfoStaging != null )
				TimeLogger.LogDuration( $"inserting staged mminfo - From {startDate} to {endDate}", () => this.NsrSituation.NSRMMInfos.BulkInsert( mmInfoStaging ) );
		}

		/// <summary>
		/// Runs one of two pipelines. For jobquery it dumps, correlates and stores job rows, then
		/// caches mminfo. Otherwise it inserts client info, builds lookup tables, reads the
		/// activity source, stages save sets, caches mminfo, merges everything, and saves the
		/// groups that mminfo created. The order matters: each step reads tables or dictionaries
		/// filled by the steps before it.
		/// </summary>
		public void Initialize( NetworkerPlugin networkerPlugin, DateTime startDate, DateTime endDate )
		{
			IEnumerable<NSRMMInfo> mmInfoStaging = null;
			NetworkerPlugin = networkerPlugin;

			if( networkerPlugin.IsItJobQuery() )
			{
				// Outside playback capture the exe is run first so its output exists before
				// parsing.
				var jobQueryParser = new JobQueryParser( networkerPlugin, "jobqueryoutput", this.WorkingDir );

				if( !this.NetworkerPlugin.PlaybackCapture )
					TimeLogger.LogDuration( "run jobquery.exe", () => jobQueryParser.RunJobQueryExe() );

				// When the parser reports the output as already parsed, the dump, correlation and
				// insert steps are skipped.
				if( !jobQueryParser.IsParsed() )
				{
					// Prepare data in database
					PrepareJobsDumpInDb( jobQueryParser );

					// Now that dump file is in database, parse it to required table.
					jobQueryParser.FillPreviousJobsList( JobQueryOutputUsedIds );
					jobQueryParser.RunCorrelate( JobQueryOutputDumpItems, JobQueryOutputUsedIds );
					jobQueryParser.SaveJobIds( JobQueryOutputUsedIds );

					JobQueryOutputItems.BulkInsert( jobQueryParser.GetParsed( JobQueryOutputDumpItems ) );
				}
				// Output files are removed only when neither playback capture nor source-data
				// capture is on, since both of those keep the files.
				if( !this.NetworkerPlugin.PlaybackCapture && !this.NetworkerPlugin.CaptureSourceData )
				{
					jobQueryParser.CleanupJobQueryOutput();
				}

				if( VersionInfo.ProcessMMInfo )
				{
					mmInfoStaging = DumpMMInfo( startDate, endDate );
				}
				if( mmInfoStaging != null )
					TimeLogger.LogDuration( "inserting staged mminfo", () => this.NsrSituation.NSRMMInfos.BulkInsert( mmInfoStaging ) );
			}
			else
			{
				// Enumerating DumpNsrClientInfo inside this insert also writes nsr_client_alias
				// and nsr_client_save_set, which BuildLookupTables reads next.
				TimeLogger.LogDuration( "inserting NSR client info", () => this.NSRClientInfo.BulkInsert( DumpNsrClientInfo() ) );

				// Only the lazy sequence is created here; it is not parsed until PruneDuplicates
				// or the bulk insert below enumerates it.
				if( VersionInfo.ProcessMMInfo )
				{
					mmInfoStaging = DumpMMInfo( startDate, endDate );
				}

				BuildLookupTables();

				switch( VersionInfo.ActivityLogSource )
				{
					case RequestedVersionInfo.ActivityLogSources.SavegroupLog:
						parseSaveGroupLog( startDate, endDate );

						if( VersionInfo.ProcessMMInfo )
						{
							// Enumerates the full mminfo parse once; the bulk insert further down
							// parses it a second time.
							PruneDuplicates( mmInfoStaging );
						}
						break;
					case RequestedVersionInfo.ActivityLogSources.GSTDatabase:
						loadGSTDatabase( startDate, endDate );
						break;
					case RequestedVersionInfo.ActivityLogSources.None:
						break;
					default:
						// Throws for any enum value not handled above.
						throw ConstantsExtension.UnknownException<RequestedVersionInfo.ActivityLogSources>( VersionInfo.ActivityLogSource, "ProcessDataSource" );
				}

				// Writes whatever the chosen source left in _SaveGroupLogStaging (loadGSTDatabase
				// adds its save sets here) into nsr_save_set, where MergeSaveSetsFromSaveGrpLog
				// reads them back.
				TimeLogger.LogDuration( "inserting staged savegroup log", () => this.NSRSaveSet.BulkInsert( _SaveGroupLogStaging ) );

				if( mmInfoStaging != null )
					TimeLogger.LogDuration( "inserting staged mminfo", () => this.NsrSituation.NSRMMInfos.BulkInsert( mmInfoStaging ) );

				MergeData( startDate, endDate );

				// Runs after MergeData, because the "mminfo" groups are created during the media
				// merge.
				TimeLogger.LogDuration( "inserting mminfo groups", () => this.NSRSaveGroup.BulkInsert( GetMMInfoGroups() ) );
			}
		}

		/// <summary>
		/// Save sets waiting to be written to nsr_save_set; PruneDuplicates replaces the list with
		/// a new instance rather than changing it in place.
		/// </summary>
		public List<NSRSaveSet> _SaveGroupLogStaging = new List<NSRSaveSet>();

		/// <summary>
		/// Fills jobquery_output_dump from the parser in batches of BATCH_JOBQUERY_SIZE. Any
		/// existing row makes it return at once, so a dump kept in a playback database is reused
		/// rather than parsed again.
		/// </summary>
		private void PrepareJobsDumpInDb( JobQueryParser jobQueryParser )
		{
			// Is the database already filled?
			if( this.JobQueryOutputDumpItems.Count() > 0 )
				return;

			// Insert in batches.
			var batch = new List<JobQueryOutputDump>( BATCH_JOBQUERY_SIZE );

			foreach( var item in jobQueryParser.Parse() )
			{
				batch.Add( item );
				if( batch.Count == BATCH_JOBQUERY_SIZE )
				{
					this.JobQueryOutputDumpItems.BulkInsert( batch );
					batch.Clear();
				}
			}

			if( batch.Count > 0 )
			{
				this.JobQueryOutputDumpItems.BulkInsert( batch );
				batch.Clear();
			}
		}

		#endregion

		/// <summary>
		/// Builds policy_clients and policy_group_clients from nsr_client_info, and only when
		/// policy_clients is empty. Clients are grouped by name in name order and numbered from 0.
		/// Their group names are split on commas, trimmed, made distinct and joined with ToSeries
		/// using ", ". Example: rows for "hostA" with groups "Daily, Weekly" and "Daily" give Daily
		/// and Weekly.
		/// </summary>
		public void LoadPolicyClients()
		{
			// These we're overwritten by GST database - can be loaded already
			int clientId = 0;

			if( !NSRPolicyClients.Any() )
			{
				// ToList fixes the ids from clientId++ in a single enumeration, and the OS type
				// prefers the first non-blank value among a client's rows.
				var policyClients = NSRClientInfo.OrderBy( cl => cl.ClientName ).ToList().GroupBy( cl => cl.ClientName ).Select( gc => new NSRPolicyClient
				{
					ClientId = clientId++,
					ClientName = gc.Key,
					GroupNames = gc.Where( cl => !string.IsNullOrWhiteSpace( cl.GroupName ) ).SelectMany( cl => cl.GroupName.Split( new char[] { ',' } ).Select( gn => gn.Trim() ).Where( gn => !string.IsNullOrEmpty( gn ) ) ).GroupBy( gn => gn ).Select( ggn => ggn.Key ).ToSeries( ", " ),
					ClientOsType = gc.OrderBy( cl => ( string.IsNullOrWhiteSpace( cl.ClientOsType ) ) ? 1 : 0 ).First().ClientOsType
				} ).ToList();
				NSRPolicyClients.BulkInsert( policyClients );

				// Splits the joined names back apart, so each client gets one row per distinct
				// group, which keeps the (group_name, client_id) primary key free of repeats from
				// one client.
				var policyGroupClients = policyClients.SelectMany( cl => cl.GroupNames.Split( new char[] { ',' } ).Select( gn => new NSRPolicyGroupClient
				{
					GroupName = gn.Trim(),
					ClientId = cl.ClientId
				} ) );
				NSRPolicyGroupClients.BulkInsert( policyGroupClients );
			}
		}

		/// <summary>
		/// Yields the groups in SaveGroups whose Source is "mminfo", which are the groups
		/// FindOrCreateGroupByMediaInfo creates in this class.
		/// </summary>
		private IEnumerable<NSRSaveGroup> GetMMInfoGroups()
		{
			foreach( var ssg in this.SaveGroups.Values )
				foreach( var sg in ssg.Values )
					if( sg.Source == "mminfo" )
						yield return sg;
		}

		/// <summary>
		/// Group name to client name to client. BuildLookupTables keys it by the client's full
		/// GroupName text, and alias handling looks it up by that same text.
		/// </summary>
		public readonly Dictionary<string, Dictionary<string, NSRClientInfo>> ClientMap = new Dictionary<string, Dictionary<string, NSRClientInfo>>();
		/// <summary>
		/// Client id to client; when two rows share an id, the later row replaces the earlier one.
		/// </summary>
		public readonly Dictionary<string, NSRClientInfo> ClientIdMap = new Dictionary<string, NSRClientInfo>();
		/// <summary>
		/// Group name to start time to group. Each inner key must equal that group's LastStartTime,
		/// which FindOrCreateGroupByMediaInfo keeps true when it moves a start time.
		/// </summary>
		public readonly Dictionary<string, Dictionary<DateTime, NSRSaveGroup>> SaveGroups = new Dictionary<string, Dictionary<DateTime, NSRSaveGroup>>();

		/// <summary>
		/// Create lookup tables and fill them from Persistent Memory.
		/// </summary>
		private void BuildLookupTables()
		{
			foreach( var client in NSRClientInfo )
			{
				foreach( var groupName in client.GroupName.Split( new char[] { ',' } ).Select( gn => gn.Trim() ) )
				{
					Dictionary<string, NSRClientInfo> ClientToNameMap = null;
					if( !ClientMap.TryGetValue( client.GroupName, out ClientToNameMap ) )
					{
						ClientToNameMap = new Dictionary<string, NSRClientInfo>();
						ClientMap.Add( client.GroupName, ClientToNameMap );
					}
					ClientToNameMap[ client.ClientName ] = client;
				}
				ClientIdMap[ client.ClientID ] = client;
			}

			foreach( var alias in NSRClientAlias )
			{
				// The indexer throws KeyNotFoundException when an alias names a client id that is
				// not in ClientIdMap, as does the save set loop below.
				var client = ClientIdMap[ alias.ClientID ];
				client.ClientAliases.Add( alias.ClientAlias );
				ClientMap[ client.GroupName ][ client.ClientName ] = client;
			}

			foreach( var saveSet in NSRClientSaveSet )
			{
				ClientIdMap[ saveSet.ClientID ].AddSaveSet( saveSet );
			}
		}

		/// <summary>
		/// Runs only for the savegrp log source. It parses the log with the plugin's patterns over
		/// the requested date range and writes the parsed groups to nsr_save_group, where
		/// MergeSaveGroupsFromNsrSaveGroup picks them up.
		/// </summary>
		public void parseSaveGroupLog( DateTime startDate, DateTime endDate )
		{
			if( VersionInfo.ActivityLogSource != RequestedVersionInfo.ActivityLogSources.SavegroupLog )
				return;

			TimeLogger.LogDomInfo( "Parsing savegrp.log" );

			var parser = new SaveGroupParser( ServerName, startDate, endDate, this )
			{
				LogParserPatterns = NetworkerPlugin.LogParserPatterns,
				LogPatternMatch = NetworkerPlugin.LogPatternMatch
			};

			var messages = parser.GetMessages();
			parser.Parse( messages );

			this.NSRSaveGroup.BulkInsert( parser.GetNsrSaveGroups() );
		}

		/// <summary>
		/// Turns GST action rows into save groups, clients and save sets. Groups are keyed by group
		/// name and action start time, and for each group, client and save set and clone id
		/// combination, the first row fills the details while later rows append to Output. The
		/// groups go to nsr_save_group and their save sets are staged for nsr_save_set.
		/// </summary>
		public void loadGSTDatabase( DateTime startDate, DateTime endDate )
		{
			if( VersionInfo.ActivityLogSource != RequestedVersionInfo.ActivityLogSources.GSTDatabase )
				return;

			TimeLogger.LogDomInfo( "Parsing data from GST Database." );

			// Must run before the loop, because the client-name query below reads
			// policy_group_clients and policy_clients.
			LoadPolicyClients(); // These we're overwritten by GST database - can be loaded already

			var saveGroupDictionary = new Dictionary<string, Dictionary<DateTime, NSRSaveGroup>>();

			// The second OrderBy makes ActionStartTime the primary sort key.
			foreach( var gstaction in GSTActionView.OrderBy( av => av.GroupName ).OrderBy( av => av.ActionStartTime ) )
			{
				// Skips rows with no end time, rows ending outside startDate..endDate (both ends
				// inclusive), and expire actions.
				if( gstaction.ActionEndTime == null || gstaction.ActionEndTime < startDate || gstaction.ActionEndTime > endDate || gstaction.ActionType == "expire" )
					continue;

				Dictionary<DateTime, NSRSaveGroup> saveGroupActions;
				if( !saveGroupDictionary.TryGetValue( gstaction.GroupName, out saveGroupActions ) )
				{
					saveGroupActions = new Dictionary<DateTime, NSRSaveGroup>();
					saveGroupDictionary.Add( gstaction.GroupName, saveGroupActions );
				}

				NSRSaveGroup saveGroup;
				// The first row for a group and start time sets the group's end time and status;
				// later rows with the same key reuse that group unchanged.
				if( !saveGroupActions.TryGetValue( gstaction.ActionStartTime, out saveGroup ) )
				{
					// This is a processing key - the processing selects get accessed with a last start time.
					saveGroup = new NSRSaveGroup()
					{
						ServerName = this.ServerName,
						GroupName = gstaction.GroupName,
						LastStartTime = gstaction.ActionStartTime,
						LastEndTime = ( DateTime )gstaction.ActionEndTime,
						Source = "GST",
						Status = gstaction.Status?.ToLowerInvariant()
					};

					saveGroupActions.Add( gstaction.ActionStartTime, saveGroup );
				}

				List<string> clientNames = null;
				// A row naming a client covers only that client. Otherwise every client of the
				// group from the policy tables is covered, or, when there are none, the server for
				// "index" save sets or a synthetic "undefined client (…)" name.
				if( !string.IsNullOrWhiteSpace( gstaction.ClientName ) )
				{
					clientNames = new List<string> { gstaction.ClientName };
				}
				else
				{
					using( var command = Connection.CreateCommand() )
					{
						command.CommandType = CommandType.Text;
						command.Parameters.Add( new SQLiteParameter( "@groupName", gstaction.GroupName ) );

						command.CommandText = @"
								SELECT  pc.client_name
								FROM    policy_group_clients           pg
								JOIN    policy_clients                 pc ON pc.client_id = pg.client_id
								WHERE   pg.group_name = @groupName
								AND     pc.client_name IS NOT NULL
								GROUP BY pc.client_name
								ORDER BY pc.client_name
";
						clientNames = command.ExecuteTranslateColumn<string>().ToList();

						// GST may have rollups in it that we are replicating here so its missing
						// from the clientNames so add the client as undefined with additional
						// lookups from the file name
						if( !clientNames.Any() )
						{
							if( !string.IsNullOrEmpty( gstaction.SaveSetName ) && gstaction.SaveSetName.Contains( "index", StringComparison.InvariantCultureIgnoreCase ) )
								clientNames.Add( this.ServerName );
							else
								clientNames.Add( string.Format( "undefined client (policy={0},workflow={1},action={2})", gstaction.PolicyName, gstaction.WorkFlow, gstaction.ActionName ) );
						}
					}
				}

				foreach( var clientName in clientNames )
				{
					var client = saveGroup.ObtainClient( clientName );
					string saveSetName;

					if( string.IsNullOrWhiteSpace( gstaction.SaveSetName ) )
					{
						// With no save set name, the first save set of the first client row with
						// this name is used, or else "undefined(actionJobId=N)". ToList loads each
						// whole table before filtering, once per such row.
						var saveSetIdInClient = NSRClientInfo.ToList().Where( x => x.ClientName == clientName );

						if( saveSetIdInClient.Any() )
						{
							var clientID = saveSetIdInClient.First().ClientID;
							var saveSetSiteInClientSaveSet = NSRClientSaveSet.ToList().Where( x => x.ClientID == clientID );

							if( saveSetSiteInClientSaveSet.Any() )
							{
								saveSetName = saveSetSiteInClientSaveSet.First().SaveSetName; // rollup, get one of them!
							}
							else { saveSetName = string.Format( "undefined(actionJobId={0})", gstaction.ActionJobID ); }
						}
						else { saveSetName = string.Format( "undefined(actionJobId={0})", gstaction.ActionJobID ); }
					}
					else { saveSetName = gstaction.SaveSetName; }

					var saveSet = client.ObtainSaveSet( saveSetName, gstaction.CloneID );

					// A null GroupName marks a save set that no earlier row has filled, so only
					// the first row sets these fields.
					if( saveSet.GroupName == null )
					{
						// First for this group/client/save set combo
						saveSet.ServerName = this.ServerName; // From GST Database
						saveSet.GroupName = saveGroup.GroupName;
						saveSet.ActionStartTime = gstaction.ActionStartTime;
						saveSet.WorkflowJobID = gstaction.WorkFlowJobID;
						saveSet.WorkflowStartTime = gstaction.WorkFlowStartTime;
						saveSet.ClientName = clientName;
						// Empty action type gives "unknown"; a type other than "backup", such as
						// "clone", is used as is; "backup" gives the row's Level, or "backup" when
						// Level is empty.
						saveSet.Level = string.IsNullOrEmpty( gstaction.ActionType ) ? "unknown" : gstaction.ActionType != "backup" ? gstaction.ActionType : string.IsNullOrEmpty( gstaction.Level ) ? "backup" : gstaction.Level;
						saveSet.Status = string.IsNullOrEmpty( gstaction.Status ) ? saveGroup.Status : gstaction.Status.ToLowerInvariant();
						saveSet.SaveType = gstaction.SaveSetType;
						saveSet.Source = "GST, ";

						saveSet.SaveSetId = gstaction.SaveSetID;
						saveSet.ActionJobID = gstaction.ActionJobID;
						saveSet.JobId = gstaction.JobID;
						saveSet.JobStartTime = gstaction.StartTime;
						saveSet.NumberFiles = gstaction.NumberFiles;
						saveSet.SaveSetSize = gstaction.SaveSetSize;
						saveSet.TargetSize = gstaction.TargetSize;
						saveSet.PolicyName = gstaction.PolicyName;
						saveSet.ActionName = gstaction.ActionName;
						saveSet.MediaType = gstaction.MediaType;
					}

					// The save time is taken from the first row that has one and is not
					// overwritten afterwards.
					if( string.IsNullOrEmpty( saveSet.SaveTime ) )
						if( gstaction.SaveTime != null )
							saveSet.SaveTime = SelrifenUtils.ToSelrifenDate( ( DateTime )gstaction.SaveTime ).ToString();

					// Output grows by one GSTDatabase line per row, plus one GSTSaveSet line when
					// the row has a save set id.
					var actions = new StringBuilder( saveSet.Output );
					// Add the sequence and item names.
					actions.AppendLine( string.Format( @"<GSTDatabase policy=""{0}"" workflow=""{1}"" workflowId=""{2}"" workflowStartTime=""{3}"" action=""{4}"" actionId=""{5}"" actionStartTime=""{6}"" actionType=""{7}"" actionStatus=""{8}"" jobId=""{9}"" status=""{10}"" />", gstaction.PolicyName, gstaction.WorkFlow, gstaction.WorkFlowJobID, gstaction.WorkFlowStartTime, gstaction.ActionName, gstaction.ActionJobID, gstaction.ActionStartTime, gstaction.ActionType, gstaction.ActionStatus, gstaction.JobID, gstaction.Status ) );

					if( !string.IsNullOrEmpty( gstaction.SaveSetID ) )
					{
						var saveSetLevel = string.IsNullOrEmpty( gstaction.Level ) ? "unknown" : gstaction.Level;
						// A job id of 0 or an empty status falls back to the group's status.
						var saveSetStatus = ( gstaction.JobID == 0 || string.IsNullOrEmpty( gstaction.Status ) ) ? saveGroup.Status : gstaction.Status.ToLowerInvariant();
						// A row with a save set id but no size is written with a size of 0.
						actions.AppendLine( string.Format( @"<GSTSaveSet saveset_id=""{0}"" save_set_size=""{1}"" clone_id=""{2}"" level=""{3}"" status=""{4}"" />", gstaction.SaveSetID, gstaction.SaveSetSize.GetValueOrDefault(), gstaction.CloneID.GetValueOrDefault(), saveSetLevel, saveSetStatus ) );
					}
					saveSet.Output = actions.ToString();
				}
			}

			// Lazy over the dictionary, so it is enumerated both by the insert and by the save set
			// query below.
			var savegroup = saveGroupDictionary.Values.SelectMany( sgst => sgst.Values );
			this.NSRSaveGroup.BulkInsert( savegroup );

			// Add the gstdatabase information to the staging save set list
			var saveSets = savegroup.SelectMany( sg => sg.Clients.Values ).SelectMany( cl => cl.SaveSets.Values ).SelectMany( ssc => ssc.Values );

			this._SaveGroupLogStaging.AddRange( saveSets );
		}

		/// <summary>
		/// Merges the stored groups and save sets when an activity source is configured, then the
		/// cached media data. ProcessMMInfo is read through NetworkerPlugin.NsrRep rather than this
		/// instance's VersionInfo. The group merge must come first, because the save set merge
		/// looks groups up by exact start time and the media merge can move those start times.
		/// </summary>
		public void MergeData( DateTime startDate, DateTime endDate )
		{
			if( VersionInfo.ActivityLogSource != RequestedVersionInfo.ActivityLogSources.None )
			{
				MergeSaveGroupsFromNsrSaveGroup();
				MergeSaveSetsFromSaveGrpLog();
			}

			if( this.NetworkerPlugin.NsrRep.VersionInfo.ProcessMMInfo )
			{
				MergeMMInfoData( startDate, endDate );
			}
		}

		/// <summary>
		/// Drops staged save sets whose SaveSetId appears among the mminfo records. Reading those
		/// ids enumerates the whole lazy mminfo parse. Example: mminfo ids {a, b} and staged ids
		/// {a, c} leave only c. Except also collapses repeated entries of the same object.
		/// </summary>
		private void PruneDuplicates( IEnumerable<NSRMMInfo> mmInfoStaging )
		{
			List<string> mmInfoSaveSetIDList = mmInfoStaging.Select( x => x.SaveSetID ).ToList();

			List<NSRSaveSet> toDelete =
					_SaveGroupLogStaging.Where( x => mmInfoSaveSetIDList.Contains( x.SaveSetId ) ).ToList();

			_SaveGroupLogStaging = _SaveGroupLogStaging.Except( toDelete ).ToList();
		}

		/// <summary>
		/// Loads nsr_save_group into SaveGroups; for a given group name and start time the first
		/// row read is kept and later ones are ignored.
		/// </summary>
		private void MergeSaveGroupsFromNsrSaveGroup()
		{
			TimeLogger.LogDomInfo( "Applying {0} Save Group records from {1}.", this.NSRSaveGroup.Count(), VersionInfo.ActivityLogSource.GetDescription() );
			foreach( var newSaveGroup in this.NSRSaveGroup )
			{
				Dictionary<DateTime, NSRSaveGroup> saveGroupByStartTime = null;
				if( !this.SaveGroups.TryGetValue( newSaveGroup.GroupName, out saveGroupByStartTime ) )
				{
					saveGroupByStartTime = new Dictionary<DateTime, NSRSaveGroup>();
					this.SaveGroups.Add( newSaveGroup.GroupName, saveGroupByStartTime );
				}
				// The same group may exist due to restarts in savegrp.log and multiple
				// sources during the same period.  Its really just a structure to help
				// us figure out which files belong to which group.
				if( !saveGroupByStartTime.ContainsKey( newSaveGroup.LastStartTime ) )
					saveGroupByStartTime.Add( newSaveGroup.LastStartTime, newSaveGroup );
			}
		}

		/// <summary>
		/// Attaches cached mminfo records to groups in two passes. The first pass reaches back
		/// before startDate to the earliest known group start and only attaches records to groups,
		/// clients and save sets that already exist. The second pass takes every record not yet
		/// reported that completed by endDate, records already reported for this same endDate, and
		/// records within the range; it stamps them with endDate and creates any missing groups,
		/// clients and save sets.
		/// </summary>
		private void MergeMMInfoData( DateTime startDate, DateTime endDate )
		{
			TimeLogger.LogDomInfo( "Applying media data information from mminfo" );

			// Force the connection on this to remain open.
			if( NsrSituation.Connection.State == ConnectionState.Closed )
				NsrSituation.Connection.Open();

			// Find all MMInfo records that match created group names that belong just before the range.
			var range = ( from item in SaveGroups.Values.SelectMany( sgst => sgst.Values )
						  where item.LastStartTime < startDate
						  select item ).ToList();
			// Example: a group that started two days before startDate pulls in the records that
			// completed between that start and startDate.
			if( range.Any() )
			{
				var min = range.Min( sg => sg.LastStartTime );

				using( var cmd = NsrSituation.Connection.CreateCommand() )
				{
					// DbLinq does not yet support upsert, so we do the update then query directly.
					cmd.CommandType = CommandType.Text;
					cmd.CommandText = @"
                        -- Update cache time to indicate when last used.
                        UPDATE nsr_mm_info SET nsr_cache_time = @runTime
                        WHERE @startDate <= complete_time AND complete_time <= @endDate;
                        -- Collect the records requested.
                        SELECT * FROM nsr_mm_info WHERE @startDate <= complete_time AND complete_time <= @endDate
                        ORDER BY group_name, create_time;
";
					cmd.Parameters.AddRange( new SQLiteParameter[] {
						new SQLiteParameter( "@runTime", NetworkerPlugin.RunTime),
						new SQLiteParameter( "@startDate", min),
						new SQLiteParameter( "@endDate", startDate )
					} );

					// Resets the multi-group warning limit; the second pass below shares whatever
					// budget is left.
					FindOrCreateGroupByMediaInfo_WarnGroupCount = 0;

					int unique = 0;
					using( var reader = cmd.ExecuteReader() )
					{
						foreach( var mminfo in this.Translate<NSRMMInfo>( reader ) )
						{
							var status = ( mminfo.Flags.Contains( 'v' ) ) ? "succeeded" : "failed"; // v indicates the entry was verified

							// We cannot create records that do not match a group name.
							if( !SaveGroups.ContainsKey( mminfo.GroupName ) )
							{
								continue;
							}

							// Passing false returns null when no existing group's time window
							// covers the record, so nothing is created in this pass.
							var saveGroup = FindOrCreateGroupByMediaInfo( mminfo, "mminfo", status, false );
							if( saveGroup == null )
								continue;

							var client = saveGroup.GetClient( mminfo.ClientName );
							if( client == null )
								continue;

							var saveSet = client.GetSaveSet( mminfo.SaveSetName, mminfo.CloneID, true );
							if( saveSet == null )
								continue;

							++unique;

							saveSet.ServerName = string.IsNullOrEmpty( saveSet.ServerName ) ? saveGroup.ServerName : saveSet.ServerName;
							saveSet.ClientName = string.IsNullOrEmpty( saveSet.ClientName ) ? mminfo.ClientName : saveSet.ClientName;
							// Needed to make full backup detection work.
							if( string.IsNullOrEmpty( saveSet.Level ) || saveSet.Level == "unknown" )
								saveSet.Level = mminfo.Level;
							// Source is a ", "-terminated list, and "mminfo, " is appended only
							// once.
							if( !saveSet.Source.Contains( "mminfo" ) )
								saveSet.Source += "mminfo, ";
							// Final step, set the maintenance and media operations.
							saveSet.AddMediaOperation( mminfo.SaveSetID, mminfo );
						}
					}

					TimeLogger.LogDomInfo( "NetWorker: Included {0} MMInfo operations before date range that match save group entries.", unique );
				}
			}

			using( var cmd = NsrSituation.Connection.CreateCommand() )
			{
				cmd.CommandType = CommandType.Text;

				// A record never reported and completed a week before startDate is included once
				// and stamped; a rerun with the same endDate includes it again through
				// reported_end_date = @endDate.
				cmd.CommandText = @"
                    UPDATE  nsr_mm_info
                    SET     nsr_cache_time = @runTime
                    ,       reported_end_date = @endDate
                    WHERE   ((reported_end_date IS NULL) AND (complete_time <= @endDate))
                    OR      (reported_end_date = @endDate)
                    OR      (@startDate <= complete_time AND complete_time <= @endDate);
                    -- Collect the records requested.
                    SELECT  mm.*
                    FROM   nsr_mm_info mm
                        WHERE   ((reported_end_date IS NULL) AND (complete_time <= @endDate))
                        OR      (reported_end_date = @endDate)
                        OR      (@startDate <= complete_time AND complete_time <= @endDate)
                    ORDER BY group_name, create_time;
";
				cmd.Parameters.AddRange( new SQLiteParameter[] {
					new SQLiteParameter( "@runTime", NetworkerPlugin.RunTime),
					new SQLiteParameter( "@startDate", startDate),
					new SQLiteParameter( "@endDate", endDate )
				} );

				int count = 0;

				using( var reader = cmd.ExecuteReader() )
				{
					foreach( var mminfo in this.Translate<NSRMMInfo>( reader ) )
					{
						// Ensures the group name exists, because FindOrCreateGroupByMediaInfo
						// indexes SaveGroups without a check.
						if( !SaveGroups.ContainsKey( mminfo.GroupName ) )
						{
							SaveGroups[ mminfo.GroupName ] = new Dictionary<DateTime, NSRSaveGroup>();
						}

						string status = ( mminfo.Flags.Contains( 'v' ) ) ? "succeeded" : "failed"; //v indicates the entry was verified

						var saveGroup = FindOrCreateGroupByMediaInfo( mminfo, "mminfo", status, true );
						var client = saveGroup.ObtainClient( mminfo.ClientName );
						var saveSet = client.ObtainSaveSet( mminfo.SaveSetName, mminfo.CloneID, true );

						// If second, third, etc. day of a long running backup add sibling holder so we don't blow up media reporting
						if( saveSet.GroupName == null )
						{
							saveSet.GroupName = saveGroup.GroupName;
							saveSet.ActionStartTime = saveGroup.LastStartTime;
							saveSet.Status = status;
							saveSet.ActionName = mminfo.ScheduleName;
							saveSet.PolicyName = mminfo.PolicyName;
						}
						saveSet.ServerName = string.IsNullOrEmpty( saveSet.ServerName ) ? saveGroup.ServerName : saveSet.ServerName;
						saveSet.ClientName = string.IsNullOrEmpty( saveSet.ClientName ) ? mminfo.ClientName : saveSet.ClientName;
						// Needed to make full backup detection work.
						if( string.IsNullOrEmpty( saveSet.Level ) || saveSet.Level == "unknown" )
							saveSet.Level = mminfo.Level;
						if( !saveSet.Source.Contains( "mminfo" ) )
							saveSet.Source += "mminfo, ";
						saveSet.AddMediaOperation( mminfo.SaveSetID, mminfo );
						count++;
					}
				}

				TimeLogger.LogDomInfo( "NetWorker: Reported {0} MMInfo operations in the date range.", count );
			}
		}

		/// <summary>
		/// Candidates are same-name groups whose start..end window contains the record's create or
		/// complete time. With a clone id, a candidate that already holds this save set and clone
		/// id is taken at once. Otherwise the earliest-starting candidate wins, and more than one
		/// candidate logs a limited warning. Example: windows 01:00–03:00 and 02:00–05:00 with
		/// create time 02:30 pick the 01:00 group and warn.
		/// </summary>
		private NSRSaveGroup FindOrCreateGroupByMediaInfo( NSRMMInfo mminfo, string source, string status, bool createGroup )
		{
			// The indexer throws KeyNotFoundException for an unknown group name, so callers check
			// for or add the name first.
			var groups = SaveGroups[ mminfo.GroupName ];

			if( NetworkerPlugin.LogPatternMatch )
				TimeLogger.LogDebug(
					"NetWorker: finding a group for savetime {0} and saveset {1}, create={2}, complete={3}",
					mminfo.SaveTime, mminfo.SaveSetID, mminfo.CreateTime.Value, mminfo.CompleteTime.Value );

			NSRSaveGroup lastgroup = null;
			int groupsFound = 0;

			foreach( var group in groups.Values.Where( x =>
						( ( mminfo.CreateTime >= x.LastStartTime && mminfo.CreateTime <= x.LastEndTime ) ||
						  ( mminfo.CompleteTime >= x.LastStartTime && mminfo.CompleteTime <= x.LastEndTime ) ) ) )
			{

				if( NetworkerPlugin.LogPatternMatch )
					TimeLogger.LogDebug(
						"   Found group, Name: {0}, Start time: {1}, End time: {2}, Source: {3}",
						group.GroupName, group.LastStartTime, group.LastEndTime, group.Source );

				if( mminfo.CloneID != null )
				{
					var client = group.GetClient( mminfo.ClientName );
					if( client != null && client.GetSaveSet( mminfo.SaveSetName, mminfo.CloneID, false ) != null )
					{
						lastgroup = group;
						// Setting the count to 1 suppresses the multi-group warning for an exact
						// clone match.
						groupsFound = 1;
						break;
					}
				}
				// Keeps the candidate with the earliest LastStartTime.
				if( lastgroup == null || lastgroup.LastStartTime > group.LastStartTime )
					lastgroup = group;

				groupsFound += 1;
			}

			if( groupsFound > 1 )
			{
				FindOrCreateGroupByMediaInfo_WarnGroupCount++;
				if( FindOrCreateGroupByMediaInfo_WarnGroupCount <= const_FindOrCreateGroupByMediaInfo_MaxWarnGroupCount )
				{
					TimeLogger.LogDomWarn( "Networker: More than one group found for mminfo entry, savetime {0} and saveset {1}, using group {2} with start time {3}.", mminfo.SaveTime, mminfo.SaveSetID, lastgroup.GroupName, lastgroup.LastStartTime );
					if( FindOrCreateGroupByMediaInfo_WarnGroupCount == const_FindOrCreateGroupByMediaInfo_MaxWarnGroupCount )
						TimeLogger.LogDomWarn( "Networker: Suppressing any more multiple groups for mminfo entries.", mminfo.SaveTime, mminfo.SaveSetID, lastgroup.GroupName, lastgroup.LastStartTime );
				}
			}

			// If the group does not exist, make up all save group info.
			if( lastgroup == null )
			{
				// With no candidate and creation off, null is returned and the caller skips the
				// record.
				if( !createGroup )
					return lastgroup;

				// The new group spans exactly the record's create and complete times and is keyed
				// by its create time.
				lastgroup = new NSRSaveGroup
				{
					GroupName = mminfo.GroupName,
					LastStartTime = ( DateTime ) mminfo.CreateTime,
					LastEndTime = ( DateTime ) mminfo.CompleteTime,
					ServerName = this.ServerName,
					Source = source,
					Status = status
				};

				// Save the group so it can be referenced later.
				groups[ lastgroup.LastStartTime ] = lastgroup;
			}

			var originalLastStartTime = lastgroup.LastStartTime; // Save the start time for later.


			// set the new last start time to the createtime
			// remove the dictionary value associated with the original last start time for the group
			// add the new save group to the dictionary with the createtime as the key
			if( lastgroup.LastStartTime > ( DateTime ) mminfo.CreateTime )
			{
				// Moving the start earlier also moves the dictionary key, and the assignment
				// replaces any other group already stored under the new time.
				lastgroup.LastStartTime = ( DateTime ) mminfo.CreateTime;

				groups.Remove( originalLastStartTime );
				groups[ lastgroup.LastStartTime ] = lastgroup;
			}

			// Keep the graph intact.
			if( lastgroup.LastEndTime < ( DateTime ) mminfo.CompleteTime )
				lastgroup.LastEndTime = ( DateTime ) mminfo.CompleteTime;

			return lastgroup;
		}

		/// <summary>
		/// Counts multi-group warnings: the first 10 are logged, the 10th adds a suppression
		/// notice, and the count is reset only at the start of MergeMMInfoData's earlier pass.
		/// </summary>
		int FindOrCreateGroupByMediaInfo_WarnGroupCount = 0;
		private const int const_FindOrCreateGroupByMediaInfo_MaxWarnGroupCount = 10;

		/// <summary>
		/// Exact lookup by group name and start time, throwing ApplicationException when either key
		/// is missing; a save set's ActionStartTime must match a loaded group's LastStartTime
		/// exactly.
		/// </summary>
		NSRSaveGroup GetGroup( string groupName, DateTime lastStartTime, string saveSetName )
		{
			Dictionary<DateTime, NSRSaveGroup> saveGroups = null;
			NSRSaveGroup saveGroup = null;

			if( !SaveGroups.TryGetValue( groupName, out saveGroups ) ||
					!saveGroups.TryGetValue( lastStartTime, out saveGroup ) )
			{
				throw new ApplicationException( string.Format( "NetWorker: No group detected for saveset {0}, groupname {1}, last_start_date {2}.", saveSetName, groupName, lastStartTime ) );
			}
			return saveGroup;
		}

		/// <summary>
		/// Attaches each nsr_save_set row to its group and client, which requires
		/// MergeSaveGroupsFromNsrSaveGroup to have filled SaveGroups first. Save sets named
		/// "unknown" go through TryAddSaveSet and all others through AddSaveSet. Sources that are
		/// empty or exactly "savegrp" become "savegrp, ", matching the "GST, " and "mminfo, " list
		/// style.
		/// </summary>
		private void MergeSaveSetsFromSaveGrpLog()
		{
			// For savegrp.log the client is the entry that came from savegrp.log.
			TimeLogger.LogDomInfo( "Applying {0} Save Set records from {1}.", this.NSRSaveSet.Count(), VersionInfo.ActivityLogSource.GetDescription() );

			foreach( var newSaveSet in this.NSRSaveSet )
			{
				// We always insert if there is not an existing saveSet record with the savesetid after client and done.
				// In client consolidation, save sets can exist in several clients/groups.
				var client = GetGroup( newSaveSet.GroupName, newSaveSet.ActionStartTime, newSaveSet.SaveSetName ).ObtainClient( newSaveSet.ClientName );

				if( newSaveSet.SaveSetName == "unknown" )
					client.TryAddSaveSet( newSaveSet );
				else
					client.AddSaveSet( newSaveSet );

				if( string.IsNullOrEmpty( newSaveSet.Source ) || newSaveSet.Source == "savegrp" )
					newSaveSet.Source = "savegrp, ";
			}
		}

		#region OnCreated

		/// <summary>
		/// Called by every constructor in this class, so object tracking starts enabled; DumpMMInfo
		/// turns it off for the raw mminfo rows only while it streams them.
		/// </summary>
		void OnCreated()
		{
			ObjectTrackingEnabled = true;
		}

		#endregion

		#region TableSources

		/// <summary>
		/// Each table property calls GetTable on every access and holds no state of its own.
		/// </summary>
		public Table<NSRSaveGroup> NSRSaveGroup
		{
			get { return GetTable<NSRSaveGroup>(); }
		}

		public Table<NSRSaveSet> NSRSaveSet
		{
			get { return GetTable<NSRSaveSet>(); }
		}

		public Table<MediaSaveSet> MediaSaveSet
		{
			get { return GetTable<MediaSaveSet>(); }
		}

		public Table<GSTActionView> GSTActionView
		{
			get { return GetTable<GSTActionView>(); }
		}

		public Table<NSRClientInfo> NSRClientInfo
		{
			get { return GetTable<NSRClientInfo>(); }
		}

		public Table<NSRClientAlias> NSRClientAlias
		{
			get { return GetTable<NSRClientAlias>(); }
		}

		public Table<NSRClientSaveSet> NSRClientSaveSet
		{
			get { return GetTable<NSRClientSaveSet>(); }
		}

		public Table<SaveGroupLog> SaveGroupLog
		{
			get { return GetTable<SaveGroupLog>(); }
		}

		/// <summary>
		/// Raw mminfo lines, read in order by DumpMMInfo; _buildDB drops and recreates this table,
		/// so the lines must be loaded after construction.
		/// </summary>
		public Table<MMInfoOutput> MMInfoOutput
		{
			get { return GetTable<MMInfoOutput>(); }
		}

		/// <summary>
		/// Raw nsradmin client lines, read in order by DumpNsrClientInfo; this table is also
		/// emptied by _buildDB on construction.
		/// </summary>
		public Table<NSRClientOutput> NSRClientOutput
		{
			get { return GetTable<NSRClientOutput>(); }
		}

		public Table<NSRConfigOutput> NSRConfigOutput
		{
			get { return GetTable<NSRConfigOutput>(); }
		}

		public Table<NSRConfigInfo> NSRConfigInfo
		{
			get { return GetTable<NSRConfigInfo>(); }
		}

		public Table<NSRDirectiveOutput> NSRDirectiveOutput
		{
			get { return GetTable<NSRDirectiveOutput>(); }
		}

		public Table<NSRDirectiveInfo> NSRDirectiveInfo
		{
			get { return GetTable<NSRDirectiveInfo>(); }
		}

		public Table<TimeZoneOffset> TimeZoneOffset
		{
			get { return GetTable<TimeZoneOffset>(); }
		}

		public Table<DBMediaInfo> DBMediaInfo
		{
			get { return GetTable<DBMediaInfo>(); }
		}

		public Table<NSRPolicyOutput> NSRPolicyOutputs
		{
			get { return GetTable<NSRPolicyOutput>(); }
		}

		public Table<NSRPolicyClient> NSRPolicyClients
		{
			get { return GetTable<NSRPolicyClient>(); }
		}

		public Table<NSRPolicyGroupClient> NSRPolicyGroupClients
		{
			get { return GetTable<NSRPolicyGroupClient>(); }
		}

		public Table<NSRPolicy> NSRPolicies
		{
			get { return GetTable<NSRPolicy>(); }
		}

		public Table<NSRPolicyWorkflow> NSRPolicyWorkflows
		{
			get { return GetTable<NSRPolicyWorkflow>(); }
		}

		public Table<NSRPolicyWorkflowGroup> NSRPolicyWorkflowGroups
		{
			get { return GetTable<NSRPolicyWorkflowGroup>(); }
		}

		public Table<NSRPolicyWorkflowAction> NSRPolicyWorkflowActions
		{
			get { return GetTable<NSRPolicyWorkflowAction>(); }
		}

		public Table<NSRPolicyWorkflowActionActivity> NSRPolicyWorkflowActionActivities
		{
			get { return GetTable<NSRPolicyWorkflowActionActivity>(); }
		}

		public Table<JobQueryOutput> JobQueryOutputItems
		{
			get { return GetTable<JobQueryOutput>(); }
		}

		/// <summary>
		/// Kept across rebuilds, and its first row makes PrepareJobsDumpInDb skip parsing.
		/// </summary>
		public Table<JobQueryOutputDump> JobQueryOutputDumpItems
		{
			get { return GetTable<JobQueryOutputDump>(); }
		}

		public Table<JobQueryOutputUsedId> JobQueryOutputUsedIds
		{
			get { return GetTable<JobQueryOutputUsedId>(); }
		}

		#endregion

		#region Initialization

		/// <summary>
		/// Initializes a new instance of the <see cref="NsrRepository" /> class.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		public NsrRepository( string connectionString ) :
				base( connectionString )
		{
			// The main constructor chains here with its file name as the connection string.
			OnCreated();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NsrRepository" /> class.
		/// </summary>
		/// <param name="connection">The connection string.</param>
		/// <param name="mappingSource">The mapping.</param>
		public NsrRepository( string connection, MappingSource mappingSource ) :
				base( connection, mappingSource )
		{
			OnCreated();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NsrRepository" /> class.
		/// </summary>
		/// <param name="connection">The connection.</param>
		/// <param name="mappingSource">The mapping.</param>
		public NsrRepository( IDbConnection connection, MappingSource mappingSource ) :
				base( connection, mappingSource )
		{
			OnCreated();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NsrRepository" /> class using the SQLite vendor.
		/// </summary>
		/// <param name="connection">The connection.</param>
		public NsrRepository( IDbConnection connection ) :
				base( connection, new DbLinq.Sqlite.SqliteVendor() )
		{
			OnCreated();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NsrRepository" /> class.
		/// </summary>
		/// <param name="connection">The connection.</param>
		/// <param name="sqlDialect">The SQL vendor.</param>
		public NsrRepository( IDbConnection connection, IVendor sqlDialect ) :
				base( connection, sqlDialect )
		{
			OnCreated();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NsrRepository" /> class.
		/// </summary>
		/// <param name="connection">The connection.</param>
		/// <param name="mappingSource">The mapping.</param>
		/// <param name="sqlDialect">The SQL vendor.</param>
		public NsrRepository( IDbConnection connection, MappingSource mappingSource, IVendor sqlDialect ) :
				base( connection, mappingSource, sqlDialect )
		{
			OnCreated();
		}

		#endregion

		#region DbScript

		/// <summary>
		/// Runs on every upgrade. It records the current version once, keeps the captured input
		/// tables (gst_action_view, save_group_log, timezone_offset, jobquery_output_dump) with
		/// CREATE IF NOT EXISTS so playback data survives, and drops and recreates every other
		/// table, leaving them empty. nsr_mm_info is dropped here because media records live in
		/// NsrSituation.
		/// </summary>
		static string _buildDB = @"
CREATE TABLE IF NOT EXISTS db_versions
(
    version_id int NOT NULL PRIMARY KEY,
    define_date datetime NOT NULL
);
INSERT INTO db_versions (version_id, define_date)
SELECT @dbVersion AS version_id, CURRENT_TIMESTAMP as define_date
WHERE NOT EXISTS (SELECT 1 FROM db_versions WHERE version_id = @dbVersion)
;
-- Do not drop table, database may be used for playback.
-- Note that the 'nsr.db3' seed database does not have this table, so new work databases will be defined correctly.
CREATE TABLE IF NOT EXISTS gst_action_view
(
    -- Actions from view gst_action_view in PostgreSQL database.
    --
    -- This table has the same name as the source view in NetWorker PostgreSQL database
    -- in order to support playback effectively.
    --
    -- Fields from NetWorker table gst_action
    gst_id integer primary key autoincrement NOT NULL,
    server_name varchar(80) NOT NULL,
    policy_name varchar(80) NOT NULL,
    group_name varchar(80) NOT NULL,
    workflow varchar(80) NOT NULL,
    workflow_start_time datetime NOT NULL,
    workflow_job_id bigint NOT NULL,
    action_name varchar(80),
    action_start_time datetime NOT NULL,
    action_end_time datetime,
    action_job_id bigint NOT NULL,
    action_status varchar(20),
    action_type varchar(80),
    -- Fields from NetWorker gst_action_saveset
    job_id bigint NOT NULL,
    status varchar(20),
    client_name varchar(80),
    save_set_name varchar(255),
    save_set_id character(55),
    start_time datetime,
    save_time datetime,
    level varchar(15),
    saveset_type varchar(80),
    save_set_size bigint,
    target_size bigint,
    save_set_flags bigint,
    number_files bigint,
    job_type varchar(80),
    clone_id bigint,
    -- Fields from NetWorker gst_device_activity
    media_type varchar(80),
    device varchar(255),
    volume_name varchar(80),
    pool varchar(80),
    session_size bigint
);
-- Do not drop table, database may be used for playback.
CREATE TABLE IF NOT EXISTS save_group_log
(
   line_number bigint not null,
   char_position bigint not null,
   message_date datetime not null,
   server_name varchar(255) null,
   message text null,
      PRIMARY KEY (line_number)
);
-- Do not drop table, database may be used for playback.
CREATE TABLE IF NOT EXISTS timezone_offset
(
    server_type VARCHAR(255) NOT NULL, -- DUS or SERVER
    gmt_offset_in_minutes integer NOT NULL,
    display_name text
);
DROP TABLE IF EXISTS media_save_set;
CREATE TABLE media_save_set
(
    server_name text NOT NULL,
    client_name text NOT NULL,
    save_set_name text NOT NULL,
    save_set_id CHAR(55) NOT NULL,
    save_set_type VARCHAR(15) NOT NULL,
    save_time datetime NOT NULL,
    create_time datetime NOT NULL,
    complete_time datetime,
    flag_aborted bit NOT NULL,
    flag_ndmp bit NOT NULL,
    flag_raw bit NOT NULL,
    level CHAR(4) NOT NULL,
    save_set_size integer NOT NULL,
    number_files integer NOT NULL,
    group_name text
);
DROP TABLE IF EXISTS mm_info_output;
CREATE TABLE mm_info_output
(
    line text
);
DROP TABLE IF EXISTS nsr_client_alias;
CREATE TABLE nsr_client_alias
(
    client_id text,
    client_alias text
);
-- Renamed nsr_admin_output to nsr_client_output.
DROP TABLE IF EXISTS nsr_admin_output;
DROP TABLE IF EXISTS nsr_client_output;
CREATE TABLE nsr_client_output
(
    id integer primary key autoincrement NOT NULL,
    line text
);
DROP TABLE IF EXISTS nsr_client_info;
CREATE TABLE nsr_client_info
(
    server_name text NOT NULL,
    client_name text NOT NULL,
    client_id text,
    scheduled_backup bit,
    comment text,
    save_operations text,
    archive_services text,
    schedule text,
    browse_policy text,
    retention_policy text,
    statistics text,
    directive text,
    group_name text,
    client_os_type text,
    CPUs integer,
    networker_version text,
    enabler_in_use bit,
    ndmp bit,
    virtual_client bit
);
DROP TABLE IF EXISTS nsr_client_save_set;
CREATE TABLE nsr_client_save_set
(
    client_id text,
    save_set_name text
);
DROP TABLE IF EXISTS nsr_config_info;
CREATE TABLE nsr_config_info
(
    server_name text,
    version text,
    comment text,
    os_type text
);
DROP TABLE IF EXISTS nsr_config_output;
CREATE TABLE nsr_config_output
(
    id integer primary key autoincrement NOT NULL,
    line text
);
DROP TABLE IF EXISTS nsr_directive_output;
CREATE TABLE nsr_directive_output
(
    id integer primary key autoincrement NOT NULL,
    line text
);
DROP TABLE IF EXISTS nsr_directive_info;
CREATE TABLE nsr_directive_info
(
    server_name text NOT NULL,
    directive_name text not null,
    directive_comment text null,
    directive_definition text null
);
-- This table is now in NsrSituation cache.
DROP TABLE IF EXISTS nsr_mm_info;
DROP TABLE IF EXISTS nsr_parameter;
CREATE TABLE nsr_parameter
(
   name text NOT NULL PRIMARY KEY,
   value text
);
DROP TABLE IF EXISTS nsr_save_group;
CREATE TABLE nsr_save_group
(
    server_name text NOT NULL,
    group_name text NOT NULL,
    last_start_time datetime NOT NULL,
    last_end_time datetime,
    status text,
    source text, -- mminfo or savegrp
    line_number bigint,
    char_position bigint
);
DROP TABLE IF EXISTS nsr_save_set;
CREATE TABLE nsr_save_set
(
    server_name text NOT NULL,
    group_name text NOT NULL,
    action_start_time datetime NOT NULL,
    client_name text NOT NULL,
    save_set_name text NOT NULL,
    status text,
    level text,
    save_type text,
    output text,
    source text,
    save_set_id text,
    savetime text,
    line_number bigint,
    char_position bigint,
    workflow_job_id bigint,
    workflow_start_time datetime,
    action_job_id bigint,
    job_id bigint,
    job_start_time datetime,
    number_files bigint,
    save_set_size bigint,
    target_size bigint,
    policy_name text,
    action_name text,
    media_type text,
    clone_id bigint
);
DROP TABLE IF EXISTS policy_outputs;
CREATE TABLE policy_outputs
(
    policy_name text not null,
    policy_text text null,
        PRIMARY KEY (policy_name)
);
DROP TABLE IF EXISTS policy_clients;
CREATE TABLE policy_clients
(
    client_id int not null,
    client_name text not null,
    group_names text,
    client_os_type text,
        PRIMARY KEY (client_id)
);
DROP TABLE IF EXISTS policy_group_clients;
CREATE TABLE policy_group_clients
(
    group_name text not null,
    client_id int not null,
        PRIMARY KEY (group_name, client_id)
);
DROP TABLE IF EXISTS policies;
CREATE TABLE policies
(
    policy_id int not null,
    policy_name text not null,
    policy_comment text,
    action_types text,
        PRIMARY KEY (policy_id)
);
DROP TABLE IF EXISTS policy_workflows;
CREATE TABLE policy_workflows
(
    workflow_id int not null,
    policy_id int not null,
    workflow_name text not null,
    workflow_comment text null,
    enabled bit not null,
    autostart_enabled bit not null,
    start_time text null,
    end_time text null,
    restart_window text null,
    interval text null,
    next_start text null,
        PRIMARY KEY (workflow_id)
);
DROP TABLE IF EXISTS policy_workflow_groups;
CREATE TABLE policy_workflow_groups
(
    workflow_id int not null,
    group_name text not null,
        PRIMARY KEY (workflow_id, group_name)
);
DROP TABLE IF EXISTS policy_workflow_actions;
CREATE TABLE policy_workflow_actions
(
    action_id int not null,
    workflow_id int not null,
    action_name text not null,
    action_schedule_period text not null,
    action_type text,
    retention_period text,
    destination_storage text,
    action_enabled bit not null,
    override_retention_period bit not null,
    override_backup_schedule bit not null,
        PRIMARY KEY (action_id)
);
DROP TABLE IF EXISTS policy_workflow_action_activities;
CREATE TABLE policy_workflow_action_activities
(
    action_id int not null,
    action_day int not null,
    action_type text null,
        PRIMARY KEY (action_id, action_day)
);
DROP TABLE IF EXISTS jobquery_output;
CREATE TABLE jobquery_output (
	type	TEXT,
	CompletedSaveTime	INTEGER,
	DataSize	INTEGER,
	DedupeSentBytes	INTEGER,
	DestinationHost	TEXT,
	EstimatedBytes	TEXT,
	FileCount	INTEGER,
	GroupName	TEXT,
    GroupDate	INTEGER,
	Level	TEXT,
	PolicyName	TEXT,
	ProtectionGroups	TEXT,
	Savesetname	TEXT,
	Sourcehost	TEXT,
	Actualexitcode	INTEGER,
	Completionstatus	TEXT,
	Dataprotectionpolicyname	TEXT,
	Endtime	INTEGER,
	Failedsavesets	TEXT,
	Host	TEXT,
    Client  TEXT,
	Jobid	INTEGER UNIQUE,
	Jobstate	TEXT,
    JobMessages TEXT,
	Name	TEXT,
	Numberoffiles	INTEGER,
	Policyactionname	TEXT,
	Reasonjobwasterminated	TEXT,
	Starttime	INTEGER,
    ParentJobID	INTEGER,
    TopLevelJobID	INTEGER,
	Treepath	TEXT,
	Workflowname	TEXT,
	    PRIMARY KEY(`Jobid`)
);
CREATE INDEX `savejob` ON `jobquery_output` ( `type`, `GroupName`, `Level` );
CREATE INDEX `savejobsibling` ON `jobquery_output` ( `type`, `Host`, `Name`);


-- Do not drop table, database may be used for playback.
CREATE TABLE IF NOT EXISTS jobquery_output_dump (
	type	TEXT,
	CompletedSaveTime	INTEGER,
	DataSize	INTEGER,
	DedupeSentBytes	INTEGER,
	DestinationHost	TEXT,
	EstimatedBytes	TEXT,
	FileCount	INTEGER,
	GroupName	TEXT,
    GroupDate	INTEGER,
	Level	TEXT,
	PolicyName	TEXT,
	ProtectionGroups	TEXT,
	Savesetname	TEXT,
	Sourcehost	TEXT,
	Actualexitcode	INTEGER,
	Completionstatus	TEXT,
	Dataprotectionpolicyname	TEXT,
	Endtime	INTEGER,
	Failedsavesets	TEXT,
	Host	TEXT,
    Client  TEXT,
	Jobid	INTEGER UNIQUE,
	Jobstate	TEXT,
    JobMessages TEXT,
	Name	TEXT,
	Numberoffiles	INTEGER,
	Policyactionname	TEXT,
	Reasonjobwasterminated	TEXT,
	Starttime	INTEGER,
    ParentJobID	INTEGER,
    TopLevelJobID	INTEGER,
	Treepath	TEXT,
	Workflowname	TEXT,
	PRIMARY KEY(`Jobid`)
);

CREATE INDEX IF NOT EXISTS `savejob_dump` ON `jobquery_output_dump` ( `type` );
CREATE INDEX IF NOT EXISTS `savejob_level_dump` ON `jobquery_output_dump` ( `type`,'Level' );
CREATE INDEX IF NOT EXISTS `savejobsibling_dump` ON `jobquery_output_dump` ( `type`, `ParentJobID`, `Jobid`);
CREATE INDEX IF NOT EXISTS `savejobindex_dump` ON `jobquery_output_dump` ( `type`, `Name`);

DROP TABLE IF EXISTS jobquery_used_id;
CREATE TABLE jobquery_used_id (
	Jobid	INTEGER UNIQUE,
    save_time datetime,
	    PRIMARY KEY(`Jobid`)
);
";
		#endregion
	}
}
