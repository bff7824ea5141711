/*
 * Turns Backup Exec job XML into classified backup events and assembles job records from data sets
 * fetched from the Backup Exec database. Text from job log elements goes through AddJobMessage,
 * then GetError, then AddBackupEvent. GetError first refines tape alert codes and then falls back
 * to regex matching against errorTab. VM instance UUIDs are read from the newest matching config
 * XML in the log share. The data-fetching methods run through ExecuteJobCapturedMethod under named
 * tags. DumpInProgressJobs must run before UpdateInProgressJobCache, because it sets the shared
 * jobCache field.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;
using DbLinq.Data.Linq;
using DbLinq.Util;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml;
using System.IO;
using System.Data.SQLite;

namespace BackupExec
{
    public partial class BackupExecPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaActivityCollector,
        IMediaInventoryCollector, IPolicyCollector
    {
        /// <summary>
        /// For backup levels this takes the set element whose set_resource_name equals
        /// resourceName. It also takes its preceding siblings back to the nearest NewLine element.
        /// For restore levels it takes only the restore element. Every descendant element of each
        /// node taken becomes a message.
        /// </summary>
        private void AddJobMessages(BackupJob j, XElement jobXml, string resourceName)
        {
            XElement restoreLocation;
            XElement curNode;
            if (j.LevelCode != RestoreLevel.LevelCode && j.LevelCode != RestoreArchiveLevel.LevelCode)
            {
                // Get the job message for the matched resource and all messages underneath it
                restoreLocation =
                        jobXml.XPathSelectElement(string.Format("//set[set_resource_name='{0}']", resourceName));
                curNode = restoreLocation;
                // Walks backwards through preceding siblings; if no NewLine sibling exists, the
                // walk runs past the first sibling and curNode ends up null.
                while (curNode != null && curNode.Name != XName.Get("NewLine"))
                {
                    curNode = (XElement)curNode.PreviousNode;
                }

                // With no NewLine before the set, only the set element itself is processed.
                if (curNode == null)
                {
                    curNode = (restoreLocation);
                }
            }
            else
            {
                // Restore jobs only take the messages of the restore element
                restoreLocation = jobXml.XPathSelectElement("//restore");
                curNode = restoreLocation;
            }

            // When no start node was found, the flag is already true and the loop never runs, so
            // no messages are added.
            bool continueProcessing = (curNode == null);
            while (!continueProcessing)
            {
                // The flag is set before the node is processed, so the matched element is still
                // output before the loop ends. For siblings NewLine, A, set, the loop outputs
                // NewLine, A and set, then stops.
                if ((curNode == restoreLocation))
                {
                    continueProcessing = true;
                }

                // Output
                foreach (XElement restoreEle in curNode.XPathSelectElements(".//*"))
                {
                    AddJobMessage(j, restoreEle);
                }

                // Moves forward one sibling at a time until restoreLocation has been processed.
                curNode = (XElement)curNode.NextNode;
            }
        }

        /// <summary>
        /// Some error messages are quoted in different tags, so try to add job messages from all.
        /// </summary>
        private void AddJobMessage(BackupJob j, XElement curElement)
        {
            // Only direct text children count; a child element's own text is picked up when the
            // caller passes that element in. The lower-cased tag name is matched against
            // errorTags, and the first entry wins, giving the error hint (null when there is no
            // match).
            foreach (XNode node in curElement.Nodes())
            {
                if (node.NodeType == XmlNodeType.Text)
                {
                    String jobMessage = node.ToString();
                    ErrorTab tabError = null;
                    String sTagName = curElement.Name.LocalName.ToLowerInvariant();
                    foreach (ErrorTab err in errorTags)
                    {
                        if (err.ErrorText == sTagName)
                        {
                            tabError = err;
                            break;
                        }
                    }
                    AddJobMessage(j, jobMessage, tabError);
                }
            }
        }

        // Media alert messages for tape backup jobs
        /// <summary>
        /// Process TapeAlert message
        /// </summary>
        private ErrorTab ProcessTapeAlertMessage(string message, ErrorTab errorData)
        {
            // Only BEX_E804 messages with text are refined; any other input is returned unchanged.
            // Matching is on the lower-cased prefix, so case in the log does not matter.
            if (errorData != null && errorData.ErrorCode == "BEX_E804" && !string.IsNullOrEmpty(message))
            {
                //"critical - media: critical error is reported by the storage device that requires a change of media"
                //"warning - read warning: excessive number of errors were detected in read operations during the previous 52 hours of tape motion"
                message = message.ToLower();
                if (message.StartsWith("information - "))
                {
                    return new ErrorTab("BEX_N801", string.Empty, ErrorSet.BACKUP_NOT_AN_ERROR);
                }
                else if (message.StartsWith("critical - "))
                {
                    return new ErrorTab("BEX_E803", string.Empty, ErrorSet.BACKUP_MEDIA_IO_ERROR);
                }
                else if (message.StartsWith("warning - "))
                {
                    // The first tapeAlertWarnings entry whose lower-cased ErrorText is a prefix of
                    // the message wins, so the list order decides ties.
                    foreach (ErrorTab err in tapeAlertWarnings)
                    {
                        if (message.StartsWith(err.ErrorText.ToLower()))
                        {
                            return err;
                        }
                    }

                    // Default type if can't find more specific
                    return new ErrorTab("BEX_E802", string.Empty, ErrorSet.BACKUP_MEDIA_IO_ERROR);
                }
            }

            // This also covers a BEX_E804 message whose prefix is none of the three, which keeps
            // the original code.
            return errorData;
        }

        /// <summary>
        /// A null error, BEX_E500 or BEX_E552 counts as unknown, so GetError goes on to match the
        /// message text instead.
        /// </summary>
        private bool IsUnknownError(ErrorTab errorData)
        {
            if (errorData == null
                || errorData.ErrorCode == "BEX_E500"
                || errorData.ErrorCode == "BEX_E552")
            {
                // Unknown error
                return true;
            }

            return false;
        }

        private ErrorTab FindPredefinedError(string message)
        {
            if (string.IsNullOrEmpty(message))
                return null;

            // Each ErrorText is used as a case-insensitive regex pattern, not literal text, and
            // the first match in errorTab order is returned.
            foreach (ErrorTab err in errorTab)
            {
                if (err.ErrorText != null && Regex.IsMatch(message, err.ErrorText, RegexOptions.IgnoreCase))
                {
                    return err;
                }
            }

            // one of [n] qulaified files was different

            Match m = new Regex(@"([0-9]+) files? (were|was) different", RegexOptions.IgnoreCase).Match(message);
            // As a fallback, "3 files were different" gives nCount 3 and BEX_E403, while "0 files
            // were different" gives BEX_N000. A digit run too long for int fails TryParse and
            // falls through to null.
            if (m.Success)
            {
                int nCount = 0;
                if (m.Groups.Count > 1 && int.TryParse(m.Groups[1].Value, out nCount))
                {
                    if (nCount > 0)
                        return new ErrorTab("BEX_E403", string.Empty, ErrorSet.BACKUP_FILE_IO_ERROR);
                    else
                        return new ErrorTab("BEX_N000", string.Empty, ErrorSet.BACKUP_NOT_AN_ERROR);
                }
            }

            return null;
        }

        /// <summary>
        /// Find much more specific error type based on the message
        /// </summary>
        private ErrorTab GetError(string message, ErrorTab errorData = null)
        {
            // Tape alert refinement runs first, so a refined code such as BEX_E803 is not replaced
            // by pattern matching.
            errorData = ProcessTapeAlertMessage(message, errorData);

            if (IsUnknownError(errorData))
            {
                // If no pattern matches, the result is null even when the input was BEX_E500, so
                // the event ends up with no error code.
                errorData = FindPredefinedError(message);
            }

            return errorData;
        }

        private void AddJobMessage(BackupJob j, string message, ErrorTab errorData = null)
        {
            AddBackupEvent(j, message, GetError(message, errorData));
        }

        private void AddBackupEvent(BackupJob j, string message, ErrorTab errorData)
        {
            BackupEvent be = new BackupEvent();
            be.MessageText = message;
            // The event date is the job end, start plus duration, and is null when either value is
            // missing.
            be.EventDate = (j.StartDate == null || j.JobDuration == null) ? (long?)null : j.StartDate + j.JobDuration;
            be.ErrorCount = 0;
            be.ProprietaryErrorCode = "";
            be.ErrorSet = 0;
            if (errorData != null)
            {
                be.ErrorSet = errorData.ErrorSet;
                // Only a nonzero error set counts as an error. A code like BEX_N801 with a zero
                // set is still recorded as ProprietaryErrorCode but keeps ErrorCount 0.
                if (be.ErrorSet != 0)
                {
                    be.ErrorCount = 1;
                }
                be.ProprietaryErrorCode = errorData.ErrorCode;
            }

            j.BackupEvent.Add(be);
        }

        private string getVmInstanceUUIDFromVmMachineNameWithCapture(string VmMachineName)
        {
            // The lookup result is stored or replayed under the VmInstanceUUIDTag capture tag.
            return ExecuteJobCapturedMethod(() => getVmInstanceUUIDFromVmMachineName(VmMachineName), "VmInstanceUUIDTag");
        }

        private string getVmInstanceUUIDFromVmMachineName(string VmMachineName)
        {
            FileInfo configFile = getConfigFileFromClientName(VmMachineName);
            if (configFile == null)
            {
                // An empty string, not null, means that no config file was found for the machine.
                return "";
            }
            return getVmInstanceUuidFromConfigFile(configFile);
        }

        private FileInfo getConfigFileFromClientName(string clientName)
        {
            string logShare = LogShare;
            // Each ? in the search pattern matches one character, so only file names whose suffix
            // has exactly the 2-2-4-2-2 shape are found.
            string configFileName = "config-b-" + clientName + "-??-??-????-??-??.xml";
            var dir = new DirectoryInfo(logShare);
            // Sorted newest first by LastWriteTime, so the most recently written config for the
            // client is used.
            var files = dir.EnumerateFiles(configFileName)
                .OrderByDescending(f => f.LastWriteTime)
                .ToList();
            if (files.Count == 0)
            {
                return null;
            }

            return files[0];
        }

        private string getVmInstanceUuidFromConfigFile(FileInfo configFile)
        {
            XElement doc = XElement.Load(configFile.FullName);
            XNamespace vim = "urn:vim25";
            // Looks only at direct children of the root for instanceUuid in the urn:vim25
            // namespace, not at deeper descendants.
            XElement firstNode = doc.Element(vim +"instanceUuid");
                        
            if (firstNode == null)
            {
                Logger.LogInfo("Config file {0} doesn't include the expected node ns2:instanceUuid ", configFile.FullName); 
                return "";
            }
                        
            // Returns the element's first child node as a string, which for a plain text value is
            // the UUID text.
            return firstNode.FirstNode.ToString();
        }

        #region Plugin Implementation

        /// <remarks>SQL Server as backup data source</remarks>
        public string BexInstance
        {
            get
            {
                // The getter writes Server into SQLServerName when the name is empty or "default",
                // and that change persists after the call.
                if (String.IsNullOrEmpty(SQLServerName) || SQLServerName.ToLowerInvariant() == "default")
                {
                    SQLServerName = Server;
                }
                if (String.IsNullOrEmpty(SQLInstance))
                {
                    return SQLServerName;
                }
                else if (SQLInstance.StartsWith(","))
                {
                    // If SQLInstance begins with a comma, assume it's a port number so connection string needs to be server,1433 instead of server\1433
                    return SQLServerName + SQLInstance;
                }
                else
                {
                    // For example, server db1 with instance BKUPEXEC gives db1\BKUPEXEC, and
                    // instance ",1433" gives db1,1433.
                    return SQLServerName + "\\" + SQLInstance;
                }
            }
        }

        #endregion

        /// <summary>
        ///     Retrieve Data from Backup Exec.
        /// </summary>
        /// <param name="jobMediaOperations">Media used during a backup.</param>
        /// <returns>Collection of Backups.</returns>
        private IEnumerable<BexJob> GetBackupData(out IEnumerable<JobMediaOperations> jobMediaOperations)
            {
            // In-progress ids are fetched first because the job history detail dump takes them as
            // input.
            List<string> inProgressJobIds = DumpInProgressJobsWithCapture();

            IEnumerable<JobHistoryDetail> backupData = DumpJobHistoryDetailsWithCapture(inProgressJobIds);
            var jobHistorySummaries       = DumpJobHistorySummaryWithCapture();
            var resourceContainers        = DumpResourceContainersWithCapture();
            var resources                 = DumpResourcesWithCapture();
            jobMediaOperations            = DumpMediaOperationsWithCapture();
            var logs                      = DumpJobLogsWithCapture(jobHistorySummaries);
            var policies                  = DumpJobPoliciesWithCapture();
            var mediaTypes                = DumpJobMediaTypesWithCapture();

            // Drops type 200 and 300 jobs only when they have error 0, resource type 0, status 19
            // or 3 and zero bytes; every other detail is kept. ToList materializes the filtered
            // set, since the query below enumerates it twice.
            backupData = backupData
                .Where(jh => (jh.JobType != 200 && jh.JobType != 300)
                        || !(jh.ErrorCode.GetValueOrDefault() == 0 && jh.ResourceTypeID == 0 &&
                            (jh.JobStatus == 19 || jh.JobStatus == 3) && jh.DataSizeBytes == 0))
                .ToList();

            // Containers, details, media types and policies are inner joins, so a summary missing
            // any of them is dropped. Resource and log are left joins and may be null. The query
            // is deferred and runs when the caller enumerates it.
            return
                from summary in jobHistorySummaries
                join container in resourceContainers on summary.ResourceContainerID equals container.ResourceContainerID
                join detail in backupData on summary.JobHistoryID equals detail.JobHistoryID
                join detailMaxJobHistoryDetailId in (
                    from d in backupData
                    group d by
                    new
                    {
                        // Details that share start time, history id, resource and size collapse
                        // into one: only the highest detail id in the group joins.
                        d.StartTime,
                        d.JobHistoryID,
                        d.ResourceID,
                        d.DataSizeBytes
                    } into m
                    select new
                    {
                        MaxJobHistoryDetailID = m.Max(d => d.JobHistoryDetailID)
                    }) on detail.JobHistoryDetailID equals detailMaxJobHistoryDetailId.MaxJobHistoryDetailID
                join r in resources on detail.ResourceID equals r.ResourceID into detailResourceJoin
                from resource in detailResourceJoin.DefaultIfEmpty()
                join l in logs on summary.JobLogFileName equals l.JobLogFileName into summaryJobLogJoin
                from log in summaryJobLogJoin.DefaultIfEmpty()
                join mt in mediaTypes on summary.JobHistoryID equals mt.JobHistoryID
                join jp in policies on summary.JobHistoryID equals jp.JobHistoryID
            where detail.JobStatus != 35
            select new BexJob
                {
                    summary = summary,
                    detail = detail,
                    resource = resource,
                    log = log,
                    container = container,
                    policy = jp,
                    mediaType = mt,
                };
        }

        /// <summary>
        /// These methods exist because each BackupExecPlugin (basically one per BackupExec Domain) 
        /// has its own InProgressJobCache being one file per domain using the shared CapturePath
        /// </summary>
        private List<string> DumpInProgressJobsWithCapture()
        {
            // Returns the in-progress ids under the InProgressJobsTag capture tag.
            // UpdateInProgressJobCache checks that same tag for playback.
            return ExecuteJobCapturedMethod(DumpInProgressJobs, "InProgressJobsTag");
        }

        /// <summary>
        /// Cached InProgressJobs per BackupExec Server (aka BackupExec "Domain") via this.  
        /// The "title" of the BackupExec Server (aka BackupExec "Domain") determines the Capture DIR
        /// </summary>
        private List<string> DumpInProgressJobs()
        {
            Logger.LogDomInfo("BackupExec: Getting id from job previously marked as in progress ...");
            const int JobCacheLife = 1; // One day
            // Sets the jobCache field, which UpdateInProgressJobCache relies on, so this must run
            // first.
            jobCache = InProgressJobCache.GetInstance(CapturePathActual, "BackupExec", JobCacheLife, Server, "26E34708");
            
            return jobCache.GetInProgressJobs();
        }

        /// <summary>
        /// Stores the given in progress job ids as the new in progress job cache.
        /// 
        /// But does not allow a new cache to override any information during playback because otherwise information
        /// will be lost.
        /// </summary>
        /// <param name="inProgressJobs">Ids of the jobs still in progress.</param>
        /// <returns>True if the cache was updated.</returns>
        private bool UpdateInProgressJobCache(List<string> inProgressJobs)
        {
            // A null list is treated as empty, which stores an empty cache rather than skipping
            // the update.
            if (inProgressJobs == null)
            {
                inProgressJobs = new List<string>();
            }
            // While the InProgressJobsTag data is being played back, the stored cache is left as
            // it is and the method returns false.
            bool PlayingBack= GetCaptureUtil("JobsCapture").PlayingBack("InProgressJobsTag");
            if (!PlayingBack)
            {
                // Add all our ids to the file
                jobCache.UpdateInProgressJobCache(inProgressJobs);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the job history details through the job capture.
        /// </summary>
        private IEnumerable<JobHistoryDetail> DumpJobHistoryDetailsWithCapture(List<string> inProgressJobIds)
        {
            // ToArray materializes the details before they reach the capture method, so a fixed
            // array is captured rather than a lazy sequence.
            return ExecuteJobCapturedMethod(() => DumpJobHistoryDetails(inProgressJobIds).ToArray(), "JobHistoryDetailsTag");
        }

        /// <summary>
        /// So you can combine them into a comma seperated string for a SQL query
        /// </summary>
        private string ConcatenateJobIds(List<string> jobIds)
        {
            string handledJobIds = string.Empty;

            // A null or empty list gives an empty string.
            if (jobIds != null && jobIds.Count > 0)
            {
                List<string> tempList = new List<string>();

                foreach (string id in jobIds)
                {
                    if (!string.IsNullOrWhiteSpace(id))
                    {
                        // Blank ids are skipped, and each quote inside an id is doubled. For
                        // example, ["12", "a'b", " "] becomes "'12', 'a''b'".
                        tempList.Add(string.Format("'{0}'", id.ToString().Replace("'", "''")));
                    }
                }

                handledJobIds = string.Join(", ", tempList);
            }

            return handledJobIds;
        }
    }
}
