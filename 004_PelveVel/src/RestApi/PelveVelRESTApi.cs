/*
 * Collects backup jobs, in-progress jobs, policies and media inventory from a PelveVel REST API
 * and submits them to the plugin's Repository as a Selrifen plugin. The constructor stores the
 * server properties, applies defaults and creates the policy JSON files. Each public Collect
 * method first configures CaptureUtil, then blocks on a private async Do* method and wraps any
 * failure in CollectBackupException. Outside Playback mode the Do* methods validate the server
 * properties and build a PelveVelMapperForApi, which PelveVelBackupMapperForCapture uses to fetch
 * data, and mapper classes turn the fetched DTOs into Selrifen objects. A backup log run can save
 * policy clients and targets as JSON that a later policy collection reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using PelveVel.RestApi.Api.Models;
using PelveVel.RestApi.Api.Dto;
using PelveVel.RestApi.Api.ResponseModels;
using PelveVel.RestApi.Common;
using PelveVel.RestApi.Mappers;
using Newtonsoft.Json;
using PelveVel.RestApi.Api;

namespace PelveVel.RestApi
{
    public class PelveVelRESTApi : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection, IPolicyCollector, IMediaInventoryCollector
    {
        /// <summary>
        /// Repository working directory, stored at construction. CaptureUtil uses it as the capture
        /// directory, and its parent directory holds the policy folder.
        /// </summary>
        private string CapturePathActual;

        #region Connection Properties
        private string ApiHostName { get; set; }
        private int ApiPort { get; set; }
        private ApiVersion ApiVersion { get; set; }
        /// <summary>
        /// Holds the URL scheme, "https" or "http", chosen from the YesNoSelection passed to the
        /// constructor; ApiCredential puts it at the front of the base URL.
        /// </summary>
        private string SSLCertificate { get; set; }
        private string UserName { get; set; }
        /// <summary>
        /// Kept as given here; ApiCredential is what Base64-encodes it before it reaches the
        /// client.
        /// </summary>
        private string Password { get; set; }
        /// <summary>
        /// With Token authentication CheckServerProperties requires both this and RefreshToken to
        /// be non-empty.
        /// </summary>
        private string AccessToken { get; set; }
        private string RefreshToken { get; set; }
        #endregion

        private TargetFormat IndexingTargetFormat { get; set; }
        /// <summary>
        /// In Playback the Do* methods skip the property check and build no API mapper; Capture and
        /// Playback also pick the CaptureUtil mode flag.
        /// </summary>
        private Capture CaptureMode { get; set; }
        private int RetryWaitTimeoutSeconds { get; set; }
        private int RetryCount { get; set; }
        private int TokenTimeOutMinutes { get; set; }
        private int PageSizeLimit { get; set; }
        /// <summary>
        /// Set by the constructor from hours, not passed in as seconds.
        /// </summary>
        private int LookupSeconds { get; set; }
        private ushort MaximumNumberOfParallelCollections { get; set; }
        private ClientNameSourceSelection ClientNameSource { get; set; }
        /// <summary>
        /// A value of 0 puts all jobs into one chunk in DoCollectBackupLog.
        /// </summary>
        private int ChunkForJobDetailRequests { get; set; }
        private YesNoSelection CollectJobEvents { get; set; }
        private YesNoSelection CollectJobPolicies { get; set; }
        private string PolicyClientFilePath { get; set; }
        private string PolicyTargetFilePath { get; set; }
        /// <summary>
        /// No sends policy collection through DoCollectPoliciesUsingBackups and makes backup log
        /// runs save policy JSON files; any other value collects policies from plans.
        /// </summary>
        private YesNoSelection CollectPoliciesFromBackups { get; set; }
        private RestApiAuthenticationType RestApiAuthenticationType { get; set; }
        /// <summary>
        /// Each read builds a new client from a freshly built ApiCredential, so two reads give two
        /// separate client objects.
        /// </summary>
        private PelveVelRestApiClient RestApiClient => new PelveVelRestApiClient(ApiCredential);
        /// <summary>
        /// Also new on every read, wrapping a new RestApiClient.
        /// </summary>
        private PelveVelMapperForApi ApiMapper => new PelveVelMapperForApi(RestApiClient);
        private PelveVelRestApiCredential ApiCredential => new PelveVelRestApiCredential
        {
            PelveVelBaseURL = string.Format("{0}://{1}:{2}", this.SSLCertificate, this.ApiHostName, this.ApiPort).Trim().TrimEnd('/') ?? string.Empty,
            AuthenticationURL = string.Format("{0}/api/Login", this.ApiVersion),
            Version = this.ApiVersion,
            RestApiAuthenticationType = this.RestApiAuthenticationType,
            Username = this.UserName,
            Password = string.IsNullOrEmpty(this.Password) ? string.Empty : System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(this.Password)),
            Token = this.AccessToken,
            AuthToken = Common.AuthTokenFactory.Create(this.Repository.WorkingDir, this.Server, this.AccessToken, this.RefreshToken, false),
            RetryCount = this.RetryCount,
            RetryWaitTimeoutSeconds = this.RetryWaitTimeoutSeconds,
            TokenTimeOutMinutes = this.TokenTimeOutMinutes,
            PageSizeLimit = this.PageSizeLimit,
            LookupSeconds = this.LookupSeconds,
            MaximumNumberOfParallelCollections = this.MaximumNumberOfParallelCollections,
            CollectJobEvents = CollectJobEvents,
            CollectJobPolicies = CollectJobPolicies,
            ChunkForJobDetailRequests = this.ChunkForJobDetailRequests,
            CollectPoliciesFromBackups = CollectPoliciesFromBackups
        };

        /// <summary>
        /// Main plugin constructor
        /// </summary>
        /// <param name="apiHostName"> REST API Host name or IP</param>
        /// <param name="apiPort"> REST API Port</param>
        /// <param name="apiVersion"> REST API authentication version</param>
        /// <param name="userName"> The user name.</param>
        /// <param name="password"> The password.</param>
        /// <param name="indexingTargetFormat">Catalog Index Targeting (tape label, image or sequence)</param>
        /// <param name="server">The server.</param>
        /// <param name="timeZone">The time zone.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="captureMode">The capture mode.</param>
        /// <param name="repository">The Repository that holds the API Client.</param>
        public PelveVelRESTApi
        (
            string apiHostName,
            YesNoSelection sslCertificate,
            int apiPort,
            ApiVersion apiVersion,
            RestApiAuthenticationType restApiAuthenticationType,
            string username,
            string password,
            string accessToken,
            string refreshToken,
            TargetFormat indexingTargetFormat,
            string server,
            TimeZoneInfo timeZone,
            System.DateTime startDate,
            System.DateTime endDate,
            Capture captureMode,
            Repository repository,
            int retryWaitTimeoutSeconds,
            int retryCount,
            int tokenTimeOutMinutes,
            int pageSizeLimit,
            int lookupHours,
            ushort _maximumNumberOfParallelCollections,
            ClientNameSourceSelection clientNameSource,
            int chunkForJobDetailRequests,
            YesNoSelection collectJobEvents,
            YesNoSelection collectJobPolicies,
            YesNoSelection collectPoliciesFromBackups
        )
        {
            // An empty host name falls back to the server name, so the host check in
            // CheckServerProperties fails only when both are empty.
            this.ApiHostName = string.IsNullOrEmpty(apiHostName) ? server : apiHostName;
            // Only Yes selects https; every other selection gives plain http.
            this.SSLCertificate = sslCertificate == YesNoSelection.Yes ? "https" : "http";
            this.ApiPort = apiPort == 0 ? 80 : apiPort;
            this.ApiVersion = apiVersion;
            this.RestApiAuthenticationType = restApiAuthenticationType;
            this.UserName = username;
            this.Password = password;

            this.AccessToken = accessToken;
            this.RefreshToken = refreshToken;

            this.IndexingTargetFormat = indexingTargetFormat;

            // Server, TimeZone, StartDate, EndDate, Repository and Logger are inherited members.
            // StartDate and EndDate bound the job request in DoCollectBackupLog.
            this.Server = server;
            this.TimeZone = timeZone;
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.CaptureMode = captureMode;
            this.CapturePathActual = repository.WorkingDir;
            this.RetryWaitTimeoutSeconds = retryWaitTimeoutSeconds;
            this.RetryCount = retryCount;
            // Zero or negative timeouts default to 30 minutes, and zero or negative page sizes
            // default to 20000.
            this.TokenTimeOutMinutes = tokenTimeOutMinutes > 0 ? tokenTimeOutMinutes : 30;
            this.PageSizeLimit = pageSizeLimit > 0 ? pageSizeLimit : 20000;
            // Hours become seconds, so 2 gives 7200, and zero or a negative value gives 0.
            this.LookupSeconds = lookupHours > 0 ? (lookupHours * 3600) : 0;
            this.Repository = repository;
            this.ClientNameSource = clientNameSource;

            // Policy files sit beside the working directory, not inside it. A working directory
            // C:\data\work gives C:\data\policy\policyclient.json, with the parts joined by
            // backslashes.
            string parentWorkingDir = Directory.GetParent(this.CapturePathActual).FullName.TrimEnd('\\');
            string policyDirectoryPath = parentWorkingDir + @"\policy";
            this.PolicyClientFilePath = parentWorkingDir + @"\policy\policyclient.json";
            this.PolicyTargetFilePath = parentWorkingDir + @"\policy\policytarget.json";
            this.MaximumNumberOfParallelCollections = _maximumNumberOfParallelCollections;
            this.ChunkForJobDetailRequests = chunkForJobDetailRequests;
            this.CollectJobEvents = collectJobEvents;
            this.CollectJobPolicies = collectJobPolicies;
            this.CollectPoliciesFromBackups = collectPoliciesFromBackups;

            // Creates the folder and empty files up front so that later File.ReadAllText calls
            // find them; an empty file is read back as an empty list.
            if (!Directory.Exists(policyDirectoryPath))
            {
                Directory.CreateDirectory(policyDirectoryPath);
            }
            if (!File.Exists(this.PolicyClientFilePath))
            {
                // CreateText returns an open writer, and disposing it at once closes the file,
                // leaving it at zero length.
                File.CreateText(this.PolicyClientFilePath).Dispose();
            }
            if (!File.Exists(this.PolicyTargetFilePath))
            {
                File.CreateText(this.PolicyTargetFilePath).Dispose();
            }
        }


        #region Public Methods

        /// <summary>
        /// Tests if Selrifen can connect to the Server.
        /// </summary>
        /// <exception cref="TestConnectionException">TestConnectionException</exception>
        public void TestConnection()
        {
            // One generic message serves every failure path, because the catch below rewraps all
            // exceptions with it.
            var errorMessage = "Pelvevel REST API Console URL or credential is invalid.";

            try
            {
                // Missing properties throw TestConnectionException here, which the catch below
                // logs and rewraps with the generic message.
                CheckServerProperties();
                // Authenticate and the later GetServerVersion each run on a new client from
                // RestApiClient, and both async calls are blocked on synchronously.
                var authenticationResponse = RestApiClient.Authenticate().GetAwaiter().GetResult();
                if (authenticationResponse)
                {
                    // Only Token authentication also requires that a server version can be fetched
                    // and parsed to a non-empty string.
                    if (this.RestApiAuthenticationType == RestApiAuthenticationType.Token)
                    {
                        var serverVersionResponse = RestApiClient.GetServerVersion().GetAwaiter().GetResult();
                        if (serverVersionResponse == null)
                        {
                            Logger.LogDomError("Test connection failed getting ServerVersion.");
                            throw new TestConnectionException("Test connection failed getting ServerVersion.");
                        }
                        if (string.IsNullOrEmpty(Common.Utility.ParseServerVersion(serverVersionResponse)))
                        {
                            Logger.LogDomError("Test connection failed getting ServerVersion.");
                            throw new TestConnectionException(errorMessage);
                        }
                    }
                    Logger.LogDomInfo("Test connection successful.");
                    return;
                }
                else
                {
                    Logger.LogDomError("Test connection failed. " + errorMessage);
                    throw new TestConnectionException(errorMessage);
                }
            }
            catch (Exception e)
            {
                // Every exception ends here, including the TestConnectionExceptions thrown inside
                // the try. Callers therefore always get the generic message with the original as
                // InnerException, and failures already logged above are logged a second time.
                Logger.LogDomError("Test connection failed. " + errorMessage, e);
                throw new TestConnectionException(errorMessage, e);
            }
        }

        /// <summary>
        /// Gets the build from managed plugin.
        /// </summary>
        /// <returns></returns>
        public string GetBuildFromManagedPlugin()
        {
            // Fixed build identifier that InitializeCaptureUtil registers with CaptureUtil as the
            // plugin version.
            return "26E34708";
        }


        /// <summary>
        /// Gets the backup jobs, clients and server version
        /// from the Pelvevel REST API
        /// </summary>
        /// <exception cref="Selrifen.ManagedAPI.CollectBackupException">CollectBackupException</exception>
        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            // Runs outside the try, so a failure while setting up CaptureUtil propagates unwrapped
            // instead of as CollectBackupException.
            InitializeCaptureUtil();

            try
            {
                // GetAwaiter().GetResult() rethrows the task's own exception rather than an
                // AggregateException; the aggregate branch below covers exceptions that are
                // themselves aggregates.
                DoCollectBackupLog(BackupUpdateType.BackupLog).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                // The message holds the summary line, then the flattened inner messages or
                // e.Message, then e.ToString() appended with no separator.
                string message = string.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}", System.Environment.NewLine, e is AggregateException ? GetAggregateExceptionMessage(e as AggregateException) : e.Message) + e.ToString();
                throw new CollectBackupException(message, e);
            }
        }

        /// <summary>
        /// Gets the In Progress Jobs from Pelvevel Jobs
        /// </summary>
        /// <exception cref="Selrifen.ManagedAPI.CollectBackupException">CollectBackupException</exception>
        public void CollectInProgressJobs()
        {
            // Same flow as CollectBackupLog, with the update type selecting in-progress jobs, so
            // the finally block in DoCollectBackupLog submits those instead.
            InitializeCaptureUtil();

            try
            {
                DoCollectBackupLog(BackupUpdateType.InProgressJobs).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                string message = string.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}", System.Environment.NewLine, e is AggregateException ? GetAggregateExceptionMessage(e as AggregateException) : e.Message) + e.ToString();
                throw new CollectBackupException(message, e);
            }
        }

        /// <summary>
        /// Collects Pelvevel policies, these are sub clients
        /// </summary>
        public void CollectPolicy()
        {
            InitializeCaptureUtil();

            try
            {
                // The branch inside DoCollectPolicies chooses between backup-based and plan-based
                // policy collection.
                DoCollectPolicies().GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                string message = string.Format("Error found while collecting policy data. Please review log for detail.{0}Error: {1}", System.Environment.NewLine, e is AggregateException ? GetAggregateExceptionMessage(e as AggregateException) : e.Message) + e.ToString();
                throw new CollectBackupException(message, e);
            }
        }

        public void CollectMediaInventory()
        {
            InitializeCaptureUtil();

            try
            {
                // Covers pools, devices, images and volumes in one pass; an exception at any step
                // is wrapped like the other Collect methods.
                DoCollectMediaIntentories().GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                string message = string.Format("Error found while collecting media inventories. Please review log for detail.{0}Error: {1}", System.Environment.NewLine, e is AggregateException ? GetAggregateExceptionMessage(e as AggregateException) : e.Message) + e.ToString();
                throw new CollectBackupException(message, e);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fetches the server version, storage policies, storage pools and backup jobs, then
        /// processes the jobs in end-time order in chunks, fetching details and mapping each chunk
        /// into run-wide lists. Submission to the Repository sits in the finally block, so jobs and
        /// clients mapped by chunks that finished before an exception are still submitted before
        /// the exception is rethrown.
        /// </summary>
        private async Task DoCollectBackupLog(BackupUpdateType backupUpdateType)
        {
            PelveVelMapperForApi mapper = null;

            // JobFilter is always "Backup"; Type carries whether backup log or in-progress jobs
            // are wanted, and the plugin's StartDate and EndDate bound the request.
            JobRequestParams jobRequestParams = new JobRequestParams()
            {
                PageSize = this.PageSizeLimit,
                StartTime = this.StartDate,
                EndTime = this.EndDate,
                Type = backupUpdateType,
                JobFilter = "Backup" //only def
            };

            // In Playback no property check runs and mapper stays null when it is passed to the
            // capture mapper.
            if (this.CaptureMode != Capture.Playback)
            {
                CheckServerProperties();
                mapper = ApiMapper;
            }

            var captureMapper = new PelveVelBackupMapperForCapture(jobRequestParams, mapper);

            var jobMapper = new PelveVelBackupJobMapper(jobRequestParams, this.ClientNameSource);

            // Get server version
            Logger.LogDomInfo("Collecting Pelvevel Server Version...");
            // The version is fetched before the jobs but stored only in the finally block, which
            // the early return below never reaches.
            var serverVersionResponse = await captureMapper.GetServerVersion();
            string serverVersion = jobMapper.GetServerVersion(serverVersionResponse);

            // Get all storage pools for all the jobs
            Logger.LogDomInfo("Collecting Storage Pools...");
            var storagePoliciesDto = await captureMapper.GetStoragePolicies();
            // Storage policies and storage pools are set on jobMapper before any chunk is mapped
            // in the loop.
            jobMapper.SetStoragePolicies(storagePoliciesDto);

            var storagePoolDtos = await captureMapper.GetStoragePools();
            jobMapper.SetStoragePools(storagePoolDtos);

            Logger.LogDomInfo("Collecting Backup jobs...");
            var jobsDto = await captureMapper.GetBackupJobs();
            // Jobs are sorted by ascending end time, and jobs with a null end time sort first; a
            // null jobsDto gives an empty list.
            var orderedJobs = jobsDto?.OrderBy(x => x?.JobSummary.JobEndTime).ToList() ?? new List<PelveVelJobDto>();

            //Process backup log related data only if jobsDto is not empty, as backup jobs may not be collected
            if (!orderedJobs.Any())
            {
                // This return comes before the try, so its finally does not run, and no server
                // version, jobs or clients are submitted when no jobs come back.
                return;
            }

            List<BackupJob> backupJobs = new List<BackupJob>();
            List<InProgressBackupJob> inProgressBackupJobs = new List<InProgressBackupJob>();
            List<Selrifen.ManagedAPI.Client> backupClients = new List<Selrifen.ManagedAPI.Client>();
            List<PelveVelPolicyClientDto> uniquePolicyClients = new List<PelveVelPolicyClientDto>();
            List<PelveVelPolicyTargetDto> uniquePolicyTargets = new List<PelveVelPolicyTargetDto>();

            // Running maximum of job end times across chunks. It stays MinValue only when no
            // BackupLog chunk is processed, and it is submitted only when backupJobs is non-empty.
            var lastJobDate = System.DateTime.MinValue;

            //Split the jobs into chunks to collect and map job details
            //running them in parallel and insert the processed data to repository at the end of each chunk
            int chunkSize = ChunkForJobDetailRequests == 0 ? orderedJobs.Count : ChunkForJobDetailRequests;
            // chunkSize stays at the configured value except when a chunk covers every job; a
            // setting of 0 has already become the full job count.
            int totalJobs = orderedJobs.Count;
            int skipJobs = 0;

            try
            {
                // With 250 jobs and chunks of 100, the passes take jobs 0-99, 100-199 and 200-249,
                // leaving skipJobs at 300 and ending the loop. With 200 jobs, a third pass sees
                // skipJobs equal to totalJobs, takes nothing and breaks on the empty check.
                while (skipJobs <= totalJobs)
                {
                    List<PelveVelJobDto> chuckedJobs = new List<PelveVelJobDto>();
                    // Taken when one chunk covers every job, including the 0 setting. The whole
                    // list is used, and skipJobs moves past totalJobs so the loop runs only once.
                    if (chunkSize >= totalJobs)
                    {
                        chunkSize = totalJobs;
                        chuckedJobs = orderedJobs;
                        skipJobs = totalJobs + 1;
                    }
                    else
                    {
                        chuckedJobs.AddRange(orderedJobs.Skip(skipJobs).Take(chunkSize));
                        skipJobs += chunkSize;
                    }

                    // Ends the loop when the job count is an exact multiple of the chunk size and
                    // the last pass found nothing left.
                    if (!chuckedJobs.Any())
                    {
                        break;
                    }

                    // The logged count is the configured chunk size, so a final partial chunk of
                    // 50 is still logged as 100.
                    Logger.LogDomInfo($"Collecting JobDetails for next {chunkSize} Jobs Of {totalJobs}");
                    // The chunk is replaced by the list GetJobDetails returns, and all mapping
                    // below uses that list.
                    chuckedJobs = await captureMapper.GetJobDetails(chuckedJobs);

                    List<Selrifen.ManagedAPI.Client> currentChunkBackupClients = null;
                    List<PelveVelPolicyClientDto> currentChunkPolicyClients = new List<PelveVelPolicyClientDto>();
                    List<PelveVelPolicyTargetDto> currentChunkPolicyTargets = new List<PelveVelPolicyTargetDto>();

                    switch (backupUpdateType)
                    {
                        case BackupUpdateType.BackupLog:
                            // Max over the nullable end times returns null when no job in the
                            // chunk has an end time, and .Value then throws. That exception goes
                            // to the catch below, which ends the chunk loop and fails the run.
                            var lastEndTime = chuckedJobs.Where(x => x?.JobSummary?.JobEndTime != null).Max(x => x?.JobSummary?.JobEndTime).Value;
                            // Keeps the larger value. If earlier chunks reached 12:00 and this
                            // chunk's latest end time converts to 11:00, lastJobDate stays at
                            // 12:00.
                            lastJobDate = lastJobDate < SelrifenUtils.EpochTimeSecondsToUniversalDateTime(lastEndTime) ? SelrifenUtils.EpochTimeSecondsToUniversalDateTime(lastEndTime) : lastJobDate;

                            Logger.LogDomInfo($"Mapping {chunkSize} Backup jobs...");
                            // Mapping yields this chunk's jobs plus, through out parameters, its
                            // clients, policy clients and policy targets, and each non-empty list
                            // is appended to the run-wide lists.
                            var currentChunkBackupJobs = jobMapper.GetBackupJobs(chuckedJobs, out currentChunkBackupClients, out currentChunkPolicyClients, out currentChunkPolicyTargets);
                            if (currentChunkBackupJobs.Any())
                            {
                                backupJobs.AddRange(currentChunkBackupJobs);
                            }

                            if (currentChunkBackupClients != null && currentChunkBackupClients.Any())
                            {
                                backupClients.AddRange(currentChunkBackupClients);
                            }

                            if (currentChunkPolicyClients != null && currentChunkPolicyClients.Any())
                            {
                                uniquePolicyClients.AddRange(currentChunkPolicyClients);
                            }

                            if (currentChunkPolicyTargets != null && currentChunkPolicyTargets.Any())
                            {
                                uniquePolicyTargets.AddRange(currentChunkPolicyTargets);
                            }

                            break;
                        case BackupUpdateType.InProgressJobs:
                            Logger.LogDomInfo("Mapping In Progress Backup jobs...");
                            // In-progress mapping returns only jobs and clients, so the policy
                            // lists stay empty and nothing is saved as policy JSON.
                            var currentChunkInProgressBackupJobs = jobMapper.GetInProgressBackupJobs(chuckedJobs, out currentChunkBackupClients);
                            if (currentChunkInProgressBackupJobs != null && currentChunkInProgressBackupJobs.Any())
                            {
                                inProgressBackupJobs.AddRange(currentChunkInProgressBackupJobs);
                            }
                            if (currentChunkBackupClients != null && currentChunkBackupClients.Any())
                            {
                                backupClients.AddRange(currentChunkBackupClients);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Bare throw keeps the original stack trace; the finally block still runs before
                // the exception leaves.
                Logger.LogDomError($"Error DoCollectBackupLog: {ex?.Message}", ex);
                throw;
            }
            finally
            {
                //Process backup log related data only if backupJobs is not empty, as backup jobs may not be collected
                switch (backupUpdateType)
                {
                    case BackupUpdateType.BackupLog:
                        // Jobs and the latest completion date are submitted together, and only
                        // when at least one job was mapped.
                        if (backupJobs?.Any() == true)
                        {
                            Logger.LogDomInfo($"Pelvevel REST - Submitting {backupJobs.Count} Backup Jobs to repository...");
                            this.Repository.SubmitBackupJobs(backupJobs);
                            Logger.LogDomInfo($"Setting Latest Completion Date to {lastJobDate}");
                            this.Repository.SetLatestCompletionDate(lastJobDate);
                        }
                        break;
                    case BackupUpdateType.InProgressJobs:
                        if (inProgressBackupJobs?.Any() == true)
                        {
                            this.Repository.SubmitInProgressBackupJobs(inProgressBackupJobs);
                            Logger.LogDomInfo($"Pelvevel REST -  {inProgressBackupJobs.Count} In Progress Backup Jobs to repository...");
                        }
                        break;
                }

                if (backupClients?.Any() == true)
                {
                    // Distinct relies on the Client type's equality. The logged count comes from
                    // the list before Distinct, so it can be larger than the number inserted.
                    this.Repository.Client.BulkInsert(backupClients.Distinct());
                    Logger.LogDomInfo($"Submitting {backupClients.Count} clients to repository...");
                }

                //Save Policies to CapturePath as JSON
                if (this.CollectPoliciesFromBackups == YesNoSelection.No && backupUpdateType.Equals(BackupUpdateType.BackupLog))
                {
                    // Runs only for backup log runs with policies-from-backups set to No, the same
                    // setting under which DoCollectPolicies reads these files back.
                    SavePoliciesFromBackups(uniquePolicyClients, uniquePolicyTargets);
                }

                // Also runs after an exception in the try, as long as the version was fetched
                // before the exception.
                if (!string.IsNullOrEmpty(serverVersion))
                {
                    Logger.LogInfo($"Submitting Server Version to repository...");
                    this.Repository.SetServerVersion(serverVersion);
                }
            }
        }

        /// <summary>
        /// Merges new policy clients and targets into the two JSON files, adding an entry only when
        /// its ClientID or TargetID is not already present, then rewrites each file whole. Existing
        /// file content is kept, so entries build up across runs.
        /// </summary>
        private void SavePoliciesFromBackups(List<PelveVelPolicyClientDto> policyClients, List<PelveVelPolicyTargetDto> policyTargets)
        {
            /*
                Selrifen seems to lack a method for inserting policies in bulk from backup/job data.
                until it does, we will make our own uniqueness requirements for inserting this as JSON
                to Policy Root Folders.
            */

            if (policyClients != null && policyClients.Any())
            {
                var policyClientsFromFile = File.ReadAllText(this.PolicyClientFilePath);
                // An empty file, as created by the constructor, yields a new list instead of being
                // deserialized.
                var existingPolciyClients = string.IsNullOrEmpty(policyClientsFromFile) ? new List<PelveVelPolicyClientDto>() : JsonConvert.DeserializeObject<List<PelveVelPolicyClientDto>>(policyClientsFromFile);

                foreach (var policyClient in policyClients)
                {
                    // The check runs against the growing list, so duplicates within the incoming
                    // batch are also dropped: IDs 7, 7, 9 against a file holding 9 add only one
                    // entry for 7.
                    if (!existingPolciyClients.Exists(x => x.ClientID == policyClient.ClientID))
                    {
                        existingPolciyClients.Add(policyClient);
                    }
                }

                // Writes the full merged list, replacing the file's earlier content.
                File.WriteAllText(this.PolicyClientFilePath, JsonConvert.SerializeObject(existingPolciyClients));

                // Target merging sits inside the client check, so targets are read and written
                // only when the incoming clients list is non-empty.
                var policyTargetsFromFile = File.ReadAllText(this.PolicyTargetFilePath);
                var existingPolciyTargets = string.IsNullOrEmpty(policyTargetsFromFile) ? new List<PelveVelPolicyTargetDto>() : JsonConvert.DeserializeObject<List<PelveVelPolicyTargetDto>>(policyTargetsFromFile);

                foreach (var policyTarget in policyTargets)
                {
                    if (!existingPolciyTargets.Exists(x => x.TargetID == policyTarget.TargetID))
                    {
                        existingPolciyTargets.Add(policyTarget);
                    }
                }

                File.WriteAllText(this.PolicyTargetFilePath, JsonConvert.SerializeObject(existingPolciyTargets));
            }
        }

        /// <summary>
        /// Picks the policy source by CollectPoliciesFromBackups. No uses backup policies plus the
        /// JSON files saved by backup log runs; any other value uses plans and clients from the
        /// API.
        /// </summary>
        private async Task DoCollectPolicies()
        {
            PelveVelMapperForApi mapper = null;

            if (this.CaptureMode != Capture.Playback)
            {
                CheckServerProperties();
                mapper = ApiMapper;
            }

            // Type Policy is the only request setting; no page size or date range is given.
            var captureMapper = new PelveVelBackupMapperForCapture(new JobRequestParams() { Type = BackupUpdateType.Policy }, mapper);
            var policyMapper = new PelveVelPolicyMapper();

            if (this.CollectPoliciesFromBackups == YesNoSelection.No)
            {
                await DoCollectPoliciesUsingBackups(captureMapper, policyMapper);
            }
            else
            {
                await DoCollectPoliciesUsingPlans(captureMapper, policyMapper);
            }
        }

        /// <summary>
        /// Inserts policy infos and schedules mapped from backup policies, plus policy clients and
        /// targets converted from the JSON files. Those files are filled only by earlier backup log
        /// runs, so without such runs only policy infos and schedules are inserted.
        /// </summary>
        private async Task DoCollectPoliciesUsingBackups(PelveVelBackupMapperForCapture captureMapper, PelveVelPolicyMapper policyMapper)
        {
            //Get all "BACKUP" Plans
            var backupPlans = await captureMapper.GetBackupPolicies();
            // The mapper returns both lists through out parameters; each list is inserted only
            // when it is non-null and non-empty.
            policyMapper.GetBackupPolicyInfo(backupPlans, out List<Selrifen.ManagedAPI.PolicyInfo> policyInfos, out List<Selrifen.ManagedAPI.PolicySchedule> policyScheduleList);

            //insert policyInfo to Repository Table
            if (policyInfos != null && policyInfos.Any())
            {
                this.Repository.PolicyInfo.BulkInsert(policyInfos);
                Logger.LogDomInfo($"Submitting {policyInfos.Count} polices to repository...");
            }

            //Gets PolicyClients saved from backups. These will be inserted to the table "PolicyClient"
            var policyClientsFromFile = File.ReadAllText(this.PolicyClientFilePath);
            // An empty file means no saved clients. Otherwise the whole file is inserted on every
            // run, including entries saved by earlier runs.
            var policyClients = string.IsNullOrEmpty(policyClientsFromFile) ? new List<PelveVelPolicyClientDto>() : JsonConvert.DeserializeObject<List<PelveVelPolicyClientDto>>(policyClientsFromFile);

            if (policyClients != null && policyClients.Any())
            {
                List<PolicyClient> policyClientList = new List<PolicyClient>();
                policyClients.ForEach(x => { policyClientList.Add(x.ConvertToPolicyClient()); });
                this.Repository.PolicyClient.BulkInsert(policyClientList);
                Logger.LogDomInfo($"Submitting {policyClientList.Count} policy clients to repository...");
            }

            //Gets PolicyTargets saved from backups. These will be inserted to the table "PolicyTarget"
            var policyTargetsFromFile = File.ReadAllText(this.PolicyTargetFilePath);
            var policyTargets = string.IsNullOrEmpty(policyTargetsFromFile) ? new List<PelveVelPolicyTargetDto>() : JsonConvert.DeserializeObject<List<PelveVelPolicyTargetDto>>(policyTargetsFromFile);

            if (policyTargets != null && policyTargets.Any())
            {
                List<PolicyTarget> policyTargetList = new List<PolicyTarget>();
                policyTargets.ForEach(x => { policyTargetList.Add(x.ConvertToPolicyTarget()); });
                this.Repository.PolicyTarget.BulkInsert(policyTargetList);
                Logger.LogDomInfo($"Submitting {policyTargetList.Count} policy targets to repository...");
            }

            if (policyScheduleList != null && policyScheduleList.Any())
            {
                this.Repository.PolicySchedule.BulkInsert(policyScheduleList);
                Logger.LogDomInfo($"Submitting {policyScheduleList.Count} policy schedules to repository...");
            }
        }

        /// <summary>
        /// Maps plans to policy infos and schedules and API clients to Selrifen clients, links
        /// clients to plans as policy clients, then bulk inserts each non-empty list.
        /// </summary>
        private async Task DoCollectPoliciesUsingPlans(PelveVelBackupMapperForCapture captureMapper, PelveVelPolicyMapper policyMapper)
        {
            var plans = await captureMapper.GetPlans();
            // The same plans list is used again below to link clients to policies.
            policyMapper.GetPolicyInfo(plans, out List<Selrifen.ManagedAPI.PolicyInfo> policyInfos, out List<Selrifen.ManagedAPI.PolicySchedule> policyScheduleList);

            if (policyInfos != null && policyInfos.Any())
            {
                this.Repository.PolicyInfo.BulkInsert(policyInfos);
                Logger.LogDomInfo($"Submitting {policyInfos.Count} polices to repository...");
            }

            //Get all clients
            var clients = await captureMapper.GetClients();
            // Policy clients are built from these mapped clients together with the plans fetched
            // above, so both mappings must finish before the links are made.
            var selrifenClients = policyMapper.MapClients(clients);
            //Create PolicyClient object with column PolicyInfoId, PolicyId, ClientId and CreatedDateTime
            List<Selrifen.ManagedAPI.PolicyClient> policyClients = policyMapper.MapPolicyClients(selrifenClients, plans);
            // The logged count is empty when selrifenClients is null.
            Logger.LogInfo($"PelveVel: Client count = {selrifenClients?.Count()}");
            if (selrifenClients != null && selrifenClients.Any())
            {
                Logger.LogInfo("Inserting clients to repository...");
                // Clients are inserted before the policy clients that refer to them.
                this.Repository.Client.BulkInsert(selrifenClients);
            }
            if (policyClients != null && policyClients.Any())
            {
                this.Repository.PolicyClient.BulkInsert(policyClients);
                Logger.LogDomInfo($"Submitting {policyClients.Count} policy clients to repository...");
            }
            if (policyScheduleList?.Any() == true)
            {
                this.Repository.PolicySchedule.BulkInsert(policyScheduleList);
            }
        }

        /// <summary>
        /// Fetches storage pools and media agents, maps them into pool, device, image and volume
        /// inventories with their records, and bulk inserts each non-null, non-empty list.
        /// </summary>
        private async Task DoCollectMediaIntentories()
        {
            PelveVelMapperForApi mapper = null;

            if (this.CaptureMode != Capture.Playback)
            {
                CheckServerProperties();
                mapper = ApiMapper;
            }

            // Empty request parameters: no page size, dates or type are set for this collection.
            var captureMapper = new PelveVelBackupMapperForCapture(new JobRequestParams() { }, mapper);

            var storagePools = await captureMapper.GetStoragePools();
            var mediaAgents = await captureMapper.GetMediaAgents();

            var mapper2 = new PelveVelStoragePoolMapper();
            // The server name is passed to the mapper together with the pools and agents, and
            // eight lists come back through out parameters.
            mapper2.GetStoragePools(this.Server, storagePools, mediaAgents,
                out var mediaPoolInventories,
                out var mediaPoolInventoryRecords,
                out var mediaDeviceInventories,
                out var mediaDeviceInventoryRecords,
                out var mediaImageInventories,
                out var mediaImageInventoryRecords,
                out var mediaVolumeInventories,
                out var mediaVolumeInventoryRecords);
          
            if (mediaPoolInventories != null && mediaPoolInventories.Any())
            {
                this.Repository.MediaPoolInventory.BulkInsert(mediaPoolInventories);
            }
            if (mediaPoolInventoryRecords != null && mediaPoolInventoryRecords.Any())
            {
                this.Repository.MediaPoolInventoryRecord.BulkInsert(mediaPoolInventoryRecords);
            }
            if (mediaDeviceInventories != null && mediaDeviceInventories.Any())
            {
                this.Repository.MediaDeviceInventory.BulkInsert(mediaDeviceInventories);
            }
            if (mediaDeviceInventoryRecords != null && mediaDeviceInventoryRecords.Any())
            {
                this.Repository.MediaDeviceInventoryRecord.BulkInsert(mediaDeviceInventoryRecords);
            }
            if (mediaImageInventories != null && mediaImageInventories.Any())
            {
                this.Repository.MediaImageInventory.BulkInsert(mediaImageInventories);
            }
            if (mediaImageInventoryRecords != null && mediaImageInventoryRecords.Any())
            {
                this.Repository.MediaImageInventoryRecord.BulkInsert(mediaImageInventoryRecords);
            }
            if (mediaVolumeInventories != null && mediaVolumeInventories.Any())
            {
                this.Repository.MediaVolumeInventory.BulkInsert(mediaVolumeInventories);
            }
            if (mediaVolumeInventoryRecords != null && mediaVolumeInventoryRecords.Any())
            {
                this.Repository.MediaVolumeInventoryRecord.BulkInsert(mediaVolumeInventoryRecords);
            }
        }

        /// <summary>
        /// Flattens nested aggregates, then walks each inner exception's InnerException chain,
        /// writing every non-empty message on its own line. Example: an aggregate holding A, whose
        /// inner exception is B, and C gives the lines A, B and C.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            foreach (System.Exception ex in aggEx.Flatten().InnerExceptions)
            {
                Exception _exception = ex;
                do
                {
                    if (!string.IsNullOrEmpty(_exception.Message))
                    {
                        strBuilder.AppendLine(_exception.Message);
                    }
                    _exception = _exception.InnerException;
                } while (_exception != null);
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// Sets CaptureUtil's plugin version, capture directory and mode flag, and turns on grouped
        /// transactional writes; every public Collect method calls it before collecting. Capture
        /// gives the flag "capture", Playback gives "playback", and any other mode gives an empty
        /// flag.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            //This is to create serialized json file of data for test automation. Do not remove..
            string mode;
            switch (this.CaptureMode)
            {
                case Capture.Capture:
                    mode = "capture";
                    Logger.LogDomInfo("PelveVel Plugin is running in 'capture' mode");
                    break;
                case Capture.Playback:
                    mode = "playback";
                    Logger.LogDomInfo("PelveVel Plugin is running in 'playback' mode");
                    break;
                default:
                    mode = "";
                    break;
            }
            CaptureUtil.SetPluginVersion("PelveVel", GetBuildFromManagedPlugin());
            CaptureUtil.SetCaptureDirectory(this.CapturePathActual);
            CaptureUtil.SetCaptureFlag(mode);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Checks the connection settings for the chosen authentication type. The host name and
        /// port are always checked; Token needs both tokens, and any other type needs a user name
        /// and password. Failures throw TestConnectionException, which the Collect methods wrap in
        /// CollectBackupException.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(ApiHostName))
            {
                throw new Selrifen.ManagedAPI.TestConnectionException("'PelveVel REST API Host Name or Ip' server property is required");
            }
            if (ApiPort == 0)
            {
                throw new Selrifen.ManagedAPI.TestConnectionException("'PelveVel REST API Port' server property is required");
            }
            if (this.RestApiAuthenticationType == RestApiAuthenticationType.Token)
            {
                if (string.IsNullOrEmpty(AccessToken))
                {
                    throw new Selrifen.ManagedAPI.TestConnectionException("'Auth Token' server property is empty");
                }
                if (string.IsNullOrEmpty(RefreshToken))
                {
                    throw new Selrifen.ManagedAPI.TestConnectionException("'Token' server property is empty");
                }
            }
            else
            {
                if (string.IsNullOrEmpty(UserName))
                {
                    throw new Selrifen.ManagedAPI.TestConnectionException("'Username' server property is empty");
                }
                if (string.IsNullOrEmpty(Password))
                {
                    throw new Selrifen.ManagedAPI.TestConnectionException("'Password' server property is empty");
                }
            }
        }

        #endregion

    }
}
