/*
 * Plugin entry point exposing the Helios settings and two operations, collecting backup data and
 * testing the connection. Both build the dependency-injection container lazily through
 * InitializeDI and then reuse it. Collection sets the server version, builds the container, then
 * sets up the capture mode, which runs a connection test except in Playback. It then fetches jobs
 * for the StartDate–EndDate window, derives clients from them and writes both to Repository. Any
 * failure during collection surfaces as a CollectBackupException.
 */
using Selrifen.ManagedAPI;
using static CohesityHelios.Common.Constants;
using CohesityHelios.Dto;
using CohesityHelios.IoC.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Selrifen.Capture;
using System.ComponentModel.DataAnnotations;

namespace CohesityHelios
{
    [Plugin("CohesityHelios", "1.0", "CohesityHelios", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class Plugin : SelrifenPlugin, IBackupCollector, ITestConnection
    {
        /// <summary>
        /// An empty key is rejected when the container is built; a whitespace-only key is rejected
        /// later by CheckServerProperties.
        /// </summary>
        [PluginProperty(Description = "API Key", Default = "", IsPassword = true, IsHidden = false)]
        [Required]        
        public string ApiKey { get; set; }

        /// <summary>
        /// Base address of the Helios API, a setting so that a run can be pointed at another host.
        /// </summary>
        [PluginProperty(Description = "API host name", Default = ApiConstants.ApiHostName, IsHidden = true)]
        public string ApiHostName { get; set; }

        /// <summary>
        /// Copied unchanged into the repository options; its use is decided by the repository.
        /// </summary>
        [PluginProperty(Description = "Max regions per call (zero = all at once)", Default = 1, IsHidden = true)]
        public int MaxRegionsPerCall { get; set; }

        /// <summary>
        /// Zero or negative values are replaced by the default chunk size when the container is
        /// built.
        /// </summary>
        [PluginProperty(Description = "Backup Chunk Size Override (seconds)", Default = 60, IsHidden = true)]
        public int BackupChunkOverride { get; set; }

        /// <summary>
        /// Playback skips the connection test and gives the HTTP client no base address; Capture
        /// and every other value test the connection first.
        /// </summary>
        [PluginProperty(Description = "Capture Mode", Default = Capture.None, IsHidden = true)]
        public Capture Capture { get; set; }

        [PluginProperty(Description = "Use Region", Default = YesNoSelection.Yes, IsHidden = true)]
        public YesNoSelection UseRegion { get; set; }

        [PluginProperty(Description = "Collect In All Regions", Default = YesNoSelection.Yes, IsHidden = true)]
        public YesNoSelection CollectInAllRegions { get; set; }

        /// <summary>
        /// Newline-separated region list; declared const so it can appear in the attribute
        /// arguments below, as both the default and the value tied to a No selection.
        /// </summary>
        public const string HELIOS_REGIONS = "azure-australiaeast\nazure-brazilsouth\nazure-canadacentral\nazure-centralindia\nazure-centralus\nazure-eastus\nazure-eastus2\nazure-francecentral\nazure-southeastasia\nazure-uksouth\nazure-westus2\nap-northeast-1\nap-south-1\nap-southeast-1\nap-southeast-2\nca-central-1\neu-central-1\neu-west-2\neu-west-3\nme-central-1\nme-south-1\nsa-east-1\nus-east-1\nus-east-2\nus-west-1\nus-west-2";

        /// <summary>
        /// The text reaches the repository options as one raw string; it is not split here.
        /// </summary>
        [PluginProperty(Description = "Regions To Collect", DropDown = DropDown.Editable, IsHidden = true,
            IsTextArea = true, MasterPropertyId = "CollectInAllRegions", VisibleIfEqualToValue = new object[] { YesNoSelection.No },
            Default = HELIOS_REGIONS,
            MasterEqualToValueThisSetToValue = new object[] { YesNoSelection.No, HELIOS_REGIONS }
        )]
        public string RegionsToCollect { get; set; }

        /// <summary>
        /// Null until InitializeDI first runs; after that the same provider serves every call.
        /// </summary>
        private ServiceProvider _serviceProvider = null;

        public string GetBuildFromManagedPlugin()
        {
            // The same literal is passed to CaptureUtil.SetPluginVersion further down, so the two
            // must be changed together.
            return "26E34708";
        }

        /// <summary>
        /// Failures are sorted by type. An empty key makes InitializeDI throw a plain Exception,
        /// which becomes a TestConnectionException. A whitespace-only key passes InitializeDI and
        /// then fails CheckServerProperties with a CollectBackupException, which is rethrown
        /// unchanged.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                InitializeDI();

                CheckServerProperties();

                // GetAwaiter().GetResult() blocks and rethrows the original exception rather than
                // an AggregateException.
                ResponseDefault response = _serviceProvider.GetService<IBackupJobService>().TestConnection().GetAwaiter().GetResult();

                if (response.Success)
                {
                    Logger.LogDomInfo("Test connection successful.");
                }
                else
                {
                    // Thrown inside the try, so the general catch below wraps it in a
                    // TestConnectionException.
                    throw new Exception($"Test connection failed: {response.Message}");
                }
            }
            catch (CollectBackupException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new TestConnectionException("CohesityHelios could not establish connection with Cohesity Helious API.", e);
            }
        }

        public void CollectBackupLog()
        {
            // Blocks the caller until collection finishes; exceptions surface unwrapped.
            CollectBackupLogAsync().GetAwaiter().GetResult();
        }

        private async Task CollectBackupLogAsync()
        {
            try
            {
                // Set before any other step, so it is recorded even if later steps fail.
                Repository.SetServerVersion("SaaS");

                var backupJobs = new List<BackupJob>();
                var clients = new List<Client>();

                Logger.LogInfo("CohesityHelios: Starting CollectBackupLog()");
                Logger.LogInfo("Initializing DI...");
                // Must precede capture setup, because InitializeCaptureUtil may call
                // TestConnection; the second InitializeDI call there then does nothing.
                InitializeDI();

                Logger.LogInfo("Initializing Capture Util...");
                InitializeCaptureUtil();

                IBackupJobService backupJobService = _serviceProvider.GetService<IBackupJobService>();

                backupJobs.AddRange(await backupJobService.CollectBackupJobs(Capture, StartDate, EndDate));
                // Clients are derived only from the jobs just collected, so an empty job list
                // yields no clients.
                var clientsCol = backupJobService.GetClients(backupJobs);
                clients.AddRange(clientsCol);

                // Skips the bulk insert when there is nothing to write.
                if (clients.Count > 0)
                {
                    Logger.LogInfo($"Submitting {clients.Count} clients to repository...");
                    Repository.Client.BulkInsert(clients);
                }

                if (backupJobs.Count > 0)
                {
                    Logger.LogInfo($"Submitting {backupJobs.Count} backup jobs to repository...");
                    Repository.SubmitBackupJobs(backupJobs);

                    Logger.LogInfo("Setting LCD...");
                    // The latest completion date is computed only when jobs were submitted; a run
                    // with no jobs leaves it untouched.
                    Repository.SetComputedLatestCompletionDate(StartDate, EndDate);
                }

                Logger.LogInfo("CohesityHelios: Exiting CollectBackupLog()");
            }
            catch (Exception ex)
            {
                // Every failure is logged, and a TestConnectionException raised during capture
                // setup is also rewrapped as a CollectBackupException.
                Logger.LogDomError("Error while collecting backup data. Please review log for more details." + Environment.NewLine + "Error: {0}", ex);

                throw new CollectBackupException(ex.Message, ex);
            }
        }

        public void InitializeDI()
        {
            // Lazy creation: settings changed after the first call do not reach the container,
            // because it is never rebuilt.
            if (_serviceProvider == null)
            {
                _serviceProvider = new InitDI(this).GetServiceProvider();
            }
        }

        private void CheckServerProperties()
        {
            // Catches whitespace-only keys, which pass the empty check in InitDI.
            if (string.IsNullOrWhiteSpace(ApiKey)) { throw new CollectBackupException($"'{nameof(ApiKey)}' property is empty."); }
        }

        private void InitializeCaptureUtil()
        {
            // Capture and the default case test the connection before setting the flag; Playback
            // does not, so it runs without reaching the API.
            switch (Capture)
            {
                case Capture.Capture:
                    TestConnection();
                    // The flag is the enum name in lower case, here "capture"; Playback sets
                    // "playback", and the default case sets an empty string.
                    CaptureUtil.SetCaptureFlag(Capture.Capture.ToString().ToLower());

                    Logger.LogDomInfo($"Plugin is running in '{nameof(Capture.Capture)}' mode");
                    break;
                case Capture.Playback:
                    CaptureUtil.SetCaptureFlag(Capture.Playback.ToString().ToLower());

                    Logger.LogDomInfo($"Plugin is running in '{nameof(Capture.Playback)}' mode");
                    break;
                default:
                    TestConnection();
                    CaptureUtil.SetCaptureFlag(String.Empty);

                    break;
            }

            // These three calls run after every branch, so version, directory and transaction
            // grouping are set in all modes.
            CaptureUtil.SetPluginVersion("CohesityHelios", "26E34708");
            CaptureUtil.SetCaptureDirectory(Repository.WorkingDir);
            CaptureUtil.Get().GroupWritesInTransactions(false);
        }
    }
}
