/*
 * Builds a media inventory from the nsr_mm_info table and runs the data-gathering pass that fills
 * the repository, including reading the save group log. GetMedia calls LoadMMInfo and aggregates
 * its rows three ways: by location, pool and volume into volume records; by group, pool and client
 * into image records; and then the volume records by pool. Dump creates NsrRep, writes
 * configuration and time zone rows, then loads activity data from the source named in the
 * repository's version info. The save group log path runs DumpSaveGroupLog, which opens the log,
 * then ExtractLogFile, which copies it to a capture file and rereads it, then ExtractLogData,
 * which splits it into save group blocks. These are lazy iterators, so the log is only opened once
 * BulkInsert enumerates them, and NsrRep must already be set by Dump.
 */
using Selrifen.ManagedAPI;
using Networker.PolicyDataMining;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Selrifen.ManagedAPI.Extensions;

namespace Networker
{
    public partial class NetworkerPlugin : SelrifenPlugin, IBackupCollector, IPolicyCollector, ITestConnection, IPolicyProperties, IMediaInventoryCollector
    {
        #region Media Inventory

        /// <summary>
        /// Fills the container's inventory lists first, then adds records derived from LoadMMInfo
        /// rows. The pool loop reads res.VolumeInventoryRecords, so it must stay after the volume
        /// loop that adds to that list.
        /// </summary>
        private MediaContainer GetMedia()
        {
            //Extract Data
            MediaContainer res = new MediaContainer();

            //Load Tables
            res.ImageInventory.AddRange(GetMediaImageInventory());
            res.PoolInventory.AddRange(GetMediaPoolInventory());
            res.VolumeInventory.AddRange(GetMediaVolumeInventory());

            // Only rows inside StartDate..EndDate that pass LoadMMInfo's filter reach the
            // aggregation, so every derived record covers that window alone.
            var list = LoadMMInfo();

            // Load clients
            var clients = new HashSet<string>(list.Where(m => !string.IsNullOrWhiteSpace(m.ClientName)).Select(m => m.ClientName).Distinct());
            var pools = new HashSet<string>(list.Where(m => !string.IsNullOrWhiteSpace(m.Pool)).Select(m => m.Pool).Distinct());
            
            // Vm_Uuid is the last 36 characters of the client name, or null when the name is
            // shorter. For a 40-character name, Substring(4, 36) is taken.
            res.Clients.AddRange(clients.Select(clientName => new Selrifen.ManagedAPI.Client
            {
                ClientName = clientName,
                Vm_Uuid = clientName.Length >= 36 ? clientName.Substring(clientName.Length - 36, 36) : null
            }));

            // Load volumes
            foreach (var groupGroup in list.GroupBy(m => m.Location + "_" + m.Pool + "_" + m.Volume))
            {
                // The key is the three fields joined with "_", so rows whose joined text matches
                // share a group: location "a_b" with pool "c" keys the same as location "a" with
                // pool "b_c".
                var serverGroup = groupGroup.ToList();
                if (serverGroup.Any())
                {
                    var firstInGroup = serverGroup.First();
                    // A null completion or creation time counts as 0, so one row without a create
                    // time makes CreationDate 0 for the whole volume.
                    var max = serverGroup.Max(m => (m.CompleteTime.ToSelrifenDate() ?? 0));
                    var min = serverGroup.Min(m => (m.CreateTime.ToSelrifenDate() ?? 0));
                    // Each row contributes SizeOnMedia when set, otherwise TotalSize, otherwise 0.
                    // Rows (SizeOnMedia 100, TotalSize 150) and (null, 50) sum to 150.
                    var byteCount = serverGroup.Sum(m => (m.SizeOnMedia ?? m.TotalSize).GetValueOrDefault(0));
                    var capacity = serverGroup.Sum(m => (m.Capacity.GetValueOrDefault(0)));
                    // A sum of zero is stored as null rather than 0. InventoryID, Status and
                    // TypeName are the same fixed values for every volume record.
                    var media = new MediaVolumeInventoryRecord
                    {
                        ByteCount = byteCount == 0 ? (long?)null : byteCount,
                        Capacity = capacity == 0 ? (long?)null : capacity,
                        CreationDate = min,
                        InventoryID = 1,
                        MediaServerName = this.Server,
                        LibraryName = firstInGroup.Location,
                        PoolName = firstInGroup.Pool,
                        Status = 4,
                        VolumeName = firstInGroup.Volume,
                        TypeName = "saveset",
                        AllocationDate = max
                    };
                    // One volume record is added per key, carrying the first row's location, pool
                    // and volume names.
                    res.VolumeInventoryRecords.Add(media);
                }
            }

            // Load groups
            foreach (var groupGroup in list.GroupBy(m => m.GroupName + "_" + m.Pool + "_" + m.ClientName))
            {
                var serverGroup = groupGroup.ToList();
                if (serverGroup.Any())
                {
                    var firstInGroup = serverGroup.First();
                    // Expiration is the earliest retention time in the group, and a null retention
                    // time counts as 0 here.
                    var min = serverGroup.Min(m => (m.RetentionTime.ToSelrifenDate() ?? 0));
                    var byteCount = serverGroup.Sum(m => (m.SizeOnMedia ?? m.TotalSize).GetValueOrDefault(0));
                    // FileCount is stored as the plain sum even when it is zero, unlike ByteCount,
                    // which becomes null at zero.
                    var fileCount = serverGroup.Sum(m => (m.NumberFiles.GetValueOrDefault(0)));
                    var image = new MediaImageInventoryRecord
                    {
                        ByteCount = byteCount == 0 ? (long?)null : byteCount,
                        ClientName = firstInGroup.ClientName,
                        Expiration = min,
                        FileCount = fileCount,
                        InventoryID = 1,
                        MediaServerName = this.Server,
                        PoolName = firstInGroup.Pool,
                        MediaGroupName = firstInGroup.GroupName,
                    };
                    // One image record is added per group, pool and client key.
                    res.ImageInventoryRecords.Add(image);
                }
            }

            // Load pools
            foreach (var poolGroup in res.VolumeInventoryRecords.GroupBy(m => m.PoolName))
            {
                // Pool totals roll up the volume records just built, so a volume whose ByteCount
                // or Capacity was stored as null adds 0 here.
                var serverGroup = poolGroup.ToList();
                if (serverGroup.Any())
                {
                    var byteCount = serverGroup.Sum(m => (m.ByteCount.GetValueOrDefault(0)));
                    var capacity = serverGroup.Sum(m => (m.Capacity.GetValueOrDefault(0)));
                    var pool = new MediaPoolInventoryRecord
                    {
                        ByteCount = byteCount == 0 ? (long?)null : byteCount,
                        Capacity = capacity == 0 ? (long?)null : capacity,
                        InventoryID = 1,
                        PoolName = poolGroup.Key,
                        TypeName = "Pool",
                        ProprietaryType = "Pool"
                    };
                    // A pool whose volumes total zero bytes and zero capacity gets null for both
                    // fields.
                    res.PoolInventoryRecords.Add(pool);
                }
            }

            // done!!!
            return res;
        }

