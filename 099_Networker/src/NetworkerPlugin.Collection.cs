/*
 * Turns NetWorker backup data into the repository's job, in-progress job, client and policy
 * records. Each public collector checks NetWorkerVersion. When it is exactly "Rest API", capture
 * is set up and the work goes to a REST collector. Otherwise the legacy path sets CollectionType,
 * loads configuration, logs startup state, captures NetWorker data, then submits jobs and clients.
 * CreateWorkRepository builds the shared NsrSituation and NsrRep, either from a playback .db3 file
 * or from a new timestamped .db3 file. GenerateJobs walks NsrRep's nested save set maps and hands
 * each save set to a callback; CreateInProgressBackupJob matches that callback's signature.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using DbLinq.Data.Linq;
using Networker.RestApi.Models;
using Networker.RestApi.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using CaptureMode = Selrifen.Capture.Capture;


namespace Networker
{
    public partial class NetworkerPlugin : SelrifenPlugin, IBackupCollector, IPolicyCollector, ITestConnection, PolicyDataMining.IPolicyProperties, IMediaInventoryCollector
    {
        #region (Private) methods
        /// <summary>
        /// Builds one in-progress job from a save group and one of its save sets. It returns null
        /// for the skip level so GenerateJobs drops that save set. Each call increments
        /// CreateBackupJob_JobKey and formats it to five digits, so counter 7 gives key "00007".
        /// BackupDurationSeconds is set only when the group ended after the action start: an action
        /// start of 10:00 and a group end of 10:30 give 1800, and an earlier or missing end gives
        /// null.
        /// </summary>
        private InProgressBackupJob CreateInProgressBackupJob(
           SaveSetParser parser,
            NSRSaveGroup group,
            NSRSaveSet saveSet)
        {
            // determine level
            Level level = ParserConstants.GetLevel(saveSet.Level);

            // ignore system staging save sets
            if (level.LevelCode == ParserConstants.SkipLevelCode)
                return null;

            // determine backupDate
            DateTime backupDate = saveSet.ActionStartTime;

            // determine queued information
            long queuedDurationSeconds = -1;
            // Queue time is action start minus workflow start: a workflow start of 10:00 and an
            // action start of 10:05 give 300 seconds. The -1 sentinel means no workflow start, and
            // the initializer turns it into a null QueuedDurationSeconds.
            if (saveSet.WorkflowStartTime != null
                && backupDate >= saveSet.WorkflowStartTime)
            {
                queuedDurationSeconds = Convert.ToInt64((backupDate - saveSet.WorkflowStartTime.Value).TotalSeconds);
            }
            else if (saveSet.WorkflowStartTime != null)
            {
                // When the workflow started after the action start, the wait is measured against
                // the current local clock instead.
                queuedDurationSeconds = Convert.ToInt64(((DateTime.Now - saveSet.WorkflowStartTime.Value).TotalSeconds));
            }

            // determine completed information
            long? completeDurationSeconds = group.LastEndTime != null && group.LastEndTime > backupDate
                ? (Int64?)(long)(group.LastEndTime.Value - backupDate).TotalSeconds
                : null;

            // create job
            var job = new InProgressBackupJob
            {
                Key = (++CreateBackupJob_JobKey).ToString("00000"),
                ClientName = saveSet.ClientName,
                TargetName = saveSet.SaveSetName,
                FileCount = -1,
                ByteCount = -1,
                ProprietaryLevel = level.LevelName,
                LevelCode = level.LevelCode,
                CanonicalLevel = level.CanonicalName,
                GroupDateTime = SelrifenUtils.ToSelrifenDate(group.LastStartTime),
                GroupDuration = group.LastEndTime != null
                    ? (Int64?)(SelrifenUtils.ToSelrifenDate(group.LastEndTime.Value) - SelrifenUtils.ToSelrifenDate(group.LastStartTime))
                    : null,

                ErrorSet = 0,
                ErrorCount = 0,

                StartDateTime = SelrifenUtils.ToSelrifenDate(backupDate),
                Comment = string.Format("groupStatus={0};saveSetStatus={1};", group.Status, saveSet.Status),

                ScheduleName = !string.IsNullOrWhiteSpace(saveSet.ActionName) ? saveSet.ActionName : "Unknown",
                CanonicalType = saveSet.GetCanonicalType().GetStringValue(),
                ProprietaryType = !string.IsNullOrWhiteSpace(saveSet.MediaType) ? saveSet.MediaType : saveSet.GetCanonicalType().GetStringValue(),
                PolicyName = !string.IsNullOrWhiteSpace(saveSet.PolicyName) ? saveSet.PolicyName : saveSet.GroupName, // apparently groupName is policyName
                BackupDurationSeconds = completeDurationSeconds,

                Description = null,
                ExpirationDate = null,

                QueuedDateTime = saveSet.WorkflowStartTime != null ? SelrifenUtils.ToSelrifenDate(saveSet.WorkflowStartTime.Value) : (Int64?)null,
                QueuedDurationSeconds = queuedDurationSeconds == -1 ? (Int64?)null : queuedDurationSeconds,
                Status = saveSet.KnownStatus.InProgressStatus
            };

            // Starts as the save set's own id; it is replaced below by the id of the earliest
            // created media record, if one exists.
            var media = saveSet.SaveSetId;

            // figure out media ops
            {
                // The earliest creation time starts at DateTime.MaxValue, so the first media
                // record that has a CreateTime always becomes the candidate.
                string expireMedia = null;
                var expireMediaTime = DateTime.MaxValue;
                Int64 totalMediaCount = 0;
                Int64 totalMediaFileSize = 0;
                // Each MediaOperations entry is a group of records. The maximum is taken within a
                // group and then summed across groups, so groups whose maxima are 120 and 80 files
                // give a FileCount of 200.
                foreach (var pair in saveSet.MediaOperations)
                {
                    Int64 mediaCount = 0;
                    Int64 mediaFileSize = 0;
                    // The ordering by CreateTime decides which record in each group is seen first,
                    // and so which retention time sets ExpirationDate.
                    foreach (var mm in pair.Value.OrderBy(mm => mm.CreateTime))
                    {
                        // Uses the largest count in the group, so duplicate copies are not counted
                        // twice. For example, records with 120 and 118 files give 120. These lines
                        // assume NumberFiles and TotalSize always have values.
                        mediaCount = Math.Max(mediaCount, mm.NumberFiles.Value);
                        mediaFileSize = Math.Max(mediaFileSize, mm.TotalSize.Value);
                        // Only the first retention time seen anywhere sets the expiration. Records
                        // processed later never change it; a record without one leaves it unset.
                        job.ExpirationDate = job.ExpirationDate ?? SelrifenUtils.ToSelrifenDate(mm.RetentionTime);
                        // Only a strictly earlier time replaces the candidate, so when two records
                        // share a creation time the first one seen keeps the slot.
                        if (mm.CreateTime != null
                            && mm.CreateTime < expireMediaTime)
                        {
                            expireMediaTime = mm.CreateTime.Value;
                            expireMedia = mm.SaveSetID;
                        }
                    }

                    totalMediaCount += mediaCount;
                    totalMediaFileSize += mediaFileSize;
                }

                if (saveSet.MediaOperations.Count > 0)
                {
                    // With media records present but zero totals, the counts fall back to the save
                    // set's own figures, defaulting to 0. With no media records the default is -1
                    // instead.
                    job.FileCount = totalMediaCount > 0 ? totalMediaCount : saveSet.NumberFiles.GetValueOrDefault();
                    job.ByteCount = totalMediaFileSize > 0 ? totalMediaFileSize : saveSet.TargetSize.GetValueOrDefault();
                }
                else
                {
                    job.FileCount = saveSet.NumberFiles.GetValueOrDefault(-1);
                    job.ByteCount = saveSet.TargetSize.GetValueOrDefault(-1);
                }

                // The earliest media record's id wins over the save set id for both the
                // Description and the SSID_ token in the comment.
                if (!string.IsNullOrWhiteSpace(expireMedia))
                    media = expireMedia;

                // Description records where the data came from. For example, media "1234" with
                // clone 5 gives "MMINFO(1234C5)", and an empty media id gives "MMINFO(unknown)".
                if (saveSet.Source.Contains("mminfo"))
                {
                    if (string.IsNullOrEmpty(media))
                    {
                        job.Description = "MMINFO(unknown)";
                    }
                    else
                    {
                        if (saveSet.CloneID != null)
                        {
                            job.Description = string.Format("MMINFO({0}C{1})", media, saveSet.CloneID.Value);
                        }
                        else
                        {
                            job.Description = string.Format("MMINFO({0})", media);
                        }
                    }
                }
                else if (saveSet.Source.Contains("GST"))
                {
                    // A JobId of null, zero or below leaves only the action id: action 12 with job
                    // 34 gives "GST(A12J34)", and action 12 alone gives "GST(A12)".
                    if (saveSet.JobId != null && saveSet.JobId > 0)
                    {
                        job.Description = string.Format("GST(A{0}J{1})", saveSet.ActionJobID.Value, saveSet.JobId.Value);
                    }
                    else
                    {
                        job.Description = string.Format("GST(A{0})", saveSet.ActionJobID.Value);
                    }
                }
                else
                {
                    // Any other source is labelled SGL. It carries the line number when positive,
                    // e.g. "SGL(LN7)", and otherwise reads "SGL(unknown)".
                    if (saveSet.LineNumber != null && saveSet.LineNumber > 0)
                    {
                        job.Description = string.Format("SGL(LN{0})", saveSet.LineNumber.Value);
                    }
                    else
                    {
                        job.Description = "SGL(unknown)";
                    }
                }
            }

            {
                // compute comment, which is correlation information
                var comment = "";

                // correlate across the plugin captures
                if (saveSet.ActionJobID != null && saveSet.JobId != null
                    && saveSet.JobId > 0)
                {
                    comment += string.Format("GST_A{0}J{1} ", saveSet.ActionJobID.Value, saveSet.JobId.Value);
                }
                else if (saveSet.ActionJobID != null)
                {
                    comment += string.Format("GST_A{0} ", saveSet.ActionJobID.Value);
                }
                if (saveSet.LineNumber != null && saveSet.LineNumber > 0)
                {
                    comment += string.Format("SGL_{0} ", saveSet.LineNumber.Value);
                }

                // track save set id
                if (!string.IsNullOrWhiteSpace(media))
                {
                    comment += string.Format("SSID_{0} ", media);
                }

                // track the save time for correlation to existing records
                if (!string.IsNullOrWhiteSpace(saveSet.SaveTime))
                {
                    comment += string.Format("ST_{0} ", saveSet.SaveTime);
                }

                // track clone
                if (saveSet.CloneID != null)
                {
                    comment += string.Format("CLONE_{0} ", saveSet.CloneID.Value);
                }

                // Trimming removes the trailing space left by the last token; when no token
                // applied, the comment becomes "unknown".
                comment = comment.Trim();
                if (string.IsNullOrEmpty(comment))
                {
                    comment = "unknown";
                }

                // This replaces the groupStatus/saveSetStatus text set in the initializer, so that
                // text never reaches the returned job.
                job.Comment = comment;
            }

            if (job.ErrorSet != 0 && job.ByteCount == -1)
            {
                job.ByteCount = 0;
            }

            // that's it
            return job;
        }
        # region mediaOps for REST API

        /// <summary>
        /// Records a write operation on the job, keyed by save set id and volume. A record without
        /// a volume is ignored. A second record with the same save set and volume overwrites the
        /// first, because the dictionary indexer is used.
        /// </summary>
        private void AddMediaOperation(BackupJob job, NSRMMInfo mediaInfo)
        {
            if (string.IsNullOrEmpty(mediaInfo.Volume))
            {
                return;
            }
            var key = mediaInfo.SaveSetID + "_" + mediaInfo.Volume;
            var mediaOp = new MediaOperation
            {
                ByteCount = mediaInfo.SizeOnMedia,
                DeviceName = "",
                JobKey = job.Key,
                LibraryName = mediaInfo.Location,
                MediaServerName = NsrRep.ServerName,
                Operation = "W",
                StartDate = mediaInfo.CreateTime != null ? SelrifenUtils.ToSelrifenDate(mediaInfo.CreateTime.Value) : job.GroupDate
            };

            if (mediaInfo.CompleteTime != null)
            {
                // With a CompleteTime, the duration is simply the completion time minus the start.
                mediaOp.Duration = SelrifenUtils.ToSelrifenDate(mediaInfo.CompleteTime.Value) - mediaOp.StartDate;
            }
            else
            {
                // Without one, the duration runs to the group end (GroupDate plus GroupDuration)
                // and is clamped at zero. A group at 1000 with duration 600 and a media start of
                // 1300 gives 300. This needs GroupDate and GroupDuration to have values.
                mediaOp.Duration = Math.Max(0, (job.GroupDate.Value + job.GroupDuration.Value) - mediaOp.StartDate.Value);
            }
            job.MediaOps[key] = mediaOp;
        }
        #endregion


        #endregion
        #region IBackupCollector Members

        private string GetRestApiEndpoint()
        {
            var hostname = string.IsNullOrEmpty(ApiHostname) ? Server : ApiHostname;
            return "https://" + hostname + ":" + ApiWebUIPort + "/nwrestapi/v3/global";
        }

        private void InitializeCaptureUtil()
        {
            string captureFlag;
            // Maps the configured capture mode to the flag string CaptureUtil expects; any mode
            // other than Capture or Playback yields an empty flag.
            switch (ApiCaptureMode)
            {
                case CaptureMode.Capture:
                    captureFlag = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case CaptureMode.Playback:
                    captureFlag = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
                default:
                    captureFlag = "";
                    break;
            }

            CaptureUtil.SetPluginVersion("Networker","26E34708");
            // Captured data goes to the repository working directory, and writes are grouped in
            // transactions. Both REST collectors call this before they are created.
            CaptureUtil.SetCaptureDirectory(Repository.WorkingDir);
            CaptureUtil.SetCaptureFlag(captureFlag);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Collect backup log.
        /// </summary>
        public void CollectBackupLog()
        {
            // The REST path is taken only for the exact text "Rest API". A null version makes the
            // comparison null rather than 0, so null falls through to the legacy path.
            if (NetWorkerVersion?.CompareTo("Rest API")==0)
            {
                InitializeCaptureUtil();
                var worker = new Networker.RestApi.Collectors.RestBackupLogCollector(Repository, new RestApiProperties
                {
                    BaseUrl = GetRestApiEndpoint(),
                    Username = ApiUsername,
                    Password = ApiPassword,
                    CaptureMode = ApiCaptureMode,
                    CaptureName = NetworkerConstants.CollectBackupLogCaptureName,
                    CapturePath = RestApi.Utils.StringUtils.FormatDefault(PlaybackPath, Repository.WorkingDir),
                    PluginVersion = "NetWorker"
                });
                // The REST collector gets the whole StartDate to EndDate window and the configured
                // TimeZone.
                worker.Collect(new Tuple<DateTime, DateTime>(StartDate, EndDate), TimeZone);
            }
            else { 

                // CollectionType is set first because LogStartupInfo and the capture folder names
                // read it.
                CollectionType = PluginCollectionTypes.CollectBackupLog;

                // Parses a comma-separated list and drops empty entries: "a,,b" gives ["a","b"],
                // and a null setting gives an empty list.
                JobGroupsAlternateMultiplier = (JobGroupsForAlternateMultiplier ?? "")
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .ToList() ?? new List<string>();

                // The multipliers are overridden only by positive values; zero or negative
                // settings keep the current ones.
                if (JobQueryDataSizeMultiplier > 0)
                {
                    DataSizeMultiplier = JobQueryDataSizeMultiplier;
                }

                if (JobQueryDataSizeAlternateMultiplier > 0)
                {
                    DataSizeForAlternateMultiplier = JobQueryDataSizeAlternateMultiplier;
                }

                LoadConfiguration(null);
                LogStartupInfo();

                var nsrSituationPath = Path.Combine(Repository.WorkingDir, "NsrSituation.db3");
                this.NsrSituation = new NsrSituation(this, nsrSituationPath, EndDate, true);

                // Equal start and end dates are rejected as well as reversed ones. The future
                // check compares StartDate with UTC now.
                if (StartDate >= EndDate)
                {
                    throw new ArgumentException("Invalid date range, start date is after end date.");
                }

                if (StartDate > DateTime.UtcNow)
                {
                    throw new ArgumentException("Invalid date range, start date is in the future.");
                }

                TimeLogger.LogDuration("NetworkerPlugin.CollectBackupLog", () =>
                {
                    // capture nsr data since stored in memory, 
                    // doing it later would mean just capturing empty memory dbs
                    TimeLogger.LogDuration("create capture data", () => CreateCapture(StartDate, EndDate));

                    // In GST capture mode the run stops after capturing: no jobs or clients are
                    // submitted, and NsrSituation.EndRun is not reached.
                    if (CaptureGSTDatabase)
                    {
                        return;
                    }

                    TimeLogger.LogDuration("get and submit backup jobs", () =>
                    {
                        TimeLogger.LogDuration("calling GetBackupJobs", () =>
                        {
                            var jobs = GetBackupJobs();

                            TimeLogger.LogDuration("calling SubmitBackupJobs", () =>
                            {
                                // RetainPartialTargets is passed through to decide how the
                                // repository treats partial targets.
                                Repository.SubmitBackupJobs(jobs, RetainPartialTargets);
                            });
                        });

                        TimeLogger.LogDuration("setting computed LCD", () =>
                        {
                            // The latest completion date is computed over the same window only
                            // after the jobs are submitted.
                            Repository.SetComputedLatestCompletionDate(StartDate, EndDate, null);
                        });
                    });

                    TimeLogger.LogDuration("submit clients", () =>
                    {
                        var clients = GetClients();
                        Repository.Client.BulkInsert(clients);
                    });
                    // Ends the situation tracking only after jobs and clients have both been
                    // submitted.
                    NsrSituation.EndRun();
                });
             }
        }
        #endregion

        #region IInProgressCollector Members

        /// <summary>
        /// Collects In-Progress backup jobs.
        /// </summary>
        public void CollectInProgressJobs()
        {
            // Unlike the backup log path, there is no REST branch here and no start-after-end
            // check.
            CollectionType = PluginCollectionTypes.CollectInProgressJobs;
            LoadConfiguration(null);
            LogStartupInfo();

            // EndDate is forced to 48 hours past now, so the capture window reaches into the
            // future. This happens after LogStartupInfo, so the logged EndDate is the value from
            // before this change.
            EndDate = DateTime.UtcNow.AddHours(48);

            if (StartDate > DateTime.UtcNow)
            {
                throw new ArgumentException("Invalid date range, start date is in the future.");
            }

            TimeLogger.LogDuration("NetworkerPlugin.CollectInProgressJobs", () =>
            {
                // capture nsr data since stored in memory, doing it later would mean just capturing empty memory dbs
                TimeLogger.LogDuration("create capture data", () => CreateCapture(StartDate, EndDate));

                // The same GST capture shortcut as the backup log skips both job and client
                // submission.
                if (CaptureGSTDatabase)
                {
                    return;
                }


                TimeLogger.LogDuration("submit backup jobs", () =>
                {
                    // In-progress jobs and then clients are submitted, each timed separately.
                    var ips = GetInProgressBackupJobs();
                    Repository.SubmitInProgressBackupJobs(ips);
                });


                TimeLogger.LogDuration("submit clients", () =>
                {
                    var clients = GetClients();
                    Repository.Client.BulkInsert(clients);
                });

            });
        }
        #endregion

        #region IPolicyCollector Members
        /// <summary>
        /// Collect policy.
        /// </summary>
        public void CollectPolicy()
        {
            // The same exact "Rest API" check as CollectBackupLog; a null version takes the legacy
            // branch.
            if (NetWorkerVersion?.CompareTo("Rest API")==0)
            {
                InitializeCaptureUtil();
                // The policy collector takes the server name as its own argument next to the
                // shared REST settings.
                var worker = new Networker.RestApi.Collectors.RestPolicyDataCollector(Repository);
                worker.DoCollect(Server, new RestApiProperties
                {
                    BaseUrl = GetRestApiEndpoint(),
                    Username = ApiUsername,
                    Password = ApiPassword,
                    CaptureMode = ApiCaptureMode,
                    CaptureName = NetworkerConstants.CollectPolicyCaptureName,
                    CapturePath = RestApi.Utils.StringUtils.FormatDefault(PlaybackPath, Repository.WorkingDir),
                    PluginVersion = "NetWorker"
                });

            }
            else {
                // The legacy policy path only sets the collection type, loads configuration and
                // logs startup state before the timed block.
                CollectionType = PluginCollectionTypes.CollectPolicies;
                LoadConfiguration(null);
                LogStartupInfo();

                TimeLogger.LogDuration("NetworkerPlugin.CollectPolicies", () =>
                {
                });

        }
       }
        #endregion
        /// <summary>
        /// Writes a startup banner through a StringBuilder log helper. It uses reflection over the
        /// public properties twice. Properties marked with PluginPropertyAttribute are logged under
        /// their description, with passwords shown as "XXXXXX". Properties marked with
        /// ConfigPropertyAttribute are logged under their property name. A null value prints as
        /// "(null)".
        /// </summary>
        private void LogStartupInfo()
        {
            var dumpInitalization = new StringBuilder("");

            Logger.LogInfo("============================================================================================");
            dumpInitalization.LogDomInfo(null, "NetWorker: Managed plugin build {0}, {1}", "26E34708",
                CollectionType.ToString());
            dumpInitalization.LogDomInfo(null, "   {0}: {1}", "ServerName", Server);

            dumpInitalization.LogDomInfo("Properties:");
            // log all plugin properties
            foreach (var prop in this.GetType().GetProperties())
            {
                var attr = prop.GetCustomAttribute<PluginPropertyAttribute>();

                if (attr == null)
                {
                    continue;
                }

                var value = attr.IsPassword ? "XXXXXX" : prop.GetValue(this);
                var stringvalue = value == null ? "(null)" : value.ToString();
                dumpInitalization.LogDomInfo("Properties:", "   {0}: {1}", attr.Description, stringvalue);
            }

            dumpInitalization.LogDomInfo("Parameters:");
            // The "u" format writes dates in the sortable yyyy-MM-dd HH:mm:ssZ pattern without
            // converting their time zone.
            dumpInitalization.LogDomInfo("Parameters:", "   {0}: {1}", "StartDate", StartDate.ToString("u"));
            dumpInitalization.LogDomInfo("Parameters:", "   {0}: {1}", "EndDate", EndDate.ToString("u"));
            dumpInitalization.LogDomInfo("Parameters:", "   {0}: {1}", "RepositoryDir", Repository.WorkingDir);
            dumpInitalization.LogDomInfo("Parameters:", "   {0}: {1}", "RepositoryConn", Repository.Connection.ConnectionString);

            dumpInitalization.LogDomInfo("Configuration:");

            // log all configuration settings
            foreach (var prop in this.GetType().GetProperties())
            {
                var attr = prop.GetCustomAttribute<ConfigPropertyAttribute>();

                if (attr == null)
                {
                    continue;
                }

                var value = prop.GetValue(this);
                var stringvalue = value == null ? "(null)" : value.ToString();
                dumpInitalization.LogDomInfo("Configuration:", "   {0}: {1}", prop.Name, stringvalue);
            }

            dumpInitalization.LogDomInfo(null);

            // this show help for converting
            if (RequestedNetWorkerVersion.DataSources != DataSources)
            {
                if (DataSources == NsrDataSource.deprecated_Default)
                {
                    TimeLogger.LogDomInfo("Deprecated value for data sources '{0}' converted to valid setting of '{1}'.", DataSources.GetStringValue(), RequestedNetWorkerVersion.DataSources.GetStringValue());
                }
                else
                {
                    TimeLogger.LogDomInfo("WARNING! Deprecated value for data sources '{0}' converted to valid setting of '{1}'.", DataSources.GetStringValue(), RequestedNetWorkerVersion.DataSources.GetStringValue());
                }
            }

        }



        // A utility method to create the repository, and also cleanup captured data, in the case of a "prune" job
        private NsrRepository CreateWorkRepository()
        {
            // Playback without a path fails before any cleanup or repository creation happens.
            if (PlaybackCapture && string.IsNullOrWhiteSpace(PlaybackPath))
                throw new Exception("Playback path must be specified when activating playback capture.");

            // cleanup old captures
            if (!PlaybackCapture && DeleteCapturesAfter != NsrSnapshotRetention.Forever)
            {
                // The retention setting's numeric value is used as a day count, with zero mapped
                // to 7.
                var expDays = (int)DeleteCapturesAfter != 0
                    ? (int)DeleteCapturesAfter
                    : 7; // for zero we pick 7 days

                // note that although the name suggest we're deleting directories, we actually always capture into a database ... currently the db wildcard
                // also cleans the folders out but that will change
                FileUtils.DeleteExpiredCaptures(Repository.WorkingDir, "nsr-*.db3*", expDays);
                // Also removes expired capture folders whose names start with this collection
                // type, matching the folders made for CaptureSourceData below.
                FileUtils.DeleteExpiredFolders(Repository.WorkingDir, CollectionType.GetStringValue() + "_*", expDays);
            }

            var nsrSituationPath = Path.Combine(Repository.WorkingDir, "NsrSituation.db3");
            // A fresh NsrSituation is built here, replacing any instance made earlier in the run.
            this.NsrSituation = new NsrSituation(this, nsrSituationPath, EndDate, true);

            // A .db3 playback path, matched case-insensitively, is opened directly as the work
            // database, and CapturePath becomes that file's folder.
            if (PlaybackCapture && PlaybackPath.EndsWith(".db3", StringComparison.OrdinalIgnoreCase))
            {
                TimeLogger.LogDomInfo("Playing back capture from {0}, ", PlaybackPath);
                // playback from "master database", always ignore capture source data
                PlaybackCaptureType = PlaybackCaptureTypes.WorkDatabase;
                NsrRep = new NsrRepository(this, NsrSituation, PlaybackPath)
                {
                    ServerName = Server,
                    LocalZone = TimeZoneInfo.Local,
                    ServerZone = TimeZone
                };

                CapturePath = Path.GetDirectoryName(PlaybackPath);
            }
            else
            {
                if (PlaybackCapture)
                {
                    // generate a snapshot in place if the actual files are to be captured into a separate "snapshot location"
                    PlaybackCaptureType = PlaybackCaptureTypes.OutputFiles;
                    // A playback path of "default" is replaced with the working directory.
                    if (string.IsNullOrWhiteSpace(PlaybackPath) || PlaybackPath == "default")
                    {
                        PlaybackPath = Repository.WorkingDir;
                        TimeLogger.LogDomInfo("Notice: PlaybackPath set to {0}", PlaybackPath);
                    }
                    CapturePath = PlaybackPath;
                    if (CaptureSourceData)
                    {
                        // Playback and source-data capture cannot both apply, so source capture is
                        // switched off.
                        CaptureSourceData = false;
                        TimeLogger.LogDomInfo("Notice: CaptureSourceData set to false because PlaybackCapture is true.");
                    }
                }
                else if (CaptureSourceData)
                {
                    // if capturing source data (i.e., the entire memory data base), create a new sub directory as the capture path to store those files
                    var capFolder = string.Format("{0}_{1}_{2:yyyyMMdd}_{2:HHmmss}", CollectionType.GetStringValue(), Server, EndDate);
                    // The folder is named from collection type, server and EndDate. If it exists,
                    // _1, _2 and so on are appended until the name is free, and the folder is then
                    // created.
                    var captureFolder = Path.Combine(Repository.WorkingDir, capFolder);
                    var copycounter = 0;
                    CapturePath = captureFolder;
                    while (Directory.Exists(CapturePath))
                    {
                        ++copycounter;
                        CapturePath = string.Format("{0}_{1}", captureFolder, copycounter);
                    }
                    Directory.CreateDirectory(CapturePath);
                }
                else
                {
                    // otherwise, generate a snapshot in place
                    CapturePath = Repository.WorkingDir;
                }

                var copycountertwo = 0;
                // The database file name is stamped with EndDate, and a clash gets a numeric
                // suffix such as nsr-..._1.db3, so earlier captures are never overwritten.
                var filename = Path.Combine(CapturePath, string.Format("nsr-{0:yyyyMMdd-HHmmss}.db3", EndDate));
                while (File.Exists(filename))
                {
                    ++copycountertwo;
                    filename = Path.Combine(CapturePath, string.Format("nsr-{0:yyyyMMdd-HHmmss}_{1}.db3", EndDate, copycountertwo));
                }
                this.NsrRep = new NsrRepository(this, this.NsrSituation, filename)
                {
                    ServerName = Server,
                    LocalZone = TimeZoneInfo.Local,
                    ServerZone = TimeZone
                };
            }

            // Returns the same instance stored in NsrRep, which GenerateJobs and AddMediaOperation
            // read later.
            return this.NsrRep;
        }


        #region Job Enumeration Methods

        /// <summary>
        /// Invokes the given "create job" method for every save set in the given nsr repository.
        /// </summary>
        /// <typeparam name="TResult">The type of job or account instance to return. May be null.</typeparam>
        /// <param name="createJob">Method to create job.</param>
        /// <returns>A sequence of backup jobs or accounts.</returns>
        public IEnumerable<TResult> GenerateJobs<TResult>(
            Func<SaveSetParser, NSRSaveGroup, NSRSaveSet, TResult> createJob)
        {
            // One parser is shared by every callback call. The method is lazy: NsrRep is read only
            // when the sequence is enumerated, so the repository must be built first.
            var parser = new SaveSetParser();
            foreach (var saveGroups in NsrRep.SaveGroups.Values)
            {
                foreach (var group in saveGroups.Values)
                {
                    // When LogMemoryUsage is on, memory is logged once per client, before that
                    // client's save sets are processed.
                    foreach (var client in group.Clients.Values)
                    {
                        if (LogMemoryUsage)
                        {
                            TimeLogger.LogMemoryUsage(
                                "NetworkerPlugin.GetBackupJobs: group {0}, client {1}",
                                group.GroupName,
                                client.Name);
                        }

                        foreach (var nameMap in client.SaveSets.Values)
                        {
                            foreach (var saveSet in nameMap.Values)
                            {
                                // A null result from the callback skips that save set, so callers
                                // can filter by returning null.
                                var job = createJob(parser, group, saveSet);
                                if (job == null)
                                {
                                    continue;
                                }

                                yield return job;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Lazily yields jobs built from NsrRep's job query output items, skipping any item for
        /// which CreateBackupJobFromJobQueryItem returns null.
        /// </summary>
        public IEnumerable<BackupJob> GenerateJobsFromJobQueryItem()
        {
            foreach (var item in NsrRep.JobQueryOutputItems)
            {
                var job = CreateBackupJobFromJobQueryItem(item);
                if (job == null)
                {
                    continue;
                }
                yield return job;
            }
        }

        #endregion
    }
}
