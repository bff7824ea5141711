/*
 * Turns Cohesity activity records for a date range into BackupJob objects. CollectBackupJobs
 * converts the range to epoch microseconds and loads sources, policies and activities through
 * IApiRepository. It then drops runs still in progress and passes each remaining activity through
 * GetParamsDtoFromActivity, which flattens the type-specific parameters into one ParamsDto.
 * ParseJob builds the job from that, looking up its policy for level, schedule and expiry. The
 * fetched policies and sources are stored on the instance and replaced on every collection call;
 * GetClients derives clients from the collected jobs, and TestConnection probes the API.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using CohesityHelios.Common;
using CohesityHelios.Common.Enums;
using static CohesityHelios.Common.Constants;
using CohesityHelios.Dto;
using CohesityHelios.IoC.Repositories;
using CohesityHelios.IoC.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CohesityHelios.Bll
{
    public class BackupJobService : IBackupJobService
    {
        private readonly IApiRepository _apiRepository;
        /// <summary>
        /// Filled by CollectBackupJobs and overwritten on each call; ParseJob receives it as an
        /// argument rather than reading the field.
        /// </summary>
        private PoliciesResponse Policies;
        private SourcesResponse Sources;

        public BackupJobService(IApiRepository repository)
        {
            _apiRepository = repository;
        }

        /// <summary>
        /// Reports reachability by requesting regions and discarding the result. Only
        /// CohesityHeliosException becomes a failed response carrying its message; any other
        /// exception propagates to the caller.
        /// </summary>
        public async Task<ResponseDefault> TestConnection()
        {
            ResponseDefault response = new();
            try
            {
                await _apiRepository.GetRegions(true);
                response.Success = true;
            }
            catch (CohesityHeliosException ex)
            {
                response.Success = false;
                response.Message = ex.Message;
            }
            return response;
        }

        public async Task<List<BackupJob>> CollectBackupJobs(Capture capture, DateTime startDate, DateTime endDate)
        {
            // The activity request filters by epoch microseconds, so both bounds are converted
            // before the request is built.
            long fromTimeUsecs = SelrifenUtils.DateTimeToEpochTimeMicroSeconds(startDate);
            long toTimeUsecs = SelrifenUtils.DateTimeToEpochTimeMicroSeconds(endDate);
            List<BackupJob> backupJobs = new();

            ActivityResponse activityResponse = new();
            ActivityRequest activityRequest = new ActivityRequest()
            {
                fromTimeUsecs = fromTimeUsecs,
                toTimeUsecs = toTimeUsecs,
            };

            // With capture off (None) the three fetches run at the same time; capture and
            // playback run them one after another.
            if (capture == Capture.None)
            {
                var tSources = _apiRepository.GetSources();
                var tPolicies = _apiRepository.GetPolicies();
                var tActivity = _apiRepository.GetActivities(activityRequest);

                // Once WhenAll completes, the awaits below only read the results of finished
                // tasks.
                await Task.WhenAll(tSources, tPolicies, tActivity);

                Sources = await tSources;
                Policies = await tPolicies;
                activityResponse = await tActivity;
            }
            else
            {
                Sources = await _apiRepository.GetSources();
                Policies = await _apiRepository.GetPolicies();
                activityResponse = await _apiRepository.GetActivities(activityRequest);
            }

            // Activities whose backup, archival or restore parameters report status Running are
            // removed, so only finished runs become jobs.
            activityResponse.activity = activityResponse.activity.Where(x => BackupJobServiceHelper.IsNotRunning(x)).ToList();

            foreach (var activity in activityResponse.activity)
            {
                // Activity types other than ArchivalRun, BackupRun and Restore give null and are
                // skipped.
                ParamsDto paramsDto = GetParamsDtoFromActivity(activity);
                if (paramsDto != null)
                {
                    BackupJob job = ParseJob(activity, paramsDto, Policies);
                    if (job != default(BackupJob))
                    {
                        backupJobs.Add(job);
                    }
                }
            }

            return backupJobs;
        }

        /// <summary>
        /// Builds one Client per distinct ClientName among the jobs; repeated names, including
        /// repeated null names, collapse to a single entry.
        /// </summary>
        public List<Client> GetClients(List<BackupJob> jobs)
        {
            List<Client> clients = new();
            jobs.Select(job => job.ClientName).Distinct().ForEach(clientName =>
            {
                clients.Add(new Client
                {
                    ClientName = clientName
                });
            });
            return clients;
        }

        /// <summary>
        /// Flattens the type-specific parameter block of an activity into a ParamsDto. Times are
        /// converted from microseconds to milliseconds and fall back to the default long when
        /// missing. Byte counts missing from the payload become -1, and unrecognised types return
        /// null.
        /// </summary>
        private ParamsDto GetParamsDtoFromActivity(Activity activity)
        {
            ParamsDto paramsDto = new();
            switch (activity.type)
            {
                case "ArchivalRun":

                    paramsDto.runId = activity.archivalRunParams?.runId;
                    paramsDto.runType = activity.archivalRunParams?.runType;
                    paramsDto.startTime = BackupJobServiceHelper.ConvertCohesityDateToSelrifenDate(activity.archivalRunParams?.startTimeUsecs) ?? default;
                    paramsDto.endTime = BackupJobServiceHelper.ConvertCohesityDateToSelrifenDate(activity.archivalRunParams?.endTimeUsecs) ?? default;
                    paramsDto.groupName = activity.archivalRunParams?.policyName;
                    paramsDto.bytesProtected = activity.archivalRunParams?.logicalSizeBytes ?? -1;
                    paramsDto.bytesCount = activity.archivalRunParams?.bytesWritten ?? -1;
                    paramsDto.bytesBackedUp = activity.archivalRunParams?.bytesRead ?? -1;
                    paramsDto.errorMessage = activity.archivalRunParams?.errorMessage;
                    paramsDto.messageCode = activity.archivalRunParams?.messageCode;
                    paramsDto.policyName = activity?.archivalRunParams?.policyName;
                    paramsDto.protectionEnvironmentType = activity.archivalRunParams?.protectionEnvironmentType;

                    break;
                case "BackupRun":

                    paramsDto.runId = activity.backupRunParams?.runId;
                    // Backup runs get a fixed run type label, which also serves as the protection
                    // environment fallback below when none is reported.
                    paramsDto.runType = "Backup";
                    paramsDto.startTime = BackupJobServiceHelper.ConvertCohesityDateToSelrifenDate(activity.backupRunParams?.startTimeUsecs) ?? default;
                    paramsDto.endTime = BackupJobServiceHelper.ConvertCohesityDateToSelrifenDate(activity.backupRunParams?.endTimeUsecs) ?? default;
                    paramsDto.groupName = activity.backupRunParams?.policyName;
                    paramsDto.bytesProtected = activity.backupRunParams?.logicalSizeBytes ?? -1;
                    paramsDto.bytesCount = activity.backupRunParams?.bytesWritten ?? -1;
                    paramsDto.bytesBackedUp = activity.backupRunParams?.bytesRead ?? -1;
                    paramsDto.errorMessage = activity.backupRunParams?.errorMessage;
                    paramsDto.messageCode = activity.backupRunParams?.messageCode;
                    paramsDto.policyName = activity.backupRunParams?.policyName;
                    paramsDto.protectionEnvironmentType = activity.backupRunParams?.protectionEnvironmentType;

                    break;
                case "Restore":

                    paramsDto.runId = activity.recoveryParams?.id;
                    paramsDto.runType = activity.recoveryParams?.recoveryType;
                    // Restores set no endTime, so CalculateJobDuration sees whatever value the new
                    // ParamsDto starts with; byte counts are not reported and stay -1.
                    paramsDto.startTime = BackupJobServiceHelper.ConvertCohesityDateToSelrifenDate(activity.recoveryParams?.startTimeUsecs) ?? default;
                    paramsDto.groupName = activity.recoveryParams?.name;
                    paramsDto.bytesProtected = -1;
                    paramsDto.bytesCount = -1;
                    paramsDto.bytesBackedUp = -1;
                    paramsDto.errorMessage = activity.recoveryParams?.errorMessage;
                    paramsDto.messageCode = activity.recoveryParams?.messageCode;
                    paramsDto.policyName = activity.recoveryParams?.policyName;
                    // A restore's environment type is its recovery type.
                    paramsDto.protectionEnvironmentType = paramsDto.runType;

                    break;
                default:
                    paramsDto = null;
                    break;
            }

            if (paramsDto != null)
            {
                //Resolve Null
                if (string.IsNullOrEmpty(paramsDto.protectionEnvironmentType)) paramsDto.protectionEnvironmentType = paramsDto.runType;

                // The client name defaults to the source name, or Unknown when objectData or
                // sourceName is null.
                paramsDto.clientName = activity.objectData?.sourceName ?? "Unknown";
                // Environments listed in DataConstants with UseAsClientName report the object
                // itself as the client, and that name is not defaulted, so it may be null. An
                // environment missing from the list keeps the source name.
                if (DataConstants.environments
                    .FirstOrDefault(x => x.kCode == activity.objectData?.environment)?.UseAsClientName ?? false)
                {
                    paramsDto.clientName = activity.objectData?.name;
                }
                paramsDto.targetName = activity.objectData?.name ?? "Unknown";
            }

            return paramsDto;
        }

        /// <summary>
        /// Builds one BackupJob from an activity and its flattened parameters. The policy is found
        /// by exact name match, with the first match winning, and may be null; the policy-based
        /// helpers below accept a null policy.
        /// </summary>
        private BackupJob ParseJob(Activity activity, ParamsDto paramsDto, PoliciesResponse policies)
        {
            BackupJob expectedBackupJob = new();

            Policy thePolicy = policies?.policies?.Where(x => x.name == paramsDto.policyName)?.FirstOrDefault();
            // paramsDto.startTime is in epoch milliseconds; the DateTime form is needed only to
            // add retention periods for the expiry date.
            DateTime startTime = Selrifen.ManagedAPI.SelrifenUtils.EpochTimeMilliSecondsToUniversalDateTime(paramsDto.startTime);

            // A fresh GUID per job, so keys are not stable across repeated collections of the same
            // activity.
            Guid jobKey = Guid.NewGuid();

            //--Level--
            EnumActivityType backupType = BackupJobServiceHelper.GetActivityType(activity);
            Level levelDetails = BackupJobServiceHelper.GetLevel(backupType);

            // For backup runs the canonical level comes from the policy: Incremental if it defines
            // an incremental schedule, else Full if it defines full backups, else Unknown.
            if (levelDetails.LevelName == "BackupRun")
            {
                levelDetails.CanonicalName = BackupJobServiceHelper.EvaluateCanonicalLevelInThePolicy(thePolicy);
            }

            expectedBackupJob.ClientName = paramsDto.clientName;
            expectedBackupJob.Description = paramsDto.runId ?? "";
            expectedBackupJob.CanonicalLevel = levelDetails.CanonicalName;
            expectedBackupJob.LevelCode = levelDetails.LevelCode;
            expectedBackupJob.LevelName = BackupJobServiceHelper.FixName(levelDetails.LevelName ?? "Unknown");
            expectedBackupJob.GroupDate = paramsDto.startTime;
            expectedBackupJob.StartDate = paramsDto.startTime;
            expectedBackupJob.GroupName = paramsDto.groupName ?? "";
            expectedBackupJob.TargetName = paramsDto.targetName;
            // End minus start in milliseconds, clamped to 0 when the end precedes the start.
            expectedBackupJob.JobDuration = BackupJobServiceHelper.CalculateJobDuration(paramsDto);
            expectedBackupJob.Key = jobKey.ToString();
            expectedBackupJob.BackupJobExtension.Add(new BackupJobExtension()
            {
                ColumnName = "Backup Type",
                ColumnValue = BackupJobServiceHelper.FixName(paramsDto.protectionEnvironmentType)
            });
            expectedBackupJob.ByteCount = paramsDto.bytesCount;
            expectedBackupJob.BytesBackedUp = paramsDto.bytesBackedUp;
            expectedBackupJob.BytesProtected = paramsDto.bytesProtected;
            // Compression, dedup and file counts are not taken from the activity and are set to
            // -1.
            expectedBackupJob.BytesCompressed = -1;
            expectedBackupJob.BytesPostDedup = -1;
            // Null when no policy matches the name; otherwise the start time plus the policy's
            // regular retention.
            expectedBackupJob.ExpirationDate = BackupJobServiceHelper.GetExpirationDate(startTime, paramsDto.policyName, policies);
            expectedBackupJob.FileCount = -1;
            expectedBackupJob.GroupDuration = 0;
            expectedBackupJob.CanonicalType = "Other";
            expectedBackupJob.ProprietaryType = "Unknown";
            expectedBackupJob.PolicyName = paramsDto.policyName;
            // Must come after CanonicalLevel is assigned, since the schedule described depends on
            // that level.
            expectedBackupJob.ScheduleName = BackupJobServiceHelper.GetScheduleName(expectedBackupJob.CanonicalLevel, thePolicy);

            //Backup Event
            BackupEvent eventTask = BackupJobServiceHelper.GetBackupEvent(activity, paramsDto);
            // Each job gets exactly one event, which carries the error classification; a run with
            // no error message counts as successful.
            expectedBackupJob.BackupEvent.Add(eventTask);

            return expectedBackupJob;
        }
    }
}