        /// <summary>
        /// Returns full-level rows whose flags contain 'v', completed between StartDate and EndDate
        /// inclusive, and retained until at least EndDate. The rows are ordered by group, pool,
        /// volume, retention and create time.
        /// </summary>
        private List<NSRMMInfo> LoadMMInfo()
        {
            var res = new List<NSRMMInfo>();
            using (var cmd = NsrSituation.Connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                // SQLite LIKE '%v%' matches a 'v' anywhere in the flags text. Both date bounds are
                // bound as parameters, not spliced into the SQL.
                cmd.CommandText = @"
                        SELECT * FROM nsr_mm_info WHERE
                                level='full'
                            AND flags like '%v%'
                            AND @endDate <= retention_time
                            AND complete_time <= @endDate
                            AND @startDate <= complete_time
                        ORDER BY group_name,pool,volume,retention_time,create_time;
                        ";
                cmd.Parameters.AddRange(new[] 
                {
                    new SQLiteParameter("@endDate", this.EndDate),
                    new SQLiteParameter("@startDate", this.StartDate)
                });
                using (var reader = cmd.ExecuteReader())
                {
                    // Each mapped row is copied into the list inside the using blocks, so all rows
                    // are read before the reader and command are disposed.
                    foreach (var row in NsrSituation.Translate<NSRMMInfo>(reader))
                    {
                        res.Add(row);
                    }
                }
            }
            return res;
        }
        #endregion

