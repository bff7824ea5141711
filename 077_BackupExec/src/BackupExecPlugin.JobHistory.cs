/*
 * Reads job history, resources, catalog media, job logs and media mounts from a BackupExec SQL
 * database and its job log share, and turns the rows into plugin records. DumpJobHistoryDetails
 * fills the session temp table #allJobDetailId and, once fully enumerated, #jobids; every other
 * SQL query in the Dump methods joins one of these tables, so those queries must run afterwards on
 * the same sql connection. The methods that yield are lazy iterators whose query runs only when
 * enumeration starts, and their WithCapture wrappers drain them with ToArray inside a
 * captured-method call. CollectMediaActivity and CollectMediaInventory run inside an Impersonation
 * callback, call Initialize, then bulk insert the wrappers' arrays in a fixed order. Media mounts
 * come from pairing each job summary in the date window with its XML job log read over SMB.
 */
namespace BackupExec
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using Selrifen.ManagedAPI;

    public partial class BackupExecPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaActivityCollector, IMediaInventoryCollector, IPolicyCollector
    {
        /// <summary>
        /// Yields one JobHistoryDetail per detail row whose EndTime lies in [StartDate, EndDate) or
        /// whose ID is in inProgressJobId. Nothing runs until enumeration starts, and #jobids is
        /// created only after the last row has been read. The caller must therefore enumerate to
        /// the end before the summary, resource container, media type or policy queries run;
        /// stopping early leaves #jobids missing.
        /// </summary>
        private IEnumerable<JobHistoryDetail> DumpJobHistoryDetails(List<string> inProgressJobId)
        {
            Logger.LogDomInfo("BackupExec: Dumping job history details...");
            // The joined IDs are spliced into an IN list; an empty or whitespace result leaves the
            // extra clause blank, so only the date range applies.
            var inProgressJobString = ConcatenateJobIds(inProgressJobId);
            if (!string.IsNullOrWhiteSpace(inProgressJobString))
            {
                // The clause follows the date conditions without parentheses, and SQL gives AND
                // priority over OR, so a listed in-progress detail is selected whatever its
                // EndTime. For example, a joined string of 5,7 appends OR JobHistoryDetailId IN
                // (5,7).
                inProgressJobString = $" OR JobHistoryDetailId IN ({inProgressJobString})";
            }

            var command = sql.CreateCommand();
            // The selected IDs go into the local temp table #allJobDetailId, which lives for the
            // connection session, so every later query that joins it must use the same sql
            // connection. Dates are written as yyyy-MM-dd HH:mm:ss literals, with the start
            // inclusive and the end exclusive.
            command.CommandText = $@"SELECT DISTINCT JobHistoryDetailId 
                  INTO #allJobDetailId 
                  FROM JobHistoryDetail jhd WITH (NOLOCK)
                  WHERE EndTime >= '{StartDate.ToString("yyyy-MM-dd HH:mm:ss")}' AND EndTime < '{EndDate.ToString("yyyy-MM-dd HH:mm:ss")}' {inProgressJobString}";
            command.ExecuteNonQuery();

            // Full detail columns are fetched by joining back to the ID set rather than repeating
            // the date and in-progress filter.
            var commandString = $@"SELECT jhd.JobHistoryDetailID, JobHistoryID, MediaLabel, Barcode, SetName, 
                   SetDescription, ResourceTypeID, ResourceSubType, JobType, JobStatus, ErrorCategory,
                   ErrorCode, ErrorStatus, DataSizeBytes, RateMBMin, NumberOfFiles, NumberOfDirectories,
                   NumberOfSkippedFiles, NumberOfCorruptFiles, NumberOfInUseFiles, SlotNumber,
                   SlotCount, StartTime, EndTime, ResourceID, FinalErrorDescription, SetNumber,
                   BackupSelectionScriptID, DataEncryptionKeyID, OriginalJobHistoryID,
                   VMMachineCount, VMDiskCount, ResourceBackupMethod, ResourceDisplayName 
              FROM JobHistoryDetail jhd WITH (NOLOCK)
              JOIN #allJobDetailId ajd
                  ON ajd.JobHistoryDetailId = jhd.JobHistoryDetailId";
            Logger.LogDebug($"BackupExec: running query: {commandString}");
            command = sql.CreateCommand();
            command.CommandText = commandString;
            var jobDetailsReader = command.ExecuteReader();
            while (jobDetailsReader.Read())
            {
                // PopulateFromReader fills the new object from the current row, and each object is
                // handed to the caller before the next Read, so the reader stays open between
                // yields.
                var jobHistoryDetail = new JobHistoryDetail();
                SelrifenUtils.PopulateFromReader(jobDetailsReader, jobHistoryDetail);
                yield return jobHistoryDetail;
            }

            // The reader must be closed before another command runs on the same connection unless
            // that connection allows multiple active result sets.
            jobDetailsReader.Close();

            command = sql.CreateCommand();
            // #jobids holds the distinct parent JobHistoryID values of the selected details, so
            // several detail rows of one job collapse to one ID for the summary, container, media
            // type and policy queries.
            command.CommandText = @"SELECT DISTINCT JobHistoryID 
                  INTO #jobids 
                  FROM JobHistoryDetail jhd WITH (NOLOCK)
                  JOIN #allJobDetailId ajd 
                      ON ajd.JobHistoryDetailID = jhd.JobHistoryDetailID";
            command.ExecuteNonQuery();
        }

        private IEnumerable<JobHistorySummary> DumpJobHistorySummaryWithCapture()
        {
            // ToArray drains DumpJobHistorySummary inside the captured delegate, so its reader is
            // closed before the array comes back.
            return ExecuteJobCapturedMethod(() => DumpJobHistorySummary().ToArray(), "JobHistorySummaryTag");
        }

        /// <summary>
        /// Returns one JobHistorySummary per ID in #jobids, with the task definition name added.
        /// The LEFT JOINs keep a summary whose job or task definition row is absent, leaving
        /// DefinitionName null.
        /// </summary>
        private IEnumerable<JobHistorySummary> DumpJobHistorySummary()
        {
            Logger.LogDomInfo("BackupExec: Dumping job history summary...");
            string commandString = @"SELECT jhs.JobHistoryID, jhs.JobID, jhs.TaskTypeID, jhs.ExceptionFlags, jhs.JobName,
                     jhs.UserName, jhs.OriginalStartTime, jhs.ActualStartTime, jhs.EndTime, jhs.ElapsedTimeSeconds,
                     jhs.IsJobActive, jhs.FinalJobStatus, jhs.FinalErrorCode, jhs.FinalErrorCategory, jhs.MachineName,
                     jhs.DeviceName, jhs.TargetName, jhs.MediaSetName, jhs.MediaName, jhs.ScriptName, 
                     jhs.JobLogFileName, jhs.TotalDataSizeBytes,jhs.DDupScannedByte,jhs.DDupStoredByte, jhs.TotalRateMBMin, jhs.TotalNumberOfFiles, 
                     jhs.TotalNumberOfDirectories, jhs.TotalSkippedFiles, jhs.TotalCorruptFiles, 
                     jhs.TotalInUseFiles, jhs.UtilityTaskSubType, jhs.EraseType, 
                     jhs.SlotNumber, jhs.SlotCount, jhs.FinalErrorDescription, jhs.CategoryDescription, 
                     jhs.RetryNumber, jhs.MaxRetries, jhs.AbortUserName, jhs.PolicyID, jhs.ResourceContainerID, 
                     jhs.ResourceSelection, jhs.DataRetentionHours, td.DefinitionName
                  FROM JobHistorySummary jhs WITH (NOLOCK)
                  JOIN #jobids j ON jhs.JobHistoryID = j.JobHistoryID 
                  LEFT JOIN Jobs bj ON bj.JobID = jhs.JobID 
                  LEFT JOIN TaskDefinition td ON bj.TaskDefinitionID = td.TaskDefinitionID";

            Logger.LogDebug($"BackupExec: running query: {commandString}");

            var command = sql.CreateCommand();
            command.CommandText = commandString;
            var jobSummaryReader = command.ExecuteReader();
            while (jobSummaryReader.Read())
            {
                var jobHistorySummary = new JobHistorySummary();
                SelrifenUtils.PopulateFromReader(jobSummaryReader, jobHistorySummary);
                yield return jobHistorySummary;
            }

            jobSummaryReader.Close();
        }

        private ResourceContainer[] DumpResourceContainersWithCapture()
        {
            return ExecuteJobCapturedMethod(() => DumpResourceContainers().ToArray(), "ResourceContainersTag");
        }

        /// <summary>
        /// Returns each resource container referenced by a summary in #jobids. The IN subquery
        /// yields a container once even when many jobs point at it, and a null ResourceContainerID
        /// matches nothing.
        /// </summary>
        private IEnumerable<ResourceContainer> DumpResourceContainers()
        {
            Logger.LogDomInfo("BackupExec: Dumping resource containers...");
            string commandString = @"SELECT rc.ResourceContainerID, rc.InternalName, rc.UserDefinedName, rc.NetBIOSName,
                     rc.ConnectionName, rc.ResourceType, rc.Description, rc.OSVersionInfo, rc.BEVersionInfo,
                     rc.Flags, rc.ProtectionStatus
                  FROM ResourceContainer rc WITH (NOLOCK)
                  WHERE rc.ResourceContainerID IN (
                      SELECT jhs.ResourceContainerID 
                      FROM JobHistorySummary jhs
                      JOIN #jobids j ON jhs.JobHistoryID = j.JobHistoryID) ";
            
            Logger.LogDebug($"BackupExec: running query: {commandString}");

            var command = sql.CreateCommand();
            command.CommandText = commandString;
            var resourceContainersReader = command.ExecuteReader();
            while (resourceContainersReader.Read())
            {
                var resourceContainer = new ResourceContainer();
                SelrifenUtils.PopulateFromReader(resourceContainersReader, resourceContainer);
                yield return resourceContainer;
            }

            resourceContainersReader.Close();
        }

        private Resource[] DumpResourcesWithCapture()
        {
            return ExecuteJobCapturedMethod(() => DumpResources().ToArray(), "ResourcesTag");
        }

        /// <summary>
        /// Returns each Resource whose ResourceID appears on a detail row in #allJobDetailId, once
        /// per resource. It depends only on #allJobDetailId, not on #jobids.
        /// </summary>
        private IEnumerable<Resource> DumpResources()
        {
            Logger.LogDomInfo("BackupExec: Dumping resources...");
            string commandString = $@"SELECT r.ResourceID, r.ResourceName, r.ResourceTypeID, r.OSID, r.OSVersion, r.ResourceFlags,
                     r.ResourceSubType, r.AvailabilityTimeBegin, r.AvailabilityTimeEnd, r.Notes, r.Enabled,
                     r.Priority, r.ResourceStatus, r.EndJobTimingMethod, EndJobRelativeTimeMinutes,
                     r.EndJobAbsoluteTime, r.IsProtected, r.DisplayName, r.ParentResourceID,
                     r.ResourceContainerID
                  FROM Resource r WITH (NOLOCK)
                  WHERE r.ResourceID IN (
                      SELECT ResourceID 
                      FROM JobHistoryDetail jhd
                      JOIN #allJobDetailId ajd
                          ON ajd.JobHistoryDetailId = jhd.JobHistoryDetailId)";
            Logger.LogDebug($"BackupExec: running query: {commandString}");

            var command = sql.CreateCommand();
            command.CommandText = commandString;
            var resourceReader = command.ExecuteReader();
            while (resourceReader.Read())
            {
                var resource = new Resource();
                SelrifenUtils.PopulateFromReader(resourceReader, resource);
                yield return resource;
            }

            resourceReader.Close();
        }

        private JobMediaOperations[] DumpMediaOperationsWithCapture()
        {
            return ExecuteJobCapturedMethod(() => DumpMediaOperations().ToArray(), "MediaOperationsTag");
        }

        /// <summary>
        /// Links backup catalog images to job detail rows. An image matches a detail when resource
        /// name, image name (SetDescription), image number (SetNumber) and job history ID all
        /// agree, and only details in #allJobDetailId count. There is one row per catalog fragment,
        /// so an image spread over two cartridges yields two rows with different CartridgeLabel and
        /// FragDataSize. The Device joins are LEFT, so DeviceName and LibraryName are null when the
        /// media's device or its parent is absent.
        /// </summary>
        private IEnumerable<JobMediaOperations> DumpMediaOperations()
        {
            Logger.LogDomInfo("BackupExec: Dumping media operations...");

            string commandString = $@"
                SELECT 
	                h.JobHistoryDetailID, -- job key
	                im.EngineName,  -- media server
	                h.JobType,
	                h.StartTime, 
	                h.EndTime, 
	                cr.resourcename, 
	                im.imagename,
	                im.imagenumber, 
	                h.DataSizeBytes,   
	                cf.FragDataSize,   -- image fragment size
	                d.DeviceName,      -- device name
	                cm.CartridgeLabel, -- volume name
	                js.TargetName,
                    jd.DeviceName AS LibraryName
                FROM catimage im WITH(NOLOCK)
                JOIN catresource cr WITH(NOLOCK) ON im.resourceid = cr.resourceid
                JOIN CatFragment cf WITH(NOLOCK) ON cf.ImageId = im.ImageID
                JOIN CatMedia cm WITH(NOLOCK) ON cm.MediaID = cf.MediaID
                JOIN JobHistorySummary js WITH(NOLOCK) ON js.jobhistoryid = im.jobhistoryguid
                JOIN JobHistoryDetail h WITH(NOLOCK) ON 
                    h.ResourceDisplayName = cr.ResourceName AND
                    h.SetDescription = im.ImageName AND 
                    h.SetNumber = im.ImageNumber ANd h.jobhistoryid = im.jobhistoryguid
                JOIN #allJobDetailId ajd ON ajd.JobHistoryDetailId = h.JobHistoryDetailId
                LEFT JOIN Device d WITH(NOLOCK) ON cm.DeviceGuid = d.DeviceGuid 
                LEFT JOIN Device jd WITH(NOLOCK) ON jd.DeviceID = d.DeviceParentID";
            Logger.LogDebug($"BackupExec: running query: {commandString}");

            var command = sql.CreateCommand();
            command.CommandText = commandString;
            var mediaOperationsReader = command.ExecuteReader();
            while (mediaOperationsReader.Read())
            {
                var mediaOperation = new JobMediaOperations();
                SelrifenUtils.PopulateFromReader(mediaOperationsReader, mediaOperation);
                yield return mediaOperation;
            }

            mediaOperationsReader.Close();
        }

        private JobLog[] DumpJobLogsWithCapture(IEnumerable<JobHistorySummary> jobHistorySummarys)
        {
            // A null summary list gives an empty array; otherwise ToArray reads every log file
            // inside the captured call.
            return ExecuteJobCapturedMethod(() => jobHistorySummarys != null ? DumpJobLogs(jobHistorySummarys).ToArray() : new JobLog[] { }, "JobLogsTag");
        }

        /// <summary>
        /// Yields a JobLog for each summary whose log file could be read, in summary order. Nothing
        /// is yielded when IgnoreXmlLogFiles is set or no log accessor is obtained. File names are
        /// not deduplicated, so two summaries naming the same log read it twice.
        /// </summary>
        private IEnumerable<JobLog> DumpJobLogs(IEnumerable<JobHistorySummary> jobHistorySummarys)
        {
            if (!IgnoreXmlLogFiles)
            {
                // The accessor is disposed when enumeration ends or the enumerator is disposed, so
                // it stays open across yields.
                using (var logAccesser = BexLogAccesser.GetInstance(Server, LogPath, UserName, Password, IgnoreXmlLogFiles))
                {
                    if (logAccesser == null)
                    {
                        Logger.LogError("Failed to connect to {0} on server {1} ", LogPath, Server);
                    }
                    else
                    {
                        // Select is lazy; each name is taken from its summary as the loop
                        // advances.
                        var jobLogNameList = jobHistorySummarys.Select(j => j.JobLogFileName);
                        foreach (string jobLogFileName in jobLogNameList)
                        {
                            if (string.IsNullOrEmpty(jobLogFileName))
                            {
                                Logger.LogDomWarn("BackupExec: job log file name is empty");
                                continue;
                            }

                            Logger.LogDebug("BackupExec: reading job log '{0}'", jobLogFileName);

                            // A null result skips the file without logging, unlike an empty name,
                            // which logs a warning.
                            var jobLogText = logAccesser.ReadLog(jobLogFileName);

                            if (jobLogText != null)
                            {
                                JobLog jobLog = new JobLog()
                                {
                                    JobLogFileName = jobLogFileName,
                                    JobLogText = jobLogText
                                };

                                yield return jobLog;
                            }
                        }
                    }
                }
            }
        }

        private JobMediaType[] DumpJobMediaTypesWithCapture()
        {
            return ExecuteJobCapturedMethod(() => DumpJobMediaTypes().ToArray(), "JobMediaTypeTag");
        }

        /// <summary>
        /// Returns one row per JobHistoryID in #jobids with the media type of its device. Both
        /// joins are LEFT, so a job without a matching device or media type still yields a row with
        /// null MediaTypeName and MediaType. A media type matches only when both its type and its
        /// write subtype agree with the device. MediaType is cast to VARCHAR so it is read as text.
        /// </summary>
        private IEnumerable<JobMediaType> DumpJobMediaTypes()
        {
            Logger.LogDomInfo("BackupExec: Dumping job media types ...");

            string commandString = $@"SELECT jhs.JobHistoryID, mt.MediaTypeName, CAST(mt.MediaType AS VARCHAR) AS MediaType
                    FROM JobHistorySummary jhs WITH (NOLOCK)
                    JOIN #jobids j ON jhs.JobHistoryID = j.JobHistoryID
                    LEFT JOIN Device d WITH (NOLOCK)
                        ON d.DeviceGuid = jhs.DeviceID
                    LEFT JOIN MediaType mt WITH (NOLOCK)
                        ON mt.MediaType = d.MediaType
                        AND mt.MediaSubType = d.MediaSubTypeWrite
              ";

            Logger.LogDebug($"BackupExec: running query: {commandString}");

            var command = sql.CreateCommand();
            command.CommandText = commandString;
            var jobMediaTypeReader = command.ExecuteReader();
            while (jobMediaTypeReader.Read())
            {
                var jobMediaType = new JobMediaType();
                SelrifenUtils.PopulateFromReader(jobMediaTypeReader, jobMediaType);
                yield return jobMediaType;
            }

            jobMediaTypeReader.Close();
        }

        private JobPolicy[] DumpJobPoliciesWithCapture()
        {
            return ExecuteJobCapturedMethod(() => DumpJobPolicies().ToArray(), "JobPolicyTag");
        }

        /// <summary>
        /// Returns one row per JobHistoryID in #jobids with its policy name; the LEFT JOIN leaves
        /// PolicyName null for a job whose PolicyID matches no policy.
        /// </summary>
        private IEnumerable<JobPolicy> DumpJobPolicies()
        {
            Logger.LogDomInfo("BackupExec: Dumping policies ...");

            string commandString = $@"SELECT jhs.JobHistoryID, p.PolicyName
                    FROM JobHistorySummary jhs WITH (NOLOCK)
                    JOIN #jobids j ON jhs.JobHistoryID = j.JobHistoryID
                    LEFT JOIN Policy p WITH (NOLOCK) ON jhs.PolicyID = p.PolicyID        
              ";

            Logger.LogDebug($"BackupExec: running query: {commandString}");

            var command = sql.CreateCommand();
            command.CommandText = commandString;
            var jobPolicyReader = command.ExecuteReader();
            while (jobPolicyReader.Read())
            {
                var jobPolicy = new JobPolicy();
                SelrifenUtils.PopulateFromReader(jobPolicyReader, jobPolicy);
                yield return jobPolicy;
            }

            jobPolicyReader.Close();
        }

        public void CollectMediaActivity()
        {
            Logger.LogDomInfo("BackupExec 2012: Managed Plugin Build 26E34708");

            // Connect to BackupExec server
            new Impersonation(SQLUsername, SQLPassword, DatabaseAuthentication == Authentication.Windows, () =>
            {
                // With Windows authentication the SQL credentials are cleared before Initialize
                // runs. They were already passed to Impersonation above, so clearing them affects
                // only the calls that follow on this instance.
                if (DatabaseAuthentication == Authentication.Windows)
                {
                    SQLUsername = null;
                    SQLPassword = null;
                }

                Initialize();

                // GetMediaMountsWithCapture returns an array, so every log file has been read
                // before the bulk insert starts.
                Repository.MediaMount.BulkInsert(GetMediaMountsWithCapture());

                // The completion date is recorded only after the insert returns; if the insert
                // throws, this line is not reached.
                Repository.SetLatestCompletionDate(EndDate, "mount");
            });
        }

        private MediaMount[] GetMediaMountsWithCapture()
        {
            return ExecuteMediaActivityCapturedMethod(() => GetMediaMounts().ToArray(), "MediaMountsTag");
        }

        /// <summary>
        /// Yields MediaMount records built from each job summary in the date window and its XML job
        /// log. A job appears only if its DeviceID matches a device that has a parent device, and
        /// that parent supplies LibraryName. MediaServerName is one device of DeviceType 1,
        /// attached to every row by OUTER APPLY.
        /// </summary>
        private IEnumerable<MediaMount> GetMediaMounts()
        {         
            string commandText = $@"
                SELECT d.DeviceName, l.DeviceName AS LibraryName, ms.DeviceName AS MediaServerName,
                     j.ActualStartTime, j.EndTime, j.JobLogFileName
                FROM JobHistorySummary j WITH (NOLOCK)
                JOIN Device d WITH (NOLOCK) ON j.DeviceID = d.DeviceGUID 
                JOIN Device l WITH (NOLOCK) ON d.DeviceParentID = l.DeviceID 
                OUTER APPLY (
                    SELECT TOP 1 DeviceName FROM Device WITH (NOLOCK) WHERE DeviceType = 1
                ) ms 
                WHERE j.EndTime >= '{StartDate.ToString("yyyy-MM-dd HH:mm:ss")}' AND j.EndTime < '{EndDate.ToString("yyyy-MM-dd HH:mm:ss")}'";
            Logger.LogDebug($"BackupExec: running query: {commandText}");

            var command = sql.CreateCommand();
            command.CommandText = commandText;

            var reader = command.ExecuteReader();

            // The share is connected once and reused for every row's log file; fs is disposed when
            // enumeration ends.
            using (FileSystem fs = new FileSystem(FileSystemType.SMB, FileSystemMethod.TypeDefaultCode))
            {
                try
                {
                    fs.Connect(Server, LogPath, UserName, Password);
                }
                catch (RemoteFileException)
                {
                    // A connect failure is replaced by a new RemoteFileException naming LogPath,
                    // and the original exception is not attached as its inner exception.
                    throw new RemoteFileException(string.Format("Error occurred accessing log file path at {0}. Check debug log for details.", this.LogPath));
                }

                while (reader.Read())
                {
                    // mount log file stuff
                    var jobLogFileName = reader.IsDBNull(reader.GetOrdinal("JobLogFileName")) ? null : reader.GetString(reader.GetOrdinal("JobLogFileName"));

                    XElement logFile;
                    try
                    {
                        if (string.IsNullOrEmpty(jobLogFileName))
                        {
                            Logger.LogDebug("BackupExec: ignoring empty JobLogFileName");
                            continue;
                        }

                        var file = fs.Open(jobLogFileName);
                        // A null Stat is treated as an inaccessible file, and the row is skipped
                        // with a warning.
                        if (file.Stat == null)
                        {
                            Logger.LogDomWarn("BackupExec: cannot access log file '{0}'", jobLogFileName);
                            continue;
                        }

                        // The whole file is copied into memory and parsed as one XML element. An
                        // XmlException skips it as corrupted, and any other exception while
                        // opening or reading skips it as inaccessible, so one bad log does not
                        // stop the loop.
                        using (Stream stream = file.Open())
                        {
                            MemoryStream memory = new MemoryStream();
                            stream.CopyTo(memory);
                            memory.Position = 0;
                            logFile = XElement.Parse(new StreamReader(memory).ReadToEnd());
                        }
                    }
                    catch (XmlException)
                    {
                        Logger.LogDomInfo("Skipping corrupted log file: " + jobLogFileName);
                        continue;
                    }
                    catch (Exception)
                    {
                        Logger.LogDomInfo("Could not access log file: '" + jobLogFileName + "'. Skipped.");
                        continue;
                    }

                    // The job's times and names are read only after the log has parsed, and they
                    // serve as defaults for every mount found in it.
                    var defaultEndTime = reader.GetDateTime(reader.GetOrdinal("EndTime"));
                    var defaultStartTime = reader.GetDateTime(reader.GetOrdinal("ActualStartTime"));
                    var defaultDeviceName = reader.GetString(reader.GetOrdinal("DeviceName"));
                    var defaultLibraryName = reader.GetString(reader.GetOrdinal("LibraryName"));
                    var defaultMediaServerName = reader.GetString(reader.GetOrdinal("MediaServerName"));

                    MediaMount mount = null;
                    // Each media_drive_and_media_info element anywhere in the log starts a new
                    // mount, and the previous mount is yielded only if it has a VolumeName. For
                    // example, with three such elements where only the second lacks a media_label,
                    // the first and third mounts are yielded.
                    foreach (var mountInfo in logFile.XPathSelectElements("//media_drive_and_media_info"))
                    {
                        if (mount != null && mount.VolumeName != null)
                        {
                            yield return mount;
                        }


                        // Every mount starts from the job defaults, so a field missing from the
                        // log element keeps the job value; UnmountDate is never taken from the
                        // log.
                        mount = new MediaMount()
                        {
                            DeviceName = defaultDeviceName,
                            LibraryName = defaultLibraryName,
                            MediaServerName = defaultMediaServerName,
                            MountDate = defaultStartTime.ToSelrifenDate(),
                            UnmountDate = defaultEndTime.ToSelrifenDate()
                        };

                        foreach (var x in mountInfo.Elements())
                        {
                            // Names are compared in lower case, so tag case does not matter.
                            // Unknown tags are ignored, and a repeated tag overwrites the earlier
                            // value.
                            var name = x.Name.LocalName.ToLowerInvariant();
                            var value = x.Value.Trim();
                            switch (name)
                            {
                                // drive name
                                case "drive_name":
                                    if (value.StartsWith("Drive Name:", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // Substring(11) drops the 11-character prefix Drive Name:,
                                        // so Drive Name: Tape 1 gives Tape 1; a value without that
                                        // prefix keeps the default device name.
                                        mount.DeviceName = value.Substring(11).Trim();
                                    }
                                    break;

                                // library name
                                case "robotic_library_name":
                                    if (value.StartsWith("Robotic Library Name:", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // 21 is the length of Robotic Library Name:, so the rest
                                        // of the value, trimmed, becomes the library name.
                                        mount.LibraryName = value.Substring(21).Trim();
                                    }
                                    break;

                                // media name
                                case "media_label":
                                    if (value.StartsWith("Media Label:", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // 12 is the length of Media Label:. Without that prefix
                                        // VolumeName stays null, and the mount is not yielded.
                                        mount.VolumeName = value.Substring(12).Trim();
                                    }
                                    break;

                                // mount date
                                case "media_mount_date":
                                    // Everything up to and including the first colon is dropped as
                                    // a label, so Media Mount Date: 10:15 keeps 10:15. A value
                                    // with no colon, or one starting with a colon, is parsed
                                    // whole.
                                    var pos = value.IndexOf(':');
                                    if (pos > 0)
                                    {
                                        value = value.Substring(pos + 1);
                                    }
                                    DateTime dt;
                                    // TryParse uses the current culture, and on failure the job
                                    // start time remains. A parsed time is taken as local to
                                    // TimeZone and converted to UTC.
                                    if (DateTime.TryParse(value, out dt))
                                    {
                                        mount.MountDate = TimeZoneInfo.ConvertTimeToUtc(dt, TimeZone).ToSelrifenDate();
                                    }
                                    break;
                            }
                        }
                    }

                    // The log's last mount is yielded here because the loop yields a mount only
                    // when the next element starts.
                    if (mount != null && mount.VolumeName != null)
                    {
                        yield return mount;
                    }
                }

                reader.Close();
            }
        }

        /// <summary>
        /// Runs the inventory steps in a fixed order: each inventory header is inserted before its
        /// records, and PostProcessMediaVolumeInventoryTable runs after both volume inserts and
        /// before the image inserts.
        /// </summary>
        public void CollectMediaInventory()
        {
            Logger.LogDomInfo("BackupExec: Managed Plugin build 26E34708");
            Logger.LogDomInfo("BackupExec: Collecting Media Inventory on {0}", this.Server);

            // Connect to BackupExec server
            new Impersonation(SQLUsername, SQLPassword, DatabaseAuthentication == Authentication.Windows, () =>
            {
                if (DatabaseAuthentication == Authentication.Windows)
                {
                    SQLUsername = null;
                    SQLPassword = null;
                }

                Initialize();

                Repository.MediaDeviceInventory.BulkInsert(GetMediaDeviceInventoryWithCapture());

                Repository.MediaDeviceInventoryRecord.BulkInsert(GetDevicesWithCapture());

                Repository.MediaPoolInventory.BulkInsert(GetMediaPoolInventoryWithCapture());

                Repository.MediaPoolInventoryRecord.BulkInsert(GetMediaPoolsWithCapture());

                Repository.MediaVolumeInventory.BulkInsert(GetMediaVolumeInventoryWithCapture());

                Repository.MediaVolumeInventoryRecord.BulkInsert(GetMediaVolumesWithCapture());

                PostProcessMediaVolumeInventoryTable();

                Repository.MediaImageInventory.BulkInsert(GetMediaImageWithCapture());

                Repository.MediaImageInventoryRecord.BulkInsert(GetMediaImagesWithCapture());
            });
        }

        private MediaDeviceInventory[] GetMediaDeviceInventoryWithCapture()
        {
            return ExecuteMediaInventoryCapturedMethod(() => GetMediaDeviceInventory().ToArray(), "MediaDeviceInventoryTag");
        }

        /// <summary>
        /// Returns a single header with InventoryID 1, the configured Server and the current time
        /// in UTC.
        /// </summary>
        private MediaDeviceInventory[] GetMediaDeviceInventory()
        {
            var output = new MediaDeviceInventory[1];
            output[0] = new MediaDeviceInventory() { InventoryID = 1, ServerName = Server, InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate() };

            return output;
        }

        private MediaDeviceInventoryRecord[] GetDevicesWithCapture()
        {
            return ExecuteMediaInventoryCapturedMethod(() => GetDevices().ToArray(), "DevicesTag");
        }
    }
}
