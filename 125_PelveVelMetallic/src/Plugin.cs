/*
 * Acts as the host's plugin for one backup data source, collecting backup jobs either from CSV
 * report files in a folder or from a REST API, and also answering in-progress-job and
 * connection-test requests. The public entry points switch on DataSource and hand off to a
 * report-file path or a REST path. The file path validates properties, resolves and creates
 * folders, prunes old processed files, parses each CSV into jobs, moves each file aside and
 * submits the deduplicated jobs, with file access optionally impersonating the configured user.
 * The REST path validates tokens, builds a dependency-injection container once per instance, sets
 * up the capture utility, then pulls jobs and clients through the resolved services and submits
 * them to the repository.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System.Net.Http;
using PelveVelMetallic.Common;
using Microsoft.Extensions.DependencyInjection;
using PelveVelMetallic.Dal;
using PelveVelMetallic.Bll;
using PelveVelMetallic.IoC.Services;
using PelveVelMetallic.IoC.Repositories;
using System.Diagnostics;
using System.Threading;
using static PelveVelMetallic.Common.Constants;
using PelveVel.RestApi.Common;

namespace PelveVelMetallic
{
    /// <summary>
    /// Plugin entry point class.
    /// Selrifen enumerates all the types in the plugin assembly that inherit from 
    /// SelrifenPlugin, and creates instance of that type when data collection/integration tasks are required.
    /// </summary>
    [Plugin("PelveVelMetallic", "1.0", "Pelvevel", @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class Plugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection
    {
        #region Fields
        /// <summary>
        /// Resolved input folder, set by DoCheckFolders: the repository working directory when
        /// InputFilesFolder is "default", otherwise the configured path.
        /// </summary>
        private string _sourceFilesFolder;
        /// <summary>
        /// Resolved processed folder, set by DoCheckFolders; report files are moved here after
        /// parsing and pruned from here by age.
        /// </summary>
        private string _processedFilesFolder;
        /// <summary>
        /// Set only in CollectBackupLogReportFiles, true when both UserName and Password are
        /// non-empty; RunFileSystemAction reads it to decide whether to impersonate.
        /// </summary>
        private bool _isImpersonationRequired;
        /// <summary>
        /// Built lazily by InitializeDI and then reused for the life of this instance, so later
        /// property changes do not reach the already-registered options or HttpClient.
        /// </summary>
        private ServiceProvider _serviceProvider;

        /// <summary>
        /// Sentinel value for the two folder properties; DoCheckFolders swaps it for the working
        /// directory or a Processed subfolder.
        /// </summary>
        public const string DefaultFolder = "default";
        /// <summary>
        /// Subfolder name used under the input folder when ProcessedFilesFolder is left as
        /// "default".
        /// </summary>
        public const string ProcessedFolderName = "Processed";
        #endregion

        #region Properties
        //these are plugin specific properties and may vary based on the application being monitored

        [PluginPropertyAttribute(Description = "Data Source", Default = PelvevelMetallicDataSource.RestApi)]
        public PelvevelMetallicDataSource DataSource { get; set; }

        /// <summary>
        /// Shown unless DataSource is RestApi, so this and the next few properties apply only to
        /// the report-file source.
        /// </summary>
        [PluginPropertyAttribute(Description = "Input Files Folder", Default = DefaultFolder, MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.RestApi)]
        public string InputFilesFolder { get; set; }

        [PluginPropertyAttribute(Description = "Processed Files Folder", Default = DefaultFolder, MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.RestApi)]
        public string ProcessedFilesFolder { get; set; }

        [PluginPropertyAttribute(Description = "User Name", Default = "", MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.RestApi)]
        public string UserName { get; set; }

        /// <summary>
        /// Used together with UserName both for impersonation and in the both-or-neither check of
        /// CheckServerPropertiesReportFiles.
        /// </summary>
        [PluginPropertyAttribute(Description = "Password", IsPassword = true, MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.RestApi)]
        public string Password { get; set; }
        
        /// <summary>
        /// Hidden; a value of zero or less turns pruning off in DeleteExpiredProcessedFiles, and 7
        /// keeps files whose creation or last write time is within the last seven days.
        /// </summary>
        [PluginPropertyAttribute(Description = "Prune processed files after (days)", Default = 7, IsHidden = true, MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.RestApi)]
        public int PruneProcessedFilesAfter { get; set; }

        /// <summary>
        /// From here down the properties are shown unless DataSource is ReportFiles, so they apply
        /// only to the REST source.
        /// </summary>
        [PluginPropertyAttribute(Description = "Renewable Until", Default = RenewableUntil.Forever, IsPassword = true, MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.ReportFiles)]
        public RenewableUntil RenewableUntil { get; set; }

        /// <summary>
        /// Required together with RefreshToken by CheckServerPropertiesRestApi unless running in
        /// Playback; both are passed to AuthTokenFactory.Create when the container is built.
        /// </summary>
        [PluginPropertyAttribute(Description = "Access Token", Default = "", IsPassword = true, MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.ReportFiles)]
        public string AccessToken { get; set; }

        [PluginPropertyAttribute(Description = "Refresh Token", Default = "", IsPassword = true, MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.ReportFiles)]
        public string RefreshToken { get; set; }

        /// <summary>
        /// Combined with RestApiPort in CreateHttpClient to form the HttpClient base address.
        /// </summary>
        [PluginPropertyAttribute(Description = "API Hostname or IP", IsHidden = true, Default = "https://api.metallic.io", MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.ReportFiles)]
        public string RestApiHostName { get; set; }

        [PluginPropertyAttribute(Description = "API Port", IsHidden = true, Default = "443", MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.ReportFiles)]
        public string RestApiPort { get; set; }

        /// <summary>
        /// Stored as text and parsed in InitializeDI; an unparsable or zero value falls back to 5.
        /// </summary>
        [PluginPropertyAttribute(Description = "API Retry wait time (seconds)", IsHidden = true, Default = "5", MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.ReportFiles)]
        public string RestApiRetryWaitTime { get; set; }

        [PluginPropertyAttribute(Description = "API Max Retries", IsHidden = true, Default = "5", MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.ReportFiles)]
        public string RestApiMaxRetries { get; set; }

        /// <summary>
        /// Parsed in InitializeDI; an empty, unparsable or zero value falls back to 100, not to
        /// this property's default.
        /// </summary>
        [PluginPropertyAttribute(Description = "API Page Size", IsHidden = true, Default = "1000", MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.ReportFiles)]
        public string RestApiPageSize { get; set; }

        [PluginPropertyAttribute(Description = "Maximum Number of Parallel Collections", IsHidden = true, Default = 1, MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.ReportFiles)]
        public string MaximumNumberOfParallelCollections { get; set; }

        /// <summary>
        /// Yes makes TestConnection call the version endpoint and makes backup collection also
        /// fetch and store the server version.
        /// </summary>
        [PluginPropertyAttribute(Description = "Get Server Version", IsHidden = true, Default = PelvevelMetallicYesNo.No, MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.ReportFiles)]
        public PelvevelMetallicYesNo GetServerVersion { get; set; }

        /// <summary>
        /// Yes is passed as the endpoint flag to both the backup-job and in-progress-job collection
        /// calls.
        /// </summary>
        [PluginPropertyAttribute(Description = "Collect Endpoint Data", IsHidden = true, Default = PelvevelMetallicYesNo.No, MasterPropertyId = "DataSource", VisibleIfNotEqualToValue = PelvevelMetallicDataSource.ReportFiles)]
        public PelvevelMetallicYesNo CollectEndpointData { get; set; }

        /// <summary>
        /// Hidden mode switch: Capture or Playback sets the capture utility flag, and Playback also
        /// skips the token checks and uses a bare HttpClient.
        /// </summary>
        [PluginPropertyAttribute(Description = "Capture Mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture Capture { get; set; }
        #endregion

        #region Plugin Implementation
        /// <summary>
        /// Called by the host for regular backup collection; a DataSource value matching neither
        /// case does nothing.
        /// </summary>
        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            try
            {
                switch (DataSource)
                {
                    case PelvevelMetallicDataSource.ReportFiles:
                        CollectBackupLogReportFiles();
                        break;
                    case PelvevelMetallicDataSource.RestApi:
                        DoCollectBackupLogRestApi();
                        break;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Any Win32Exception from either branch is reported as a credentials problem,
                // since the report-file path can impersonate with User Name and Password.
                throw new CollectBackupException("The user name or password is incorrect. Please check \"User Name\" and \"Password\" server properties.");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Called by the host for running jobs; only the REST source supports this, the report-file
        /// source just logs and returns.
        /// </summary>
        public void CollectInProgressJobs()
        {
            Logger.LogInfo("CollectInProgressJobs managed plugin entry point...");

            try
            {
                switch (DataSource)
                {
                    case PelvevelMetallicDataSource.ReportFiles:
                        Logger.LogInfo("CollectInProgressJobs for {0} plugin version is not supported.", DataSource.ToString());
                        break;
                    case PelvevelMetallicDataSource.RestApi:
                        // Reuses the REST collection method with the in-progress flag, which skips
                        // server version, completed jobs and the latest-completion-date step.
                        DoCollectBackupLogRestApi(inProgressJobs: true);
                        break;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                throw new CollectBackupException("The user name or password is incorrect. Please check \"User Name\" and \"Password\" server properties.");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get build version for the managed plugin. 
        /// </summary>
        /// <returns>
        /// If the plugin has a corresponding native plugin, then this method	 
        /// should return the build number of that native plugin to which this plugin is compatible.		
        /// If the plugin is a true managed plugin, it can return whatever string the plugin developer
        /// deems suitable.		
        /// Selrifen.exe checks to see if a native plugin with the build number returned 
        /// here is already installed. If it is then the managed plugin registers itself using 
        /// the build number in the file name. 
        /// If the native plugin with a matching build number is not installed, 
        /// Selrifen.exe will install the native portion of the plugin with this number.		
        /// If the plugin is a true managed plugin then Selrifen installs a dummy native plugin.		
        /// </returns>
        public string GetBuildFromManagedPlugin()
        {
            // Fixed build identifier returned to the host; InitializeCaptureUtil also passes it to
            // the capture utility as the plugin version.
            const string MetallicPluginVersion = "26E34708";
            return MetallicPluginVersion;
        }

        /// <summary>
        /// Tests connection for properties. Throws TestConnectionException if failed.
        /// </summary> 
        public void TestConnection()
        {
            // Any failure surfaces as TestConnectionException, thrown by the helpers below; a
            // DataSource value matching neither case passes without checks.
            switch (DataSource)
            {
                case PelvevelMetallicDataSource.ReportFiles:
                    TestConnectionReportFiles();
                    break;
                case PelvevelMetallicDataSource.RestApi:
                    TestConnectionRestApi();
                    break;
            }
        }
        #endregion

        #region Private

        #region TestConnection

        private void TestConnectionReportFiles()
        {
            try
            {
                // Validates properties, then resolves and creates the folders, so a bad path or
                // missing credential shows up as a failed test.
                CheckServerPropertiesReportFiles();
                CheckFolders();
            }
            catch (Exception ex)
            {
                throw new TestConnectionException("Test connectiond failed. " + ex.Message);
            }
        }

        private void TestConnectionRestApi()
        {
            try
            {
                // Follows the same setup order as a real REST collection: properties, container,
                // capture utility, then a service call.
                CheckServerPropertiesRestApi();

                InitializeDI();

                InitializeCaptureUtil();

                if (GetServerVersion == PelvevelMetallicYesNo.Yes)
                {
                    // Get Metallic service to get server version to test the connection.
                    var service = _serviceProvider.GetService<ICommServService>();
                    // Blocks on the async call; only success matters and the returned version is
                    // discarded.
                    service.GetVersion().ConfigureAwait(false).GetAwaiter().GetResult();
                }
                else
                {
                    // Collect backup jobs for a short time range to test the connection.
                    var service = _serviceProvider.GetService<IBackupJobService>();
                    var now = DateTime.Now;
                    // Asks for a one-minute window starting now with capture off and endpoint data
                    // off, so the call exercises authentication and the API cheaply; the jobs are
                    // discarded.
                    service.CollectBackupJobs(Selrifen.Capture.Capture.None, now, now.AddMinutes(1), false).ConfigureAwait(false).GetAwaiter().GetResult();
                }

            }
            catch (Exception ex)
            {
                throw new TestConnectionException("Test connectiond failed. " + ex.Message);
            }
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Wraps folder resolution so directory creation runs under impersonation when credentials
        /// are set.
        /// </summary>
        private void CheckFolders()
        {
            RunFileSystemAction(() => {
                DoCheckFolders();
            });
        }

        private void RunFileSystemAction(Action action)
        {
            // With impersonation the action is handed to the Impersonation constructor; otherwise
            // it runs directly on the current identity.
            if( _isImpersonationRequired )
                new Impersonation(UserName, Password, true, action);
            else
                action();
        }

        private T RunFileSystemAction<T>(Func<T> func)
        {
            if (_isImpersonationRequired)
            {
                // The result is captured by the lambda and read after the Impersonation
                // constructor returns, so this relies on the action having been run within that
                // constructor.
                T retVal = default;
                new Impersonation(UserName, Password, true, () => {
                    retVal = func();
                });
                return retVal;
            }
            else
                return func();
        }


        /// <summary>
        /// Removes files matching mask in parentFolder that are older than numDaysToKeep days; zero
        /// or negative disables it.
        /// </summary>
        private void DeleteExpiredProcessedFiles(string parentFolder, string mask, int numDaysToKeep)
        {
            if (numDaysToKeep > 0)
            {
                // Example: numDaysToKeep 7 gives a cut-off of now minus seven days; only files
                // older than that by both timestamps are removed.
                DateTime minDate = DateTime.Now.AddDays(-1 * Math.Max(0, numDaysToKeep));
                Logger.LogDomInfo("Cleaning processed files created before {0}", minDate);
                var files = RunFileSystemAction(() => Directory.GetFiles(parentFolder, mask));
                foreach (string file in files)
                {
                    var fi = RunFileSystemAction(() => new FileInfo(file));
                    // Requiring both creation and last write time before the cut-off keeps a file
                    // that was recently copied or rewritten.
                    if (fi.CreationTime < minDate && fi.LastWriteTime < minDate)
                    {
                        try
                        {
                            // A failed delete is logged as a warning and the loop goes on; errors
                            // from listing the folder or reading file info are not caught and end
                            // the collection.
                            RunFileSystemAction(() => File.Delete(file));
                            Logger.LogInfo("Deleted file {0}", file);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogWarn("Warning: Could not delete file {0}. {1}", file, ex.Message);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Shared by regular and in-progress REST collection; the order is fixed because the
        /// services are resolved from the container and the capture utility must be configured
        /// before they make calls.
        /// </summary>
        private void DoCollectBackupLogRestApi(bool inProgressJobs = false)
        {
            Logger.LogInfo("Collecting backup jobs info using REST API Data Source");
            CheckServerPropertiesRestApi();

            InitializeDI();

            Logger.LogInfo("Initializing Capture Util...");
            InitializeCaptureUtil();

            var service = _serviceProvider.GetService<IBackupJobService>();

            if (inProgressJobs)
            {
                // Blocks on the async collection; GetClients is called afterwards, so it returns
                // clients gathered by the service during that collection call.
                List<InProgressBackupJob> inProgressBackupJobs = service.CollectInProgressBackupJobs(Capture, CollectEndpointData == PelvevelMetallicYesNo.Yes).ConfigureAwait(false).GetAwaiter().GetResult();
                List<Client> clients = service.GetClients();

                Logger.LogInfo("Submitting in progress backup jobs to repository...");
                // Jobs are submitted before clients, matching the regular path below.
                Repository.SubmitInProgressBackupJobs(inProgressBackupJobs);

                Logger.LogInfo("Submitting backup clients to repository...");
                Repository.Client.BulkInsert(clients);
            }
            else
            {
                // Version lookup is optional and best effort: a failure is logged as a warning and
                // collection of jobs still goes ahead.
                if (GetServerVersion == PelvevelMetallicYesNo.Yes)
                {
                    var commServService = _serviceProvider.GetService<ICommServService>();
                    try
                    {
                        // Get the Metallic server version.
                        var metallicVersion = commServService.GetVersion().ConfigureAwait(false).GetAwaiter().GetResult();
                        Logger.LogInfo("Submitting server version to repository...");
                        Repository.SetServerVersion(metallicVersion);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomWarn("Error getting server version, check logs for details or disable the option to get the Pelvevel Metallic version", ex);
                    }
                }

                // StartDate and EndDate are the collection window supplied by the base plugin.
                var backupJobs = service.CollectBackupJobs(Capture, StartDate, EndDate, CollectEndpointData == PelvevelMetallicYesNo.Yes).ConfigureAwait(false).GetAwaiter().GetResult();
                var clients = service.GetClients();
                Logger.LogInfo("Submitting backup jobs to repository...");
                Repository.SubmitBackupJobs(backupJobs);

                Logger.LogInfo("Submitting backup clients to repository...");
                Repository.Client.BulkInsert(clients);

                Logger.LogInfo("Setting LCD...");
                // Runs last, after jobs and clients are stored, so the computed latest completion
                // date covers the same window that was just submitted.
                Repository.SetComputedLatestCompletionDate(StartDate, EndDate);
            }
        }

        /// <summary>
        /// Collects policies and their options through the policy service and bulk-inserts both
        /// lists, after the same property, container and capture setup as job collection.
        /// </summary>
        private void DoCollectPolicyRestApi()
        {
            Logger.LogInfo("Collecting policies info using REST API Data Source");
            CheckServerPropertiesRestApi();

            InitializeDI();

            Logger.LogInfo("Initializing Capture Util...");
            InitializeCaptureUtil();

            var service = _serviceProvider.GetService<IPolicyService>();

            Logger.LogInfo("Getting the companies...");
            (List<PolicyInfo>, List<PolicyInfoOptions>) dataTuple = service.CollectPolicy(Capture).ConfigureAwait(false).GetAwaiter().GetResult();

            Logger.LogInfo("Submitting policy info to repository...");
            // Item1 holds the policy rows and Item2 their option rows, inserted in that order.
            Repository.PolicyInfo.BulkInsert(dataTuple.Item1);
            Logger.LogInfo("Submitting policy info options to repository...");
            Repository.PolicyInfoOptions.BulkInsert(dataTuple.Item2);
        }

        /// <summary>
        /// Sets the capture utility's mode from Capture as its lower-cased enum name, or an empty
        /// flag for any other value, then its plugin version, capture directory and grouped writes.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            switch (Capture)
            {
                case Selrifen.Capture.Capture.Capture:
                    CaptureUtil.SetCaptureFlag(Selrifen.Capture.Capture.Capture.ToString().ToLower());
                    Logger.LogDomInfo("Plugin is running in '{0}' mode", Selrifen.Capture.Capture.Capture.ToString().ToLower());
                    break;
                case Selrifen.Capture.Capture.Playback:
                    CaptureUtil.SetCaptureFlag(Selrifen.Capture.Capture.Playback.ToString().ToLower());
                    Logger.LogDomInfo("Plugin is running in '{0}' mode", Selrifen.Capture.Capture.Playback.ToString().ToLower());
                    break;
                default:
                    CaptureUtil.SetCaptureFlag(string.Empty);
                    break;
            }
            CaptureUtil.SetPluginVersion("PelveVelMetallic", GetBuildFromManagedPlugin());
            // Recordings are kept in the repository working directory, the same folder
            // AuthTokenFactory is given for the token.
            CaptureUtil.SetCaptureDirectory(Repository.WorkingDir);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Builds the container only on the first call; later calls from TestConnection or
        /// collection reuse it unchanged.
        /// </summary>
        private void InitializeDI()
        {
            if (_serviceProvider == null)
            {
                IServiceCollection serviceCollection = new ServiceCollection();

                // TryParse fails on empty or non-numeric text, so "abc" and "0" both become 5,
                // while a negative value such as "-3" passes through unchanged.
                if (!int.TryParse(RestApiRetryWaitTime, out int retryWaitTime) || retryWaitTime == 0)
                    retryWaitTime = 5;

                if (!int.TryParse(RestApiMaxRetries, out int maxRetries) || maxRetries == 0)
                    maxRetries = 5;

                // Page size falls back to 100 on empty, unparsable or zero input.
                if (!int.TryParse(RestApiPageSize, out int pageSize) || pageSize == 0)
                    pageSize = 100;

                // To avoid Exceptions when the number of parallel collections is too high, we set it to 1 for now.
                ushort maximumNumberOfParallelCollections = 1;
                // The auth token is kept in a file of the working folder, not in the registry; the
                // RenewableUntil property is never read here.
                serviceCollection.AddSingleton(new ApiRepositoryOptions() { 
                    RetryWaitTime = retryWaitTime, 
                    MaxRetries = maxRetries, 
                    PageSize = pageSize,
                    MaxParallelCollections = maximumNumberOfParallelCollections,
                    AuthToken = AuthTokenFactory.Create(Repository.WorkingDir, Server, AccessToken, RefreshToken, saveToRegistry: false)
                });

                // Register dependencies, for Scoped or Transient, the instance will only being created "Once Per Scoped" for the Scoped case, and every time for the Transient case.
                serviceCollection.AddScoped<IApiRepository, ApiRepository>();
                // Services are resolved from the root provider with no scope created, so each
                // scoped registration yields one instance for the provider's lifetime.
                serviceCollection.AddScoped<ICommServService, CommServService>();
                serviceCollection.AddScoped<IPolicyService, PolicyService>();
                serviceCollection.AddScoped<IBackupJobService, BackupJobService>();

                // One HttpClient is shared by everything resolved from this container.
                serviceCollection.AddSingleton(CreateHttpClient());

                // The base plugin's TimeZone is registered so services can take it as a
                // constructor dependency.
                serviceCollection.AddSingleton(TimeZone);

                _serviceProvider = serviceCollection.BuildServiceProvider();
            }

        }

        /// <summary>
        /// In Playback returns a plain HttpClient with no base address; otherwise the base address
        /// is host plus port.
        /// </summary>
        private HttpClient CreateHttpClient()
        {
            if (Capture == Selrifen.Capture.Capture.Playback)
                return new HttpClient();
            else
            {
                string fullHostName = string.IsNullOrEmpty(RestApiPort) ? RestApiHostName : RestApiHostName + ":" + RestApiPort;

                HttpClientHandler httpClientHandler = new HttpClientHandler();

                // A one-hour timeout allows long paged collections, and every request asks for
                // JSON.
                return new HttpClient(httpClientHandler) { BaseAddress = new Uri(fullHostName), Timeout = TimeSpan.FromHours(1), DefaultRequestHeaders = { { "Accept", "application/json" } } }; 
            }
        }
        #endregion

        #region COLLECT REPORT FILES

        /// <summary>
        /// Report-file collection: validate properties, set the impersonation flag, resolve
        /// folders, prune, then parse, move and submit.
        /// </summary>
        private void CollectBackupLogReportFiles()
        {
            CheckServerPropertiesReportFiles();

            // Must be set before CheckFolders and every later file operation, since
            // RunFileSystemAction reads it.
            _isImpersonationRequired = (!string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password));

            CheckFolders();

            //clean processed files
            DeleteExpiredProcessedFiles(_processedFilesFolder, "*.csv", PruneProcessedFilesAfter);

            // Only .csv files at the top level of the input folder are read.
            var files = Directory.GetFiles(_sourceFilesFolder, "*.csv");
            if (files.Length == 0)
            {
                String msg = "No files found in \"Input Files Folder\" (" + InputFilesFolder + ")";
                // With no files, a running OUTLOOK process is treated as normal and the run ends
                // with nothing submitted and no completion date set; without it the run fails.
                if (IsOutlookRunning())
                {
                    Logger.LogDomInfo(msg);
                    return;
                }
                else
                    throw new CollectBackupException("Outlook is not running. " + msg);
            }

            // Moving the start back one day widens the window given to the parser, and the widened
            // StartDate is also what SetComputedLatestCompletionDate receives below.
            StartDate = StartDate.AddDays(-1); //extend search start date by one day
            BackupJobHelper helper = new BackupJobHelper(TimeZone, StartDate, EndDate);
            var backupJobs = new List<BackupJob>();
            foreach (string fileName in files)
            {
                // Files of unknown type are skipped and stay in the input folder, so they are seen
                // again on every run.
                FileType fileType = BackupJobHelper.GetFileType(fileName);
                if (fileType == FileType.Unknown)
                {
                    Logger.LogDomWarn("Could not determing file type for \"" + fileName + "\", skipping it..");
                    continue;
                }

                // The first job seen for a Key wins; later jobs with the same Key, from this or
                // later files, are dropped.
                foreach (var job in helper.ProcessFile(fileName, fileType))
                {
                    //avoid duplicates
                    if (!backupJobs.Any(it => it.Key == job.Key))
                        backupJobs.Add(job);
                }

                //move file to Processed folder
                MoveToProcessedFilesFolder(fileName);
            }

            Logger.LogInfo("Submitting backup jobs to repository...");
            // All files are gathered first and submitted in one call.
            Repository.SubmitBackupJobs(backupJobs);

            Logger.LogInfo("Setting LCD...");
            Repository.SetComputedLatestCompletionDate(StartDate, EndDate);
        }

        private bool IsOutlookRunning()
        {
            // True when at least one process named OUTLOOK exists.
            return Process.GetProcessesByName("OUTLOOK").Any();
        }

        /// <summary>
        /// Moves a parsed file into the processed folder under the same name, replacing any file
        /// already there.
        /// </summary>
        private void MoveToProcessedFilesFolder(string fileName)
        {
            var destinationPath = Path.Combine(_processedFilesFolder, Path.GetFileName(fileName));
            Logger.LogDomInfo("Moving processed file " + fileName + " to " + destinationPath);
            // An existing destination is deleted first because File.Move without an overwrite flag
            // throws when the target exists.
            if (RunFileSystemAction(() => File.Exists(destinationPath)))
                RunFileSystemAction(() => File.Delete(destinationPath));

            RunFileSystemAction(() => File.Move(fileName, destinationPath));

        }

        /// <summary>
        /// Requires both folder properties and accepts credentials only as a pair, either both set
        /// or both empty.
        /// </summary>
        private void CheckServerPropertiesReportFiles()
        {
            Logger.LogDomInfo("Checking server properties...");

            if (String.IsNullOrEmpty(InputFilesFolder))
                throw new CollectBackupException("Input Files Folder server property is required");

            if (String.IsNullOrEmpty(ProcessedFilesFolder))
                throw new CollectBackupException("Processed Files Folder server property is required");

            if (!String.IsNullOrEmpty(UserName) && String.IsNullOrEmpty(Password))
                throw new CollectBackupException("Password server property is required");

            if (String.IsNullOrEmpty(UserName) && !String.IsNullOrEmpty(Password))
                throw new CollectBackupException("User Name server property is required");
        }

        /// <summary>
        /// In Playback mode the token checks are skipped, so a playback run needs no tokens.
        /// </summary>
        private void CheckServerPropertiesRestApi()
        {
            if (Capture == Selrifen.Capture.Capture.Playback)
                return;

            Logger.LogDomInfo("Checking server properties...");

            if (String.IsNullOrEmpty(AccessToken))
                throw new CollectBackupException("Access Token server property is required");

            if (String.IsNullOrEmpty(RefreshToken))
                throw new CollectBackupException("Refresh Token server property is required");
        }

        /// <summary>
        /// Resolves both folders and makes sure they exist; the working directory used for
        /// "default" is not created here.
        /// </summary>
        private void DoCheckFolders()
        {
            if (InputFilesFolder == DefaultFolder)
                _sourceFilesFolder = Repository.WorkingDir;
            else
            {
                _sourceFilesFolder = InputFilesFolder;
                CreateDirectoryIfNotExists(InputFilesFolder);
            }

            if (ProcessedFilesFolder == DefaultFolder)
                _processedFilesFolder = Path.Combine(_sourceFilesFolder, ProcessedFolderName);
            else
                _processedFilesFolder = ProcessedFilesFolder;

            // Always created, whether default or custom, so the later move and prune steps have a
            // target.
            CreateDirectoryIfNotExists(_processedFilesFolder);
        }

        private static void CreateDirectoryIfNotExists(string directory)
        {
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }

        /// <summary>
        /// Kills every OUTLOOK process, waits 20 seconds, then checks again and throws if any
        /// remain.
        /// </summary>
        private void CloseOutlookApplicationInstances()
        {
            var processList = GetOutlookProcessList();

            if (processList.Count > 0)
            {
                Logger.LogDomInfo("Closing Microsoft Outlook application instances...");

                foreach (var process in processList)
                {
                    process.Kill();
                }

                // Gives the killed processes time to exit before the recheck.
                Thread.Sleep(1000 * 20);

            }

            processList = GetOutlookProcessList();

            // check if outlook application instance is active then fail
            if (processList.Count > 0)
                throw new CollectBackupException("Please close all Microsoft Outlook application instances before running data collection");
        }

        private List<Process> GetOutlookProcessList()
        {
            // Matches the process name exactly against "OUTLOOK".
            return Process.GetProcesses().Where(pr => pr.ProcessName == "OUTLOOK").ToList();
        }
        #endregion
        #endregion //end private
    }
}