        #region Data Gathering
        /// <summary>
        /// Replaces NsrRep on every call, so anything that reads NsrRep afterwards, including the
        /// lazy save group log iterators, sees the repository for this output file.
        /// </summary>
        public void Dump(DateTime startDate, DateTime endDate, string outputFileName)
        {
            NsrRep = new NsrRepository(this, NsrSituation, outputFileName)
            {
                ServerName = Server,
                LocalZone = TimeZoneInfo.Local,
                ServerZone = TimeZone,
            };

            // Server configuration is written first and timed as one step.
            TimeLogger.LogDuration("get server configuration", () =>
            {
                NsrRep.NSRConfigOutput.BulkInsert(DumpNSRConfigOutput());
                NsrRep.NSRConfigInfo.BulkInsert(DumpNSRConfigInfo());
            });

            // Both offsets come from BaseUtcOffset, so a daylight saving shift is not reflected in
            // GMTOffsetInMinutes.
            NsrRep.TimeZoneOffset.BulkInsert(new[]
            {
                new TimeZoneOffset()
                {
                    ServerType = "Local",
                    GMTOffsetInMinutes = (long)NsrRep.LocalZone.BaseUtcOffset.TotalMinutes,
                    DisplayName = NsrRep.LocalZone.Id,
                },
                new TimeZoneOffset()
                {
                    ServerType = "Server",
                    GMTOffsetInMinutes = (long)NsrRep.ServerZone.BaseUtcOffset.TotalMinutes,
                    DisplayName = NsrRep.ServerZone.Id,
                },
            });

            AcquirePlaybackData();
            // startDate and endDate are taken as UTC; ConvertTimeFromUtc throws if their Kind is
            // Local. Server-zone bounds are used for activity logs and local-zone bounds for media
            // data.
            var startDateServer = TimeZoneInfo.ConvertTimeFromUtc(startDate, NsrRep.ServerZone);
            var endDateServer = TimeZoneInfo.ConvertTimeFromUtc(endDate, NsrRep.ServerZone);
            var startDateLocal = TimeZoneInfo.ConvertTimeFromUtc(startDate, NsrRep.LocalZone);
            var endDateLocal = TimeZoneInfo.ConvertTimeFromUtc(endDate, NsrRep.LocalZone);

            // Client rows are written only when policy targets are enabled.
            if (UsePolicyTargets)
            {
                // Client Information
                TimeLogger.LogDuration("get client information", () =>
                {
                    NsrRep.NSRClientOutput.BulkInsert(DumpNSRClientOutput());
                });
            }

            // The repository's version info picks exactly one activity source. Savegroup log and
            // GST database each fill their own table, and None leaves media data as the only load.
            switch (NsrRep.VersionInfo.ActivityLogSource)
            {
                case RequestedVersionInfo.ActivityLogSources.SavegroupLog:
                    TimeLogger.LogDuration("load save group log", () =>
                    {
                        NsrRep.SaveGroupLog.BulkInsert(DumpSaveGroupLog(startDateServer, endDateServer));
                    });
                    break;

                case RequestedVersionInfo.ActivityLogSources.GSTDatabase:
                    TimeLogger.LogDuration("load GST database", () =>
                    {
                        // During a playback capture without a captured GST database, another NSR
                        // database in the playback folder stands in as the GST source.
                        if (PlaybackCapture && !CaptureGSTDatabase) // then suck in another NSR DB to act as the GST database
                        {
                            if (string.IsNullOrWhiteSpace(PlaybackGSTDatabasePath))
                            {
                                // Takes the first nsr-*.db3 in name order whose path differs,
                                // ignoring case, from the output file. When none exists the path
                                // stays blank and no GST rows are written.
                                PlaybackGSTDatabasePath = Directory.GetFiles(PlaybackPath, "nsr-*.db3", SearchOption.TopDirectoryOnly)
                                    .OrderBy(fn => fn)
                                    .Where(fn => string.Compare(fn, outputFileName, true) != 0)
                                    .FirstOrDefault();
                            }
                            if (!string.IsNullOrWhiteSpace(PlaybackGSTDatabasePath))
                            {
                                TimeLogger.LogInfo("Using PlaybackGSTDatabasePath {0}", PlaybackGSTDatabasePath);
                                NsrRep.GSTActionView.BulkInsert(DumpGSTActionView(startDateServer, endDateServer));
                            }
                        }
                        else
                        {
                            NsrRep.GSTActionView.BulkInsert(DumpGSTActionView(startDateServer, endDateServer));
                        }
                    });
                    break;

                case RequestedVersionInfo.ActivityLogSources.None: // reading media data from nsr db, nothing else to do here
                    break;

                default:
                    // Any source value not handled above stops the dump before media data is
                    // loaded.
                    throw new NotSupportedException(string.Format("Data source {0} not supported.", NsrRep.VersionInfo.ActivityLogSource.ToString()));
            }

            // Media data uses the local-zone window, unlike the activity logs above.
            if (NsrRep.VersionInfo.ProcessMMInfo)
            {
                TimeLogger.LogDuration("load media data", () =>
                {
                    NsrRep.MMInfoOutput.BulkInsert(DumpMMInfoOutput(startDateLocal, endDateLocal));
                });
            }
            TimeLogger.LogDomInfo("Loading done.");
        }
        #endregion

