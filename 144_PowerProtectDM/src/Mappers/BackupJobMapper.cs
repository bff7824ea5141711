/*
 * Converts job activity records, assets and protection policies into backup job records and client
 * records. The constructor builds a client list from every asset plus one entry for the server
 * itself. GetBackupJobs then filters the activities and resolves each one's parent, and from these
 * derives the key, sizes, client, target, group, schedule, retention, level and event messages,
 * keeping the first record per key. GetClients is called afterwards with those jobs and yields one
 * client per distinct client name, taking type and OS from the prebuilt list. Mapping overwrites
 * each activity's Asset with the full asset record, so later helpers see the enriched data.
 */
using PowerProtectDM.Api.Dto;
using Selrifen.ManagedAPI;
using System.Collections.Generic;
using System.Linq;
using System;

namespace PowerProtectDM.Mappers
{
    internal class BackupJobMapper
    {
        private readonly string _serverName;
        /// <summary>
        /// All activities; searched for children and, when no parent list is supplied, for parents.
        /// </summary>
        private readonly List<JobActivityDto> _jobsDto;
        /// <summary>
        /// Optional parent activities; when null, GetParentJob searches _jobsDto instead.
        /// </summary>
        private readonly List<JobActivityDto> _parentJobActivitiesDto;
        private readonly List<AssetDto> _assetsDto;
        /// <summary>
        /// Policies looked up by id for schedule names and retention; when null, both lookups are
        /// skipped.
        /// </summary>
        private readonly List<ProtectionPolicyDto> _policyDto;
        /// <summary>
        /// When true, a SKIPPED result is recorded as success and every later error entry of that
        /// activity is downgraded to not-an-error.
        /// </summary>
        private readonly bool _handleSkippedJobAsSuccess;

        /// <summary>
        /// Built once in the constructor: one client per asset keyed by asset id, then the server
        /// entry last, whose ClientKey is not set.
        /// </summary>
        private readonly List<Selrifen.ManagedAPI.Client> _clients;

        /// <summary>
        /// Backup Job Mapper
        /// </summary>
        /// <param name="jobsDto"></param>
        public BackupJobMapper(
            string serverName,
            List<JobActivityDto> jobsDto,
            List<JobActivityDto> parentJobActivitiesDto,
            List<AssetDto> assetsDto,
            List<ProtectionPolicyDto> policyDto,
            bool handleSkippedJobAsSuccess)
        {
            _serverName = serverName;
            _jobsDto = jobsDto;
            _parentJobActivitiesDto = parentJobActivitiesDto;
            _assetsDto = assetsDto;
            _policyDto = policyDto;
            _handleSkippedJobAsSuccess = handleSkippedJobAsSuccess;
            // _serverName must already be assigned here, because MapAssetsDtoToClients appends a
            // client carrying that name.
            _clients = MapAssetsDtoToClients(_assetsDto);
        }

