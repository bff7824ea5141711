/*
 * Plugin that connects to the Renvinex OData API and turns its data into Selrifen records: tenants
 * become policy options, and clients, restores and backups become repository rows. Each entry
 * point builds a RenvinexToPelroRix service over one cached API client and the shared retry
 * settings. The update type passed to the service chooses what it gathers. Capture settings are
 * applied through InitializeCaptureUtil before any service call on both collection paths. Failures
 * are rethrown as plugin exception types whose text is flattened from nested aggregate exceptions.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Common;
using Renvinex.CommonRed;
using Renvinex.RenvinexOdataService;
using Renvinex.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Renvinex.CommonRed.CommonConst;

namespace Renvinex
{
    /// <summary>
    /// The descriptor sets both the minimum and the maximum supported revision to 55, so the plugin
    /// declares support for exactly one revision.
    /// </summary>
    [Plugin("Renvinex", "1.0", "Renvinex", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class RenvinexPlugin : SelrifenPlugin, IBackupCollector, ITestConnection, IPolicyCollector
    {
        /// <summary>
        /// Filled on the first read of RenvinexOdataApiClient and reused after that. Changing
        /// UserName, ApiSecretKey or DataCenterUrl later does not rebuild it, because only null is
        /// checked.
        /// </summary>
        private RenvinexApiClient _odataClient;

        [PluginProperty(Description = "User Name")]
        public string UserName { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string ApiSecretKey { get; set; }

        [PluginProperty(Description = "Data Center URL", Default = "https://preview.pro.backupvendor.example/api/odata", IsPassword = false)]
        public string DataCenterUrl { get; set; }

        /// <summary>
        /// Comma-separated tenant identifiers, split in DoCollectBackupLog. A null or empty value
        /// gives an empty selection list.
        /// </summary>
        [PluginProperty(Description = "Tenants", IsButterFly = true, DropDown = DropDown.Editable)]
        public string Tenants { get; set; }

        [PluginProperty(Description = "Capture mode", Default = Capture.None, IsHidden = true)]
        public Capture CaptureMode { get; set; }

        /// <summary>
        /// Passed, with RetryWaitSeconds, to every RenvinexToPelroRix this class creates.
        /// </summary>
        [PluginProperty(Description = "Renvinex API retry count", Default = 10, IsHidden = true)]
        public int RetryCount { get; set; }

        [PluginProperty(Description = "Renvinex API retry wait time (seconds)", Default = 10, IsHidden = true)]
        public int RetryWaitSeconds { get; set; }

        /// <summary>
        /// The enum value is cast to int and used as a count of hours to widen both ends of the
        /// collection window.
        /// </summary>
        [PluginProperty(Description = "Retrieve activity look back (hours)", Default = ActivityLookBackHours.Hours12, IsHidden = true)]
        public ActivityLookBackHours ActivityLookBack { get; set; } = ActivityLookBackHours.Hours12;

        private RenvinexApiClient RenvinexOdataApiClient =>
            _odataClient ?? (_odataClient = RenvinexDiF.Instance.GetOdataClient(DataCenterUrl, UserName, ApiSecretKey, null));

        #region test connection

        /// <summary>
        /// Checks that the three properties are non-empty, then asks for up to 10 uncaptured backup
        /// accounts as a live credential check. Any exception from either step goes to
        /// HandleTestConnectionException. Capture settings are not initialized on this path.
        /// </summary>
        public void TestConnection() {
            try {
                CheckServerProperties();

                var service = new RenvinexToPelroRix(RenvinexOdataApiClient, RenvinexBackupUpdateType.BackupLog, RetryCount, RetryWaitSeconds);

                // attempt to fetch a small number of backup groups to verify if user name/secret key are valid, and we are connected
                service.GetFirstNBackupAccountsUncaptured(10);

                Selrifen.ManagedAPI.Logger.LogDomInfo("Test connection successful.");
            }
            catch (Exception ex) {
                CommonPluginHelper.HandleTestConnectionException(ex);
            }
        }

        #endregion test connection

        /// <summary>
        /// A fixed build tag, written to the start log line and passed to
        /// CaptureUtil.SetPluginVersion.
        /// </summary>
        public string GetBuildFromManagedPlugin() {
            return "26E34708";
        }

        /// <summary>
        /// Every failure becomes a CollectBackupException that carries only the message text, not
        /// the original exception. Aggregate exceptions are expanded through
        /// GetAggregateExceptionMessage.
        /// </summary>
        public void CollectBackupLog() {
            Selrifen.ManagedAPI.Logger.LogInfo($"Collect Backup Log start. Build:{GetBuildFromManagedPlugin()}.");

            try {
                DoCollectBackupLog(RenvinexBackupUpdateType.BackupLog);
            }
            catch (Exception ex) {
                throw new CollectBackupException(
                    $"Error while Backup collection. Please review log for detail.{Environment.NewLine}" +
                    $"Error: {(ex is AggregateException exception ? GetAggregateExceptionMessage(exception) : ex.Message)}"
                );
            }
        }

        public void CollectPolicy() {
            Selrifen.ManagedAPI.Logger.LogInfo("Collect Policy start.");

            // Runs outside the try block, so an exception here is not wrapped in
            // CollectPolicyException.
            InitializeCaptureUtil();

            try {
                DoCollectPolicy();
            }
            catch (Exception ex) {
                // Unlike the backup path, this message is also written to the Dom error log before
                // it is thrown.
                var msg = $"Error while Policy collection. Please review log for detail.{Environment.NewLine}" +
                          $"Error: {(ex is AggregateException exception ? GetAggregateExceptionMessage(exception) : ex.Message)}";
                Selrifen.ManagedAPI.Logger.LogDomError(msg);

                throw new CollectPolicyException(msg);
            }

            Selrifen.ManagedAPI.Logger.LogInfo("Collect Policy end.");
        }

        /// <summary>
        /// One fixed PolicyInfo row acts as the parent. Each tenant becomes an option under it,
        /// with its Id as the name and its Name as the value. For example, a tenant with Id 42 and
        /// Name "Alpha" gives OptionName "42" and OptionValue "Alpha".
        /// </summary>
        private void DoCollectPolicy() {
            var service = new RenvinexToPelroRix(RenvinexOdataApiClient, RenvinexBackupUpdateType.Policy, RetryCount, RetryWaitSeconds);

            var policyInfo = new PolicyInfo {
                PolicyID = "company",
                PolicyName = "tenantList",
                PolicyDescription = "list of tenants",
                Enabled = true
            };
            var policyInfos = new List<PolicyInfo> { policyInfo };

            var tenants = service.GetAllTenants(RenvinexGroupType.Group);
            var policyInfoOptions = tenants.Select(tenant => new PolicyInfoOptions {
                PolicyID = policyInfo.PolicyID,
                OptionName = tenant.Id.ToString(),
                OptionValue = tenant.Name
            }).ToList();

            Selrifen.ManagedAPI.Logger.LogDomInfo($"Collected {policyInfoOptions.Count} tenants.");

            // The parent policy is inserted before its options. With zero tenants, the policy row
            // is still written and an empty option list is passed.
            Repository.PolicyInfo.BulkInsert(policyInfos);
            Repository.PolicyInfoOptions.BulkInsert(policyInfoOptions);
        }

        private void DoCollectBackupLog(RenvinexBackupUpdateType backupUpdateType) {
            InitializeCaptureUtil();
            var service = new RenvinexToPelroRix(RenvinexOdataApiClient, backupUpdateType, RetryCount, RetryWaitSeconds);

            // tenants
            var selectedTenants = new List<string>();
            // Entries are not trimmed. For example, "a, b" gives "a" and " b".
            if (!string.IsNullOrEmpty(Tenants)) {
                selectedTenants.AddRange(Tenants.Split(',').ToList());
            }

            // Playback skips the property check. Every other mode throws TestConnectionException
            // on the first empty property.
            if (CaptureMode != Capture.Playback) {
                CheckServerProperties();
            }

            // date range
            var minusHours = ((int)ActivityLookBack) * -1;
            // The widened window is used only for fetching jobs. For example, with an enum value
            // of 12, a window from midnight to the next midnight becomes noon the day before to
            // noon the day after.
            var rangeStart = StartDate.AddHours(minusHours);
            Selrifen.ManagedAPI.Logger.LogInfo($"Start Date Minus Buffer value: {rangeStart}");
            var rangeEnd = EndDate.AddHours((int)ActivityLookBack);
            Selrifen.ManagedAPI.Logger.LogInfo($"End Date Plus Buffer value: {rangeEnd}");

            // call service to get api data and convert to dtos to send to repository
            var clientsAndBackupAccountDtos = service.GetBackupClients(selectedTenants);

            // Both Clients and BackupAccountDtos must be non-null and non-empty. Otherwise nothing
            // is written to the repository and only a warning is logged.
            if (clientsAndBackupAccountDtos?.Clients?.Any() == true && clientsAndBackupAccountDtos.BackupAccountDtos?.Any() == true) {
                Selrifen.ManagedAPI.Logger.LogDomInfo($"{clientsAndBackupAccountDtos.Clients.Count} clients fetched.");

                Selrifen.ManagedAPI.Logger.LogInfo("Submitting clients to repository...");
                Repository.Client.BulkInsert(clientsAndBackupAccountDtos.Clients);

                // Only the BackupLog type fetches jobs. Other types still write clients and
                // levels.
                if (backupUpdateType == RenvinexBackupUpdateType.BackupLog) {
                    List<BackupJob> allJobs = new List<BackupJob>();

                    // Restores and backups are gathered into one list and submitted in a single
                    // call, restores first.
                    var restores = service.GetBackupJobsFromRestores(rangeStart, rangeEnd, clientsAndBackupAccountDtos.BackupAccountDtos, clientsAndBackupAccountDtos.RenvinexSelectedTenants);
                    allJobs.AddRange(restores);
                    Selrifen.ManagedAPI.Logger.LogDomInfo($"{restores.Count} restores fetched.");

                    var backups = service.GetBackupJobs(rangeStart, rangeEnd, clientsAndBackupAccountDtos.BackupAccountDtos, clientsAndBackupAccountDtos.RenvinexSelectedTenants);
                    allJobs.AddRange(backups);
                    Selrifen.ManagedAPI.Logger.LogDomInfo($"{backups.Count} backups fetched.");

                    if (allJobs.Any()) {
                        Selrifen.ManagedAPI.Logger.LogInfo("Submitting backup jobs to repository...");
                        Repository.SubmitBackupJobs(allJobs);
                    }

                    Selrifen.ManagedAPI.Logger.LogInfo("Setting LCD...");
                    // Uses the unwidened StartDate and EndDate, and runs even when no jobs were
                    // found.
                    Repository.SetComputedLatestCompletionDate(StartDate, EndDate);
                }

                Selrifen.ManagedAPI.Logger.LogInfo("Submitting levels to repository...");
                // Written on every run that fetched clients, using every value of the mapper's
                // level name map.
                Repository.Level.BulkInsert(Mappers.RenvinexToSelrifenMapper.BackupLevelNameMap.Values);
            } else {
                Selrifen.ManagedAPI.Logger.LogDomWarn("Unable to detect Backup Accounts for current plugin properties, please check your Renvinex account.");
            }
        }

        #region private 

        /// <summary>
        /// Flattens nested aggregates, then walks each inner exception down its InnerException
        /// chain, adding one line per non-empty message. For example, "timeout" wrapping "socket
        /// closed" gives those two lines, and the result ends with a newline.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx) {
            StringBuilder messageBuilder = new StringBuilder();

            foreach (var ex in aggEx.Flatten().InnerExceptions) {
                var currentEx = ex;
                do {
                    if (!string.IsNullOrEmpty(currentEx.Message)) {
                        messageBuilder.AppendLine(currentEx.Message);
                    }
                } while ((currentEx = currentEx.InnerException) != null);
            }

            return messageBuilder.ToString();
        }

        private void InitializeCaptureUtil() {
            // Any mode other than Capture or Playback leaves the flag empty, which is what the
            // switch yields for None.
            var captureFlag = "";

            switch (CaptureMode) {
                case Capture.Capture:
                    captureFlag = "capture";
                    Selrifen.ManagedAPI.Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case Capture.Playback:
                    captureFlag = "playback";
                    Selrifen.ManagedAPI.Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
            }

            // These calls run in every mode, including None, where the flag stays empty. The
            // directory comes from CapturePathActual.
            CaptureUtil.SetPluginVersion("Renvinex", GetBuildFromManagedPlugin());
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(captureFlag);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Checks properties in order and throws on the first empty one. Whitespace-only values
        /// pass, because only IsNullOrEmpty is tested.
        /// </summary>
        private void CheckServerProperties() {
            if (string.IsNullOrEmpty(UserName)) {
                throw new TestConnectionException("'User Name' server property is empty.");
            }

            if (string.IsNullOrEmpty(ApiSecretKey)) {
                throw new TestConnectionException("'Password' server property is empty.");
            }

            if (string.IsNullOrEmpty(DataCenterUrl)) {
                throw new TestConnectionException("'Data Center URL' server property is empty.");
            }
        }

        /// <summary>
        /// Requires the repository to be a SelrifenDataContext; any other implementation makes the
        /// cast throw.
        /// </summary>
        private string CapturePathActual => ((SelrifenDataContext)Repository).WorkingDir;
        #endregion private 
    }

    #region lazy

    public static class Extensions
    {
        /// <summary>
        /// Serializes to indented JSON. A non-null header is prefixed as "header:" plus a newline,
        /// so header "job" gives "job:\n{...}".
        /// </summary>
        internal static string ToJsonString<T>(this T item, string header = null) {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(item, Newtonsoft.Json.Formatting.Indented);
            return header != null ? header + ":\n" + json : json;
        }

        /// <summary>
        /// Returns the caller's member name, filled in by the compiler. The receiver is never read.
        /// </summary>
        public static string CurrentMethodName(this object any, [System.Runtime.CompilerServices.CallerMemberName] string caller = null) {
            return caller;
        }

        /// <summary>
        /// Ordinal, case-sensitive match on exactly "startedAt" or "endedAt", so "StartedAt"
        /// returns false. Null or whitespace-only keys return false.
        /// </summary>
        public static bool IsStartOrEndTime(this string key) {
            return !string.IsNullOrWhiteSpace(key) &&
                   (string.CompareOrdinal(key, "startedAt") == 0 ||
                    string.CompareOrdinal(key, "endedAt") == 0);
        }

        /// <summary>
        /// Logs at Info level. For example, a call from CollectPolicy with plugin name "Renvinex"
        /// and no message logs "Renvinex CollectPolicy ...".
        /// </summary>
        public static void LogAction(this ILogger log, string pluginName, string message = "", [System.Runtime.CompilerServices.CallerMemberName] string caller = null) {
            log.Info($"{pluginName} {caller} {message}...");
        }
    }


    #endregion
}
