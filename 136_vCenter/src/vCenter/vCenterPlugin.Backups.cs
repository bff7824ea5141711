/*
 * Collects vCenter snapshot tasks as backup jobs, and VMs as CMDB clients. CollectBackupLog logs
 * in and reads the managers, data centers and completed tasks; each of these can be written to or
 * replayed from the capture file. It then bulk-inserts VMs, snapshots and files from the mined
 * data centers and runs SQL over the tables just filled to build one BackupJob per snapshot task.
 * While those jobs are enumerated, a Client is registered per VM instance UUID through the VM key
 * index, so clients are inserted only after the jobs are submitted. CollectPolicy mines data
 * centers with hosts and VMs only and turns each VM into a CmdbClient keyed by lower-case instance
 * UUID.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using DbLinq.Vendor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using vCenterService;

namespace vCenter
{
    public partial class vCenterPlugin : ITestConnection, IPolicyCollector, IBackupCollector
    {
        // #778017: Deprecated. Wasn't working as intended and we decided not to make enhancements
        private static bool _PULL_DEPRECATED_VEVENTS = false;

        #region public methods

        /// <summary>
        /// Collects snapshot task information from vCenter and loads it into the repository.
        /// </summary>
        public void CollectBackupLog()
        {
            // Logs in unless playing back and prepares the capture util with grouped writes. Every
            // vCenter call below depends on that session.
            Initialize();

            try
            {
                Logger.LogDomInfo("vCenter: Collecting backup data for {0}...", Server);

                // The capture file is disposed at the end of this block. Only managers, data
                // centers, tasks and events go through tag-based capture and playback; everything
                // after works from the DataCenters array already in memory.
                using (var captureFile = GetDistinctCapture())
                {
                    Logger.LogInfo("vCenter: Getting VManagers...");
                    var vm = GetVManagersWithCapture("vManagersTag");
                    if (vm != null) Repository.VManager.BulkInsert(vm);

                    Logger.LogInfo("vCenter: Mining Data Centers...");
                    // Stored in the field so that BuildVmKeyToVMMachineIndex, which takes no
                    // arguments, sees the same data centers as the inserts below.
                    DataCenters = MineDataCentersWithCapture("DataCentersTag").ToArray();
                    if (DataCenters != null) Repository.VDataCenter.BulkInsert(DataCenters);

                    Logger.LogInfo("vCenter: Getting Tasks...");
                    // Enumerating the tasks also raises latestCompletionDate to the newest
                    // completion time. In playback the tasks come from the capture instead, so the
                    // field stays at its minimum.
                    Repository.VTask.BulkInsert(GetTasksWithCapture("TasksTag"));

                    // The branch runs only when the static flag is true. As initialized it is
                    // false, so no VEvent rows are written.
                    if (_PULL_DEPRECATED_VEVENTS)
                    {
                        Logger.LogInfo("vCenter: Getting Events...");
                        Repository.VEvent.BulkInsert(GetEventsWithCapture("EventsTag"));
                    }
                }

                Logger.LogInfo("vCenter: Getting VMs...");
                // GetVMs drops VMs with an empty instance UUID and duplicates by key or by UUID
                // plus name, logging each one.
                Repository.VMachine.BulkInsert(GetVMs(DataCenters));

                // Must run before GetBackupJobs is enumerated, because ProcessClient looks up each
                // row's VM key here to find the instance UUID.
                BuildVmKeyToVMMachineIndex();

                Logger.LogInfo("vCenter: Getting VM Snapshots...");
                Repository.VMSnapshot.BulkInsert(GetVMSnapshots(DataCenters));

                Logger.LogInfo("vCenter: Getting VM Files...");
                Repository.VMFile.BulkInsert(GetVMFiles(DataCenters));

                Logger.LogInfo("vCenter: Submitting backup jobs to repository...");
                // The SQL in GetBackupJobs joins vtask, vmsnapshot, vmfile, vmachine and
                // vdatacenter, so every insert above has to be done first. The sequence is lazy:
                // the query runs, and Clients fills, only as SubmitBackupJobs enumerates it.
                IEnumerable<BackupJob> backupJobs = GetBackupJobs();
                Repository.SubmitBackupJobs(backupJobs);

                Logger.LogInfo("vCenter: Getting Clients...");
                // Clients is complete only after the jobs above were enumerated, so this insert
                // has to stay after SubmitBackupJobs.
                Repository.Client.BulkInsert(GetClients());

                if (CollectTags == YesNoSelection.Yes)
                {
                    var captureTags = new Tags.CollectTags(this, TagResourceOrigin.Client);
                    var tagIndex = captureTags.GetTags();
                    Logger.LogDomInfo($"vCenter: Submitting tags to repository: {tagIndex.Count} records");
                    Repository.ClientTag.BulkInsert(tagIndex.Select(x => x.Value));
                }

                // MinValue means no task was read through GetTasks, for example when none matched
                // or the tasks came from playback. StartDate is then used instead.
                var latestDate = latestCompletionDate == DateTime.MinValue
                    ? StartDate
                    : latestCompletionDate;
                Logger.LogInfo(
                    $"vCenter: Setting latest completion date to {latestDate.ToLongDateString()} {latestDate.ToLongTimeString()}");
                Repository.SetLatestCompletionDate(latestDate, null);
            }
            finally
            {
                // Closes the session even when an exception escapes, and, unlike the other
                // collectors, also in playback.
                this.Service.Close(this.Content.sessionManager);
            }
        }
        #endregion

        #region backup methods

        /// <summary>
        /// Returns the tasks, read from the capture when playing back.
        /// </summary>
        /// <param name="tag"></param>
        private VTask[] GetTasksWithCapture(String tag)
        {
            VTask[] tasks;
            // In playback the array is deserialized from the tag. Otherwise it is read live and,
            // when capturing, serialized under the same tag, so a later playback sees identical
            // tasks.
            if (GetDistinctCapture().PlayingBack(tag))
                tasks = GetDistinctCapture().DataContractDeserializeObject<VTask[]>(GetDistinctCapture().ReadPlayback(tag));
            else
            {
                // ToArray drives the lazy GetTasks loop to the end before anything is written, so
                // latestCompletionDate is final once this returns.
                tasks = GetTasks().ToArray();
                if (GetDistinctCapture().Capturing(tag))
                    GetDistinctCapture().WriteCapture(tag, GetDistinctCapture().DataContractSerializeObject(tasks));
            }
            
            return tasks; 
        }
        /// <summary>
        /// Reads completed tasks from the vCenter task manager.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<VTask> GetTasks()
        {
            Logger.LogInfo("vCenter: GetTasks...");
            // Requests only tasks that ended in success or error and whose completion time lies
            // between StartDate and EndDate.
            var taskCollector = Service.CreateCollectorForTasks(Content.taskManager,
                new TaskFilterSpec
                {
                    state = new[] {TaskInfoState.error, TaskInfoState.success },    // exclude TaskInfoState.running, TaskInfoState.queued
                    time = new TaskFilterSpecByTime()
                    {
                        beginTimeSpecified = true,
                        beginTime = StartDate,
                        endTimeSpecified = true,
                        endTime = EndDate,
                        timeType = TaskFilterSpecTimeOption.completedTime
                    }
                });
            // Reads pages of up to 200 tasks until the collector returns null or an empty page.
            var tasks = Service.ReadNextTasks(taskCollector, 200);
            while (tasks != null && tasks.Length > 0)
            {
                foreach (var t in tasks)
                {
                    LogTaskInfo(t);

                    // Tasks without a start time are logged but not yielded, and they do not move
                    // latestCompletionDate.
                    if (t.startTimeSpecified)
                    {
                        // The times are rebuilt from their ticks with DateTimeKind.Unspecified,
                        // keeping the clock value but dropping any UTC or local marking. TaskState
                        // is the enum's hash code, which for an int-backed enum is its numeric
                        // value.
                        var task = new VTask()
                        {
                            Cancelable = t.cancelable,
                            Cancelled = t.cancelled,
                            CompleteTime = new DateTime(t.completeTime.Ticks, DateTimeKind.Unspecified), //#DateTimeErrorFix
                            OpName = t.name,
                            ErrorText = t.error != null ? t.error.localizedMessage : null,
                            QueueTime = new DateTime(t.queueTime.Ticks, DateTimeKind.Unspecified), //#DateTimeErrorFix
                            StartTime = new DateTime(t.startTime.Ticks, DateTimeKind.Unspecified), //#DateTimeErrorFix
                            TaskDescription = t.description != null ? t.description.message : null,
                            TaskDescriptionId = t.descriptionId,
                            TaskKey = t.key,
                            EntityKey = t.entity != null ? t.entity.Value : null,
                            EntityType = t.entity != null ? t.entity.type : null,
                            EntityName = t.entityName,
                            ParentTaskKey = t.parentTaskKey,
                            RootTaskKey = t.rootTaskKey,
                            TaskState = t.state.GetHashCode(),
                            TaskOwnerName = t.reason != null ? GetTaskOwnerName(t.reason) : null,
                            TaskOwnerType = t.reason != null ? (long?)GetTaskOwnerType(t.reason) : null,
                            ResultKey = (t.result is ManagedObjectReference) ? (t.result as ManagedObjectReference).Value : null,
                            ResultType = (t.result is ManagedObjectReference) ? (t.result as ManagedObjectReference).type : null
                        };

                        // Keeps the newest completion time seen across all pages. CollectBackupLog
                        // writes it as the latest completion date.
                        if (task.CompleteTime.Value > latestCompletionDate)
                            latestCompletionDate = task.CompleteTime.Value;

                        yield return task;
                    }
                }
                tasks = Service.ReadNextTasks(taskCollector, 200);
            }
        }

        /// <summary>
        /// Maps the reason subtype to an owner name. A system reason gets the fixed text System,
        /// and any other subtype gets null.
        /// </summary>
        private string GetTaskOwnerName(vCenterService.TaskReason reason)
        {
            if (reason is vCenterService.TaskReasonUser) return (reason as vCenterService.TaskReasonUser).userName;
            else if (reason is vCenterService.TaskReasonSystem) return "System";
            else if (reason is vCenterService.TaskReasonAlarm) return (reason as vCenterService.TaskReasonAlarm).alarmName;
            else if (reason is vCenterService.TaskReasonSchedule) return (reason as vCenterService.TaskReasonSchedule).name;
            else return null;
        }

        /// <summary>
        /// Uses the same subtype split as GetTaskOwnerName, mapped to EVTaskOwnerType codes, with
        /// ttTaskOwnerNone for any other reason.
        /// </summary>
        private long GetTaskOwnerType(vCenterService.TaskReason reason)
        {
            if (reason is vCenterService.TaskReasonUser) return (long)EVTaskOwnerType.ttUser;
            else if (reason is vCenterService.TaskReasonSystem) return (long)EVTaskOwnerType.ttSystem;
            else if (reason is vCenterService.TaskReasonSchedule) return (long)EVTaskOwnerType.ttScheduler;
            else if (reason is vCenterService.TaskReasonAlarm) return (long)EVTaskOwnerType.ttAlarm;
            else return (long)EVTaskOwnerType.ttTaskOwnerNone;
        }

        /// <summary>
        /// Logs at debug level the values GetTasks copies into VTask, in the same order.
        /// </summary>
        private void LogTaskInfo(vCenterService.TaskInfo t)
        {
            Logger.LogDebug("TaskInfo: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}, {14}, {15}, {16}, {17}, {18}, {19}",
                t.cancelable,
                t.cancelled,
                t.completeTime,
                t.name,
                t.error != null ? t.error.localizedMessage : null,
                t.queueTime,
                t.startTime,
                t.description != null ? t.description.message : null,
                t.descriptionId,
                t.key,
                t.entity != null ? t.entity.Value : null,
                t.entity != null ? t.entity.type : null,
                t.entityName,
                t.parentTaskKey,
                t.rootTaskKey,
                t.state.GetHashCode(),
                t.reason != null ? GetTaskOwnerName(t.reason) : null,
                t.reason != null ? (long?)GetTaskOwnerType(t.reason) : null,
                (t.result is ManagedObjectReference) ? (t.result as ManagedObjectReference).Value : null,
                (t.result is ManagedObjectReference) ? (t.result as ManagedObjectReference).type : null);
        }

        /// <summary>
        /// Logs at debug level the values GetEvents copies into VEvent.
        /// </summary>
        private void LogEvent(vCenterService.Event ev, ManagedObjectReference entity, TaskEvent evTask)
        {
            Logger.LogDebug("Event: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}",
                entity != null ? entity.Value : null,
                entity != null ? entity.type : null,
                GetEventEntityName(ev),
                ev.key.ToString(),
                ev.fullFormattedMessage,
                GetEventSeverity(ev),
                ev.createdTime,
                (ev is EventEx) ? (ev as EventEx).eventTypeId : null,
                evTask != null ? evTask.info.key : null,
                ev.chainId,
                ev.changeTag,
                ev.userName);
        }

        /// <summary>
        /// Returns the events, read from the capture when playing back.
        /// #Deprecated. Wasn't working as intended and we decided not to make enhancements: "Events"
        /// </summary>
        private VEvent[] GetEventsWithCapture(String tag)
        {
            VEvent[] events;
            // Uses the same playback and capture split as GetTasksWithCapture, under the events
            // tag.
            if (GetDistinctCapture().PlayingBack(tag))
                events = GetDistinctCapture().DataContractDeserializeObject<VEvent[]>(GetDistinctCapture().ReadPlayback(tag));
            else
            {
                events = GetEvents().ToArray();
                if (GetDistinctCapture().Capturing(tag))
                    GetDistinctCapture().WriteCapture(tag, GetDistinctCapture().DataContractSerializeObject(events));
            }
            
            return events; 
        }

        /// <summary>
        /// #Deprecated. Wasn't working as intended and we decided not to make enhancements: "Events"
        /// </summary>
        private IEnumerable<VEvent> GetEvents()
        {
            Logger.LogInfo("vCenter: GetEvents...");    
            // Requests every event created between StartDate and EndDate, with no type or entity
            // filter.
            var eventCollector = Service.CreateCollectorForEvents(Content.eventManager,          
                new EventFilterSpec
                {
                    time = new EventFilterSpecByTime()
                    {
                        beginTimeSpecified = true,
                        beginTime = StartDate,
                        endTimeSpecified = true,
                        endTime = EndDate
                    }
                });

            // Paged 200 at a time like GetTasks, but every event is yielded, with no start-time
            // check.
            Event[] events = Service.ReadNextEvents(eventCollector, 200);
            while (events != null && events.Length > 0)
            {
                foreach (var e in events)
                {
                    TaskEvent taskEvent = null;
                    // A task event carries the key of its task, which is copied to VEvent.TaskKey
                    // so the event can be tied to a VTask row.
                    if (e is TaskEvent) taskEvent = (TaskEvent)e;

                    ManagedObjectReference entity = GetEventEntity(e);

                    this.LogEvent(e, entity, taskEvent);

                    var ev = new VEvent()
                    {
                        EntityKey = entity != null ? entity.Value : null,
                        EntityType = entity != null ? entity.type : null,
                        EntityName = GetEventEntityName(e),
                        EventKey = e.key.ToString(),
                        EventMessage = e.fullFormattedMessage,
                        EventSeverity = GetEventSeverity(e),
                        EventTime = e.createdTime,
                        EventTypeId = (e is EventEx) ? (e as EventEx).eventTypeId : null,
                        TaskKey = taskEvent != null ? taskEvent.info.key : null,
                        ChainId = e.chainId,
                        ChangeTag = e.changeTag,
                        Username = e.userName,
                    };
                    yield return ev;
                }
                events = Service.ReadNextEvents(eventCollector, 200);
            }
        }

        /// <summary>
        /// Returns the first entity reference set, checked in the order vm, host, datastore,
        /// network, distributed switch, compute resource, data center. GetEventEntityName uses the
        /// same order, so the key and the name always describe one entity.
        /// </summary>
        private ManagedObjectReference GetEventEntity(vCenterService.Event ev)
        {
            if (ev == null)
                return null;
            if (ev.vm != null)
                return ev.vm.vm;
            else if (ev.host != null)
                return ev.host.host;
            else if (ev.ds != null)
                return ev.ds.datastore;
            else if (ev.net != null)
                return ev.net.network;
            else if (ev.dvs != null)
                return ev.dvs.dvs;
            else if (ev.computeResource != null)
                return ev.computeResource.computeResource;
            else if (ev.datacenter != null)
                return ev.datacenter.datacenter;
            
            return null;
        }

        private string GetEventEntityName(vCenterService.Event ev)
        {
            if (ev == null)
                return null;
            if (ev.vm != null)
                return ev.vm.name;
            else if (ev.host != null)
                return ev.host.name;
            else if (ev.ds != null)
                return ev.ds.name;
            else if (ev.net != null)
                return ev.net.name;
            else if (ev.dvs != null)
                return ev.dvs.name;
            else if (ev.computeResource != null)
                return ev.computeResource.name;
            else if (ev.datacenter != null)
                return ev.datacenter.name;
            
            return null;
        }

        /// <summary>
        /// An EventEx carries its severity as text: info, error, warning and user map to
        /// EVEventSeverity, and anything else maps to information. Other events get a severity from
        /// their General* subtype, and all remaining ones get information.
        /// </summary>
        private long? GetEventSeverity(vCenterService.Event ev)
        {
            if (ev == null)
                return null;
            if (ev is vCenterService.EventEx)
            {
                switch ((ev as vCenterService.EventEx).severity)
                {
                    case "info":
                        return (long)EVEventSeverity.evInformation;
                    case "error":
                        return (long)EVEventSeverity.evError;
                    case "warning":
                        return (long)EVEventSeverity.evWarning;
                    case "user":
                        return (long)EVEventSeverity.evUser;
                    default:
                        return (long)EVEventSeverity.evInformation;
                }
            }
            if (ev is vCenterService.GeneralHostInfoEvent)
                return (long)EVEventSeverity.evInformation;
            if (ev is vCenterService.GeneralHostErrorEvent)
                return (long)EVEventSeverity.evError;
            if (ev is vCenterService.GeneralHostWarningEvent)
                return (long)EVEventSeverity.evWarning;
            if (ev is vCenterService.GeneralUserEvent)
                return (long)EVEventSeverity.evUser;
            if (ev is vCenterService.GeneralVmInfoEvent)
                return (long)EVEventSeverity.evInformation;
            if (ev is vCenterService.GeneralVmErrorEvent)
                return (long)EVEventSeverity.evError;
            if (ev is vCenterService.GeneralVmWarningEvent)
                return (long)EVEventSeverity.evWarning;
            
            return (long)EVEventSeverity.evInformation;
        }

        /// <summary>
        /// We exclude BackupJobs relative to virtual machines with empty names. 
        /// </summary>
        /// <see cref="vCenterPlugin.DataCenters"/>
        private   IEnumerable<BackupJob> GetBackupJobs()
        {
            Logger.LogInfo("vCenter: GetBackupJobs...");
            // Reuses the repository connection, opening it only when it is not already open.
            if (Repository.Connection.State != ConnectionState.Open) Repository.Connection.Open();
            var cmd = Repository.Connection.CreateCommand();

            // Yields one row per CreateSnapshot_Task with a VM name. Snapshot, file and data
            // center are outer-joined, so the file size and file name can be NULL. The final
            // condition keeps rows by task_state and ByteCount.
            cmd.CommandText =
                "SELECT  t.start_time, t.complete_time, t.queue_time, f.file_size AS 'ByteCount', "
                + "       vdc.datacenter_name AS 'groupName', vm.vm_name, vm.vm_key, f.file_name, "
                + "       t.error_text, t.task_state, t.cancelled, t.entity_name " 
                + " FROM vtask t LEFT JOIN vmsnapshot vs ON t.result_key = vs.vmsnap_id LEFT JOIN vmfile f"
                + " ON vs.file_id =f.file_id "
                + " AND vs.vm_key = f.vm_key LEFT JOIN vmachine vm ON vm.vm_key = t.entity_key LEFT JOIN"
                + " vdatacenter vdc ON vdc.datacenter_key = vm.datacenter_key"
                + " WHERE op_name='CreateSnapshot_Task'"
                + "AND vm.vm_name IS NOT NULL" 
                + " AND ((t.task_state = 2" + " AND ByteCount > 0) OR task_state = 3) ";
            
            var reader = cmd.ExecuteReader();
            // Job keys are the row ordinal as text, starting at 0 on every call, so they are
            // unique only within one collection run.
            long currentKey = 0;
            while (reader.Read())
            {                
                DateTime startTime = reader.GetDateTime(0);
                DateTime completionTime = reader.GetDateTime(1);
                DateTime queuedTime = reader.GetDateTime(2);
                // A snapshot without a matching file row gives a NULL size, which is stored as 0.
                long byteCount = reader.IsDBNull(3) ? 0 : reader.GetInt64(3);
                string groupName = reader.GetString(4);
                string clientName = reader.GetString(5);
                string vmKey = reader.GetString(6);
                string targetName = reader.IsDBNull(7) ? null : reader.GetString(7);
                string errorText = reader.IsDBNull(8) ? null : reader.GetString(8);
                long task_state = reader.GetInt64(9);
                bool cancelled = reader.GetBoolean(10);
                string entity_name = reader.GetString(11);

                string groupKey = currentKey.ToString();
                currentKey++;

                // When the snapshot file name is known, it replaces the task's entity name as the
                // target.
                if (!string.IsNullOrEmpty(targetName)) entity_name = targetName;

                // Example: a VM key followed by the start, queued and completion dates in Selrifen
                // form, one after another without separators.
                string description = vmKey + ":" + startTime.ToSelrifenDate() + queuedTime.ToSelrifenDate() + completionTime.ToSelrifenDate();

                // Every job counts one file at snapshot level with no expiration. Its group name
                // and group session are both the data center name.
                BackupJob backupJob = new BackupJob
                {
                    Key = groupKey,
                    ByteCount = byteCount,
                    FileCount = (long)1,
                    CanonicalLevel = "Snapshot",
                    LevelName = "Snapshot",
                    LevelCode = (long)EVBackupLevels.blSnapshot,
                    ExpirationDate = null,
                    StartDate = startTime.ToSelrifenDate(),
                    QueuedDate = queuedTime.ToSelrifenDate(),
                    TargetName = entity_name,
                    ClientName = clientName,
                    GroupName = groupName, 
                    GroupSession = groupName,
                    Description = description
                };
                // The duration is the difference of the two Selrifen dates, in whatever unit
                // ToSelrifenDate uses.
                backupJob.JobDuration = completionTime.ToSelrifenDate() - startTime.ToSelrifenDate();
                // Each job is its own group, so the group date and duration equal the job's.
                backupJob.GroupDate = backupJob.StartDate;
                backupJob.GroupDuration = backupJob.JobDuration;

                // ErrorCount is 1 when the task was cancelled or ended in the error state, and 0
                // otherwise. ErrorSet starts at 0 and becomes aborted in those same two cases.
                BackupEvent backupEvent = new BackupEvent()
                {
                    ErrorCount = (!cancelled && task_state != (long)TaskInfoState.error) ? 0 : 1,
                    ErrorSet = 0,
                    EventDate = backupJob.StartDate,
                    Ordinal = 1,
                };

                if (cancelled)
                    backupEvent.ErrorSet = (long)Selrifen.ManagedAPI.ErrorSet.BACKUP_ABORTED_ERROR;
                else if (task_state == (long)TaskInfoState.error)
                    backupEvent.ErrorSet = (long)Selrifen.ManagedAPI.ErrorSet.BACKUP_ABORTED_ERROR;

                // The task's own error text wins. Otherwise a fixed message is chosen by checking
                // cancelled first, then the error state.
                if (!string.IsNullOrEmpty(errorText))
                    backupEvent.MessageText = errorText;
                else if (cancelled)
                    backupEvent.MessageText = "Task cancelled";
                else if (task_state == (long)TaskInfoState.error)
                    backupEvent.MessageText = "Task completed with errors";
                else
                    backupEvent.MessageText = "Task completed successfully";

                // Known snapshot failure messages get their own code and are reclassified as not
                // an error, while ErrorCount stays 1. Any other failure gets VCR_E001 and keeps
                // the aborted error set. Matching is a case-sensitive substring test on
                // MessageText.
                if (backupEvent.ErrorCount > 0)
                {
                    if (backupEvent.MessageText.Contains("An error occurred while saving the snapshot: Failed to quiesce the virtual machine"))
                    {
                        backupEvent.ProprietaryErrorCode = "VCR_E002";
                        backupEvent.ErrorSet = (long)Selrifen.ManagedAPI.ErrorSet.BACKUP_NOT_AN_ERROR;
                    }
                    else if (backupEvent.MessageText.Contains("An error occurred while saving the snapshot: Change tracking target file already exists."))
                    {
                        backupEvent.ProprietaryErrorCode = "VCR_E003";
                        backupEvent.ErrorSet = (long)Selrifen.ManagedAPI.ErrorSet.BACKUP_NOT_AN_ERROR;
                    }
                    else if (backupEvent.MessageText.Contains("An error occurred while saving the snapshot: Error."))
                    {
                        backupEvent.ProprietaryErrorCode = "VCR_E004";
                        backupEvent.ErrorSet = (long)Selrifen.ManagedAPI.ErrorSet.BACKUP_NOT_AN_ERROR;
                    }
                    else if (backupEvent.MessageText.Contains("An error occurred while saving the snapshot: Unable to save snapshot file."))
                    {
                        backupEvent.ProprietaryErrorCode = "VCR_E005";
                        backupEvent.ErrorSet = (long)Selrifen.ManagedAPI.ErrorSet.BACKUP_NOT_AN_ERROR;
                    }
                    else
                        backupEvent.ProprietaryErrorCode = "VCR_E001";
                }

                backupJob.BackupEvent.Add(backupEvent);

                // Registers the VM as a client as a side effect of enumerating the jobs.
                this.ProcessClient(vmKey, backupJob.ClientName);

                yield return backupJob;
            }
        }

        /// <summary>
        /// Adds at most one Client per lower-case instance UUID; later jobs for the same VM return
        /// early. Relies on vmKey being present in VmKeyToVMMachineIndex.
        /// </summary>
        private void ProcessClient(string vmKey, string clientName)
        {
            string vmInstanceUUID = this.GetVmInstanceUUIDFromVmKey(vmKey);
            if (Clients.ContainsKey(vmInstanceUUID.ToLower()))
                return;

            Client client = new Client();
            client.ClientName = clientName;
            client.Vm_Uuid = vmInstanceUUID;

            Logger.LogInfo("Added a client, ClientName is: " + client.ClientName);
            Clients.Add(vmInstanceUUID.ToLower(), client);
        }

        /// <summary>
        /// Returns null when the key was not indexed.
        /// </summary>
        private string GetVmInstanceUUIDFromVmKey(string vmKey)
        {
            if (!this.VmKeyToVMMachineIndex.ContainsKey(vmKey))
                return null;
            return this.VmKeyToVMMachineIndex[vmKey].InstanceUUID;
        }        

        /// <summary>
        /// Lazy, so it reflects Clients as they are when the bulk insert enumerates it.
        /// </summary>
        private IEnumerable<Client> GetClients()
        {
            foreach (Client client in Clients.Values)
            {
                yield return client;
            }
        }

        /// <summary>
        /// Indexes every VM of every host in DataCenters by VM key, keeping the first VM for a
        /// repeated key. Unlike GetVMs, it does not drop VMs with an empty instance UUID.
        /// </summary>
        private void BuildVmKeyToVMMachineIndex()
        {
            Logger.LogInfo("vCenter: buildVmKeyToVMMachineIndex  for backup collection...");

            foreach (var dataCenter in DataCenters)
            {
                foreach (var host in dataCenter.VHosts)
                {
                    foreach (var vm in host.VMachines)
                    {
                        if (!VmKeyToVMMachineIndex.ContainsKey(vm.VMKey))
                        {
                            VmKeyToVMMachineIndex.Add(vm.VMKey, vm);
                        }
                    }
                }
            }
        }
        #endregion
        #region policy methods
        /// <summary>
        /// Initialize(false) logs in unless playing back and configures capture without grouping
        /// writes in transactions.
        /// </summary>
        public void CollectPolicy()
        {
            Initialize(false);
            try
            {
                Logger.LogDomInfo("vCenter: Collecting policy data for {0}...", Server);

                Logger.LogInfo("vCenter: Policy collection - Mining Data Centers...");
                // This is a lazy sequence. ConvertVmsToCmdbClients and BuildVmKeyToVMMachineIndex
                // each enumerate it, so the mining, or its playback through CaptureHelper, runs
                // once per enumeration.
                IEnumerable<VDataCenter> dataCenters = this.MineDataCentersWithHostsAndVMs();

                Logger.LogInfo("vCenter: Converting VMs to CMDB clients...");
                // Fills CmdbClients from the filtered VMs before tags are collected and before the
                // final insert.
                this.ConvertVmsToCmdbClients(dataCenters);

                this.BuildVmKeyToVMMachineIndex(dataCenters);

                if (CollectTags == Selrifen.ManagedAPI.YesNoSelection.Yes)
                {
                    var tags = new Tags.CollectTags(this, TagResourceOrigin.CMDBClient);
                    var tagIndex = tags.GetTags();
                    Logger.LogDomInfo($"vCenter: Submitting tags to repository: {tagIndex.Count} records");
                    Repository.ClientTag.BulkInsert(tagIndex.Select(x => x.Value));
                }

                Logger.LogInfo("vCenter: Getting CMDB Clients...");
                Repository.CmdbClient.BulkInsert(GetCmdbClients());
            }
            finally
            {
                // In playback there was no login, so the session is closed only in the other
                // modes.
                if (CaptureMode != Selrifen.Capture.Capture.Playback)
                {
                    this.Service.Close(this.Content.sessionManager);
                }
            }
        }

        private IEnumerable<VDataCenter> MineDataCentersWithHostsAndVMs()
        {
            Logger.LogInfo("vCenter: MineDataCentersWithHostsAndVMs...");

            // The async lambdas contain no await, so they run synchronously, and
            // GetAwaiter().GetResult() just unwraps the value. The list of data center references
            // goes through DataCentersTag.
            var dataCenters = CaptureHelper.ExecuteCapturedMethod(
                async () => this.EnumerateObjects(this.Content.rootFolder, "Datacenter"),
                "DataCentersTag").GetAwaiter().GetResult();

            foreach (var obj in dataCenters)
            {
                if (obj?.obj == null)
                    throw new Exception(
                        $"vCenter MineDataCenters invalid datacenter with null object {obj.ToString()}");

                // Each data center gets individually captured
                // to avoid running out of memory
                VDataCenter dataCenter = CaptureHelper.ExecuteCapturedMethod(
                    async () =>
                    {
                        // Only the name is used. This path mines hosts and VMs but no datastores,
                        // so it adds nothing to dataStoreMap.
                        var properties = this.RetrieveProperties(obj.obj, "name", "datastore", "network");
                        // A data center without a name returns null and is skipped below instead
                        // of failing.
                        if (!properties.ContainsKey("name"))
                            return null;

                        // VManagerKey is fixed at 1, the key of the single VManager that
                        // GetVManagers builds.
                        var newDataCenter = new VDataCenter()
                        {
                            DataCenterKey = obj.obj.Value,
                            DataCenterName = (string)properties["name"],
                            VManagerKey = "1"
                        };
                        newDataCenter.VHosts.AddRange(this.MineHosts(obj.obj));
                        return newDataCenter;
                    },
                    $"DataCentersItemsTag").GetAwaiter().GetResult();

                if (dataCenter != null)
                    yield return dataCenter;
            }
        }

        /// <summary>
        /// Converts the list of VMs into a list of CMDB clients
        /// </summary>
        private void ConvertVmsToCmdbClients(IEnumerable<VDataCenter> dataCenters)
        {
            // GetVMs filters out empty instance UUIDs and duplicates with warnings, so every UUID
            // used below is non-empty.
            var vms = this.GetVMs(dataCenters).ToList();
            foreach (var vm in vms)
            {
                // Keyed by lower-case instance UUID, so the first VM for each UUID wins.
                if (!CmdbClients.ContainsKey(vm.InstanceUUID.ToLower()))
                {
                    CmdbClient cmdbClient = new CmdbClient();
                    cmdbClient.CmdbBackupClientName = vm.VMName;
                    cmdbClient.CmdbClientRecordId = vm.InstanceUUID;
                    cmdbClient.ClientOs = vm.GuestFamily;
                    cmdbClient.BackupRequired = 1;
                    cmdbClient.IpAddress = vm.PrimaryIPAddress;
                    cmdbClient.client_powerstate = vm.PowerState;
                    // A Template value of true gives Template, false gives VMware VM, and an
                    // unknown value leaves the resource type null.
                    cmdbClient.client_resourcetype = vm.Template.HasValue ?
                        (vm.Template.Value ? "Template" : "VMware VM")
                        : null;
                    cmdbClient.ClientNickName = vm.GuestHostName;

                    Logger.LogInfo("Creating a client from VM: " + cmdbClient.CmdbBackupClientName);
                    CmdbClients.Add(vm.InstanceUUID.ToLower(), cmdbClient);
                }
            }
        }

        /// <summary>
        /// Works like the parameterless overload, but over the given data centers instead of the
        /// DataCenters field.
        /// </summary>
        private void BuildVmKeyToVMMachineIndex(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: buildVmKeyToVMMachineIndex for policy collection...");

            foreach (var dataCenter in dataCenters)
            {
                foreach (var host in dataCenter.VHosts)
                {
                    foreach (var vm in host.VMachines)
                    {
                        if (!VmKeyToVMMachineIndex.ContainsKey(vm.VMKey))
                        {
                            VmKeyToVMMachineIndex.Add(vm.VMKey, vm);
                        }
                    }
                }
            }
        }

        private IEnumerable<CmdbClient> GetCmdbClients()
        {
            foreach (CmdbClient cmdbClient in CmdbClients.Values)
            {
                yield return cmdbClient;
            }
        }
        #endregion
    }
}