        /// <summary>
        /// starting point of Mapping the PowerProtec DM Jobs to tblBackupJob object
        /// </summary>
        /// <returns></returns>
        public List<BackupJob> GetBackupJobs()
        {
            // Keyed by BackupJob.Key, so a later activity that produces an existing key is dropped
            // and the first one wins.
            var backupJobs = new Dictionary<string, Selrifen.ManagedAPI.BackupJob>();
            // Plain JOB entries are taken, and JOB_GROUP entries only when HasChildren is false or
            // null; groups that report children are not mapped themselves.
            var jobsList = _jobsDto.Where(job => job.ClassType.Equals("JOB") || (job.ClassType.Equals("JOB_GROUP") && job.HasChildren != true));

            foreach (JobActivityDto job in jobsList)
            {
                // A failure while mapping one activity is logged with its stack trace and the loop
                // goes on with the rest.
                try
                {
                    var backupJob = MapJobActivityToBackupJob(job);

                    // A null result means no parent could be resolved for the activity.
                    if (backupJob != null)
                    {
                        if (!backupJobs.ContainsKey(backupJob.Key))
                        {
                            backupJobs.Add(backupJob.Key, backupJob);
                        }
                        else
                        {
                            Logger.LogDebug($"Skipping backup job with key { backupJob.Key} - already collected");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogWarn($"Could not map job with id {job.Id}. Error: {ex.Message}{Environment.NewLine}{ex.Source}{Environment.NewLine}{ex.StackTrace}{Environment.NewLine}");
                }
            }

            return backupJobs.Values.ToList();
        }

        /// <summary>
        /// Takes the mapped jobs and returns one client per distinct non-blank ClientName. Type and
        /// OS come from the first _clients entry with that exact name; a name with no entry gets an
        /// empty OS and "Backup System" for both types. Example: jobs on "vm01", "vm01" and a blank
        /// name give a single client "vm01".
        /// </summary>
        public List<Client> GetClients(List<BackupJob> jobs)
        {
            var clients = new List<Client>();

            var distincClientNames = new HashSet<string>(
                jobs.Where(m => !string.IsNullOrWhiteSpace(m.ClientName))
                            .Select(m => m.ClientName)
                            .Distinct());

            clients.AddRange(
                distincClientNames.Select(clientName =>
                {
                    // string.Equals here is ordinal and case-sensitive; asset entries precede the
                    // server entry, so an asset sharing the server's name supplies the types.
                    var existingClient = _clients.FirstOrDefault(x => x.ClientName.Equals(clientName));

                    return new Client
                    {
                        ClientName = clientName,
                        ClientOs = existingClient?.ClientOs ?? string.Empty,
                        CanonicalClientType = existingClient?.CanonicalClientType ?? "Backup System",
                        ProprietaryClientType = existingClient?.ProprietaryClientType ?? "Backup System"
                    };
                })
            );

            return clients;
        }

        /// <summary>
        /// Clients are added in asset order; the appended server entry is what GetClients finds for
        /// jobs whose client name fell back to _serverName.
        /// </summary>
        private List<Selrifen.ManagedAPI.Client> MapAssetsDtoToClients(List<AssetDto> assetsDto)
        {
            var clients = new List<Selrifen.ManagedAPI.Client>();

            foreach (var asset in assetsDto)
            {
                clients.Add(GetClientByAsset(asset));
            }

            clients.Add(
                    new Selrifen.ManagedAPI.Client
                    {
                        ClientName = _serverName,
                        CanonicalClientType = "Backup System",
                        ProprietaryClientType = "Backup System"
                    }
                );

            return clients;
        }

        /// <summary>
        /// Looks the asset type up in Const.ClientTypeMap; a blank type, an unmapped type or a
        /// blank mapped value all give "Backup System", so the result is never null or blank.
        /// </summary>
        private string GetCanonicalClientType(string assetType)
        {
            string canonicalType = "Backup System";

            if (!string.IsNullOrWhiteSpace(assetType) && Const.ClientTypeMap.ContainsKey(assetType))
            {
                canonicalType = Const.ClientTypeMap[assetType];
            }

            if (!string.IsNullOrWhiteSpace(canonicalType))
            {
                return canonicalType;
            }

            return "Backup System";
        }

        /// <summary>
        /// Builds a client from one asset, reading name and OS from the detail section that matches
        /// the asset type. ClientKey is the asset id, which GetClientNameByJob matches against
        /// activity asset ids.
        /// </summary>
        private Client GetClientByAsset(AssetDto asset)
        {
            var client = new Client();

            client.CanonicalClientType = GetCanonicalClientType(asset.Type) ?? "Backup System";
            // The proprietary type keeps the raw asset type text, e.g. "FILE_SYSTEM", while the
            // canonical type goes through the map.
            client.ProprietaryClientType = !string.IsNullOrWhiteSpace(asset.Type) ? asset.Type : "Backup System";

            // Database assets use the cluster name as host, file systems the host name, Kubernetes
            // the inventory source and storage groups the coordinating host; DR and any unlisted
            // type use the asset name.
            switch (asset.Type)
            {
                case "MICROSOFT_SQL_DATABASE":
                case "ORACLE_DATABASE":
                case "SAP_HANA_DATABASE":
                case "MICROSOFT_EXCHANGE_DATABASE":
                    client.ClientName = asset?.Details?.Database?.ClusterName;
                    client.ClientOs = asset?.OperatingSystem?.Name;
                    break;
                case "NAS_SHARE":
                    client.ClientName = asset?.Details?.NasShare?.NasServer.Name;
                    break;
                case "FILE_SYSTEM":
                    client.ClientName = asset?.Details?.FileSystem?.HostName;
                    client.ClientOs = asset?.OperatingSystem?.Name;
                    break;
                case "VMWARE_VIRTUAL_MACHINE":
                    // ?? only tests for null, so an empty asset Name is kept and the vCenter name
                    // is used only when Name is null.
                    client.ClientName = asset?.Name ?? asset?.Details?.Vm?.VcenterName;
                    client.ClientOs = asset?.Details?.Vm?.GuestOS;
                    break;
                case "KUBERNETES":
                    client.ClientName = asset?.Details?.K8s?.InventorySourceName;
                    break;
                case "VMAX_STORAGE_GROUP":
                    client.ClientName = asset?.Details?.VmaxStorageGroup?.CoordinatingHostname;
                    break;
                case "DR":
                    client.ClientName = asset?.Name;
                    break;
                default:
                    client.ClientName = asset?.Name;
                    break;
            }

            // A missing or empty name from the type-specific detail falls back to the asset's own
            // name.
            if (string.IsNullOrEmpty(client.ClientName))
            {
                client.ClientName = asset?.Name;
            }
            client.ClientKey = asset.Id;

            // Types that set no OS in the switch, e.g. NAS_SHARE or KUBERNETES, take the asset's
            // operating system name when the asset reports one.
            if (string.IsNullOrEmpty(client.ClientOs) && asset != null) {
                if (asset.OperatingSystem?.Name != null)
                    client.ClientOs = asset?.OperatingSystem?.Name;
            }

            return client;
        }

        /// <summary>
        /// Returns null when no parent can be found; otherwise fills every field from the activity,
        /// its parent, the asset list and the policy list, and adds event messages last.
        /// </summary>
        private BackupJob MapJobActivityToBackupJob(JobActivityDto job)
        {
            JobActivityDto parentJob;

            // A top-level activity with a display id acts as its own parent; any other activity
            // looks its parent up, and a miss drops the activity.
            if (job.DisplayId != null && job.ParentId == null) {
                parentJob = job;
            } else {
                parentJob = GetParentJob(job);
            }

            if (parentJob == null) {
                return null;
            }

            var backupJob = new BackupJob();

            // Example: activity "a1" under a parent with display id "P-7" gives "a1-P-7"; a
            // top-level activity "t9" with display id "D1" gives "t9-D1".
            backupJob.Key = $"{job.Id}-{parentJob?.DisplayId}";
            // The display id is preferred and the raw id used when it is blank, e.g. "Job ID: 1234
            // (Nightly)".
            backupJob.Description = $"Job ID: {(string.IsNullOrWhiteSpace(job?.DisplayId) ? job.Id : job.DisplayId)} ({job.Name})";
            backupJob.StartDate = job.StartTime.ToSelrifenDate();
            backupJob.QueuedDate = job.StartTime.ToSelrifenDate();
            backupJob.JobDuration = job.EndTime.ToSelrifenDate() - job.StartTime.ToSelrifenDate();
            backupJob.JobSession = "";

            // BytesBackedUp and BytesCompressed both take the pre-compression count; missing stats
            // give 0 here but -1 in the size fields below.
            backupJob.BytesBackedUp = job?.Stats?.PreCompBytes ?? 0;
            backupJob.ByteCount = backupJob.BytesBackedUp;
            // A completed-with-errors activity that reports zero bytes gets a ByteCount of 1,
            // while BytesBackedUp keeps its original value.
            backupJob.ByteCount = job?.Result?.Status == "OK_WITH_ERRORS" && backupJob.ByteCount < 1 ? 1 : backupJob.ByteCount; // fix for TFS #227138
            backupJob.BytesProtected = job?.Stats?.AssetSizeInBytes ?? -1;
            backupJob.BytesCompressed = job?.Stats?.PreCompBytes ?? -1;
            backupJob.BytesPostDedup = job?.Stats?.PostCompBytes ?? -1;
            backupJob.FileCount = -1;

            // The embedded asset is replaced by the full asset record with the same id when one
            // exists, so GetTargetName, GetVCenterName and the type lookups below read the
            // complete record.
            job.Asset = _assetsDto.FirstOrDefault(x => x.Id.Equals(job.Asset?.Id)) ?? job.Asset;

            // A DR asset without an id is swapped for the first DR asset in the list, if there is
            // one.
            if (job.Asset?.Type == "DR")
            {
                if (string.IsNullOrEmpty(job.Asset?.Id))
                {
                    job.Asset = _assetsDto.FirstOrDefault(x => x.Type.Equals("DR")) ?? job.Asset;
                }
            }

            // The asset's own client name is tried first, then GetClientNameByJob, which falls
            // back to the server name.
            if (job.Asset != null)
            {
                var client = GetClientByAsset(job.Asset);

                backupJob.ClientName = !string.IsNullOrWhiteSpace(client.ClientName) ? client.ClientName : GetClientNameByJob(job, parentJob);
            }
            else
            {
                backupJob.ClientName = GetClientNameByJob(job, parentJob);
            }

            // Computed after the client name because GetTargetName returns it when no asset name
            // is found.
            backupJob.TargetName = GetTargetName(job, backupJob.ClientName);
            // Group date and duration come from the parent; for a top-level activity, which is its
            // own parent, they match the activity's values.
            backupJob.GroupDate = (parentJob.StartTime != null) ? parentJob.StartTime.ToSelrifenDate() : job.StartTime.ToSelrifenDate();
            backupJob.GroupDuration = (parentJob.StartTime != null) ? parentJob.EndTime.ToSelrifenDate() - parentJob.StartTime.ToSelrifenDate() : backupJob.JobDuration;

            backupJob.GroupName = GetJobGroupName(job, parentJob);
            // GroupSession is the parent's display id; VMware activities append "_" and the
            // vCenter name, e.g. "P-7_vc01", and a JOB_GROUP appends its client name instead.
            backupJob.GroupSession = parentJob?.DisplayId ?? "";

            if (job.IsVMWareVM())
            {
                var VCenter = GetVCenterName(job?.Asset?.Id);

                if (job.ClassType == "JOB_GROUP")
                {
                    VCenter = backupJob.ClientName;
                }

                if (!string.IsNullOrEmpty(VCenter))
                {
                    backupJob.GroupSession = backupJob.GroupSession + "_" + VCenter;
                }
            }

            backupJob.PolicyName = job?.ProtectionPolicy?.Name ?? string.Empty;
            backupJob.PolicyType = job?.ProtectionPolicy?.Type ?? string.Empty;

            // Manual activities and activities without a policy name get an empty schedule name.
            backupJob.ScheduleName = GetScheduleName(job, backupJob.PolicyName) ?? string.Empty;
            int retention = GetRetentionDays(job);

            // The expiration date is set only for a positive retention, e.g. a 14-day retention
            // adds 14 days to the parsed start time; DateTime.Parse uses the current culture, and
            // a parse failure is caught by GetBackupJobs.
            if (retention > 0 && job.StartTime != null)
            {
                DateTime starttime = DateTime.Parse(job.StartTime);
                backupJob.ExpirationDate = starttime.AddDays(retention).ToSelrifenDate();
            }

            // The level comes from the category, then the subcategory, then the "OTHER" entry of
            // the level map.
            var level = GetJobLevel(job);
            PopulateLevelInfo(backupJob, level);

            backupJob.ProprietaryType = !string.IsNullOrWhiteSpace(job.Asset?.Type) ? job.Asset?.Type : "Backup System";
            // GetCanonicalClientType never returns blank, so the "Backup Type" extension is added
            // to every job.
            var canonicalType = GetCanonicalClientType(job.Asset?.Type);
            backupJob.CanonicalType = canonicalType;
            if (!string.IsNullOrEmpty(canonicalType))
            {
                backupJob.BackupJobExtension.Add(new BackupJobExtension { ColumnName = "Backup Type", ColumnValue = canonicalType });
            }

            AddJobMessages(backupJob, job);
            return backupJob;
        }

        /// <summary>
        /// Returns null when the activity has no ParentId. Otherwise the parent is searched for,
        /// with a warning when it is missing, and dropped when it is an intermediate node without a
        /// display id while the activity reports no children.
        /// </summary>
        private JobActivityDto GetParentJob(JobActivityDto job) {
            if (job.ParentId == null) {
                return null; 
            }

            JobActivityDto parentJob = null;
            
            // When a parent list is supplied, only that list is searched, so a parent present only
            // in _jobsDto is not found.
            if (_parentJobActivitiesDto != null) {

                parentJob = _parentJobActivitiesDto.FirstOrDefault(p => p.Id == job.ParentId);
            }
            else
            {
                parentJob = _jobsDto.FirstOrDefault(x => x.Id.Equals(job.ParentId));
            }

            if (parentJob == null) {
                Logger.LogWarn($"Parent job with id {job.ParentId} not found"); 
            }

            // HasChildren must be exactly false; an activity with HasChildren null keeps an
            // intermediate parent.
            if (parentJob != null && parentJob.DisplayId == null && parentJob.ParentId != null && job?.HasChildren == false) {
                return null; 
            }

            return parentJob;
        }
        /// <summary>
        /// Writes the activity's own messages, then the messages of every descendant whose status
        /// is not OK, ordered by their StartTime text; a missing status counts as not OK.
        /// </summary>
        private void AddJobMessages(BackupJob backupJob, JobActivityDto job)
        {
            // Handle status messages
            // Add summary activity details to status message
            AddChildrenJobMessages(backupJob, job);

            var jobChildren = new List<JobActivityDto>();

            if (job?.HasChildren == true)
            {
                jobChildren.AddRange(GetChildrenJobs(job));
            }

            // Returns when there are no descendants or all of them are OK.
            if (jobChildren.Where(x => x.Result?.Status != "OK").Count() == 0) {
                return;
            }

            foreach (JobActivityDto child in jobChildren.Where(x => x.Result?.Status != "OK").OrderBy(i => i.StartTime).ToList()) {
                AddChildrenJobMessages(backupJob, child);
            }

        }
        /// <summary>
        /// Adds a status entry, any error details, one entry per step and the summaries, each
        /// prefixed with the display id or, failing that, the class type; JOB_GROUP activities
        /// always use "JOB_GROUP: ". The start falls back to the create time and the end falls back
        /// to the start.
        /// </summary>
        private void AddChildrenJobMessages(BackupJob backupJob, JobActivityDto job)
        {
            bool skipStatus = false;

            long startTime = job.StartTime != null ? job.StartTime.ToSelrifenDate().Value : job.CreateTime.ToSelrifenDate().Value; 
            long endDate = job.EndTime != null ? job.EndTime.ToSelrifenDate().Value : startTime;
            string preMessage = $"{(!string.IsNullOrEmpty(job.DisplayId) ? job.DisplayId : job.ClassType)}: ";

            if (job.ClassType == "JOB_GROUP")
            {
                preMessage = $"{job.ClassType}: ";
            }

            //PPDM_ERROR_CODES
            var errorCode = job?.Result?.Error?.Code ?? string.Empty;
            // The error set derived from the code is used below for FAILED steps; OK and
            // skipped-as-success results reset it to not-an-error.
            var errorSet = EventMessageHelper.GetErrorSetByStatusCode(errorCode);

            // OK and skipped-as-success produce plain messages; other known statuses produce error
            // entries at a fixed level, and any other status text is reported as an unknown error.
            switch (job?.Result?.Status)
            {
                case "OK":
                    EventMessageHelper.AddMessage(backupJob, $"{preMessage}The requested operation completed Successfully", startTime, true);
                    errorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                    break;
                case "OK_WITH_ERRORS":
                    EventMessageHelper.AddErrorMessage(backupJob, $"{preMessage}The requested operation Completed With Exceptions", startTime, ErrorSet.BACKUP_NOT_AN_ERROR);
                    break;
                case "FAILED":
                    EventMessageHelper.AddErrorMessage(backupJob, $"{preMessage}The requested operation was Failed", startTime, ErrorSet.BACKUP_SOFTWARE_ERROR);
                    break;
                case "CANCELED":
                    EventMessageHelper.AddErrorMessage(backupJob, $"{preMessage}The requested operation was Cancelled", startTime, ErrorSet.BACKUP_SOFTWARE_ERROR);
                    break;
                case "SKIPPED":
                    // skipStatus stays set for the rest of this call and downgrades every later
                    // error entry, including failed and cancelled steps.
                    if (_handleSkippedJobAsSuccess)
                    {
                        EventMessageHelper.AddMessage(backupJob, $"{preMessage}The requested operation was Skipped", startTime, true);
                        errorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                        skipStatus = true;
                    }
                    else
                        EventMessageHelper.AddErrorMessage(backupJob, $"{preMessage}The requested operation was Skipped", startTime, ErrorSet.BACKUP_SOFTWARE_ERROR);
                    break;
                case "UNKNOWN":
                    EventMessageHelper.AddErrorMessage(backupJob, $"{preMessage}The requested operation was Unknown", startTime, ErrorSet.BACKUP_UNKNOWN_ERROR);
                    break;
                default:
                    EventMessageHelper.AddErrorMessage(backupJob, $"{preMessage}The requested operation was {job.Result.Status}", startTime, ErrorSet.BACKUP_UNKNOWN_ERROR);
                    break;
            }

            // With an error code, reason and detailed description form one entry classified by
            // that code at the end time; without a code, each present part becomes its own entry
            // at the not-an-error level.
            if (job?.Result?.Error != null)
            {
                if (job?.Result?.Error?.Code != null)
                {
                    var errorMessage = $"{preMessage}{job?.Result?.Error?.Reason}\n\n{job?.Result?.Error?.DetailedDescription}";

                    if (skipStatus)
                        EventMessageHelper.AddMessage(backupJob, errorMessage, startTime, true);
                    else
                        EventMessageHelper.AddErrorMessageByStatusCode(backupJob, errorCode, endDate, errorMessage);
                }
                else
                {
                    if (job?.Result?.Error?.Reason != null)
                    {
                        var status = skipStatus ? ErrorSet.BACKUP_NOT_AN_ERROR : ErrorSet.BACKUP_NOT_AN_ERROR;
                        EventMessageHelper.AddErrorMessage(backupJob, $"{preMessage}{job?.Result?.Error?.Reason}", endDate, status);
                    }

                    if (job?.Result?.Error?.DetailedDescription != null)
                    {
                        var status = skipStatus ? ErrorSet.BACKUP_NOT_AN_ERROR : ErrorSet.BACKUP_NOT_AN_ERROR;
                        EventMessageHelper.AddErrorMessage(backupJob, $"{preMessage}{job?.Result?.Error?.DetailedDescription}", endDate, status);
                    }
                }

                // Extended reason and remediation are added whether or not a code is present;
                // remediation is always a plain message.
                if (job?.Result?.Error?.ExtendedReason != null)
                {
                    var status = skipStatus ? ErrorSet.BACKUP_NOT_AN_ERROR : ErrorSet.BACKUP_NOT_AN_ERROR;
                    EventMessageHelper.AddErrorMessage(backupJob, $"{preMessage}{job?.Result?.Error?.ExtendedReason} ", endDate, status);
                }

                //PPDM_ERROR_CODES
                if (job?.Result?.Error?.Remediation != null)
                {
                    EventMessageHelper.AddMessage(backupJob, $"{preMessage}REMEDIATION: {job?.Result?.Error?.Remediation} ", endDate, true);
                }
            }

            // Example: step "Copy" with status "FAILED" and 1500 ms gives "D1: STEP: Copy - FAILED
            // - Duration:1500ms"; CANCELED steps are software errors, FAILED steps use errorSet,
            // and others are plain messages.
            if (job?.Steps?.Count > 0) {
                foreach (var step in job?.Steps) {
                    var duration = step?.DurationInMillis == null ? "" : string.Format("Duration:{0}ms", step.DurationInMillis);
                    var message = $"{preMessage}STEP: {step.Name} - {step.Status} - {duration}";
                    long stepStartTime;

                    if (step?.StartTime != null) {
                        // A step without a start time, or one that converts to 0, is placed at the
                        // activity's end time.
                        stepStartTime = ((step?.StartTime?.ToSelrifenDate() ?? 0) == 0) ? endDate : step.StartTime.ToSelrifenDate().Value;
                    } else {
                        stepStartTime = endDate;
                    }

                    if (step.Status == "CANCELED")
                    {
                        var status = skipStatus ? ErrorSet.BACKUP_NOT_AN_ERROR : ErrorSet.BACKUP_SOFTWARE_ERROR;
                        EventMessageHelper.AddErrorMessage(backupJob, message, stepStartTime, status);
                    }
                    else if (step.Status == "FAILED")
                    {
                        var status = skipStatus ? ErrorSet.BACKUP_NOT_AN_ERROR : errorSet;
                        EventMessageHelper.AddErrorMessage(backupJob, message, stepStartTime, status);
                    } 
                    else {
                        EventMessageHelper.AddMessage(backupJob, message, stepStartTime, true);
                    }
                }
            }

            if (job?.Result?.Summaries != null)
            {
                // Summaries are joined with newlines and the text " summary string" is removed
                // before the entry is added at the end time.
                EventMessageHelper.AddMessage(backupJob, $"{preMessage}{string.Join("\n", job?.Result?.Summaries).Replace(" summary string", "")}", endDate, false);
            }
        }

        /// <summary>
        /// Category is checked before Subcategory; the "OTHER" key must exist in the map or the
        /// final lookup throws.
        /// </summary>
        private Level GetJobLevel(JobActivityDto job)
        {
            if (Const.BackupLevelNameMap.ContainsKey(job.Category))
            {
                return Const.BackupLevelNameMap[job.Category];
            }

            if (job?.Subcategory != null && Const.BackupLevelNameMap.ContainsKey(job.Subcategory))
            {
                return Const.BackupLevelNameMap[job.Subcategory];
            }

            return Const.BackupLevelNameMap["OTHER"];
        }

        private void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }

        /// <summary>
        /// Returns the vCenter name of the asset with the given id, or empty when the asset or its
        /// VM details are missing.
        /// </summary>
        private string GetVCenterName(string assetId)
        {
            return _assetsDto.Find(x => x.Id.Equals(assetId))?.Details?.Vm?.VcenterName ?? string.Empty;
        }

        /// <summary>
        /// Tries the activity's policy name, then the parent's policy name if the activity has a
        /// ParentId, then the category; the result may be empty.
        /// </summary>
        private string GetJobGroupName(JobActivityDto job, JobActivityDto parentJob)
        {
            string groupName = job?.ProtectionPolicy?.Name ?? string.Empty;
            if (string.IsNullOrEmpty(groupName) && !string.IsNullOrEmpty(job.ParentId))
            {
                groupName = parentJob?.ProtectionPolicy?.Name ?? string.Empty;
            }
            if (string.IsNullOrEmpty(groupName))
            {
                //V2 - default to category name; it will still be undefined if category does not exist
                if (!string.IsNullOrEmpty(job?.Category))
                {
                    groupName = job.Category;
                }
            }
            return groupName;
        }
        /// <summary>
        /// Tries, in order, the client keyed by the activity's asset id, the children's assets, and
        /// the parent's asset, and falls back to the server name, so the result is only blank if
        /// _serverName is.
        /// </summary>
        private string GetClientNameByJob(JobActivityDto job, JobActivityDto parentJob)
        {

            string clientName = string.Empty;

            if (job.Asset?.Id != null)
            {
                clientName = _clients.FirstOrDefault(x => x.ClientKey.Equals(job.Asset?.Id))?.ClientName ?? string.Empty;
            }

            // This check is added to detect the VM from child job incase of VMGroup Job
            if (string.IsNullOrWhiteSpace(clientName))
            {
                if (job?.HasChildren == true)
                {
                    foreach (JobActivityDto child in GetChildrenJobs(job))
                    {
                        if (child?.Asset?.Id != null)
                        {
                            // For a VMware JOB_GROUP the first child with an asset id decides: its
                            // vCenter name is taken and the loop stops, even when that name is
                            // empty.
                            if (job.ClassType == "JOB_GROUP" && job.IsVMWareVM())
                            {
                                if (child?.Asset?.Id != null)
                                {
                                    clientName = GetVCenterName(child?.Asset?.Id);
                                    break;
                                }
                            }

                            // For other groups, children are tried in descendant order until one
                            // maps to a known client.
                            if (string.IsNullOrWhiteSpace(clientName))
                            {
                                if (child?.Asset?.Id != null)
                                {
                                    clientName = _clients.FirstOrDefault(x => x.ClientKey == child?.Asset?.Id)?.ClientName ?? string.Empty;
                                }
                            }
                        }
                    }
                }
            }

            // The parent's asset is skipped when the activity's ParentId equals its own id.
            if (string.IsNullOrWhiteSpace(clientName) && job.ParentId != job.Id)
            {
                if (parentJob?.Asset?.Id != null)
                {
                    clientName = _clients.FirstOrDefault(x => x.ClientKey.Equals(parentJob?.Asset?.Id))?.ClientName ?? string.Empty;
                }
            }
            clientName = string.IsNullOrEmpty(clientName) ? _serverName : clientName;
            return clientName;
        }

        /// <summary>
        /// Checks in order: a VMware INDEX activity returns "INDEX", then the asset name, then the
        /// client name for a top-level JOB_GROUP, then the first descendant asset name for an
        /// intermediate node; otherwise the client name.
        /// </summary>
        private string GetTargetName(JobActivityDto job, string clientName)
        {
            if (job.IsVMWareVM() && job.Category == "INDEX")
            {
                return "INDEX";
            }

            if (job?.Asset?.Name != null)
            {
                return job.Asset.Name;
            }
            else if (job.ParentId == null && job.ClassType.Equals("JOB_GROUP")) 
            {
                // get the client name
                return clientName;
            } 
            else if (job?.ParentId != null && job?.HasChildren == true)
            {
                foreach (JobActivityDto child in GetChildrenJobs(job))
                {
                    if (child?.Asset?.Name != null)
                    {
                        return child.Asset.Name;
                    }
                }
            }

            return clientName;
        }

        /// <summary>
        /// Collects all descendants from _jobsDto: the direct children first, then each child's
        /// descendants appended in turn. Example: A has B and C, B has D, and C has E, giving [B,
        /// C, D, E].
        /// </summary>
        private List<JobActivityDto> GetChildrenJobs(JobActivityDto job)
        {
            var children = new List<JobActivityDto>();
            if (job?.HasChildren == true)
            {
                var details = _jobsDto.FindAll(x => x.ParentId != null && x.ParentId.Equals(job.Id));
                children.AddRange(details);
                foreach (var item in details)
                {
                    if (item?.HasChildren == true)
                    {
                        children.AddRange(GetChildrenJobs(item));
                    }
                }
            }

            return children;
        }

        /// <summary>
        /// The activity's ScheduleInfo wins as "type - description" or whichever part is present.
        /// Otherwise the policy operation matched by subcategory, or the only operation of a stage,
        /// gives "BackupType_Frequency", with weekdays for weekly schedules, e.g. "FULL_WEEKLY
        /// (MONDAY,FRIDAY)". Anything unresolved gives "Unknown".
        /// </summary>
        private string GetScheduleName(JobActivityDto job, string policyName)
        {
            if (job.ActivityInitiatedType == "MANUAL" || string.IsNullOrWhiteSpace(policyName)) { 
                    return string.Empty;
            }

            var unknownScheduleName = "Unknown";

            if (job.ScheduleInfo != null)
            {
                if (!string.IsNullOrWhiteSpace(job.ScheduleInfo.Type) && !string.IsNullOrWhiteSpace(job.ScheduleInfo.Description))
                {
                    return $"{job.ScheduleInfo.Type} - {job.ScheduleInfo.Description}";
                }
                else if (!string.IsNullOrWhiteSpace(job.ScheduleInfo.Type))
                {
                    return job.ScheduleInfo.Type;
                }
                else if (!string.IsNullOrWhiteSpace(job.ScheduleInfo.Description))
                {
                    return job.ScheduleInfo.Description;
                }
            }

            if (job?.ProtectionPolicy?.Id != null && _policyDto != null && job.Subcategory != null)
            {
                ProtectionPolicyDto policyObj = new ProtectionPolicyDto();
                policyObj = _policyDto.Find(x => x.Id.Equals(job.ProtectionPolicy.Id));
                if (policyObj == null || policyObj.Stages == null)
                {
                    return unknownScheduleName;
                }
                foreach (var stages in policyObj?.Stages)
                {
                    if (stages?.Operations != null)
                    {
                        foreach (var operation in stages.Operations)
                        {
                            // The first stage and operation that match return; a stage with a
                            // single operation matches regardless of backup type.
                            if (stages.Operations.Count == 1 || (operation.BackupType != null && string.Equals(operation.BackupType, job.Subcategory)))
                            {
                                var weekDays = string.Empty;
                                var frequay = operation.Schedule?.Frequency ?? string.Empty;
                                if (operation.Schedule != null)
                                {
                                    if (operation.Schedule?.Frequency != null)
                                    {
                                        if (operation.Schedule?.WeekDays != null)
                                        {
                                            // Frequency is compared in upper case; days are joined
                                            // with commas, the trailing comma is cut and the list
                                            // is wrapped in parentheses.
                                            if (string.Equals(operation.Schedule?.Frequency?.ToUpper(), "WEEKLY"))
                                            {
                                                foreach (string day in operation.Schedule.WeekDays)
                                                {
                                                    weekDays = weekDays + day + ",";
                                                }
                                                weekDays = " (" + weekDays.Substring(0, weekDays.Length - 1) + ")";
                                            }
                                        }
                                    }
                                }
                                return operation.BackupType + "_" + frequay + weekDays;
                            }

                        }
                    }
                }
            }

            return unknownScheduleName;

        }
        /// <summary>
        /// Returns retention in days as interval times the factor from GetUnitToDays, or 0 when no
        /// policy, stage or retention matches. Example: an interval of 2 with unit "WEEK" gives 14.
        /// </summary>
        private int GetRetentionDays(JobActivityDto job)
        {
            int retentionInSec = 0;

            if (job?.ProtectionPolicy?.Id != null && _policyDto != null && job.Subcategory != null)
            {
                ProtectionPolicyDto policyObj = new ProtectionPolicyDto();
                policyObj = _policyDto.Find(x => x.Id.Equals(job.ProtectionPolicy.Id));

                if (policyObj == null || policyObj.Stages == null)
                {
                    return retentionInSec;
                }

                foreach (var stages in policyObj.Stages)
                {
                    if (stages?.Operations != null)
                    {
                        foreach (var operation in stages.Operations)
                        {
                            if (stages.Operations.Count == 1 || operation.BackupType == job.Subcategory)
                            {
                                // For a matching operation, the extended retention whose selector
                                // targets that operation's id and has an interval wins.
                                foreach (var extendendedretention in stages?.ExtendedRetentions ?? Enumerable.Empty<PolicyExtendedRetentionsDto>())
                                {
                                    if (extendendedretention?.Selector?.OperationId == operation.Id && extendendedretention?.Retention?.Interval != null)
                                    {
                                        retentionInSec = GetUnitToDays(extendendedretention?.Retention?.Unit);
                                        return extendendedretention.Retention.Interval * retentionInSec;
                                    }

                                }
                            }

                            // This runs for every operation, matched or not, so in a stage without
                            // extended retentions the first operation returns the stage's own
                            // retention.
                            if (stages?.ExtendedRetentions == null || (stages?.ExtendedRetentions != null && stages.ExtendedRetentions.Count == 0))
                            {
                                if (stages?.Retention != null)
                                {
                                    retentionInSec = GetUnitToDays(stages?.Retention?.Unit);
                                    return stages.Retention.Interval * retentionInSec;
                                }
                            }
                        }
                    }
                }
            }

            return retentionInSec;
        }

        /// <summary>
        /// Uses fixed day counts: a month counts as 30 days and a year as 365; a null or unknown
        /// unit gives 0, which leaves the expiration date unset.
        /// </summary>
        private int GetUnitToDays(string unit)
        {
            switch (unit)
            {
                case "DAY":
                    return 1;
                case "WEEK":
                    return 7;
                case "MONTH":
                    return 30;
                case "YEAR":
                    return 365;
                default:
                    return 0;
            }
        }
    }
}
