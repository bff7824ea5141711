using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using PowerProtectCSM.Common;
using PowerProtectCSM.Dto;
using PowerProtectCSM.IoC.Repositories;
using PowerProtectCSM.IoC.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PowerProtectCSM.Bll
{
    public class BackupJobService : IBackupJobService
    {
        private readonly IApiRepository _apiRepository;
        /// <summary>
        /// Kept for the life of the service, never cleared, and shared by both interface methods.
        /// </summary>
        private readonly List<BackupJob> _backupJobs = new List<BackupJob>();
        private List<CloudAccountResponse> CloudAccounts;
        private List<ProtectionPlansResponse> ProtectionPlans;
        private List<Dto.JobsResponse> Jobs;
        private string ServerName;

        /// Any initialization that needs to be done within the BackupJobService class should be done here.
        public BackupJobService(IApiRepository repository)
        {
            _apiRepository = repository;
        }

        /// <summary>
        /// CollectBackupJobs gets all the completed backup jobs from job manager and 
        /// converts the jobs response DTO to selrifen BackupJob objects. 
        /// </summary>
        /// <param name="capture"></param>
        /// <param name="serverName"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public async Task<List<BackupJob>> CollectBackupJobs(Capture capture, string serverName, DateTime startDate, DateTime endDate)
        {
            ServerName = serverName;

            // With no capture, the three reads run at the same time; with one, they run in turn,
            // one after another.
            if (capture == null)
            {
                var cloudAccountsTask = _apiRepository.GetCloudAccounts(false, Common.Constants.CaptureTags.CompletedJobsCapture);
                var protectionPlansTask = _apiRepository.GetProtectionPlans(Common.Constants.CaptureTags.CompletedJobsCapture);
                var jobsTask = _apiRepository.GetJobs(startDate, endDate);

                await Task.WhenAll(
                    cloudAccountsTask,
                    protectionPlansTask,
                    jobsTask);

                // Awaiting a task that has already finished only unwraps its result and does not
                // call the API a second time.
                CloudAccounts = await cloudAccountsTask;
                ProtectionPlans = await protectionPlansTask;
                Jobs = await jobsTask;
            }
            else
            {
                CloudAccounts = await _apiRepository.GetCloudAccounts(false, Common.Constants.CaptureTags.CompletedJobsCapture);
                ProtectionPlans = await _apiRepository.GetProtectionPlans(Common.Constants.CaptureTags.CompletedJobsCapture);
                Jobs = await _apiRepository.GetJobs(startDate, endDate);
            }

            // Translate the JobsResponse objects into BackupJob objects
            if (Jobs?.Count > 0)
            {
                foreach (var job in Jobs)
                {
                    await ParseJob(job);
                }
            }

            return _backupJobs;
        }

        /// <summary>
        /// Returns new client objects with the client name and server name.
        /// </summary>
        /// <returns></returns>
        public List<Client> GetClients()
        {
            var clients = new List<Client>();

            // Distinct avoids a duplicate client when several jobs share a resource id, and jobs
            // with no resource id share one "" client.
            _backupJobs?.Select(job => job.ClientName).Distinct().ForEach(clientName =>
            {
                clients.Add(new Selrifen.ManagedAPI.Client
                {
                    ClientName = clientName
                });
            });

            // The server is always added as a client, even when no jobs were collected.
            clients.Add(new Client
            {
                ClientName = ServerName,
            });

            return clients;
        }

        private async Task ParseJob(Dto.JobsResponse job, ChildJobsResponse childJobsResp = null, ChildJob childJob = null, string taskName = null, JobTaskDetail task = null)
        {
            // Unfinished jobs, child jobs or tasks produce no record.
            if (BackupJobServiceHelper.IsJobStillProcessing(job, childJob, task))
                return;

            // A parent with children gives one record per child instead of its own record; passing
            // childJobsResp on the recursive calls stops this branch from running a second time.
            if (childJobsResp == null && job.HasChildren)
            {
                await ParseChildJobs(job);
                return;
            }
            else if (task == null && childJob != null && childJob.Tasks != null)
            {
                if (await ParseTasks(job, childJobsResp, childJob))
                    return;
            }

            var bjo = new BackupJob();

            // The first id found is used, starting with the most specific: child job, job,
            // original resource, then first attached volume, and "" when none is present.
            var resourceId = childJob?.Details?.ResourceId ?? job.Details?.ResourceId ?? job.Details?.OriginalResourceId ?? job.Details?.AttachDetails?.FirstOrDefault()?.VolumeId ?? "";

            resourceId = CommonServiceHelper.GetCleanResourceId(resourceId);
            // A new GUID on every call means re-running a collection gives different keys to the
            // same job.
            var guid = Guid.NewGuid();
            var uniqueId = guid.ToString();

            // *Please* keep lines aligned vertically, so that developers can verify that the line is 
            // set correctly (not-set BackupJob property causes weird errors in Selrifen)
            bjo.Key = uniqueId;                                                                                                             // Selrifen primary key
            bjo.Description = job.Id + ":" + uniqueId;                                                                                      // descriptive job name, decorated job id & guid
            bjo.ClientName = resourceId;                                                                                                    // protected object/client object
            bjo.CanonicalLevel = BackupJobServiceHelper.GetCanonicalLevel(job, childJobsResp, childJob);                                    // backup level
            // -1 marks the level code as not applicable.
            bjo.LevelCode = -1;                                                                                                             // corresponding backup level code number (NetBackup specific)
            bjo.LevelName = BackupJobServiceHelper.GetLevelName(job, childJobsResp, childJob);                                              // friendly backup level
            bjo.GroupDate = job.EndTime;                                                                                                    // date-time at which this group (job) completed
            bjo.StartDate = job.StartTime;                                                                                                  // date and time of group creation/initialization
            bjo.GroupName = BackupJobServiceHelper.GetGroupName(ProtectionPlans, job, childJobsResp, childJob);                             // job name, group job name
            bjo.TargetName = resourceId;                                                                                                    // destination target name

            // Gather "Backup Type" insight data
            var backupType = childJob?.Details?.ResourceType ?? job?.Details?.ResourceType;
            if (!string.IsNullOrEmpty(backupType))
            {
                bjo.BackupJobExtension.Add(new BackupJobExtension
                {
                    ColumnName = "Backup Type",
                    ColumnValue = backupType
                });
            }

            // Gather Size/Original Size insight data
            bjo.ByteCount = BackupJobServiceHelper.GetByteCount(job);                                                                       // number of bytes written
            bjo.BytesBackedUp = Common.Constants.DataConstants.UnavailableCount;                                                            // bytes of data protected/backed up (Pre-Dedup)
            bjo.BytesProtected = Common.Constants.DataConstants.UnavailableCount;                                                           // bytes of data protected/backup up (Post-Dedup)
            bjo.BytesCompressed = Common.Constants.DataConstants.UnavailableCount;                                                          // number of bytes that were compressed from the original data size (not available)
            bjo.BytesPostDedup = Common.Constants.DataConstants.UnavailableCount;                                                           // bytes of data protected/backed up (Post-Dedup)
            bjo.ExpirationDate = await BackupJobServiceHelper.GetExpirationDate(_apiRepository, job, childJob);                             // expiration date
            bjo.FileCount = Common.Constants.DataConstants.UnavailableCount;                                                                // number of files backed up (not supported by source APIs)
            // GroupDuration stays 0, while JobDuration is computed from the parent job's times
            // even for child and task records.
            bjo.GroupDuration = 0; // total time to protect the group/job including child jobs
            bjo.JobDuration = job.EndTime - job.StartTime; // total time to protect the job
            bjo.CanonicalType = BackupJobServiceHelper.GetCanonicalType(CloudAccounts, job, childJob);
            bjo.ProprietaryType = childJob?.Details?.ResourceType ?? job?.Details?.ResourceType;
            bjo.PolicyName = BackupJobServiceHelper.GetPolicyName(ProtectionPlans, job, childJobsResp, childJob);                           // policy/protection plan name
            bjo.ScheduleName = BackupJobServiceHelper.GetPlanName(ProtectionPlans, job, childJobsResp, childJob);                           // plan name
            bjo.Comment = "";                                                                                                               // user comments, not available in these records/API
            bjo.ErrorCount = 0;                                                                                                             // number of recorded job errors/warnings
            bjo.ErrorSet = 0;                                                                                                               // flag indicating job status // Selrifen 15.2     
            bjo.QueuedDate = 0;                                                                                                             // job/group queued date, n/a if not "queued"
            bjo.GroupID = 0;                                                                                                                // group id, whatever this might hold
            bjo.GroupSession = job.Id;                                                                                                      // job manager job session id
            bjo.JobSession = "";                                                                                                            // no additional job session information
            bjo.VMInstanceUuid = resourceId;                                                                                                // vm instance uuid

            // Add all plan and job status messages
            BackupJobServiceHelper.AddJobMessages(bjo, job, childJob, taskName, task);

            // Added only after every field is set; a throw above leaves no partial record in the
            // list.
            _backupJobs.Add(bjo);
        }

        private async Task ParseChildJobs(Dto.JobsResponse job)
        {
            // Makes one API call per parent job; a null response or no child jobs produces no
            // records for that job.
            var childJobsResponse = await _apiRepository.GetChildJobs(job.Id);

            if (childJobsResponse?.Details?.ChildJobs?.Count > 0)
            {
                foreach (var childJob in childJobsResponse.Details.ChildJobs)
                {
                    await ParseJob(job, childJobsResponse, childJob);
                }
            }
        }

        private async Task<bool> ParseTasks(Dto.JobsResponse job, ChildJobsResponse childJobsResp, ChildJob childJob)
        {
            // Returns true when at least one list had tasks, so the caller skips the child job's
            // own record.
            bool found = false;
            if (childJob?.Tasks?.CrossAccountCopies?.Count > 0)
            {
                found = true;
                foreach (var task in childJob.Tasks.CrossAccountCopies)
                {
                    await ParseJob(job, childJobsResp, childJob, Common.Constants.TaskName.CrossAccountCopies, task);
                }
            }

            if (childJob?.Tasks?.CrossRegionCopies?.Count > 0)
            {
                found = true;
                foreach (var task in childJob.Tasks.CrossRegionCopies)
                {
                    await ParseJob(job, childJobsResp, childJob, Common.Constants.TaskName.CrossRegionCopies, task);
                }
            }

            if (childJob?.Tasks?.ResourceRegionCopies?.Count > 0)
            {
                found = true;
                foreach (var task in childJob.Tasks.ResourceRegionCopies)
                {
                    await ParseJob(job, childJobsResp, childJob, Common.Constants.TaskName.ResourceRegionCopies, task);
                }
            }

            return found;
        }
    }
}
