/*
 * Collects backup, recovery, account, policy and AWS region data and hands it to the repository as
 * jobs, clients and VMs. CollectBackupLog and CollectInProgressJobs both run DoCollectBackupLog.
 * Unless in playback mode, it builds a live API mapper and wraps it in a capture mapper. The
 * wrapper's results feed CPMAwsBackupJobMapper, whose output is then submitted. A static flag,
 * shared by every instance in the process, marks the first run so the look-back widening of the
 * start time applies only once. Regions come from the newline-separated RegionsToCollect text,
 * resolved to SDK endpoints, and two helper classes convert dates and policy targets.
 */
using System;
using System.Collections.Generic;
using Selrifen.CPMAws.Api;
using Selrifen.CPMAws.Api.Aws;
using Selrifen.CPMAws.Api.Model;
using Selrifen.CPMAws.Aws.Model;
using Selrifen.CPMAws.Mappers;
using Selrifen.CPMAws.Mappers.Model;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using System.Reflection;
using System.Linq;
using Amazon;
using System.Text;
using Amazon.EC2;

namespace Selrifen.CPMAws
{
    /// <summary>
    /// Extension methods that move dates between DateTimeOffset, UTC DateTime, the repository's
    /// long date form and loosely formatted strings.
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// A null input stays null; otherwise the offset is first normalised to UTC, so two offsets
        /// for the same instant give the same long value.
        /// </summary>
        public static long? ToSelrifenDate(this DateTimeOffset? date)
        {
            return date?.UtcDateTime.ToSelrifenDate();
        }

        public static long ToSelrifenDate(this DateTimeOffset date)
        {
            return date.UtcDateTime.ToSelrifenDate();
        }