        #region Save Group Log (obsolete)

        /// <summary>
        /// Finds the end-time marker ignoring case and parses the text after it, trimmed, with the
        /// exact date format. When the marker is missing or the text does not parse, skip is true
        /// and DateTime.MaxValue is returned.
        /// </summary>
        private DateTime ParseSaveGroupDate(String msg, out bool skip)
        {
            int dateStartPos = msg.IndexOf(const_EndTimeSearchString, StringComparison.OrdinalIgnoreCase);
            if (dateStartPos < 0)
            {
                skip = true;
                return DateTime.MaxValue;
            }
            DateTime msgDateTime;
            if (!DateTime.TryParseExact(msg.Substring(dateStartPos + const_EndTimeSearchString.Length).Trim(),
                const_DateTimeFormat,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces,
                out msgDateTime))
            {
                skip = true;
                return DateTime.MaxValue;
            }
            skip = false;
            return msgDateTime;
        }

        /// <summary>
        /// As an iterator, nothing runs until the first item is requested. The whole source is then
        /// copied to the capture file before any line is parsed. In playback, an existing capture
        /// file is kept as it is and the source is not read.
        /// </summary>
        private IEnumerable<SaveGroupLog> ExtractLogFile(Stream fromFile, DateTime startDateServer, DateTime endDateServer)
        {
            String logFileName = GetCaptureFileName("savegrp.log");
            bool eofInCopy = false;
            Int64 copySizeAccumulator = 0;
            if (PlaybackCapture && File.Exists(logFileName))
            {
                // don't overwrite what we are capturing from
                eofInCopy = true; // the file has already been copied
            }
            else
            {
                using (Stream toFile = new FileStream(logFileName, FileMode.Create, FileAccess.Write))
                {
                    TimeLogger.LogDomInfo("Copying SGL to capture file '{0}'", logFileName);
                    FileUtils.CopyStreamToEnd(fromFile, toFile);
                    TimeLogger.LogDomInfo("SGL copy complete.");
                    eofInCopy = true;
                }
            }
            // The source is closed in both branches, so lines are only ever read back from the
            // capture file.
            fromFile.Close();
            if (eofInCopy)
            {
                using (StreamReader fileReader = new StreamReader(new FileStream(logFileName, FileMode.Open, FileAccess.Read)))
                {
                    // copySizeAccumulator is still 0 here, so parsing starts from position 0 of
                    // the capture file.
                    var logLines = ExtractLogData(fileReader, copySizeAccumulator, startDateServer, endDateServer);
                    foreach (var item in logLines)
                    {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Yields non-empty log lines grouped by save group blocks, each stamped with its block's
        /// time. A block's time is the end time parsed from its header lines, or the last start
        /// time parsed before the file ends. Blocks timed before startDateServer are skipped, and
        /// output stops at the first block timed at or after endDateServer.
        /// </summary>
        private IEnumerable<SaveGroupLog> ExtractLogData(StreamReader fileReader, long startPos, DateTime startDateServer, DateTime endDateServer)
        {
            DateTime msgDateTime = DateTime.MinValue;
            DateTime msgEndTime = DateTime.MinValue;
            ExtractLine extractLine = new ExtractLine();
            Queue<ExtractLine> preamble = new Queue<ExtractLine>();
            bool checkForHavingLinePrefixDateTime = true;

            // An empty or reversed window yields nothing. By then ExtractLogFile has already
            // copied the file.
            if (startDateServer >= endDateServer)
            {
                yield break;
            }

            // Line numbering restarts at 1 from startPos for each extraction.
            ExtractLine.Reset(1, startPos);

            // skip the save groups that ended before the start date
            while (msgEndTime < startDateServer && !extractLine.EOF)
            {
                preamble.Clear();
                do
                {
                    extractLine.ReadNext(fileReader);
                    if (extractLine.EOF)
                        break;
                    // Only the first line longer than the prefix format is tested, once per call.
                    // If its leading text matches the log date pattern, line date prefixes are
                    // removed from then on.
                    if (checkForHavingLinePrefixDateTime && extractLine.Line.Length > const_LinePrefixDateTimeFormat.Length)
                    {
                        checkForHavingLinePrefixDateTime = false;
                        var s = extractLine.Line.Substring(0, const_LinePrefixDateTimeFormat.Length);
                        if (ParserConstants.logDate.IsMatch(s))
                        {
                            extractLine.SetRemoveLinePrefixDateTimeOn();
                        }
                    }
                } while (!extractLine.IsSaveGroupStart);
                if (extractLine.EOF)
                    break;

                // The block-start line is kept so it is emitted along with the header lines if
                // this block falls in the window.
                preamble.Enqueue(extractLine);
                while (true)
                {
                    extractLine = new ExtractLine(fileReader);
                    if (extractLine.EOF)
                        break;
                    preamble.Enqueue(extractLine);
                    // Lines too short to hold the end marker and a full date are queued without
                    // being searched.
                    if (extractLine.Line.Length >= (const_EndTimeSearchString.Length + const_DateTimeFormat.Length))
                    {
                        bool found = false;
                        {
                            String searchText = const_StartTimeSearchString;
                            var pos = extractLine.Line.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase);
                            if (pos >= 0)
                            {
                                // A parsed start time is kept but does not end the header. Reading
                                // continues until an end time parses, so the end time wins when
                                // both appear.
                                if (DateTime.TryParseExact(extractLine.Line.Substring(pos + searchText.Length).Trim(),
                                    const_DateTimeFormat,
                                    CultureInfo.InvariantCulture,
                                    DateTimeStyles.AllowWhiteSpaces,
                                    out msgDateTime))
                                {
                                    // Parsed times are tagged Unspecified, like the server-zone
                                    // bounds they are compared with.
                                    msgDateTime = new DateTime(msgDateTime.Ticks, DateTimeKind.Unspecified);
                                    found = true;
                                }
                            }
                        }
                        if (!found)
                        {
                            {
                                String searchText = const_EndTimeSearchString;
                                var pos = extractLine.Line.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase);
                                if (pos >= 0)
                                {
                                    if (DateTime.TryParseExact(extractLine.Line.Substring(pos + searchText.Length).Trim(),
                                        const_DateTimeFormat,
                                        CultureInfo.InvariantCulture,
                                        DateTimeStyles.AllowWhiteSpaces,
                                        out msgDateTime))
                                    {
                                        // An end time ends the header scan and leaves msgDateTime
                                        // holding that end time.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (extractLine.EOF)
                    break;
                // If the header ended at EOF, the loop has already broken, so msgEndTime keeps the
                // previous block's time.
                msgEndTime = new DateTime(msgDateTime.Ticks, DateTimeKind.Unspecified);
            }

            // Phase two emits the block found above, then each following block while its time is
            // before endDateServer.
            while (msgEndTime < endDateServer && !extractLine.EOF)
            {
                while (preamble.Count > 0)
                {
                    // Header lines queued while the block's time was worked out are emitted first,
                    // with that time, keeping file order.
                    extractLine = preamble.Dequeue();
                    if (extractLine.Line.Length > 0)
                    {
                        yield return new SaveGroupLog { LineNumber = extractLine.LineNumber, CharPosition = extractLine.CharPosition, MessageDate = msgEndTime, Message = extractLine.Line };
                    }
                }
                while (true)
                {
                    // Body lines up to the next block start take the current block's time. Blank
                    // lines are counted but not emitted.
                    extractLine.ReadNext(fileReader);
                    if (extractLine.EOF || extractLine.IsSaveGroupStart)
                        break;
                    if (extractLine.Line.Length > 0)
                    {
                        yield return new SaveGroupLog { LineNumber = extractLine.LineNumber, CharPosition = extractLine.CharPosition, MessageDate = msgEndTime, Message = extractLine.Line };
                    }
                }
                if (extractLine.EOF)
                    break;

                // The next block's start line goes into preamble so it is only emitted if that
                // block also falls inside the window.
                preamble.Enqueue(extractLine);
                while (true)
                {
                    // Same header scan as in phase one: a parsed start time is kept, and the first
                    // parseable end time ends the scan.
                    extractLine = new ExtractLine(fileReader);
                    if (extractLine.EOF)
                        break;
                    preamble.Enqueue(extractLine);
                    if (extractLine.Line.Length >= (const_EndTimeSearchString.Length + const_DateTimeFormat.Length))
                    {
                        bool found = false;
                        {
                            String searchText = const_StartTimeSearchString;
                            var pos = extractLine.Line.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase);
                            if (pos >= 0)
                            {
                                if (DateTime.TryParseExact(extractLine.Line.Substring(pos + searchText.Length).Trim(),
                                    const_DateTimeFormat,
                                    CultureInfo.InvariantCulture,
                                    DateTimeStyles.AllowWhiteSpaces,
                                    out msgDateTime))
                                {
                                    msgDateTime = new DateTime(msgDateTime.Ticks, DateTimeKind.Unspecified);
                                    found = true;
                                }
                            }
                        }
                        if (!found)
                        {
                            {
                                String searchText = const_EndTimeSearchString;
                                var pos = extractLine.Line.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase);
                                if (pos >= 0)
                                {
                                    if (DateTime.TryParseExact(extractLine.Line.Substring(pos + searchText.Length).Trim(),
                                        const_DateTimeFormat,
                                        CultureInfo.InvariantCulture,
                                        DateTimeStyles.AllowWhiteSpaces,
                                        out msgDateTime))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (extractLine.EOF)
                    break;
                // The new block's time becomes the loop test, so a block timed at or after
                // endDateServer ends output without any of its lines.
                msgEndTime = new DateTime(msgDateTime.Ticks, DateTimeKind.Unspecified);
            }
            // The staleness warning is only given for live reads that reached the end of the file.
            if (extractLine.EOF && !PlaybackCapture)
            {
                // TimeSpan.Days truncates, so the gap must be at least three whole days: 2 days 23
                // hours gives Days 2 and no warning. If no block time was ever parsed, msgEndTime
                // is MinValue and the warning is given.
                if ((DateTime.UtcNow - msgEndTime).Days > 2)
                {
                    TimeLogger.LogDomWarn("This server has not received any new backup data for at least two days.  Check status of SaveGroup log.");
                }
            }
        }

        /// <summary>
        /// The log is read from the playback folder, from a file share path opened directly, or
        /// through a FileSystem connection. In every case the lines come from ExtractLogFile. As an
        /// iterator, it reads NsrRep.OSType only when enumeration starts.
        /// </summary>
        private IEnumerable<SaveGroupLog> DumpSaveGroupLog(DateTime startDateServer, DateTime endDateServer)
        {
            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading savegroup.log begin");

            if (PlaybackCapture)
            {
                var fileName = Path.Combine(PlaybackPath, "savegrp.log");
                TimeLogger.LogDomInfo("Extracting records from {0:d} to {1:d} in Save Group Log (SGL) file.", startDateServer, endDateServer);
                TimeLogger.LogDomInfo("   Save Group Log file: {0}", fileName);
                // Playback reads savegrp.log from PlaybackPath itself, and the capture copy in
                // ExtractLogFile is skipped if it already exists.
                using (var fromFile = new FileStream(fileName, FileMode.Open))
                {
                    foreach (var item in ExtractLogFile(fromFile, startDateServer, endDateServer))
                    {
                        yield return item;
                    }
                }
            }
            else
            {
                string slgPath;
                // A blank setting or the literal "default" selects a path by server OS. Windows
                // and any OS type not listed use the administrative share path.
                if (string.IsNullOrWhiteSpace(SaveGroupLogPath) || SaveGroupLogPath == @"default")
                {
                    switch (NsrRep.OSType)
                    {
                        case OSTypes.unix:
                            slgPath = "/nsr/logs";
                            break;

                        case OSTypes.windows:
                        default:
                            slgPath = @"C$\Program Files\Legato\nsr\logs"; // win path
                            break;
                    }
                }
                else
                {
                    slgPath = SaveGroupLogPath;
                }
                slgPath = ServerPathCombine(slgPath, "savegrp.log");
                TimeLogger.LogDomInfo("Extracting records from {0:d} to {1:d} in Save Group Log (SGL) file on server '{2}'.", startDateServer, endDateServer, this.Server);
                TimeLogger.LogDomInfo("   Save Group Log file: {0}", slgPath);

                // UseFileStream opens the combined server path as an ordinary file, with no
                // FileSystem connection and no retry.
                if (UseFileStream) // direct FileStream to server file share
                {
                    using (var fromFile = File.OpenRead(slgPath))
                    {
                        foreach (var item in ExtractLogFile(fromFile, startDateServer, endDateServer))
                        {
                            yield return item;
                        }
                    }
                }
                else
                {
                    FileSystem fileSystem = null;
                    FsEntry fromFsEntry = null;
                    Stream reader = null;
                    Exception exception = null;
                    // Up to three attempts, with a 10 second pause before the second and third, so
                    // at most 20 seconds are spent waiting.
                    for (int retryCounts = 1; retryCounts <= 3; retryCounts++)
                    {
                        if (retryCounts > 1)
                        {
                            TimeLogger.LogDomInfo("   failed to open savegrp.log file, \"{0}\", waiting 10 seconds before retry.", exception.Message);
                            Thread.Sleep(10000);
                        }
                        try
                        {
                            // Each attempt builds a fresh file system and connection, so nothing
                            // from a failed attempt is reused.
                            fileSystem = new FileSystem(this.LogAccessMethod.AsFileSystemType(), FileSystemMethod.TypeDefaultCode);
                            fromFsEntry = fileSystem.Connect(this.Server, slgPath, this.Username, this.UserPassword);
                            reader = fromFsEntry.Open();
                        }
                        catch (Exception e)
                        {
                            exception = e;
                            reader = reader.DisposeObject(); // these may be non-null
                            fromFsEntry = fromFsEntry.DisposeObject();
                            fileSystem = fileSystem.DisposeObject();
                            continue;
                        }
                        // Reached only when Open succeeded, leaving reader non-null for the check
                        // below.
                        break;
                    }
                    if (reader == null)
                    {
                        // After three failures, the message from the last exception is reported.
                        throw new ApplicationException(string.Format("Failed to open 'savegrp.log' file, last message: {0}", exception.Message));
                    }
                    foreach (var item in ExtractLogFile(reader, startDateServer, endDateServer))
                    {
                        yield return item;
                    }
                    // The stream, entry and file system are disposed in reverse order of creation
                    // once every line has been yielded.
                    reader = reader.DisposeObject();
                    fromFsEntry = fromFsEntry.DisposeObject();
                    fileSystem = fileSystem.DisposeObject();
                }
            }
            // Logged once all lines from the chosen source have been yielded.
            TimeLogger.LogInfo("-------------------------------------------------------------------------------------------- {0}", "Loading savegroup.log end");

            yield break;
        }
        #endregion
    }
}
