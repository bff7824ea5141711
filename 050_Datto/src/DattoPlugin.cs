/*
 * Collects completed and in-progress Datto SaaS backup jobs and submits them to the repository.
 * CollectBackupLog and CollectInProgressJobs first set up the capture utility from CaptureMode.
 * Both then share DoCollectBackupLog, which builds request parameters from the page size and the
 * StartDate/EndDate window and fetches jobs through a capture-aware mapper; that mapper calls the
 * live API unless the plugin is in Playback mode. DoCollectBackupLog stores one tenant option per
 * distinct customer, converts the jobs and submits them along with their clients. The two keys are
 * checked before any API client is built, and TestConnection follows the same path. Exceptions
 * during collection are rethrown as CollectBackupException carrying every nested message.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Datto.Api;
using Datto.Api.Dto;
using Datto.Api.Models;
using Datto.Common;
using Datto.Mappers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Datto
{
    /// <summary>
    /// Selrifen Datto SaaS Plugin
    /// </summary>
    [Plugin("Datto", "1.0", "Datto", RevisionDescriptors.Datto)]

    public class DattoPlugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection
    {
        /// <summary>
        /// The public key is the user part of the Basic authorization value built in ApiCredential;
        /// CheckServerProperties rejects it when null or empty.
        /// </summary>
        [PluginProperty(Description = "Public Key", IsPassword = true)]
        public string UserName { get; set; }

        /// <summary>
        /// The private key is paired with UserName as the password part of the Basic authorization
        /// value.
        /// </summary>
        [PluginProperty(Description = "Private Key", IsPassword = true)]
        public string Password { get; set; }

        /// <summary>
        /// Chooses live collection, recording of API responses (Capture) or replay of recorded
        /// responses (Playback); in Playback no keys are checked and no API client is created.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        [PluginProperty(Description = "Request retry wait time out (seconds)", Default = 330, IsHidden = true)]
        public int RetryWaitTimeoutSeconds { get; set; }

        [PluginProperty(Description = "Request retry count", Default = 5, IsHidden = true)]
        public int RetryCount { get; set; }

        /// <summary>
        /// DoCollectBackupLog falls back to 100 when this is zero or negative, while ApiCredential
        /// passes the raw value to the client.
        /// </summary>
        [PluginProperty(Description = "API response page size limit", Default = 100, IsHidden = true)]
        public int PageSizeLimit { get; set; }


        [PluginProperty(Description = "Datto API base URL", Default = "https://api.datto.com", IsHidden = true)]
        public string DattoBaseURL { get; set; }

        /// <summary>
        /// Capture path taken from the repository's working directory.
        /// </summary>
        private string CapturePathActual
        {
            // The cast throws InvalidCastException when Repository is not a SelrifenDataContext.
            get { return ((SelrifenDataContext)Repository).WorkingDir; }
        }

        /// <summary>
        /// Create the Api Credential object from various sources at once.
        /// </summary>
        public Api.Models.DattoRestApiCredential ApiCredential
        {
            get
            {
                // A fresh credential is built on every read, so each new client sees the current
                // property values.
                return new DattoRestApiCredential
                {
                    DattoBaseURL = DattoBaseURL,
                    BasicAuthorizationValue = SelrifenUtils.GetBasicAuthenticatinHeaderValue(UserName, Password),
                    RetryCount = this.RetryCount,
                    RetryWaitTimeoutSeconds = this.RetryWaitTimeoutSeconds,
                    PageSizeLimit = this.PageSizeLimit
                };
            }
        }

        public void TestConnection()
        {
            var errMessage = $"Datto REST API credential is invalid.";
            try
            {
                // Empty keys throw TestConnectionException here, and the catch below turns that
                // into the same logged failure.
                CheckServerProperties();

                DattoRestApiClient dattoRestApiClient = new DattoRestApiClient(ApiCredential);

                // Only the boolean result is used; the client's message is not logged.
                if (dattoRestApiClient.TestConnection(out var message))
                {
                    Logger.LogDomInfo("Test connection successful.");
                }
                else
                {
                    Logger.LogDomError($"Test connection failed. {errMessage}");
                }
            }
            catch (Exception ex)
            {
                // No exception leaves this method, so the outcome is reported to the host only
                // through these log entries.
                Logger.LogDomError($"Test connection failed. {errMessage}");
                Logger.LogError(ex.ToString());
            }
        }

        //Do NOT change this to static.
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Collects the completed backup jobs.
        /// </summary>
        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            // This runs outside the try, so its failures, such as a Repository of another type,
            // reach the host without being wrapped.
            InitializeCaptureUtil();

            try
            {
                DoCollectBackupLog(BackupUpdateType.BackupLog);
            }
            catch (Exception ex)
            {
                // For an AggregateException the text holds every nested message, one per line; for
                // other exceptions it holds only the top-level message, and the original exception
                // is not attached.
                throw new CollectBackupException($"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}");
            }
        }


        /// <summary>
        ///     Collects the in-progress backup jobs.
        /// </summary>
        public void CollectInProgressJobs()
        {
            Logger.LogInfo("CollectInProgressJobs managed plugin entry point...");
            InitializeCaptureUtil();
            try
            {
                DoCollectBackupLog(BackupUpdateType.InProgressJobs);
            }
            catch (Exception ex)
            {
                // Same wrapping as CollectBackupLog.
                throw new CollectBackupException($"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}");
            }
        }

        /// <summary>
        /// Tenant storage, job conversion and submission run in a fixed order: tenants first, then
        /// jobs of the requested type, then the clients the converter reports.
        /// </summary>
        private void DoCollectBackupLog(BackupUpdateType backupUpdateType)
        {
            DattoMapperForApi dattoMapper = null;

            var jobRequestParams = new JobRequestParams
            {
                PageSize = PageSizeLimit > 0 ? PageSizeLimit : 100,
                StartTime = StartDate,
                EndTime = EndDate,
                Type = backupUpdateType
            };

            // In Playback dattoMapper stays null, so the capture mapper must find recorded data or
            // throw.
            if (this.CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                CheckServerProperties();

                dattoMapper = new DattoMapperForApi(new DattoRestApiClient(ApiCredential));
            }

            // Both mappers share the same request parameters, and its Type selects which capture
            // the data is recorded to or replayed from.
            var dattoBackupMapper = new DattoBackupMapperForCapture(jobRequestParams, dattoMapper);
            var dattoBackupJobMapper = new DattoBackupJobMapper(jobRequestParams);

            if (backupUpdateType == BackupUpdateType.BackupLog ||
                backupUpdateType == BackupUpdateType.InProgressJobs)
            {
                // The same fetch serves both update types; only the conversion below differs.
                var dattoJobs = dattoBackupMapper.GetBackupJobs();

                // This stays null unless the converter fills it, and the null check at the end
                // then skips client insertion.
                List<Selrifen.ManagedAPI.Client> clients = null;

                // Tenants are stored before the jobs are converted, and failures inside are logged
                // and swallowed, so they never stop job submission.
                if (dattoJobs?.saasBackupHistories != null)
                    CollectTenantsAndSave(dattoJobs.saasBackupHistories);

                switch (backupUpdateType)
                {
                    case BackupUpdateType.BackupLog:
                        Logger.LogDomInfo("Collecting Backup jobs...");

                        // The converter returns the clients linked to these jobs through the out
                        // parameter.
                        var backupJobs = dattoBackupJobMapper.GetBackupJobs(dattoJobs, out clients);

                        if (backupJobs != null && backupJobs.Any())
                        {
                            // Nothing is submitted when conversion yields null or an empty list.
                            Repository.SubmitBackupJobs(backupJobs);

                            Logger.LogDomInfo($"Submitting {backupJobs.Count} Backup Jobs to repository...");
                        }

                        break;
                    case BackupUpdateType.InProgressJobs:
                        Logger.LogDomInfo("Collecting In Progress Backup jobs...");

                        var inProgressBackupJobs = dattoBackupJobMapper
                            .GetInProgressBackupJobs(dattoJobs, out clients);

                        if (inProgressBackupJobs != null && inProgressBackupJobs.Any())
                        {
                            Repository.SubmitInProgressBackupJobs(inProgressBackupJobs);

                            Logger.LogDomInfo($"Submitting {inProgressBackupJobs.Count} In Progress Backup Jobs to repository...");
                        }

                        break;
                }

                if (clients != null && clients.Any())
                {
                    // Clients are inserted once per run, after the jobs of either type.
                    Repository.Client.BulkInsert(clients);
                    Logger.LogDomInfo($"Submitting {clients.Count} clients to repository...");
                }
            }
        }

        /// <summary>
        /// Flatten unwraps nested aggregates, and each inner exception's InnerException chain is
        /// walked as well. For example, inner exceptions A("x") with cause B("y"), plus C("z"),
        /// give "x", "y" and "z" on separate lines; empty messages are skipped.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            var stringBuilder = new StringBuilder();
            foreach (var ex in aggEx.Flatten().InnerExceptions)
            {
                var innerEx = ex;
                do
                {
                    if (!string.IsNullOrEmpty(innerEx.Message))
                    {
                        stringBuilder.AppendLine(innerEx.Message);
                    }
                    innerEx = innerEx.InnerException;
                } while (innerEx != null);
            }
            return stringBuilder.ToString();
        }

        private void InitializeCaptureUtil()
        {
            string captureFlag;
            switch (CaptureMode)
            {
                case Selrifen.Capture.Capture.Capture:
                    captureFlag = "capture";
                    Logger.LogDomInfo("Datto is running in 'capture' mode");
                    break;
                case Selrifen.Capture.Capture.Playback:
                    captureFlag = "playback";
                    Logger.LogDomInfo("Datto is running in 'playback' mode");
                    break;
                default:
                    captureFlag = string.Empty;
                    break;
            }

            // The version string passed here matches the one returned by
            // GetBuildFromManagedPlugin.
            CaptureUtil.SetPluginVersion("Datto", "26E34708");
            // Capture files live in the repository's working directory, so this requires
            // Repository to be a SelrifenDataContext.
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            // An empty flag is used for every mode other than Capture and Playback, meaning
            // nothing is recorded or replayed.
            CaptureUtil.SetCaptureFlag(captureFlag);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        private void CheckServerProperties()
        {
            // During collection these exceptions reach CollectBackupLog or CollectInProgressJobs
            // and are rewrapped as CollectBackupException.
            if (string.IsNullOrEmpty(UserName)) throw new TestConnectionException("'Public Key' server property is empty");
            if (string.IsNullOrEmpty(Password)) throw new TestConnectionException("'Private Key' server property is empty");
        }

        /*
         * Add tenant to TENANT option and mapped control folder for each tenant
         */
        private void CollectTenantsAndSave(List<DattoSaasBackupHistory> saasBackupHistories)
        {
            if (saasBackupHistories == null || saasBackupHistories.Count == 0)
            {
                Logger.LogWarn("No SaaS backup histories found, skipping tenant storage.");
                return;
            }

            // Histories missing any link of AppType.Suite.Application are dropped, and one
            // application is kept per SaasCustomerId, taking the first in list order. Histories
            // for customers A, A and B give two applications. Null or blank ids still form groups
            // here and are removed by the overload below.
            List<DattoApplication> applications = saasBackupHistories
                .Where(h => h?.AppType?.Suite?.Application != null)
                .Select(h => h.AppType.Suite.Application)
                .GroupBy(a => a.SaasCustomerId)
                .Select(g => g.First())
                .ToList();

            CollectTenantsAndSave(applications);
        }

        private void CollectTenantsAndSave(List<DattoApplication> applications)
        {
        // The null-conditional count lets the start message be logged before the null check.
        Logger.LogInfo($"[Datto] Starting tenant persistence from {applications?.Count ?? 0} application(s)...");

        try
        {
            if (applications == null || applications.Count == 0)
            {
                Logger.LogWarn("[Datto] No applications found, skipping tenant storage.");
                return;
            }

            // All tenants are stored as options of one fixed policy, one option per distinct
            // SaasCustomerId.
            List<Selrifen.ManagedAPI.PolicyInfo> policies = new List<Selrifen.ManagedAPI.PolicyInfo>();
            List<Selrifen.ManagedAPI.PolicyInfoOptions> options = new List<Selrifen.ManagedAPI.PolicyInfoOptions>();

            Selrifen.ManagedAPI.PolicyInfo policyInfo = new Selrifen.ManagedAPI.PolicyInfo
            {
                PolicyID = "company",
                PolicyName = "tenantList",
                PolicyDescription = "list of tenants",
                Enabled = true
            };

            policies.Add(policyInfo);

            // Diagnostic: count apps with empty SaasCustomerId before filtering
            int emptyIdCount = applications.Count(a => string.IsNullOrWhiteSpace(a.SaasCustomerId));
            if (emptyIdCount > 0)
            {
                Logger.LogWarn($"[Datto] {emptyIdCount} application(s) had empty SaasCustomerId and will be filtered out before dedup.");
            }

            // Deduplicate tenants by SaasCustomerId before processing
            List<DattoApplication> deduplicatedApplications = applications
                .Where(a => !string.IsNullOrWhiteSpace(a.SaasCustomerId))
                .GroupBy(a => a.SaasCustomerId)
                .Select(g => g.First())  // Take first instance of each SaasCustomerId
                .ToList();

            Logger.LogInfo($"[Datto] Dedup by SaasCustomerId: {applications.Count} input -> {deduplicatedApplications.Count} unique tenants");

            if (deduplicatedApplications.Count == 0)
            {
                Logger.LogWarn("[Datto] No unique tenants found after dedup, skipping tenant storage.");
                return;
            }

            foreach (var application in deduplicatedApplications)
            {
                // A blank name falls back to the id, so an application with SaasCustomerId "c1"
                // and an empty CustomerName is stored as option c1 with value c1.
                string value = !string.IsNullOrWhiteSpace(application.CustomerName)
                    ? application.CustomerName
                    : application.SaasCustomerId;

                Logger.LogInfo($"[Datto] Persisting tenant saasCustomerId={application.SaasCustomerId} name={value}");

                options.Add(new Selrifen.ManagedAPI.PolicyInfoOptions()
                {
                    PolicyID = policyInfo.PolicyID,
                    OptionName = application.SaasCustomerId,
                    OptionValue = value
                });
            }

            // The policy row is inserted before its options and only when at least one tenant
            // survives deduplication.
            Repository.PolicyInfo.BulkInsert(policies);
            Repository.PolicyInfoOptions.BulkInsert(options);

            Logger.LogInfo($"[Datto] Tenant discovery complete. {options.Count} tenants stored.");
        }
        catch (Exception ex)
        {
            // The error is logged and not rethrown, so DoCollectBackupLog continues with job
            // collection after a storage failure.
            Logger.LogError(
                "[Datto] Tenant discovery failed during persistence. " +
                $"exceptionType={ex.GetType().Name} " +
                $"message={ex.Message}");
            Logger.LogError(ex.ToString());
        }
        }
    }
}