        /// <summary>
        /// Tries a general parse first and then two fixed layouts that contain a literal UTC token,
        /// reading them as universal time. Both use the current culture, so month and day names
        /// must match it. If all three fail, including on null input, def is returned instead of
        /// throwing.
        /// </summary>
        public static DateTimeOffset ToDateTimeOffset(this string date, DateTimeOffset def)
        {
            if (DateTimeOffset.TryParse(date, out var res))
            {
                return res;
            }

            if (DateTimeOffset.TryParseExact(
                    date,
                    "ddd MMM dd HH:mm:ss UTC yyyy",
                    System.Globalization.CultureInfo.CurrentCulture,
                    System.Globalization.DateTimeStyles.AssumeUniversal,
                    out res))
            {
                return res;
            }

            if (DateTimeOffset.TryParseExact(
                    date,
                    "MMM dd, yyyy HH:mm:ss UTC",
                    System.Globalization.CultureInfo.CurrentCulture,
                    System.Globalization.DateTimeStyles.AssumeUniversal,
                    out res))
            {
                return res;
            }


            return def;
        }
    }

    internal static class MediaInventoryHelper
    {
        /// <summary>
        /// Builds one inventory record per target. Storage and Capacity are each multiplied by 1024
        /// three times, so a Storage of 2 gives a ByteCount of 2,147,483,648. A null Storage or
        /// Capacity leaves the matching field null, while InventoryID and the three type labels are
        /// the same for every record.
        /// </summary>
        public static List<MediaPoolInventoryRecord> ConvertToMediaPoolInventoryRecords(this List<CpmPolicyTarget> targets)
        {
            return
                targets
                    .ConvertAll<MediaPoolInventoryRecord>(
                        t => new MediaPoolInventoryRecord {
                            ByteCount = t?.Storage * 1024 * 1024 * 1024,
                            Capacity = t?.Capacity * 1024 * 1024 * 1024,
                            InventoryID = 1,
                            PoolName = t.Name,
                            TypeName = "Storage Domain",
                            ProprietaryType = "Storage Domain",
                            CanonicalType = "Data Domain"
                        }
                    ).ToList();
        }
    }

    /// <summary>
    /// The plugin attribute registers the name and carries a revision descriptor whose minimum and
    /// maximum supported revision are the same value, so only that one revision is declared.
    /// </summary>
    [Selrifen.ManagedAPI.Plugin("CPMAws", "1.0", "CPMAws",
        "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class CPMAwsPlugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection
    {
        private const ActivityLookBackDays DefaultActivityLookBackDays = ActivityLookBackDays.Days2;
        /// <summary>
        /// Newline-separated region system names; used as the default for RegionsToCollect and
        /// written over it whenever CollectInAllRegions is No.
        /// </summary>
        private const string AWS_REGIONS = "af-south-1\nap-east-1\nap-northeast-1\nap-northeast-2\nap-northeast-3\nap-south-1\nap-southeast-1\nap-southeast-2\nca-central-1\neu-central-1\neu-north-1\neu-south-1\neu-west-1\neu-west-2\neu-west-3\nme-south-1\nsa-east-1\nus-east-1\nus-east-2\nus-west-1\nus-west-2\ncn-north-1\ncn-northwest-1\nus-gov-east-1\nus-gov-west-1\nus-iso-east-1\nus-isob-east-1";

        [PluginProperty(Description = "API authentication key", IsPassword = true)]
        public string APIKey
        {
            get;
            set;
        }

        [PluginProperty(Description = "AWS Access key ID", IsPassword = true)]
        public string AccessKeyID
        {
            get;
            set;
        }

        [PluginProperty(Description = "AWS Secret access key", IsPassword = true)]
        public string SecretAccessKey
        {
            get;
            set;
        }

        [PluginProperty(Description = "Capture mode", Default = Capture.Capture.None, IsHidden = true)]
        public Capture.Capture CaptureMode
        {
            get;
            set;
        }

        [PluginProperty(Description = "Collect In All Regions", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectInAllRegions { get; set; }

        [PluginProperty(Description = "Regions To Collect", DropDown = DropDown.Editable, IsTextArea = true, IsHidden = true, Default = AWS_REGIONS, MasterPropertyId = "CollectInAllRegions", VisibleIfEqualToValue = new object[] { YesNoSelection.Yes }, MasterEqualToValueThisSetToValue = new object[] { YesNoSelection.Yes, AWS_REGIONS })]
        public string RegionsToCollect { get; set; }

        [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
        public string ArchivePath { get; set; }

        [PluginProperty(Description = "Retrieve activity look back (days)", Default = DefaultActivityLookBackDays, IsHidden = true)]
        public ActivityLookBackDays ActivityLookBackDays { get; set; }

        /// <summary>
        /// Casts Repository to SelrifenDataContext on every read, so a repository of any other type
        /// throws InvalidCastException here; InitializeCaptureUtil uses it as the capture
        /// directory.
        /// </summary>
        private string CapturePathActual => ((SelrifenDataContext)Repository).WorkingDir;

        /// <summary>
        /// Static, so it is shared by every plugin instance in the process. It is cleared only at
        /// the very end of a successful DoCollectBackupLog, so a run that throws leaves it set and
        /// the next run widens the start time again.
        /// </summary>
        private static bool _isFirstChunckCollection = true;

        /// <summary>
        /// The AWS collector reads the AWS SDK's lists as never null, an absent list being empty, as the SDK did before
        /// version 4; version 4 keeps that behind this switch.
        /// </summary>
        static CPMAwsPlugin()
        {
            AWSConfigs.InitializeCollections = true;
        }

        /// <summary>
        /// Requests the most recent data from the data source.
        /// </summary>
        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            // Sets the process-wide CaptureUtil directory, flag and version before any mapper is
            // created, so the capture mapper sees the current mode.
            InitializeCaptureUtil();

            if (Repository != null)
            {
                Repository.LogMemoryUsage = true;
            }

            try
            {
                DoCollectBackupLog(BackupUpdateType.BackupLog);
            }
            catch (Exception ex)
            {
                // Aggregate exceptions are expanded into every nested message; the text is logged
                // and rethrown as CollectBackupException without the original exception attached.
                string message = $"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? this.GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";
                Logger.LogDomError(message);
                throw new CollectBackupException(message);
            }
        }

        /// <summary>
        /// Runs the same flow as CollectBackupLog for in-progress jobs, but does not switch on
        /// repository memory logging.
        /// </summary>
        public void CollectInProgressJobs()
        {
            Logger.LogInfo("CollectInProgressJobs managed plugin entry point...");

            InitializeCaptureUtil();

            try
            {
                DoCollectBackupLog(BackupUpdateType.InProgressJobs);
            }
            catch(Exception ex)
            {
                string message = $"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? this.GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";
                Logger.LogDomError(message);
                throw new CollectBackupException(message);
            }
        }

        /// <summary>
        /// Checks properties, then the API, then the AWS keys against the resolved regions,
        /// stopping at the first failure. Any exception, including the CollectBackupException from
        /// CheckServerProperties, is rewrapped as TestConnectionException carrying only its
        /// message.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                CheckServerProperties();

                var cpmClient = new CPMAwsApiClient(Server, APIKey);
                cpmClient.TestConnection();

                var dataColector = new CpmAwsBackupDataCollector(AccessKeyID, SecretAccessKey, this.StartDate);
                // GetDescribeRegionEndpoints can itself throw when RegionsToCollect is empty,
                // which also ends up as a failed test.
                dataColector.VerifyCredentials(GetDescribeRegionEndpoints());

                Logger.LogDomInfo("Test connection successful");
            }
            catch (Exception ex)
            {
                string message = ex.Message;

                if (ex is AggregateException aggEx)
                {
                    message = GetAggregateExceptionMessage(aggEx);
                }

                throw new TestConnectionException(message);

            }
        }

        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        private void ReportMemoryUsage()
        {
            Logger.LogInfo("Memory used :       {0:N0}", GC.GetTotalMemory(forceFullCollection: false));
        }

        /// <summary>
        /// Forces a collection, then reads total memory with forceFullCollection true, so the
        /// logged figure reflects memory after cleanup.
        /// </summary>
        private void MemoryCleanUp()
        {
            GC.Collect();
            Logger.LogInfo("Memory used after full collection:   {0:N0}", GC.GetTotalMemory(forceFullCollection: true));
        }

        private void DoCollectBackupLog(BackupUpdateType backupUpdateType)
        {
            Logger.LogInfo("DoCollectBackupLog...");

            ReportMemoryUsage();

            ICPMAwsBackupMapper mapper = null;
            // In playback mode no server checks or network objects are built and mapper stays
            // null, so the capture mapper below gets no live source.
            if (CaptureMode != Capture.Capture.Playback)
            {
                CheckServerProperties();

                var apiClient = new CPMAwsApiClient(Server, APIKey);

                if (_isFirstChunckCollection)
                {
                    Logger.LogDebug("First chunck of backup data is being collected");
                }

                // Only the first run in the process, and only outside Capture mode, starts
                // earlier. For example, with a look-back of 2 the start becomes StartDate minus
                // two days; later runs and capture runs use StartDate unchanged. The collector
                // below is still given plain StartDate.
                var startTime = _isFirstChunckCollection && CaptureMode != Capture.Capture.Capture ? StartDate.AddDays(-1 * GetActivityLookBackDays()) : StartDate;

                // A backup-log run stops at EndDate, while an in-progress run reads up to the
                // current UTC time.
                var jobRequestParams = new JobRequestParams
                {
                    StartTime = startTime,
                    EndTime = backupUpdateType == BackupUpdateType.BackupLog ? EndDate : DateTime.UtcNow
                };

                var cpmAwsBackupDataCollector = new CpmAwsBackupDataCollector(AccessKeyID, SecretAccessKey, StartDate);

                // Credentials are checked before the mapper is built, so bad AWS keys fail the run
                // before any data is fetched.
                cpmAwsBackupDataCollector.VerifyCredentials(GetDescribeRegionEndpoints());

                mapper = new CPMAwsBackupMapperForApi(apiClient, cpmAwsBackupDataCollector, backupUpdateType, jobRequestParams);
            }

            var cpmAwsBackupMapper = new CPMAwsBackupMapperForCapture(backupUpdateType, mapper);

            var backupEvents = cpmAwsBackupMapper.GetBackupEvents();
            Logger.LogInfo($"{backupEvents.Count} backups fetched");

            var recoveryEvents = cpmAwsBackupMapper.GetRecoveryEvents();
            Logger.LogInfo($"{recoveryEvents.Count} recoveries fetched");

            var accounts = cpmAwsBackupMapper.GetCpmAccounts();
            Logger.LogInfo($"{accounts.Count} accounts fetched");

            var policies = cpmAwsBackupMapper.GetPoliciesData();
            Logger.LogInfo($"{policies.Count} policies fetched");

            // Region endpoints are resolved again here, which re-applies GetRegionsToCollect and
            // its side effect on RegionsToCollect.
            var describeRegionEndpoints = GetDescribeRegionEndpoints();
            var awsInformation = cpmAwsBackupMapper.GetAwsInformation(describeRegionEndpoints);

            Logger.LogInfo($"{awsInformation.Count} aws regions fetched");

            ReportMemoryUsage();

            //Submitting backup jobs now to have less data in memory at the end of the process
            var cpmAwsBackupJobMapper = new CPMAwsBackupJobMapper(accounts, policies, backupEvents, recoveryEvents, awsInformation);
            // Jobs are submitted before clients and VMs, and the local job list is dropped before
            // cleanup so that memory can be reclaimed.
            if (backupUpdateType == BackupUpdateType.BackupLog)
            {
                Logger.LogInfo("Converting backups runs to backup jobs...");
                var backupJobs = cpmAwsBackupJobMapper.GetBackupJobs();
                ReportMemoryUsage();
                Logger.LogInfo("Submitting backup jobs to repository...");
                Repository.SubmitBackupJobs(backupJobs);
                ReportMemoryUsage();

                backupJobs = null;
                MemoryCleanUp();

                Logger.LogInfo("Submitting clients to repository...");
                // Clients and VMs are taken from the same job mapper after the jobs, so they come
                // from the same accounts, policies and events.
                Repository.Client.BulkInsert(cpmAwsBackupJobMapper.GetClients());

                Logger.LogInfo("Submitting VMs to repository...");
                Repository.VMachine.BulkInsert(cpmAwsBackupJobMapper.GetVMachines());

                Logger.LogInfo("Setting LCD...");
                // Sets the latest completion date from the collection window itself rather than
                // from the jobs.
                Repository.SetComputedLatestCompletionDate(StartDate, EndDate);
            }
            else if (backupUpdateType == BackupUpdateType.InProgressJobs)
            {
                Logger.LogInfo("Converting filesets runs to in progress backup jobs...");
                var inProgressJobs = cpmAwsBackupJobMapper.GetInProgressBackupJobs();

                Logger.LogInfo("Submitting in progress backup jobs to repository...");
                Repository.SubmitInProgressBackupJobs(inProgressJobs);
                ReportMemoryUsage();

                MemoryCleanUp();

                Logger.LogInfo("Submitting clients to repository...");
                Repository.Client.BulkInsert(cpmAwsBackupJobMapper.GetClients());

                Logger.LogInfo("Submitting VMs to repository...");
                Repository.VMachine.BulkInsert(cpmAwsBackupJobMapper.GetVMachines());

                // The latest completion date is moved only when some in-progress job started
                // before StartDate; otherwise the repository value is left as it is.
                var lcdDate = GetEarliestStartDate(inProgressJobs);
                if (lcdDate != null)
                {
                    Repository.SetLatestCompletionDate(lcdDate.Value);
                }
            }

            cpmAwsBackupJobMapper = null;
            
            ReportMemoryUsage();
            MemoryCleanUp();
            // Reached only when every submission succeeded, so the look-back widening is not
            // repeated for later runs.
            _isFirstChunckCollection = false;
        }

        /// <summary>
        /// Each trimmed name is matched case-insensitively against the SDK's known regions. A name
        /// with no match is passed untrimmed to GetBySystemName and added when that returns
        /// non-null. Order follows the input, and a name listed twice yields two entries.
        /// </summary>
        public IList<RegionEndpoint> GetDescribeRegionEndpoints()
        {
            Logger.LogInfo("In GetDescribeRegionEndpoints...");

            IList<string> regionNames = this.GetRegionsToCollect();
            IList<RegionEndpoint> describeRegionEndpoints = new List<RegionEndpoint>();
            List<RegionEndpoint> allAwsEc2RegionEndpoints = RegionEndpoint.EnumerableAllRegions.ToList();
            foreach (string regionName in regionNames)
            {
                RegionEndpoint regionEndpoint = allAwsEc2RegionEndpoints.FirstOrDefault((RegionEndpoint r) => r.SystemName.Equals(regionName.Trim(), StringComparison.InvariantCultureIgnoreCase));
                if (regionEndpoint != null)
                {
                    describeRegionEndpoints.Add(regionEndpoint);
                }
                else
                {
                    regionEndpoint = RegionEndpoint.GetBySystemName(regionName);
                    if (regionEndpoint != null)
                    {
                        describeRegionEndpoints.Add(regionEndpoint);
                    }
                }
            }
            return describeRegionEndpoints;
        }

        /// <summary>
        /// When CollectInAllRegions is No, the property is overwritten with the full built-in list,
        /// so any text the user entered is replaced. The split accepts any line-ending style and
        /// drops blank lines, so trailing newlines add no empty names.
        /// </summary>
        private IList<string> GetRegionsToCollect()
        {
            if (this.CollectInAllRegions == YesNoSelection.No)
            {
                this.RegionsToCollect = AWS_REGIONS;
            }
            CheckServerPropertiesForNotCollectingInSpecificRegions();
            return this.RegionsToCollect.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Every job must have StartDateTime set, since .Value is read for each one. For example,
        /// if the earliest start is 1000 and StartDate converts to 2000, 1000 is converted back and
        /// returned; an empty list, or an earliest start at or after StartDate, gives null.
        /// </summary>
        private DateTime? GetEarliestStartDate(List<InProgressBackupJob> backupJobs)
        {
            var minTimeRun = 0L;
            if (backupJobs.Any()) // if there are results from API then use the earliest start date to calculate the LCD
            {
                minTimeRun = backupJobs.Min(bj => bj.StartDateTime.Value);
            }

            long maxTimeRun = 0;
            if (minTimeRun > 0)
            {
                maxTimeRun = minTimeRun;
            }

            if (maxTimeRun == 0 || maxTimeRun >= StartDate.ToSelrifenDate())
            {
                return null;
            }

            DateTime lcd = SelrifenUtils.FromSelrifenDate(maxTimeRun);

            return lcd;
        }

        /// <summary>
        /// Walks every flattened inner exception and then each one's InnerException chain,
        /// appending each non-empty message on its own line, so the result can contain several
        /// lines and repeated text.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            StringBuilder builder = new StringBuilder();

            foreach (Exception ex in aggEx.Flatten().InnerExceptions)
            {
                Exception nextEx = ex;
                do
                {
                    if (!string.IsNullOrEmpty(nextEx.Message))
                    {
                        builder.AppendLine(nextEx.Message);
                    }

                    nextEx = nextEx.InnerException;
                }
                while (nextEx != null);
            }


            return builder.ToString();
        }

        /// <summary>
        /// Capture and Playback map to their flags and are announced in the log; any other mode
        /// passes an empty flag.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            string flag;
            switch (CaptureMode)
            {
                case Capture.Capture.Capture:
                    flag = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case Capture.Capture.Playback:
                    flag = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
                default:
                    flag = "";
                    break;
            }
            CaptureUtil.SetPluginVersion("CPMAws", GetBuildFromManagedPlugin());
            CaptureUtil.SetCaptureDirectory(this.CapturePathActual);
            CaptureUtil.SetCaptureFlag(flag);
            CaptureUtil.Get().GroupWritesInTransactions(true);
            Logger.LogDomInfo($"Plugin (CPMAws, {GetBuildFromManagedPlugin()}) version is {Assembly.GetExecutingAssembly().GetName().Version}");
        }

        /// <summary>
        /// Throws CollectBackupException for a missing Server or APIKey, even when called from
        /// TestConnection, where it is rewrapped.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(this.Server))
            {
                throw new CollectBackupException("'Server' server property is empty");
            }

            if (string.IsNullOrEmpty(APIKey))
            {
                throw new CollectBackupException("'APIKey' server property is empty");
            }
        }

        private void SetServerVersion()
        {
            var ver = "1.3.0";
            Repository.SetServerVersion(ver);
        }

        /// <summary>
        /// Default means 2 and Days0 means 0; every other member is cast to int, so its numeric
        /// value is taken as the number of days.
        /// </summary>
        private int GetActivityLookBackDays()
        {
            switch (this.ActivityLookBackDays)
            {
                case ActivityLookBackDays.Default:
                    return 2;
                case ActivityLookBackDays.Days0:
                    return 0;
                default:
                    return (int)this.ActivityLookBackDays;
            }
        }

        /// <summary>
        /// Called after GetRegionsToCollect may have filled the property, so it can only throw when
        /// CollectInAllRegions is Yes and the text is empty.
        /// </summary>
        private void CheckServerPropertiesForNotCollectingInSpecificRegions()
        {
            if (string.IsNullOrEmpty(this.RegionsToCollect))
            {
                throw new CollectBackupException("'Regions To Collect' server property is empty");
            }
        }
    }
}
