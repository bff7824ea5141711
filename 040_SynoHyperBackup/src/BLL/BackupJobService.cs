/*
 * Turns backup tasks read through IApiRepository into BackupJob records and a deduplicated client
 * list. CollectBackupJobs must run first. It loads the server name and version, walks every task,
 * and sends LUN tasks to ParseLUNJob and all others to ParseJob. Both parsers add into the shared
 * _backupJobs and, through AddClient, into _clients. GetServerVersion, GetClients and
 * GetLatestCompletionDate then read the state that collection left behind. Nothing here clears the
 * two dictionaries, so one instance returns the jobs and clients gathered across all of its runs.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;

using SynoHyperBackup.Dto;
using SynoHyperBackup.Helpers;
using SynoHyperBackup.IoC.Repositories;
using SynoHyperBackup.IoC.Services;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace SynoHyperBackup.BLL
{
    public class BackupJobService : IBackupJobService
    {
        private readonly IApiRepository _apiRepository;

        private string _serverVersion;
        /// <summary>
        /// serverName supplies the hostname used as the client for entire-system jobs and
        /// application targets, so it must be loaded before any parsing.
        /// </summary>
        private DSMServerName serverName = new DSMServerName();
        private DSMVersionInfo serverVersion = new DSMVersionInfo();

        /// <summary>
        /// Holds the latest LastBkpEndTime seen across tasks and stays at DateTime.MinValue until a
        /// task with a parsable end time is processed.
        /// </summary>
        private DateTime _latestCompletionDate;
        /// <summary>
        /// Keyed by generated GUID strings; its values are exactly what CollectBackupJobs returns.
        /// </summary>
        private readonly Dictionary<string, BackupJob> _backupJobs = new Dictionary<string, BackupJob>();
        private List<TaskInfo> TaskList = new List<TaskInfo>();
        /// <summary>
        /// Keyed by lower-cased client name and filled only through AddClient.
        /// </summary>
        private Dictionary<string, Client> _clients = new Dictionary<string, Client>();

        public BackupJobService(IApiRepository repository)
        {
            _apiRepository = repository;
        }

        public async Task<List<BackupJob>> CollectBackupJobs(Selrifen.Capture.Capture capture, DateTime startDate, DateTime endDate)
        {
            serverName = await _apiRepository.GetServerName();
            serverVersion = await _apiRepository.GetVersion();

            // A null version response leaves _serverVersion null, and GetServerVersion then
            // returns an empty string.
            _serverVersion = serverVersion?.VersionString;

            TaskList = await _apiRepository.GetTasks();

            string taskFailed = string.Empty;

            if (TaskList != null)
            {
                foreach (TaskInfo task in TaskList)
                {
                    try
                    {
                        // Read from the list entry rather than the status response, and applied
                        // after parsing, so the completion date advances even when the task is
                        // skipped as still running.
                        DateTime? lastBkpEndTime = Utility.StringToDateTime(task.LastBkpEndTime);

                        // LUN tasks use a separate by-name lookup; every other task needs both its
                        // status and its full definition, each fetched by id.
                        if (task.DataType != "lun")
                        {
                            var tastStatus = await _apiRepository.GetTaskStatusById(task.TaskId.ToString());
                            var taskInfo = await _apiRepository.GetTaskById(task.TaskId.ToString());

                            //the job is still on going we ignore it for now
                            //it will be collected in a later run
                            if (tastStatus != null && taskInfo != null && tastStatus.LastBkpResult != "backingup")
                            {
                                ParseJob(task, taskInfo, tastStatus);
                            }
                        }
                        else
                        {
                            //LUN
                            var tast = await _apiRepository.GetLUNTaskByName(task.Name);
                            //the job is still on going we ignore it for now
                            //it will be collected in a later run
                            if (tast != null && tast.LastBackupResult != "backingup")
                            {
                                ParseLUNJob(tast);
                            }
                        }

                        // A null end time makes this comparison false, so unparsable dates never
                        // move the maximum.
                        if (lastBkpEndTime > _latestCompletionDate) _latestCompletionDate = lastBkpEndTime.Value;
                    }
                    catch (Exception ex)
                    {
                        // A failure in one task is logged and the loop continues; the task name is
                        // queued for one summary warning.
                        taskFailed += task.Name + ", ";
                        Logger.LogInfo($"{DateTime.UtcNow:o}:Failed collecting task '{task.Name}'. {ex.Message}{Environment.NewLine}");
                    }
                }
            }

            // For failed tasks A and B the text is "A, B, " and the warning shows "A, B".
            if (taskFailed.Length > 0) //remove the last comma and space 
                Logger.LogDomWarn("Error collecting the following tasks: " + taskFailed.Substring(0, taskFailed.Length - 2));

            return _backupJobs.Values.ToList();
        }

        public string GetServerVersion()
        {
            string serverVersion = string.Empty;

            if (!string.IsNullOrEmpty(_serverVersion))
            {
                // Only the first match counts; a string without the "DSM x.y.z-n" pattern yields
                // an empty result.
                var match = Regex.Match(_serverVersion, @"DSM (\d+\.\d+\.\d+-\d+)");
                if (match.Success)
                    serverVersion = match.Groups[1].Value; // "7.2.2-72806"
            }
            return serverVersion;
        }

        public string GetServerPlatform() => "DiskStation Manager";
        public List<Client> GetClients() => _clients.Values.ToList();
        public DateTime GetLatestCompletionDate() => _latestCompletionDate;

        #region Private Functions

        /// <summary>
        /// Builds one job template from the last status. It then either files that template under
        /// the server hostname, for entire-system backups, or fans it out into one job per source
        /// target.
        /// </summary>
        private void ParseJob(TaskInfo task, TaskInfo taskDetail, BackupInfo lastTaskStatus)
        {
            Logger.LogInfo($"{DateTime.UtcNow:o}: Parse jobs for task {task.Name} {Environment.NewLine}");

            DateTime? startTime = Utility.StringToDateTime(lastTaskStatus.LastBkpTime);
            DateTime? endTime = Utility.StringToDateTime(lastTaskStatus.LastBkpEndTime);
            long? startDate = startTime.HasValue ? SelrifenUtils.ToSelrifenDate(startTime.Value) : (long?)null;
            // Both ends become Selrifen dates, so JobDuration is their difference (start 1000 and
            // end 1600 give 600) and is null when either time fails to parse.
            long? endDate = endTime.HasValue ? SelrifenUtils.ToSelrifenDate(endTime.Value) : (long?)null;

            BackupJob job = new BackupJob() //create the job mandatory with no source vale
            {
                Key = Guid.NewGuid().ToString(),
                StartDate = startDate,
                QueuedDate = startDate,
                JobDuration = endDate - startDate,

                //---- No available value
                BytesBackedUp = -1,
                ByteCount = -1,
                BytesProtected = -1,
                BytesCompressed = -1,
                BytesPostDedup = -1,
                FileCount = -1
            };

            job.Description = $"Task:[{task.TaskId}|{task.Name}][{lastTaskStatus.LastBkpTime}]";
            job.GroupDate = job.StartDate;
            job.GroupDuration = job.JobDuration;
            job.GroupName = task.Name;
            job.GroupSession = string.Empty;
            job.ScheduleName = Utility.FormatSchedule(lastTaskStatus.Schedule);
            job.PolicyName = job.ScheduleName;

            //level
            var backupType = Utility.GetBackupType(task.DataType);
            var level = Utility.GetLevel(backupType);
            job.LevelCode = level.LevelCode;
            job.LevelName = level.LevelName;
            job.CanonicalLevel = level.CanonicalName;

            //type
            job.CanonicalType = task.TargetType?.Replace('_', ' ').ToUpperInvariant();
            // Underscores become spaces and the text is upper-cased, so "a_b" becomes "A B"; a
            // null source value stays null.
            job.ProprietaryType = task.TransferType?.Replace('_', ' ').ToUpperInvariant();

            //client
            if (backupType == SynoBackupType.Entired_DMS)
            {
                // When no hostname was loaded, "/" stands in as the client name.
                job.ClientName = serverName?.Hostname ?? "/";
                job.TargetName = backupType.GetDescription<SynoBackupType>();
                AddClient(job.ClientName, "NAS", "NAS");
            }
            else
            {
                // Keys become target names and values become client names; see
                // CollectClientAndTarget for how each pair is formed.
                Dictionary<string, string> result = GetListTargetsAndClients(taskDetail?.Source);

                int i = 1;
                foreach (var item in result)
                {
                    // Every entry starts from Utility.CloneObject(job). The first keeps the
                    // template key and later ones get fresh GUIDs, so their keys do not clash.
                    var jobF = Utility.CloneObject(job);
                    if (i != 1) jobF.Key = Guid.NewGuid().ToString();

                    jobF.ClientName = item.Value;
                    jobF.TargetName = item.Key;

                    //status
                    EventMessageHelper.AddMessageLogs(jobF, lastTaskStatus.LastBkpResult ?? string.Empty,
                        lastTaskStatus.LastBkpErrorCode, lastTaskStatus.LastBkpError);

                    Utility.AddJobExtension(jobF, "Backup Type", backupType.GetDescription<SynoBackupType>());

                    // A clone without a client name is not stored.
                    if (!_backupJobs.ContainsKey(jobF.Key) && !string.IsNullOrEmpty(jobF.ClientName)) _backupJobs.Add(jobF.Key, jobF);
                    i += 1;
                }

            }

            // In the entire-system branch this stores the single job. In the other branch, once
            // the fan-out has stored a clone, that first clone already holds this key, so the
            // template is skipped.
            if (!_backupJobs.ContainsKey(job.Key) && !string.IsNullOrEmpty(job.ClientName))
            {
                //status
                EventMessageHelper.AddMessageLogs(job, lastTaskStatus.LastBkpResult ?? string.Empty,
                    lastTaskStatus.LastBkpErrorCode, lastTaskStatus.LastBkpError);

                Utility.AddJobExtension(job, "Backup Type", backupType.GetDescription<SynoBackupType>());

                _backupJobs.Add(job.Key, job);
            }
        }

        /// <summary>
        /// Uses the same template as ParseJob, but a LUN task always yields exactly one job. The
        /// LUN data name serves as both the client (lower-cased) and the target.
        /// </summary>
        private void ParseLUNJob(LUNTaskInfo task)
        {
            Logger.LogInfo($"{DateTime.UtcNow:o}: Parse lun job for task {task.TaskName} {Environment.NewLine}");

            DateTime? startTime = Utility.StringToDateTime(task.LastBackupTime);
            DateTime? endTime = Utility.StringToDateTime(task.LastBackupEndTime);
            long? startDate = startTime.HasValue ? SelrifenUtils.ToSelrifenDate(startTime.Value) : (long?)null;
            long? endDate = endTime.HasValue ? SelrifenUtils.ToSelrifenDate(endTime.Value) : (long?)null;

            BackupJob job = new BackupJob() //create the job mandatory with no soruce vale
            {
                Key = Guid.NewGuid().ToString(),
                StartDate = startDate,
                QueuedDate = startDate,
                JobDuration = endDate - startDate,

                //---- No available value
                BytesBackedUp = -1,
                ByteCount = -1,
                BytesProtected = -1,
                BytesCompressed = -1,
                BytesPostDedup = -1,
                FileCount = -1
            };

            job.Description = $"Task:[{task.TaskName}][{task.LastBackupTime}]";
            job.GroupDate = job.StartDate;
            job.GroupDuration = job.JobDuration;
            job.GroupName = task.TaskName;
            job.GroupSession = string.Empty;
            job.ScheduleName = Utility.FormatSchedule(task.Schedule);
            job.PolicyName = job.ScheduleName;

            //level
            var backupType = Utility.GetBackupType(task.DataType);
            var level = Utility.GetLevel(backupType);
            job.LevelCode = level.LevelCode;
            job.LevelName = level.LevelName;
            job.CanonicalLevel = level.CanonicalName;

            //type
            job.CanonicalType = task.Type == "loclunbkp" ?
                SynoLUNMediaType.LocalLUN.GetStringValue<SynoLUNMediaType>() : SynoLUNMediaType.RemoteNas.GetStringValue<SynoLUNMediaType>();

            // CanonicalType above is the local media text only for type "loclunbkp", and any other
            // type maps to the remote NAS text; ProprietaryType keeps the raw type upper-cased.
            job.ProprietaryType = task.Type.ToUpperInvariant();

            //client
            job.ClientName = task.BackupDataName.ToLower();
            // The client name is lower-cased to match the key AddClient uses, while the target
            // keeps its original case.
            job.TargetName = task.BackupDataName;
            AddClient(job.ClientName, "LUN", "LUN");

            //status
            EventMessageHelper.AddMessageLogs(job, task.LastBackupResult ?? string.Empty,
                task.LastBkpErrorCode, task.LastBkpError);

            Utility.AddJobExtension(job, "Backup Type", backupType.GetDescription<SynoBackupType>());

            // Unlike ParseJob, no key or client-name check precedes this add.
            _backupJobs.Add(job.Key, job);
        }

        /// <summary>
        /// Sources are read in order: files, folders, then applications. Because duplicate keys are
        /// skipped, the first source to yield a given target name wins.
        /// </summary>
        private Dictionary<string, string> GetListTargetsAndClients(SourceInfo source)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            if (source != null)
            {
                foreach (FileItem item in source?.FileList) CollectClientAndTarget(result, item);
                foreach (FileItem item in source?.FolderList) CollectClientAndTarget(result, item);
                foreach (string item in source?.AppNameList) CollectClientAndTarget(result, item);
            }

            return result;
        }

        private void CollectClientAndTarget(Dictionary<string, string> result, FileItem item)
        {
            // FullPath is preferred, and FolderPath covers entries that lack it.
            string targetName = item.FullPath ?? item.FolderPath;

            // The return value becomes the job's client and the out value becomes its target. An
            // empty return drops the item entirely, including client registration.
            string key = Utility.GetClientName(targetName, out string clientName);

            if (!string.IsNullOrEmpty(key))
            {
                // If two paths produce the same out name, only the first pairing is kept.
                if (!result.ContainsKey(clientName))
                {
                    result.Add(clientName, key);
                }

                AddClient(key, "File Folder", "File Folder");
            }
        }

        private void CollectClientAndTarget(Dictionary<string, string> result, string appName)
        {
            // Every application target is paired with the server hostname as its client, or with
            // "/" when no hostname was loaded.
            string key = serverName?.Hostname ?? "/";

            if (!result.ContainsKey(appName))
            {
                result.Add(appName, key);
            }

            AddClient(key, "NAS", "NAS");
        }

        /// <summary>
        /// Registers each client once per lower-cased name, so "NAS01" and "nas01" merge and the
        /// types from the first call stay; null or empty names are ignored.
        /// </summary>
        private void AddClient(string client, string propClientType, string canonicalClientType)
        {
            if (!string.IsNullOrEmpty(client))
            {
                client = client.ToLower();

                if (!_clients.ContainsKey(client))
                {
                    var clientInst = new Client()
                    {
                        ClientName = client,
                        ProprietaryClientType = propClientType,
                        CanonicalClientType = canonicalClientType,
                        ClientOs = "DiskStation Manager"
                    };

                    _clients.Add(client, clientInst);
                }
            }
        }

        #endregion
    }
}
