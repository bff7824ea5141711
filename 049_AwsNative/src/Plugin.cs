/*
 * Implements an AWS data-collection plug-in for a host framework. TestConnection and the four
 * collection entry points (backup jobs, in-progress jobs, media inventory, policy) each set up
 * capture or playback and then branch on AccessType. UserAccess signs in to one account with a key
 * pair. RoleAccess reads role ARNs from a policy and assumes each one. The two delegated-admin
 * types list organization accounts and assume a named role in each. For each account, a collector
 * is built by a fluent setter chain ending in Initialize; region access is verified unless in
 * playback; the data is gathered, bulk-inserted into Repository, and an optional summary follows.
 */
using Amazon;
using Amazon.EC2.Model;
using Amazon.Runtime;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI.Extensions;
using AwsNative.Models;
using AwsNative.Utils;

#nullable enable
namespace AwsNative
{
    /// <summary>
    /// IN THIS SAMPLE, THE PLUG-IN IMPLEMENTS:
    ///    ITestConnection.TestConnection();
    ///    IBackupCollector.CollectBackupLog();
    ///    IInProgressJobsCollector.CollectInProgressJobs();
    ///    IMediaInventoryCollector.CollectMediaInventory();
    ///    IPolicyCollector.CollectPolicy()
    /// </summary>
    [Plugin("AwsNative",
        "1.0.0",
        "Amazon",
        "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>"
        )]

    public partial class Plugin : SelrifenPlugin, ITestConnection, IBackupCollector, IInProgressJobsCollector, IMediaInventoryCollector, IPolicyCollector, IStorageCollector
    {
        /// <summary>
        /// Holds 27 region names joined by "\n", with no newline after the last one. It is the
        /// default of RegionsToCollect, and GetRegionsToCollect splits it back into one region per
        /// line.
        /// </summary>
        public const string AWS_REGIONS = "af-south-1\n" +
"ap-east-1\n" +
"ap-northeast-1\n" +
"ap-northeast-2\n" +
"ap-northeast-3\n" +
"ap-south-1\n" +
"ap-southeast-1\n" +
"ap-southeast-2\n" +
"ca-central-1\n" +
"eu-central-1\n" +
"eu-north-1\n" +
"eu-south-1\n" +
"eu-west-1\n" +
"eu-west-2\n" +
"eu-west-3\n" +
"me-south-1\n" +
"sa-east-1\n" +
"us-east-1\n" +
"us-east-2\n" +
"us-west-1\n" +
"us-west-2\n" +
"cn-north-1\n" +
"cn-northwest-1\n" +
"us-gov-east-1\n" +
"us-gov-west-1\n" +
"us-iso-east-1\n" +
"us-isob-east-1";

        /// <summary>
        /// Holds the backup job keys already submitted by this plugin instance.
        /// CollectBackupLogPerAccount checks new keys against it and renames any that collide. The
        /// current-account pass adds its keys without renaming them. Nothing in this class clears
        /// the set, so it carries over between calls made on the same instance.
        /// </summary>
        private HashSet<string> jobKeys = new HashSet<string>();

        /// <summary>
        /// The collectors read the AWS SDK's lists as never null, an absent list being empty, as the SDK did before
        /// version 4; version 4 keeps that behind this switch.
        /// </summary>
        static Plugin()
        {
            AWSConfigs.InitializeCollections = true;
        }

        #region Plugin Properties

        /// <summary>
        /// Selects which of the four branches each entry point takes. It also decides which
        /// credential properties below are tied to it and which ones CheckServerProperties
        /// requires.
        /// </summary>
        [PluginProperty(Description = "Access Type", Default = ACCESS_TYPE.UserAccess)]
        public ACCESS_TYPE AccessType { get; set; }

        /// <summary>
        /// Tied to AccessType and visible for UserAccess and DelegatedAdminAccess. In both of those
        /// modes this key ID and the secret below become BasicAWSCredentials, and an empty value
        /// fails the property checks.
        /// </summary>
        [PluginProperty(Description = "Access key ID", IsPassword = true, MasterPropertyId = "AccessType", VisibleIfEqualToValue = new object[] { ACCESS_TYPE.UserAccess, ACCESS_TYPE.DelegatedAdminAccess })]
        public string? AccessKeyID { get; set; }

        /// <summary>
        /// Paired with AccessKeyID in every BasicAWSCredentials built in this class. It is marked
        /// as a password like the key ID, and it is checked for emptiness in the same modes.
        /// </summary>
        [PluginProperty(Description = "Secret access key", IsPassword = true, MasterPropertyId = "AccessType", VisibleIfEqualToValue = new object[] { ACCESS_TYPE.UserAccess, ACCESS_TYPE.DelegatedAdminAccess })]
        public string? SecretAccessKey { get; set; }


        /// <summary>
        /// Used only with RoleAccess. GetAccessKeyIdFromPolicyArn takes the account number for the
        /// current account from it, and AwsPolicy reads from it the list of role ARNs to assume.
        /// For example, "arn:aws:iam::111111111111:policy/P" yields account "111111111111".
        /// </summary>
        [PluginProperty(Description = "Policy ARN", MasterPropertyId = "AccessType", VisibleIfEqualToValue = new object[] { ACCESS_TYPE.RoleAccess })]
        public string? PolicyArn { get; set; }


        /// <summary>
        /// In both delegated modes, this name is appended to "arn:aws:iam::{account id}:role/" for
        /// each listed organization account. The resulting ARN is the role that AwsAssumeRole tries
        /// to assume.
        /// </summary>
        [PluginProperty(Description = "Assume Role Name", Default = "", MasterPropertyId = "AccessType", VisibleIfEqualToValue = new object[] { ACCESS_TYPE.DelegatedAdminAccess, ACCESS_TYPE.DelegatedAdminAccessRoleBased })]
        public string? OrganizationAccessRole { get; set; }

        /// <summary>
        /// Passed with OrganizationOrOUs to AwsOrganizationUtil.ListAccounts, which reads the list
        /// either by ID or by name. OrgAccountsValidationMode is tied to this property when it
        /// equals Name.
        /// </summary>
        [PluginProperty(Description = "OU List Type", Default = OUListType.ID, MasterPropertyId = "AccessType", VisibleIfEqualToValue = new object[] { ACCESS_TYPE.DelegatedAdminAccess, ACCESS_TYPE.DelegatedAdminAccessRoleBased })]
        public OUListType OrganizationUnitListType { get; set; }

        /// <summary>
        /// A multi-line text default of "root" that is passed unchanged to ListAccounts. Both
        /// delegated modes reject an empty value before any AWS call is made.
        /// </summary>
        [PluginProperty(Description = "Organization or OU list", Default = "root", MasterPropertyId = "AccessType",IsTextArea =true, VisibleIfEqualToValue = new object[] { ACCESS_TYPE.DelegatedAdminAccess, ACCESS_TYPE.DelegatedAdminAccessRoleBased })]
        public string? OrganizationOrOUs { get; set; }

        /// <summary>
        /// Has an effect only through CollectCurrentAccountRoleAccess, so it is ignored for every
        /// access type except RoleAccess.
        /// </summary>
        [PluginProperty(Description = "Collect data on current account", Default = false, MasterPropertyId = "AccessType", VisibleIfEqualToValue = new object[] { ACCESS_TYPE.RoleAccess })]
        public bool CollectCurrentAccount { get; set; }

        /// <summary>
        /// True only when RoleAccess is selected and CollectCurrentAccount is set. It gates the
        /// extra pass over the instance's own account, which runs before the per-role loop in each
        /// collector.
        /// </summary>
        public bool CollectCurrentAccountRoleAccess => AccessType == ACCESS_TYPE.RoleAccess && CollectCurrentAccount;

        /// <summary>
        /// Hidden. Each collector chain passes the result of comparing this with YesNoSelection.No
        /// to SetQuickEvaluationEnabled.
        /// </summary>
        [PluginProperty(Description = "Quick Region Validation Enabled", Default = YesNoSelection.No, IsHidden =true)]
        public YesNoSelection QuickEvaluationEnabled { get; set; }

        /// <summary>
        /// Read only by InsertMediaDataToRepository. There, Yes empties the snapshot dictionary
        /// before the first insert sequence.
        /// </summary>
        [PluginProperty(Description = "Commit Snapshot", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CommitSnapshot { get; set; }

        /// <summary>
        /// Hidden. It reaches the backup collectors as the result of comparing it with
        /// YesNoSelection.No, passed to SetCollectTags.
        /// </summary>
        [PluginProperty(Description = "Collect Tags", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectTags { get; set; }
        
        /// <summary>
        /// When Yes, GetRegionsToCollect returns the split RegionsToCollect text and requires that
        /// text to be non-empty outside playback. The test-connection VerifyAccess calls also pass
        /// whether this is Yes.
        /// </summary>
        [PluginProperty(Description = "Collect In All Regions", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectInAllRegions { get; set; }
        
        /// <summary>
        /// Defaults to AWS_REGIONS, and the attribute pairs the master value Yes with AWS_REGIONS
        /// as the value to set. Its lines may end in "\r\n", "\r" or "\n", and blank lines are
        /// dropped when it is split.
        /// </summary>
        [PluginProperty(Description = "Regions To Collect", DropDown = DropDown.Editable, IsHidden = true, IsTextArea = true, MasterPropertyId = "CollectInAllRegions", VisibleIfEqualToValue = new object[] { YesNoSelection.Yes }, Default = AWS_REGIONS, MasterEqualToValueThisSetToValue = new object[] { YesNoSelection.Yes, AWS_REGIONS })]
        public string? RegionsToCollect {get; set;}

        /// <summary>
        /// Only the occupancy collectors receive this setting, through SetCollectBuckets, as the
        /// result of comparing it with YesNoSelection.No.
        /// </summary>
        [PluginProperty(Description = "Collect S3 Buckets", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectBuckets { get; set; }

        /// <summary>
        /// Each collector receives this as a bool and exposes it as CreateDataCollectionSummary.
        /// Both SubmitSummaryData overloads check that property before writing anything.
        /// </summary>
        [PluginProperty(Description = "Create Data Collection Summary", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CreateDataCollectionSummary { get; set; }

        /// <summary>
        /// Passed as a bool, comparing it with YesNoSelection.No, to every CollectBackupData,
        /// CollectInProgressData, CollectOccupancyData and CollectPolicyData call.
        /// </summary>
        [PluginProperty(Description = "New Data Mapping Enabled", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection NewDataMappingEnabled { get; set; }

        /// <summary>
        /// Passed to ListAccounts along with the OU list and its type. It is tied to
        /// OrganizationUnitListType when that is Name.
        /// </summary>
        [PluginProperty(Description = "Organization Accounts Validation Mode", Default = ORGS_ACCOUNT_VALIDATION_MODE.LoadEntireOrganizationHierarchy, IsHidden = true, MasterPropertyId = nameof(OrganizationUnitListType), VisibleIfEqualToValue = new object[] { OUListType.Name })]
        public ORGS_ACCOUNT_VALIDATION_MODE OrgAccountsValidationMode { get; set; }
        
        /// <summary>
        /// Only Yes makes the backup paths call CollectCostData after the jobs are collected. The
        /// cost rows are then inserted by SubmitBackupData.
        /// </summary>
        [PluginProperty(Description = "Collect Costs", Default = NoYesOption.No, IsHidden = true)]
        public NoYesOption CollectCosts { get; set; }

        /// <summary>
        /// Handed to the backup collectors through SetCollectCostsLookBack. The in-progress, media
        /// and policy collectors do not receive it.
        /// </summary>
        [PluginProperty(Description = "Collect Costs look back", Default = LookBackDays.Days4, IsHidden = true, MasterPropertyId = nameof(CollectCosts), VisibleIfEqualToValue = new object[] { NoYesOption.Yes })]
        public LookBackDays CollectCostsLookBack { get; set; }

        /// <summary>
        /// With Playback, CheckServerProperties and every VerifyAccess call are skipped, and the
        /// per-account methods collect even when role credentials are missing. With Capture, a new
        /// capture directory is created.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }
        /// <summary>
        /// Trimmed and used as the capture directory when CaptureMode is Playback. It is ignored in
        /// the other modes.
        /// </summary>
        [PluginProperty(Description = "Playback Dir Path", Default = "default", IsHidden = true, MasterPropertyId = nameof(CaptureMode), VisibleIfEqualToValue = new object[] { Selrifen.Capture.Capture.Playback })]
        public string PlaybackPath { get; set; }

        [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
        public string ArchivePath { get; set; }
        #endregion Plugin Properties

        #region ITestConnection
        /// <summary>
        /// In Capture mode, builds a subdirectory under Repository.WorkingDir named from Server,
        /// StartDate and EndDate, picks the first name that does not exist yet and creates it.
        /// Playback returns the trimmed PlaybackPath, and every other mode returns an empty string.
        /// Because a directory is created on each Capture-mode call, each entry point that
        /// initializes capture gets its own folder.
        /// </summary>
        private string GetCapturePath()
        {
            string CapturePath = string.Empty;
            if (CaptureMode == Selrifen.Capture.Capture.Capture)
            {
                // Produces "{Server}_{start yyyyMMdd}_{start HHmmss}_{end yyyyMMdd}_{end HHmmss}",
                // so runs over the same window on the same server share a base name.
                var _subdir = $"{Server}_{StartDate:yyyyMMdd}_{StartDate:HHmmss}_{EndDate:yyyyMMdd}_{EndDate:HHmmss}";
                var _path = Path.Combine(Repository.WorkingDir, _subdir);
                int _suffix = 0;
                CapturePath = _path;
                // Example: if base path X exists, "X_1" is tried next; if that exists too, "X_2"
                // is tried, and so on until a free name is found.
                while (Directory.Exists(CapturePath))
                {
                    _suffix++;
                    CapturePath = $"{_path}_{_suffix}";
                }
                Directory.CreateDirectory(CapturePath);
            }
            else if (CaptureMode == Selrifen.Capture.Capture.Playback)
            {
                CapturePath = PlaybackPath.Trim();
            }
            return CapturePath;
        }
        /// <summary>
        /// Any failure is rethrown as a new TestConnectionException that carries only the message,
        /// so the host sees a single exception type. This includes failures from helpers that
        /// already threw TestConnectionException, and the inner stack trace is not kept.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                // Capture is set up before any AWS call, so the calls the test makes are recorded
                // or replayed.
                InitializeCaptureUtil();
                TestConnectionByAccessType();

            }
            catch (Exception ex)
            {
                throw new TestConnectionException(ex.Message);
            }
        }

        /// <summary>
        /// After the property check, dispatches on AccessType. DelegatedAdminAccess is tested the
        /// same way as UserAccess, with its key pair. RoleAccess receives the null roleCredentials
        /// below. The role-based delegated type starts from the SDK's instance-profile credentials,
        /// which are read from the host's instance metadata. An access type outside the four
        /// reaches no branch when in playback, because the property check does nothing there.
        /// </summary>
        private void TestConnectionByAccessType()
        {
            Logger.LogInfo($"Test connection with {AccessType.GetStringValue()} access type");
            // Verify that the necessary server properties are set:
            CheckServerProperties(AccessType);
            // Stays null and is passed as-is to TestConnectionByRole, which uses it both as its
            // starting credentials and as its fallback.
            BasicAWSCredentials? roleCredentials = null;
            switch (AccessType)
            {
                case ACCESS_TYPE.UserAccess:
                case ACCESS_TYPE.DelegatedAdminAccess:
                    TestConnectionByUser();
                    break;
                case ACCESS_TYPE.RoleAccess:
                    TestConnectionByRole(roleCredentials);
                    break;
                case ACCESS_TYPE.DelegatedAdminAccessRoleBased:
                    // A fresh InstanceProfileAWSCredentials object is created for each test.
                    TestConnectionByDelegatedAdminRoleBased(new InstanceProfileAWSCredentials());
                    break;
            }
        }

        /// <summary>
        /// Builds a collector only so it can supply region endpoints, then checks the key pair
        /// against them. A null collector or a failed check throws ApplicationException, which
        /// TestConnection turns into TestConnectionException.
        /// </summary>
        private void TestConnectionByUser()
        {
            BasicAWSCredentials creds = new BasicAWSCredentials(AccessKeyID, SecretAccessKey);
            var backupDataCollector = new BackupDataCollector()
                    .SetAccessType(AccessType)
                    .SetCredentials(creds)
                    .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                    .SetCollectTags(CollectTags == YesNoSelection.No)
                    .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .Initialize(AwsConstants.testConnection);
            if (backupDataCollector == null)
            {
                Logger.LogDomError("Unable to create AWS backup data collector");
                throw new ApplicationException("Unable to create AWS backup data collector");
            }
            // The third argument is true only when CollectInAllRegions is Yes. The collection
            // paths instead call the overload that returns per-region results with false.
            if (AwsUtility.VerifyAccess(creds, backupDataCollector.GetRegionsEndpoint(), CollectInAllRegions == YesNoSelection.Yes))
            {
                Logger.LogDomInfo("Test connection successful");
            }
            else
            {
                Logger.LogDomError("Failed to connect to AWS server");
                throw new ApplicationException("Failed to connect to AWS server");
            }
        }

        /// <summary>
        /// Returns an empty list unless CollectInAllRegions is Yes. In that case the text is split
        /// on any newline form and empty entries are removed: "us-east-1\r\neu-west-1\n\n" gives
        /// ["us-east-1","eu-west-1"]. Every collector chain calls this again, so the check and the
        /// split repeat for each account.
        /// </summary>
        private IList<string> GetRegionsToCollect()
        {
            IList<string> regionsToCollect = new List<string>();
            if (CollectInAllRegions == YesNoSelection.Yes)
            {
                // Outside playback, an empty RegionsToCollect throws CollectBackupException here,
                // before the split is reached.
                CheckServerPropertiesForNotCollectingInSpecificRegions();
                regionsToCollect = RegionsToCollect!.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            }

            return regionsToCollect;
        }

        /// <summary>
        /// Handles two cases. If CollectCurrentAccountRoleAccess is set, a collector is built from
        /// the passed credentials and those credentials are verified. Otherwise the role ARNs are
        /// read from PolicyArn and only the first one is assumed and tested. If assuming it fails,
        /// the test falls back to the passed credentials. Either way, VerifyAccess then runs
        /// against the chosen collector's region endpoints.
        /// </summary>
        private void TestConnectionByRole(AWSCredentials? roleCredentials)
        {
            BackupDataCollector backupDataCollector = null;
            AWSCredentials credentials = roleCredentials;

            if (CollectCurrentAccountRoleAccess)
            {
                Logger.LogDomInfo("Testing connection on current account ...");
                backupDataCollector = new BackupDataCollector()
                    .SetAccessType(ACCESS_TYPE.RoleAccess)
                    .SetCredentials(credentials)
                    .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                    .SetCollectTags(CollectTags == YesNoSelection.No)
                    .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .Initialize(AwsConstants.testConnection);
                if (backupDataCollector == null)
                {
                    Logger.LogDomError("Unable to create AWS data collector for test connection");
                    throw new ApplicationException("Unable to create AWS data collector for test connection");
                }
            }
            else
            {
                AwsPolicy aPolicy = new AwsPolicy();
                // The policy is read with the credentials passed in, before any role has been
                // assumed.
                List<string> roles = aPolicy.GetRolesFromPolicy(credentials, PolicyArn);
                // A null or empty role list stops the test with ApplicationException naming the
                // policy ARN, because there is no role to try.
                if (roles == null || roles.Count < 1)
                {
                    string message = string.Format($"Unable to find valid Roles ARN in policy:{PolicyArn}");
                    Logger.LogDomError(message);
                    throw new ApplicationException(message);
                }
                else
                {
                    // Only the first ARN is tested. Other roles listed in the policy are not
                    // checked here, although the collection paths loop over all of them.
                    string arn = roles[0];
                    Logger.LogDomInfo($"Testing connection on account with arn:{arn}");
                    // Uses the same argument shape as the RoleAccess collection loops: source
                    // credentials, the role ARN, true, and RoleAccess.
                    credentials = AwsAssumeRole.AssumeRole(roleCredentials, arn, true, ACCESS_TYPE.RoleAccess);
                    if (credentials == null)
                    {
                        Logger.LogDomError($"Unable to assume role for arn:{arn}, using credentials from current account");
                        credentials = roleCredentials;
                    }

                    Logger.LogInfo($"Creating backup data collector");
                    backupDataCollector = new BackupDataCollector()
                        .SetAccessType(ACCESS_TYPE.RoleAccess)
                        .SetCredentials(credentials)
                        .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                        .SetCollectTags(CollectTags == YesNoSelection.No)
                        .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                        .SetRegionsToCollect(GetRegionsToCollect())
                        .Initialize(AwsConstants.testConnection);
                    if (backupDataCollector == null)
                    {
                        Logger.LogDomError("Unable to create AWS data collector for test connection");
                        throw new ApplicationException("Unable to create AWS data collector for test connection");
                    }
                }
            }
            // The credentials here are either the assumed-role credentials or the fallback value.
            // backupDataCollector is the one built in whichever branch ran.
            if (AwsUtility.VerifyAccess(credentials, backupDataCollector.GetRegionsEndpoint(), CollectInAllRegions == YesNoSelection.Yes))
            {
                Logger.LogDomInfo("Test connection successful");
            }
            else
            {
                Logger.LogDomError("Unable to access AWS resources for test connection");
                throw new ApplicationException("Unable to access AWS resources for test connection");
            }
        }

        /// <summary>
        /// Lists the organization accounts with the instance-profile credentials, picks the first
        /// account that is not the delegated admin's own, assumes OrganizationAccessRole there, and
        /// verifies access. Unlike TestConnectionByRole, a failed assume throws instead of falling
        /// back. Every exception inside is rethrown as TestConnectionException.
        /// </summary>
        private void TestConnectionByDelegatedAdminRoleBased(AWSCredentials roleCredentials)
        {
            BackupDataCollector backupDataCollector = null;
            AWSCredentials credentials = roleCredentials;

            Logger.LogInfo($"Creating backup data collector");
            backupDataCollector = new BackupDataCollector()
                .SetAccessType(AccessType)
                .SetCredentials(credentials)
                .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                .SetCollectTags(CollectTags == YesNoSelection.No)
                .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                .SetRegionsToCollect(GetRegionsToCollect())
                .Initialize(AwsConstants.testConnection);
            if (backupDataCollector == null)
            {
                Logger.LogDomError("Unable to create AWS data collector for test connection");
                throw new ApplicationException("Unable to create AWS data collector for test connection");
            }

            try {
                // testConn true is forwarded to ListAccounts. A null or empty result stops the
                // test, because no account can be probed.
                var accounts = GetAccounts(roleCredentials, true);
                if (accounts == null || accounts.Count < 1)
                {
                    string message = string.Format($"Unable to find accounts, validate Organization or OU list");
                    Logger.LogDomError(message);
                    throw new ApplicationException(message);
                }
                else
                {
                    // The admin's account ID prefers the collector's AccountId and falls back to
                    // its AccessKeyId. The same rule decides which listed account is the admin's
                    // own in the collection loops.
                    string delegatedAdminAccountId = backupDataCollector?.AccountId ?? backupDataCollector.AccessKeyId;
                    // The admin's own account is skipped because it can be reached without
                    // assuming a role. If every listed account matches it, accountToTest is null
                    // and the instance credentials themselves are verified below.
                    var accountToTest = accounts.FirstOrDefault(a => a.Id != delegatedAdminAccountId);
                    if (accountToTest != null)
                    {
                        // Example: account "111111111111" with role name "OrgRole" gives
                        // "arn:aws:iam::111111111111:role/OrgRole".
                        var arn = $"arn:aws:iam::{accountToTest?.Id}:role/{OrganizationAccessRole}";

                        Logger.LogDomInfo($"Testing connection on account with arn:{OrganizationAccessRole}");
                        // Passes the plugin's AccessType and true as the access flag, the same
                        // values the role-based collection loops pass for this type.
                        credentials = AwsAssumeRole.AssumeRole(roleCredentials, arn, true, AccessType);
                        if (credentials == null)
                        {
                            var message = $"Unable to assume role for arn:{arn} in {accountToTest.Name} account, using credentials from current account";
                            Logger.LogDomError(message);
                            throw new TestConnectionException(message);
                        }
                    }
                }
                if (!AwsUtility.VerifyAccess(credentials, backupDataCollector.GetRegionsEndpoint(), CollectInAllRegions == YesNoSelection.Yes))
                {
                    Logger.LogDomError("Unable to access AWS resources for test connection");
                    throw new TestConnectionException("Unable to access AWS resources for test connection");
                }
            } catch (Exception ex) {
                throw new TestConnectionException(ex.Message);
            }

            Logger.LogDomInfo("Test connection successful");
        }

        #endregion ITestConnection

        #region IBackupCollector

        /// <summary>
        /// Capture is initialized outside the try, so a failure there leaves the method unwrapped.
        /// Failures during collection are logged and rethrown as CollectBackupException with the
        /// original message.
        /// </summary>
        public void CollectBackupLog()
        {
            Logger.LogDomInfo($"AwsNative: Managed Plugin build {Selrifen.Branded.BuildId}");
            Logger.LogDomInfo("AwsNative: Collecting backup data for {0}...", Server);

            InitializeCaptureUtil();

            try
            {
                CollectBackupByAccessType();
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }

            Logger.LogInfo("Done with collecting backup data");
        }

        /// <summary>
        /// Only a non-blank version is logged and sent to Repository. In the multi-account path,
        /// versionSet limits this to the first account that collects.
        /// </summary>
        private void SetServerVersion(BackupDataCollector collector)
        {
            if (!string.IsNullOrWhiteSpace(collector.Version))
            {
                Logger.LogDomInfo("AwsNative: Server version is {0}", collector.Version);
                Repository.SetServerVersion(collector.Version);
            }
        }

        /// <summary>
        /// Inserts, in order: backup levels, protected clients, their tags, their client
        /// extensions, virtual machines, backup jobs and cost details. Tags and extensions are
        /// derived from the protected-client list, so GetProtectedClients must run first. Any error
        /// becomes CollectBackupException. In the per-account path, that exception is caught and
        /// logged by CollectBackupLogPerAccount.
        /// </summary>
        private void SubmitBackupData(BackupDataCollector collector, Dictionary<string, BackupJob> backupjobs)
        {
            Logger.LogInfo("Submit Backup Data to repository...");

            try
            {
                Logger.LogInfo("Inserting levels to repository...");
                // The level names come from the static BackupLevelNameMap, so each call inserts
                // the same set, once per account in multi-account runs.
                Repository.Level.BulkInsert(BackupDataCollector.BackupLevelNameMap.Values);

                var protectedClients = collector.GetProtectedClients();
                if (protectedClients.Count > 0)
                {
                    Logger.LogDomInfo($"Inserting protected clients to repository: {protectedClients.Count} records");
                    Repository.Client.BulkInsert(protectedClients);
                }

                var tagsByClient = collector.GetTagsByClients(protectedClients);
                if (tagsByClient.Count > 0)
                {
                    Logger.LogDomInfo($"Inserting client tags to repository: {tagsByClient.Count} records");
                    Repository.ClientTag.BulkInsert(tagsByClient);
                }

                var clientExtensionsByClient = collector.GetClientExtensionsByClient(protectedClients);
                if (clientExtensionsByClient.Count > 0)
                {
                    Logger.LogDomInfo($"Inserting client extensions to repository: {clientExtensionsByClient.Count} records");
                    Repository.ClientExtension.BulkInsert(clientExtensionsByClient);
                }

                // collect vmachines
                var vMachines = collector.GetVMachines();
                if (vMachines.Count > 0)
                {
                    Logger.LogDomInfo($"Inserting vMachines to repository: {vMachines.Count} records");
                    Repository.VMachine.BulkInsert(vMachines);
                }

                // The count logged here includes jobs that the AMI filter on the next insert
                // leaves out.
                var JobCount = backupjobs.Count;
                Logger.LogInfo("Inserting (submitting) backup jobs to repository...");
                Logger.LogInfo("Backup Jobs Count: {0}", JobCount);
                // Jobs whose ClientName starts with AwsConstants.AmiStart, in any letter case
                // under the current culture, are not submitted. Their entries still count toward
                // the totals and completion checks made by the callers.
                Repository.SubmitBackupJobs(backupjobs.Values.Where(x => !x.ClientName.StartsWith(AwsConstants.AmiStart,true,null)));

                // These rows come from CollectCostData, which only runs when CollectCosts is Yes.
                var resourceCostDetails = collector.GetResourceCostDetails();
                if (resourceCostDetails.Count > 0) {
                    Logger.LogDomInfo($"Inserting resources cost details in to repository: {resourceCostDetails.Count} records");
                    Repository.ResourceCostDetails.BulkInsert(resourceCostDetails);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in SubmitBackupData with error:" + ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Returns at once unless the collector was created with summaries enabled. Summary rows
        /// are filtered to collectionType, but ResourcesCollected rows are taken from every summary
        /// without filtering. Both are lazy LINQ queries: Any enumerates them once and BulkInsert
        /// again, so GetSummary and GetResourcesCollected run twice.
        /// </summary>
        private void SubmitSummaryData(BackupDataCollector collector, string collectionType)
        {
            if (!collector.CreateDataCollectionSummary)
            {
                return;
            }
            Logger.LogInfo("Submit Summary Data to repository...");
            try
            {
                var summariesToInsert = collector.SummaryManager.Summaries
                    .Select(s => s.GetSummary())
                    .Where(s => s.CollectionType == collectionType);
                var resourcesCollectedToInsert = collector.SummaryManager.Summaries
                    .SelectMany(s => s.GetResourcesCollected());

                if (summariesToInsert.Any())
                {
                    Logger.LogInfo("Inserting DataCollectedSummary to repository...");
                    Repository.DataCollectionSummary.BulkInsert(summariesToInsert);
                }

                if (resourcesCollectedToInsert.Any())
                {
                    Logger.LogInfo("Inserting ResourcesCollected to repository...");
                    Repository.DataCollectionSummaryResourcesCollected.BulkInsert(resourcesCollectedToInsert);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in SubmitSummaryData with error:" + ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Receives either a single collector's latest completion date or, in the role path, the
        /// earliest of the per-account values.
        /// </summary>
        private void SetLatestCompletionDate(DateTime latestCompletionDate)
        {
            Logger.LogInfo($"Setting latest completion date to:{latestCompletionDate}");
            Repository.SetLatestCompletionDate(latestCompletionDate);
        }

        /// <summary>
        /// Stores the count as a string under the misc parameter "TotalJobs". Only the role path
        /// calls this, after adding up every account's job dictionary size.
        /// </summary>
        private void UpdateTotalNumberOfJobs(long totalNumberOfJobs)
        {
            Logger.LogInfo($"Updating total number of jobs to:{totalNumberOfJobs}");
            Repository.InsertMiscParameter("TotalJobs", totalNumberOfJobs.ToString());
        }

        /// <summary>
        /// The default branch sends unknown access types to the IAM-user path. DelegatedAdminAccess
        /// uses the role path even though it signs in with a key pair, because that path is the one
        /// that loops over organization accounts.
        /// </summary>
        private void CollectBackupByAccessType()
        {
            switch (AccessType)
            {
                case ACCESS_TYPE.UserAccess:
                default:
                    CollectBackupLogByIamUser();
                    break;
                case ACCESS_TYPE.RoleAccess:
                case ACCESS_TYPE.DelegatedAdminAccess:
                case ACCESS_TYPE.DelegatedAdminAccessRoleBased:
                    CollectBackupLogByIamRole();
                    break;
            }
        }

        /// <summary>
        /// Collects from the single account behind the key pair. The key check here runs even in
        /// playback, because CheckServerPropertiesForIamUser is called directly rather than through
        /// CheckServerProperties. A collector that fails to build, or access that fails to verify,
        /// ends the method without an exception, so CollectBackupLog still finishes normally.
        /// </summary>
        private void CollectBackupLogByIamUser()
        {
            Logger.LogDomInfo("CollectBackupLog with IAM User");
            BackupDataCollector collector = null;
            Dictionary<string, BackupJob>? backupjobs = null;
            // Verify that the necessary server properties are set:
            CheckServerPropertiesForIamUser();

            try
            {
                Logger.LogInfo("Get credential using access key and secret");
                BasicAWSCredentials credentials = new BasicAWSCredentials(AccessKeyID, SecretAccessKey);

                // The timespan starts one day before StartDate. For example, a StartDate at
                // midnight widens the window to the previous midnight and runs to EndDate.
                collector = new BackupDataCollector()
                    .SetAccessType(ACCESS_TYPE.UserAccess)
                    .SetCredentials(credentials)
                    .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                    .SetCollectTags(CollectTags == YesNoSelection.No)
                    .SetTimespan(StartDate.AddDays(-1), EndDate)
                    .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                    .SetCollectCostsLookBack(CollectCostsLookBack)
                    .SetCaptureMode(CaptureMode)
                    .Initialize(AwsConstants.backupActivity);

                if (collector == null)
                {
                    Logger.LogDomError("Unable to create AWS backup data collector");
                    return;
                }

                if (CaptureMode != Selrifen.Capture.Capture.Playback)
                {
                    List<AwsUtility.RegionAccess> regionAccesses = new List<AwsUtility.RegionAccess>();
                    // The per-region results are stored on the collector under AccessKeyID before
                    // the overall result is checked. A failed check therefore still leaves them on
                    // the collector when the summary is written.
                    var accessVerified = AwsUtility.VerifyAccess(credentials, collector.GetRegionsEndpoint(), out regionAccesses, false);
                    collector.SetRegionAccesses(AccessKeyID, regionAccesses);
                    if (!accessVerified)
                    {
                        Logger.LogDomError("Unable to access AWS resources");
                        SubmitSummaryData(collector, AwsConstants.backupActivity);
                        return;
                    }
                }

                // The returned dictionary is keyed by job key. SubmitBackupData and the
                // completion-date check below both read it.
                backupjobs = collector.CollectBackupData(credentials, NewDataMappingEnabled == YesNoSelection.No);
                if (CollectCosts == NoYesOption.Yes)
                {
                    collector.CollectCostData(credentials);
                }
                SetServerVersion(collector);
                SubmitBackupData(collector, backupjobs);
                SubmitSummaryData(collector, AwsConstants.backupActivity);

                // The completion date is only recorded when at least one job was collected. That
                // count includes jobs that the AMI filter left out of the insert.
                if (backupjobs.Count > 0)
                {
                    SetLatestCompletionDate(collector.GetLatestCompletionDate());
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomError("Fail in CollectBackupLogByIamUser with error:" + ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Works out an account ID, builds one top-level collector for the optional current-account
        /// pass, and then hands each role ARN or organization account to
        /// CollectBackupLogPerAccount. backupjobs, totalNumberOfJobs, versionSet and
        /// latestCompletionDate are passed by ref and carry state across accounts. At the end, the
        /// job total is stored and the earliest per-account completion date is set.
        /// </summary>
        private void CollectBackupLogByIamRole()
        {
            Logger.LogDomInfo($"CollectBackupLog using {AccessType.GetStringValue()} access type");

            // Verify that the necessary server properties are set:
            CheckServerProperties(AccessType);

            BackupDataCollector collector = null;
            Dictionary<string, BackupJob>? backupjobs = null;
            // Null until some account collects jobs. After that it holds the earliest of the
            // per-account latest completion dates.
            DateTime? latestCompletionDate = null;
            // Ensures that only the first account that collects data sends its server version.
            bool versionSet = false;
            // Adds up every collected account's job-dictionary size, AMI jobs included, for
            // UpdateTotalNumberOfJobs.
            long totalNumberOfJobs = 0;


            try
            {
                // Stays null for RoleAccess and DelegatedAdminAccessRoleBased. That null is what
                // is passed to GetCallIdentity, the collector, GetRolesFromPolicy, GetAccounts and
                // AssumeRole as the source credentials.
                BasicAWSCredentials? credentials = null;
                string accessKeyId;
                if (AccessType == ACCESS_TYPE.RoleAccess || AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased)
                {
                    Logger.LogInfo("Using default credential from instance");
                    if (AccessType == ACCESS_TYPE.RoleAccess)
                    {
                        // Example: PolicyArn "arn:aws:iam::111111111111:policy/P" gives
                        // "111111111111". An ARN without digits after "iam::" gives an empty
                        // string.
                        accessKeyId = GetAccessKeyIdFromPolicyArn(PolicyArn);
                    }
                    else
                    {
                        // The account number comes from the caller identity. If the call returns
                        // null, accessKeyId is null as well.
                        var callIdentity = AwsAssumeRole.GetCallIdentity(credentials);
                        Logger.LogDebug("CallerId: " + callIdentity?.Account);
                        accessKeyId = callIdentity?.Account;
                    }
                }
                else
                {
                    Logger.LogInfo("Using delegated administrator credential from instance");
                    // For DelegatedAdminAccess, the access key ID itself stands in as the account
                    // ID given to the collector.
                    accessKeyId = AccessKeyID;
                    credentials = new BasicAWSCredentials(AccessKeyID, SecretAccessKey);
                }

                collector = new BackupDataCollector()
                    .SetAccessType(AccessType)
                    .SetCredentials(credentials)
                    .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                    .SetCollectTags(CollectTags == YesNoSelection.No)
                    .SetTimespan(StartDate.AddDays(-1), EndDate)
                    .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                    .SetAccessKeyId(accessKeyId)
                    .SetCollectCostsLookBack(CollectCostsLookBack)
                    .SetCaptureMode(CaptureMode)
                    .Initialize(AwsConstants.backupActivity);

                // Stays false unless the current-account pass below verifies access. It is
                // forwarded to every per-account call, and a true value makes them skip their own
                // VerifyAccess.
                var accessVerified = false;
                if (collector == null)
                {
                    Logger.LogDomError($"Unable to create AWS backup collector");
                    return;
                }

                List<AwsUtility.RegionAccess> regionAccesses;
                // The AccessType test repeats what CollectCurrentAccountRoleAccess already
                // includes.
                if (AccessType == ACCESS_TYPE.RoleAccess && CollectCurrentAccountRoleAccess)
                {
                    Logger.LogDomInfo("Collecting backuplog in current account RoleArn:" + PolicyArn + " Account:" + accessKeyId);

                    if (CaptureMode != Selrifen.Capture.Capture.Playback)
                    {
                        accessVerified = AwsUtility.VerifyAccess(credentials, collector.GetRegionsEndpoint(), out regionAccesses, false);
                        collector.SetRegionAccesses(accessKeyId, regionAccesses);
                    }
                    // In playback, accessVerified stays false but this condition also requires
                    // non-playback, so collection still runs.
                    if (!accessVerified && CaptureMode != Selrifen.Capture.Capture.Playback)
                    {
                        Logger.LogDomError("Unable to access AWS resources");
                        Logger.LogDomWarn("Skipping collection with current account");
                        SubmitSummaryData(collector, AwsConstants.backupActivity);
                    }
                    else
                    {
                        backupjobs = collector.CollectBackupData(credentials, NewDataMappingEnabled == YesNoSelection.No);
                        totalNumberOfJobs = totalNumberOfJobs + backupjobs.Values.Count;
                        if (CollectCosts == NoYesOption.Yes)
                        {
                            collector.CollectCostData(credentials);
                        }
                        SetServerVersion(collector);
                        versionSet = true;
                        SubmitBackupData(collector, backupjobs);
                        SubmitSummaryData(collector, AwsConstants.backupActivity);
                        // The current account's keys are recorded without renaming, and later
                        // accounts' colliding keys are renamed against them.
                        foreach (var key in backupjobs.Keys) { jobKeys.Add(key); }

                        if (backupjobs.Count > 0)
                        {
                            latestCompletionDate = collector.GetLatestCompletionDate();
                        }
                    }
                }

                if (AccessType == ACCESS_TYPE.RoleAccess)
                {
                    AwsPolicy aPolicy = new AwsPolicy();
                    List<string> roles = aPolicy.GetRolesFromPolicy(credentials, PolicyArn);
                    if (roles == null || roles.Count < 1)
                    {
                        string message = string.Format($"Unable to find valid Roles ARN in policy:{PolicyArn}");
                        Logger.LogDomError(message);
                    }
                    // A null role list becomes an empty one, so the loop runs zero times and only
                    // the current-account data, if any, is saved.
                    foreach (var arn in roles ?? new List<string>())
                    {
                        // AssumeRole may return null. For RoleAccess, CollectBackupLogPerAccount
                        // then records a no-access summary instead of collecting, unless in
                        // playback.
                        var roleCredentials = AwsAssumeRole.AssumeRole(credentials, arn, true, ACCESS_TYPE.RoleAccess);
                        // Each role's account number is taken from its ARN, in the same way as for
                        // the policy ARN.
                        accessKeyId = GetAccessKeyIdFromPolicyArn(arn);
                        Logger.LogInfo($"Collecting backuplog with RoleArn:{arn} Account:{accessKeyId}");
                        // CollectBackupLogPerAccount replaces its collector parameter with a new
                        // collector, so only the ref arguments carry state back to this loop.
                        CollectBackupLogPerAccount(collector, roleCredentials, accessKeyId, arn, accessVerified, AccessType, null, ref backupjobs,ref totalNumberOfJobs, ref versionSet, ref latestCompletionDate);
                    }
                }
                else //IsDelegatedAdmin
                {
                    // Accounts are listed with the top-level credentials, which are null in the
                    // role-based mode.
                    var accounts = GetAccounts(credentials);

                    var simulatedAccessType = ACCESS_TYPE.RoleAccess;
                    // True only for the role-based type. It is passed to AssumeRole and also picks
                    // the fallback simulated type below.
                    var access = AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased;
                    // Identifies the admin's own account, preferring AccountId and falling back to
                    // AccessKeyId, so a failed assume there can reuse the admin credentials.
                    var delegatedAdminAccountId = collector.AccountId??collector.AccessKeyId;
                    foreach (var account in accounts)
                    {
                        var arn = $"arn:aws:iam::{account.Id}:role/{OrganizationAccessRole}";
                        accessKeyId = account.Id;
                        simulatedAccessType = ACCESS_TYPE.RoleAccess;
                        Logger.LogInfo($"Collecting backuplog with Account:{accessKeyId}, Account Name:{account.Name}, Assuming Role: {OrganizationAccessRole}, Simulated AccessType: {simulatedAccessType.GetStringValue()}");
                        var roleCredentials = AwsAssumeRole.AssumeRole(credentials, arn, access, AccessType);
                        // The fallback applies only to the admin's own account. That account
                        // reuses the top-level credentials and is treated as RoleAccess in
                        // role-based mode, or as DelegatedAdminAccess with keys. Other accounts
                        // whose assume failed keep null credentials.
                        if (roleCredentials is null && account.Id == delegatedAdminAccountId)
                        {
                            roleCredentials = credentials;
                            simulatedAccessType = access ? ACCESS_TYPE.RoleAccess : ACCESS_TYPE.DelegatedAdminAccess;
                            Logger.LogInfo($"Collecting backuplog with Account:{accessKeyId}, Account Name:{account.Name}, NO Assuming Role (fallback), Simulated AccessType: {simulatedAccessType.GetStringValue()}");
                        }
                        CollectBackupLogPerAccount(collector, roleCredentials, accessKeyId, arn, accessVerified, simulatedAccessType, account.Name, ref backupjobs, ref totalNumberOfJobs, ref versionSet, ref latestCompletionDate);
                    }

                }
                // The total is written even when it is zero. The completion date is set only if
                // some account produced jobs.
                UpdateTotalNumberOfJobs(totalNumberOfJobs);
                if (latestCompletionDate != null)
                {
                    SetLatestCompletionDate(latestCompletionDate.Value);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in CollectBackupLogByIamRole with error:" + ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Builds its own collector from the arguments, replacing the one passed in. Whether it
        /// proceeds depends on the plugin's AccessType, not on the accessType parameter. For each
        /// account it verifies access unless already verified or in playback, collects jobs and
        /// optional costs, sends the version once, renames colliding keys, submits the data, and
        /// folds its completion date into the running minimum. Exceptions are logged and not
        /// rethrown, so one failing account does not stop the loop.
        /// </summary>
        private void CollectBackupLogPerAccount(BackupDataCollector collector, AWSCredentials credentials, string accessKeyId, string arn, bool accessVerified, ACCESS_TYPE accessType, string? accountName, ref Dictionary<string, BackupJob> backupjobs, ref long totalNumberOfJobs,ref bool versionSet, ref DateTime? EarliestCompletionDate)
        {
            try
            {

                collector = new BackupDataCollector()
                    .SetAccessType(accessType)
                    .SetCredentials(credentials)
                    .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                    .SetCollectTags(CollectTags == YesNoSelection.No)
                    .SetTimespan(StartDate.AddDays(-1), EndDate)
                    .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                    .SetAccessKeyId(accessKeyId)
                    .SetAccountName(accountName)
                    .SetCollectCostsLookBack(CollectCostsLookBack)
                    .SetCaptureMode(CaptureMode)
                    .Initialize(AwsConstants.backupActivity);

                // The key-based types proceed only with non-null credentials, while the role-based
                // type and playback always proceed. Example: DelegatedAdminAccess with null
                // credentials outside playback takes the else branch and records a no-access
                // summary. The single & on two bools gives the same result as &&.
                if ((AccessType != ACCESS_TYPE.DelegatedAdminAccessRoleBased & credentials is not null) || (AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased||CaptureMode == Selrifen.Capture.Capture.Playback))
                {
                    if (collector == null)
                    {
                        Logger.LogDomError($"Unable to create AWS backup collector");
                        Logger.LogDomWarn("Skipping collection with RoleArn:" + arn);
                        return;
                    }

                    // A local copy keeps this account's verification result apart from the value
                    // passed in.
                    var accessVerifiedForAccount = accessVerified;
                    if (accessVerifiedForAccount == false && CaptureMode != Selrifen.Capture.Capture.Playback)
                    {
                        List<AwsUtility.RegionAccess> regionAccesses;
                        accessVerifiedForAccount = AwsUtility.VerifyAccess(credentials, collector.GetRegionsEndpoint(), out regionAccesses, false);
                        collector.SetRegionAccesses(accessKeyId, regionAccesses);
                        if (accessVerifiedForAccount == false)
                        {
                            Logger.LogDomError("Unable to access AWS resources");
                            Logger.LogDomWarn("Skipping collection with RoleArn:" + arn);
                            SubmitSummaryData(collector, AwsConstants.backupActivity);
                            return;
                        }
                    }

                    // Replaces the caller's dictionary through ref, so after the loop the caller
                    // holds the last collected account's jobs.
                    backupjobs = collector.CollectBackupData(credentials, NewDataMappingEnabled == YesNoSelection.No);
                    totalNumberOfJobs = totalNumberOfJobs + backupjobs.Values.Count;

                    if (CollectCosts == NoYesOption.Yes)
                    {
                        collector.CollectCostData(credentials);
                    }

                    if (!versionSet)
                    {
                        SetServerVersion(collector);
                        versionSet = true;
                    }

                    // Resolve potential collision between job keys collected from different accounts
                    foreach (var key in backupjobs.Keys)
                    {
                        // When a key was seen in an earlier account, digits are appended until the
                        // name is unused. Example: if "job" and "job1" are taken, this job's Key
                        // becomes "job2". Only the job's Key property changes, not its dictionary
                        // key, and the new name is recorded so later accounts avoid it.
                        if (jobKeys.Contains(key))
                        {
                            int _suffix = 1;
                            while (true)
                            {
                                string _key = key + _suffix;
                                if (!jobKeys.Contains(_key))
                                {
                                    backupjobs[key].Key = _key;
                                    jobKeys.Add(_key);
                                    break;
                                }
                                _suffix++;
                            }
                        }
                        else
                        {
                            jobKeys.Add(key);
                        }
                    }

                    SubmitBackupData(collector, backupjobs);
                    SubmitSummaryData(collector, AwsConstants.backupActivity);

                    // Keeps the earliest value. Example: if the stored value is 10:00 and this
                    // account reports 09:30, the result is 09:30; a report of 11:00 leaves 10:00.
                    var collectorCompletionDate = collector.GetLatestCompletionDate();
                    EarliestCompletionDate = EarliestCompletionDate == null ? collectorCompletionDate :
                                             DateTime.Compare(collectorCompletionDate, (DateTime)EarliestCompletionDate) < 0 ? collectorCompletionDate :
                                             EarliestCompletionDate;
                }
                else
                {
                    // Accounts that cannot be entered still get a summary row under their account
                    // ID, written under the backup activity type.
                    collector.SummaryManager.AddSummaryForArnWithNoAccess(accessKeyId);
                    SubmitSummaryData(collector, AwsConstants.backupActivity);
                    Logger.LogDomError("Failed to switch to role:" + arn);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError($"Fail in CollectBackupLogForAccount. Account:{accessKeyId}. Rol ARN: {arn} with error:{ex.Message}");
            }
        }

        /// <summary>
        /// Returns the first run of digits after "iam::", or an empty string when there is none.
        /// Example: "arn:aws:iam::111111111111:role/R" gives "111111111111", and
        /// "arn:aws:iam:::role/R" gives "". A null argument makes Regex.Match throw
        /// ArgumentNullException.
        /// </summary>
        private string GetAccessKeyIdFromPolicyArn(string policyArn)
        {
            string accessKeyId = string.Empty;
            string accessKidexpression = @"iam::(\d+)";
            Match key = Regex.Match(policyArn, accessKidexpression);
            if (key.Success)
            {
                accessKeyId = key.Groups[1].Value;
            }
            return accessKeyId;
        }

        #endregion IBackupCollector

        #region IInProgressJobsCollector

        /// <summary>
        /// Capture is initialized before the try. Collection errors are logged and rethrown as
        /// CollectBackupException.
        /// </summary>
        public void CollectInProgressJobs()
        {
            Logger.LogInfo("CollectInProgressJobs managed plugin entry point...");

            InitializeCaptureUtil();

            try
            {
                CollectInProgressJobsByAccessType();
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }

            Logger.LogInfo("Done with collecting in progress jobs");
        }

        /// <summary>
        /// Dispatches in the same way as the backup path: unknown types go to the IAM-user handler,
        /// and both delegated types join RoleAccess.
        /// </summary>
        private void CollectInProgressJobsByAccessType()
        {
            switch (AccessType)
            {
                case ACCESS_TYPE.UserAccess:
                default:
                    CollectInProgressJobsByIamUser();
                    break;
                case ACCESS_TYPE.RoleAccess:
                case ACCESS_TYPE.DelegatedAdminAccess:
                case ACCESS_TYPE.DelegatedAdminAccessRoleBased:
                    CollectInProgressJobsByIamRole();
                    break;
            }
        }

        /// <summary>
        /// Builds one Client per distinct ClientName. The first job seen for a name supplies its
        /// description, and every client gets accountNumber as Contact. A null job list gives an
        /// empty result.
        /// </summary>
        private IEnumerable<Client> GetInProgressJobClients(IEnumerable<InProgressBackupJob> jobs, string accountNumber)
        {
            Logger.LogInfo("Getting in progress jobs clients");
            Dictionary<string, Client> clients = new();

            if (jobs != null)
            {
                Client client = null;

                foreach (var job in jobs)
                {
                    if (!clients.ContainsKey(job.ClientName))
                    {
                        client = new Client()
                        {
                            ClientName = job.ClientName,
                            ClientDescription = job.Description,
                            Contact = accountNumber
                        };
                        clients.Add(job.ClientName, client);
                    }
                }
            }

            return clients.Values;
        }

        /// <summary>
        /// Each key of JobKeyByRegion is a job key that is also looked up in
        /// JobKeyByInProgressBackupJob. For each matching job, one "Region" extension is created
        /// per client name, using the region's DisplayName. A client that appears in several
        /// regions keeps whichever comes first in enumeration order. If either dictionary is null,
        /// the result is empty.
        /// </summary>
        private IEnumerable<ClientExtension> GetInProgressClientExtensions(ContextCollectInProgressJobs context)
        {
            Logger.LogInfo("Getting in progress client extensions...");
            Dictionary<string, ClientExtension> clientExtensions = new();

            if (context.JobKeyByInProgressBackupJob != null && context.JobKeyByRegion != null)
            {
                foreach (var region in context.JobKeyByRegion.Keys)
                {
                    if (context.JobKeyByInProgressBackupJob.ContainsKey(region))
                    {
                        InProgressBackupJob job = context.JobKeyByInProgressBackupJob[region];

                        if (!clientExtensions.ContainsKey(job.ClientName))
                        {
                            ClientExtension clientExtension = new();
                            clientExtension.ColumnName = "Region";
                            clientExtension.ColumnValue = context.JobKeyByRegion[region].DisplayName;
                            clientExtension.ClientName = job.ClientName;

                            clientExtensions.Add(job.ClientName, clientExtension);
                        }
                    }
                }
            }

            return clientExtensions.Values;
        }

        /// <summary>
        /// Returns the verification result. In playback it returns false even after collecting,
        /// because the check is skipped. Inserts, in order: clients, client extensions, jobs and
        /// the summary. Callers in this class do not read the return value.
        /// </summary>
        private bool CollectInProgressJobPerAccount(BackupDataCollector collector, AWSCredentials credentials, string accessKeyId)
        {
            Logger.LogInfo("Collecting in progress jobs per account");
            Dictionary<string, InProgressBackupJob> inProgressBackupJobs = new();

            if (collector == null)
            {
                Logger.LogDomError($"Unable to create AWS backup data collector");
                return false;
            }

            List<AwsUtility.RegionAccess> regionAccesses;
            bool accessVerified = false;
            if (CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                accessVerified = AwsUtility.VerifyAccess(credentials, collector.GetRegionsEndpoint(), out regionAccesses, false);
                collector.SetRegionAccesses(accessKeyId, regionAccesses);

                if (!accessVerified)
                {
                    Logger.LogDomError("Unable to access AWS resources");
                    Logger.LogDomWarn("Skipping collection for in progress jobs");
                    SubmitSummaryData(collector, AwsConstants.inProgressJobs);
                    return accessVerified;
                }
            }

            // Tags are attributed to clients through TagResourceOrigin.Client. The returned
            // context also feeds GetInProgressClientExtensions below.
            var context = collector.CollectInProgressData(credentials, TagResourceOrigin.Client, NewDataMappingEnabled == YesNoSelection.No);
            // Jobs are keyed by job.Key, so a later job with the same key replaces the earlier
            // one.
            foreach (var job in context.JobKeyByInProgressBackupJob.Values)
            {
                inProgressBackupJobs[job.Key] = job;
            }

            // Clients come from the collector's own list rather than from GetInProgressJobClients
            // in this class.
            var inProgressClients = collector.GetInProgressJobClients();
            Repository.Client.BulkInsert(inProgressClients);

            var inProgressClientExtensions = GetInProgressClientExtensions(context);
            Repository.ClientExtension.BulkInsert(inProgressClientExtensions);

            Repository.SubmitInProgressBackupJobs(inProgressBackupJobs.Values);
            SubmitSummaryData(collector, AwsConstants.inProgressJobs);

            return accessVerified;
        }

        /// <summary>
        /// Collects in-progress jobs for the single key-pair account. As in the backup path, the
        /// keys are checked even in playback, and failing access returns quietly after the summary.
        /// </summary>
        private void CollectInProgressJobsByIamUser()
        {
            Logger.LogInfo("Collecting in progress jobs with IAM user");
            // Verify that the necessary server properties are set:
            CheckServerPropertiesForIamUser();

            try
            {
                Logger.LogInfo("Getting credentials with access key and secret");
                BasicAWSCredentials credentials = new BasicAWSCredentials(AccessKeyID, SecretAccessKey);
                var collector = new BackupDataCollector()
                    .SetAccessType(ACCESS_TYPE.UserAccess)
                    .SetCredentials(credentials)
                    .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                    .SetCollectTags(CollectTags == YesNoSelection.No)
                    .SetTimespan(StartDate.AddDays(-1), EndDate)
                    .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                    .SetCaptureMode(CaptureMode)
                    .Initialize(AwsConstants.inProgressJobs);

                // The access key ID stands in as the account ID under which region access results
                // are recorded.
                CollectInProgressJobPerAccount(collector, credentials, AccessKeyID);
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in CollectInProgressJobsByIamUser with error:" + ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Works out an account ID in the same way as the backup role path. It then runs the
        /// optional current-account pass, followed by a loop over role ARNs or organization
        /// accounts. Unlike the backup path, collectors are built here before the credentials are
        /// checked. Every account, including one that cannot be entered, therefore has a collector
        /// with which to submit a no-access summary.
        /// </summary>
        private void CollectInProgressJobsByIamRole()
        {
            Logger.LogInfo($"Collecting in progress jobs with {AccessType.GetStringValue()} access type");

            // Verify that the necessary server properties are set:
            CheckServerProperties(AccessType);

            try
            {
                BasicAWSCredentials credentials = null;
                string accessKeyId;
                if (AccessType == ACCESS_TYPE.RoleAccess || AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased)
                {
                    Logger.LogInfo("Using default credential from instance");
                    if (AccessType == ACCESS_TYPE.RoleAccess)
                    {
                        accessKeyId = GetAccessKeyIdFromPolicyArn(PolicyArn);
                    }
                    else
                    {
                        var callIdentity = AwsAssumeRole.GetCallIdentity(credentials);
                        Logger.LogDebug("CallerId: " + callIdentity?.Account);
                        accessKeyId = callIdentity?.Account;
                    }
                }
                else //if IsDelegated
                {
                    Logger.LogInfo("Using delegated administration credentials from instance");
                    accessKeyId = AccessKeyID;
                    credentials = new BasicAWSCredentials(AccessKeyID, SecretAccessKey);
                }

                var collector = new BackupDataCollector()
                    .SetAccessType(AccessType)
                    .SetCredentials(credentials)
                    .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                    .SetCollectTags(CollectTags == YesNoSelection.No)
                    .SetTimespan(StartDate.AddDays(-1), EndDate)
                    .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                    .SetAccessKeyId(accessKeyId)
                    .SetCaptureMode(CaptureMode)
                    .Initialize(AwsConstants.inProgressJobs);

                if (AccessType == ACCESS_TYPE.RoleAccess && CollectCurrentAccountRoleAccess)
                {
                    Logger.LogInfo("Collecting in progress in current account ...");
                    // The current account's verification result is not passed to the loops below,
                    // so every role or account is verified on its own.
                    CollectInProgressJobPerAccount(collector, credentials, accessKeyId);
                }

                if (AccessType == ACCESS_TYPE.RoleAccess)
                {
                    AwsPolicy aPolicy = new AwsPolicy();
                    List<string> roles = aPolicy.GetRolesFromPolicy(credentials, PolicyArn);
                    if (roles == null || roles.Count < 1)
                    {
                        string message = string.Format($"Unable to find valid Roles ARN in policy:{PolicyArn}");
                        Logger.LogDomError(message);
                    }

                    // Here the role list is used without the empty-list substitution that the
                    // backup path applies.
                    foreach (var arn in roles)
                    {
                        accessKeyId = GetAccessKeyIdFromPolicyArn(arn);
                        var roleCredentials = AwsAssumeRole.AssumeRole(credentials, arn, true, ACCESS_TYPE.RoleAccess);
                        var roleCollector = new BackupDataCollector()
                            .SetAccessType(ACCESS_TYPE.RoleAccess)
                            .SetCredentials(roleCredentials)
                            .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                            .SetCollectTags(CollectTags == YesNoSelection.No)
                            .SetTimespan(StartDate.AddDays(-1), EndDate)
                            .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                            .SetRegionsToCollect(GetRegionsToCollect())
                            .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                            .SetAccessKeyId(accessKeyId)
                            .SetCaptureMode(CaptureMode)
                            .Initialize(AwsConstants.inProgressJobs);

                        // For RoleAccess, only a non-null credential is accepted here, in playback
                        // too. The backup path instead lets playback proceed without credentials.
                        if (roleCredentials != null)
                        {
                            Logger.LogInfo("Collecting in progress jobs with RoleArn:" + arn);
                            CollectInProgressJobPerAccount(roleCollector, roleCredentials, accessKeyId);
                        }
                        else
                        {
                            roleCollector.SummaryManager.AddSummaryForArnWithNoAccess(accessKeyId);
                            SubmitSummaryData(roleCollector, AwsConstants.inProgressJobs);
                            Logger.LogDomError("Failed to switch to role:" + arn);
                        }
                    }
                }
                else //if IsDelegated
                {
                    // Read before listing accounts, preferring AccountId and falling back to
                    // AccessKeyId. It identifies the admin's own account for the credential
                    // fallback.
                    var delegatedAdminAccountId = collector?.AccountId ?? collector.AccessKeyId;

                    var accounts = GetAccounts(credentials);

                    var access = AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased;
                    foreach (var account in accounts)
                    {
                        var arn = $"arn:aws:iam::{account.Id}:role/{OrganizationAccessRole}";
                        var simulatedAccessType = ACCESS_TYPE.RoleAccess;

                        accessKeyId = account.Id;
                        Logger.LogInfo($"Collecting in progress jobs with Account:{accessKeyId}, Account Name:{account.Name}, Assuming Role: {OrganizationAccessRole}, Simulated AccessType: {simulatedAccessType.GetStringValue()}");
                        var roleCredentials = AwsAssumeRole.AssumeRole(credentials, arn, access, AccessType);
                        // As in the backup loop, only the admin's own account falls back to the
                        // top-level credentials when the assume fails.
                        if (roleCredentials is null && account.Id == delegatedAdminAccountId)
                        {
                            roleCredentials = credentials;
                            simulatedAccessType = access? ACCESS_TYPE.RoleAccess : ACCESS_TYPE.DelegatedAdminAccess;
                           Logger.LogInfo($"Collecting in progress jobs with Account:{accessKeyId}, Account Name:{account.Name}, NO Assuming Role  (fallback), Simulated AccessType: {simulatedAccessType.GetStringValue()}");
                       }

                        var roleCollector = new BackupDataCollector()
                            .SetAccessType(simulatedAccessType)
                            .SetCredentials(roleCredentials)
                            .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                            .SetCollectTags(CollectTags == YesNoSelection.No)
                            .SetTimespan(StartDate.AddDays(-1), EndDate)
                            .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                            .SetRegionsToCollect(GetRegionsToCollect())
                            .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                            .SetAccessKeyId(accessKeyId)
                            .SetAccountName(account.Name)
                            .SetCaptureMode(CaptureMode)
                            .Initialize(AwsConstants.inProgressJobs);
                        // Same gate as the backup per-account method: key-based delegation needs
                        // credentials, while the role-based type and playback always proceed.
                        if ((AccessType != ACCESS_TYPE.DelegatedAdminAccessRoleBased & roleCredentials is not null) || (AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased) || CaptureMode == Selrifen.Capture.Capture.Playback)
                        {
                            Logger.LogInfo("Collecting in progress jobs with RoleArn:" + arn);
                            CollectInProgressJobPerAccount(roleCollector, roleCredentials, accessKeyId);
                        }
                        else
                        {
                            roleCollector.SummaryManager.AddSummaryForArnWithNoAccess(accessKeyId);
                            SubmitSummaryData(roleCollector, AwsConstants.inProgressJobs);
                            Logger.LogDomError("Failed to switch to role:" + arn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in CollectInProgressJobsByIamRole with error:" + ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        #endregion IInProgressJobsCollector

        #region IMediaInventoryCollector

        /// <summary>
        /// Capture is initialized before the try. Any collection error is logged and rethrown as
        /// CollectBackupException.
        /// </summary>
        public void CollectMediaInventory()
        {
            Logger.LogDomInfo($"AwsNative: Managed Plugin build {Selrifen.Branded.BuildId}");
            Logger.LogInfo("CollectMediaActivity managed plugin entry point...");

            InitializeCaptureUtil();

            try
            {
                CollectMediaInventoryByAccessType();
                Logger.LogInfo("Done with collecting media activity");
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Routes unknown types to the IAM-user handler, and both delegated types and RoleAccess to
        /// the role handler.
        /// </summary>
        private void CollectMediaInventoryByAccessType()
        {
            switch (AccessType)
            {
                case ACCESS_TYPE.UserAccess:
                default:
                    CollectMediaInventoryByIamUser();
                    break;
                case ACCESS_TYPE.RoleAccess:
                case ACCESS_TYPE.DelegatedAdminAccess:
                case ACCESS_TYPE.DelegatedAdminAccessRoleBased:
                    CollectMediaInventoryByIamRole();
                    break;
            }
        }

        /// <summary>
        /// Collects occupancy data for the single key-pair account. CollectOccupancyData fills the
        /// four collections by ref. They are then inserted with the default sequence 1, so the two
        /// inventory header rows are written too.
        /// </summary>
        private void CollectMediaInventoryByIamUser()
        {
            Logger.LogDomInfo("Collect media inventory with IAM User");
            OccupancyDataCollector occupancyCollector = null;
            Dictionary<string, MediaSnapshotInventory> mediaSnapshots = new();
            Dictionary<string, MediaVolumeInventoryRecord> volumes = new();
            Dictionary<string, MediaImageInventoryRecord> imageRecords = new();
            List<MediaBucketInventory> awsS3Buckets = new();

            // Verify that the necessary server properties are set:
            CheckServerPropertiesForIamUser();

            try
            {
                Logger.LogInfo("Get credential using access key and secret");
                BasicAWSCredentials credentials = new BasicAWSCredentials(AccessKeyID, SecretAccessKey);

                occupancyCollector = new OccupancyDataCollector()
                    .SetServerName(Server)
                    .SetCredentials(credentials)
                    .SetAccessType(ACCESS_TYPE.UserAccess)
                    .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                    .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .SetCollectBuckets(CollectBuckets == YesNoSelection.No)
                    .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                    .SetCaptureMode(CaptureMode)
                    .Initialize();

                if (occupancyCollector == null)
                {
                    Logger.LogDomError("Unable to create AWS occupancy data collector");
                    return;
                }

                List<AwsUtility.RegionAccess> regionAccesses = new List<AwsUtility.RegionAccess>();

                if (CaptureMode != Selrifen.Capture.Capture.Playback) { 
                    var accessVerified = AwsUtility.VerifyAccess(credentials, occupancyCollector.GetRegionsEndpoint(), out regionAccesses, false);
                    occupancyCollector.SetRegionAccesses(AccessKeyID, regionAccesses);
                    if (!accessVerified)
                    {
                        Logger.LogDomError("Unable to access AWS resources");
                        Logger.LogDomWarn("Skipping occupancy collection");
                        SubmitSummaryData(occupancyCollector);
                        return;
                    }
                }
                // The account number prefers the collector's AccountId, then its AccessKeyId, then
                // the AccessKeyID property. Whitespace-only values count as missing.
                string accountNumber = !string.IsNullOrWhiteSpace(occupancyCollector.AccountId) ? occupancyCollector.AccountId : !string.IsNullOrWhiteSpace(occupancyCollector.AccessKeyId) ? occupancyCollector.AccessKeyId : AccessKeyID; ;
                occupancyCollector.CollectOccupancyData(credentials, accountNumber, ref mediaSnapshots, ref volumes, ref imageRecords, ref awsS3Buckets, NewDataMappingEnabled == YesNoSelection.No);
                InsertMediaDataToRepository(mediaSnapshots, volumes, imageRecords, awsS3Buckets, accountNumber);
                SubmitSummaryData(occupancyCollector);
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in CollectMediaInventoryByIamUser with error:" + ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Follows the same current-account pass and role or account loop as the backup role path.
        /// The four collections are shared across accounts by ref. inventoryId counts successful
        /// inserts, so the inventory header rows are written only by the first account that
        /// collects.
        /// </summary>
        private void CollectMediaInventoryByIamRole()
        {
            Logger.LogDomInfo($"Collect media inventory with {AccessType.GetStringValue()}");
            OccupancyDataCollector occupancyCollector = null;
            Dictionary<string, MediaSnapshotInventory> mediaSnapshots = new();
            Dictionary<string, MediaVolumeInventoryRecord> volumes = new();
            Dictionary<string, MediaImageInventoryRecord> imageRecords = new();
            List<MediaBucketInventory> awsS3Buckets = new();
            // Example: if the current account collects, it inserts with 1 and writes the headers,
            // and the next account uses 2 and skips them. If the first account fails, the value
            // stays 1, so the next successful one writes the headers.
            int inventoryId = 1;
            // Verify that the necessary server properties are set:
            CheckServerProperties(AccessType);

            try
            {
                BasicAWSCredentials credentials = null;
                string accessKeyId;
                if (AccessType == ACCESS_TYPE.RoleAccess || AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased)
                {
                    Logger.LogInfo("Using default credential from instance");
                    if (AccessType == ACCESS_TYPE.RoleAccess)
                    {
                        accessKeyId = GetAccessKeyIdFromPolicyArn(PolicyArn);
                    }
                    else
                    {
                        var callIdentity = AwsAssumeRole.GetCallIdentity(credentials);
                        Logger.LogDebug("CallerId: " + callIdentity?.Account);
                        accessKeyId = callIdentity?.Account;
                    }
                }
                else
                {
                    Logger.LogInfo("Using delegated administrator credential from instance");
                    accessKeyId = AccessKeyID;
                    credentials = new BasicAWSCredentials(AccessKeyID, SecretAccessKey);
                }

                occupancyCollector = new OccupancyDataCollector()
                    .SetServerName(Server)
                    .SetCredentials(credentials)
                    .SetAccessType(AccessType)
                    .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                    .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .SetCollectBuckets(CollectBuckets == YesNoSelection.No)
                    .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                    .SetAccessKeyId(accessKeyId)
                    .SetCaptureMode(CaptureMode)
                    .Initialize();

                if (occupancyCollector == null)
                {
                    Logger.LogDomError("Unable to create AWS occupancy data collector");
                    return;
                }

                var accessVerified = false;
                List<AwsUtility.RegionAccess> regionAccesses;
                if (AccessType == ACCESS_TYPE.RoleAccess && CollectCurrentAccountRoleAccess)
                {
                    var accountNumberCurrent = !string.IsNullOrWhiteSpace(occupancyCollector.AccountId) ? occupancyCollector.AccountId : !string.IsNullOrWhiteSpace(occupancyCollector.AccessKeyId) ? occupancyCollector.AccessKeyId : AccessKeyID; ;
                    Logger.LogDomInfo("Collecting media inventory in current account ...");
                    if (CaptureMode != Selrifen.Capture.Capture.Playback)
                    {
                        accessVerified = AwsUtility.VerifyAccess(credentials, occupancyCollector.GetRegionsEndpoint(), out regionAccesses, false);
                        occupancyCollector.SetRegionAccesses(accessKeyId, regionAccesses);
                    }
                    if (!accessVerified && CaptureMode != Selrifen.Capture.Capture.Playback)
                    {
                        Logger.LogDomError("Unable to access AWS resources");
                        Logger.LogDomWarn("Skipping occupancy collection in current account");
                        SubmitSummaryData(occupancyCollector);
                    }
                    else
                    {
                        occupancyCollector.CollectOccupancyData(credentials, accountNumberCurrent, ref mediaSnapshots, ref volumes, ref imageRecords, ref awsS3Buckets, NewDataMappingEnabled == YesNoSelection.No);
                        // The current account inserts with the current inventoryId, which is still
                        // 1 at this point, so the header rows are written here.
                        InsertMediaDataToRepository(mediaSnapshots, volumes, imageRecords, awsS3Buckets, accountNumberCurrent, inventoryId);
                        SubmitSummaryData(occupancyCollector);
                        inventoryId++;
                    }
                }

                if (AccessType == ACCESS_TYPE.RoleAccess)
                {
                    AwsPolicy aPolicy = new AwsPolicy();
                    List<string> roles = aPolicy.GetRolesFromPolicy(credentials, PolicyArn);
                    if (roles == null || roles.Count < 1)
                    {
                        string message = string.Format($"Unable to find valid Roles ARN in policy:{PolicyArn}");
                        Logger.LogDomError(message);
                    }
                    foreach (var arn in roles)
                    {
                        accessKeyId = GetAccessKeyIdFromPolicyArn(arn);
                        // This is the RoleAccess loop, so the plugin's AccessType passed here is
                        // RoleAccess.
                        var roleCredentials = AwsAssumeRole.AssumeRole(credentials, arn, true, AccessType);
                        // accessVerified carries the current-account result, so a verified current
                        // account lets each role skip its own check.
                        CollectMediaInventoryPerAccount(occupancyCollector, roleCredentials, accessKeyId, arn, accessVerified, AccessType, null, ref inventoryId, ref mediaSnapshots, ref volumes, ref imageRecords, ref awsS3Buckets);
                    }
                }
                else //IsDelegatedRoleBased or IsDelegated
                {
                    var accounts = GetAccounts(credentials);
                    // Uses the null-coalescing operator, unlike the whitespace checks on account
                    // numbers elsewhere. An empty AccountId is therefore kept as it is.
                    var delegatedAdminAccountId = occupancyCollector.AccountId ?? occupancyCollector.AccessKeyId;

                    foreach (AwsNative.Models.Account account in accounts)
                    {
                        var arn = $"arn:aws:iam::{account.Id}:role/{OrganizationAccessRole}";

                        var access = AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased;
                        accessKeyId = account.Id;
                        var simulatedAccessType = ACCESS_TYPE.RoleAccess;
                        Logger.LogInfo($"Collecting Media Inventory with Account:{accessKeyId}, Account Name:{account.Name}, Assuming Role: {OrganizationAccessRole}, Simulated AccessType: {simulatedAccessType.GetStringValue()}");
                        var roleCredentials = AwsAssumeRole.AssumeRole(credentials, arn, access, AccessType);
                        // Only the admin's own account reuses the top-level credentials when the
                        // assume fails. Its simulated type depends on whether the delegation is
                        // role-based.
                        if (roleCredentials is null && account.Id == delegatedAdminAccountId)
                        {
                            roleCredentials = credentials;
                            simulatedAccessType = access ? ACCESS_TYPE.RoleAccess : ACCESS_TYPE.DelegatedAdminAccess;
                            Logger.LogInfo($"Collecting  Media Inventory with Account:{accessKeyId}, Account Name:{account.Name}, NO Assuming Role (fallback), Simulated AccessType: {simulatedAccessType.GetStringValue()}");
                        }
                        CollectMediaInventoryPerAccount(occupancyCollector, roleCredentials, accessKeyId, arn,accessVerified,simulatedAccessType,account.Name, ref inventoryId, ref mediaSnapshots, ref volumes, ref imageRecords, ref awsS3Buckets);
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in CollectMediaInventoryByIamRole with error:" + ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the collector from the arguments and applies the same gate as the backup
        /// per-account method. When it proceeds, it empties the shared collections, verifies access
        /// if needed, collects, inserts with the current inventoryId, and advances that counter.
        /// Otherwise it records a no-access summary. Exceptions are logged and not rethrown.
        /// </summary>
        private void CollectMediaInventoryPerAccount(OccupancyDataCollector collector, AWSCredentials credentials, string accessKeyId, string arn, bool accessVerified, ACCESS_TYPE accessType, string? accountName, ref int inventoryId, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaVolumeInventoryRecord> volumes, ref Dictionary<string, MediaImageInventoryRecord> imageRecords, ref List<MediaBucketInventory> awsS3Buckets)
        {
            try
            {          
                collector = new OccupancyDataCollector()
                    .SetServerName(Server)
                    .SetCredentials(credentials)
                    .SetAccessType(accessType)
                    .SetQuickEvaluationEnabled(QuickEvaluationEnabled == YesNoSelection.No)
                    .SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect (GetRegionsToCollect())
                    .SetCollectBuckets(CollectBuckets == YesNoSelection.No)
                    .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                    .SetAccessKeyId(accessKeyId)
                    .SetAccountName(accountName)
                    .SetCaptureMode(CaptureMode)
                    .Initialize();

                if ((AccessType != ACCESS_TYPE.DelegatedAdminAccessRoleBased && credentials is not null) || (AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased || CaptureMode == Selrifen.Capture.Capture.Playback))
                {
                    // The shared collections are emptied before each account, so each insert holds
                    // only this account's data. This only happens in the collecting branch.
                    mediaSnapshots.Clear();
                    volumes.Clear();
                    imageRecords.Clear();
                    awsS3Buckets.Clear();

                    Logger.LogInfo("Collecting media inventory with RoleArn:" + arn);

                    if (collector == null)
                    {
                        Logger.LogDomError("Unable to create AWS occupancy data collector for RoleArn:" + arn);
                        Logger.LogDomWarn("Skipping occupancy collection");
                        return;
                    }
                    // Changes to the parameter stay local, so the caller's accessVerified does not
                    // change.
                    if (accessVerified == false && CaptureMode != Selrifen.Capture.Capture.Playback)
                    {
                        List<AwsUtility.RegionAccess> regionAccesses;
                        accessVerified = AwsUtility.VerifyAccess(credentials, collector.GetRegionsEndpoint(), out regionAccesses, false);
                        collector.SetRegionAccesses(accessKeyId, regionAccesses);

                        if (accessVerified == false)
                        {
                            Logger.LogDomError("Unable to access AWS resources for RoleArn:" + arn);
                            Logger.LogDomWarn("Skipping occupancy collection");
                            SubmitSummaryData(collector);
                            return;
                        }
                    }
                    // Same fallback as the IAM-user path: AccountId, then AccessKeyId, then the
                    // AccessKeyID property.
                    var accountNumber = !string.IsNullOrWhiteSpace(collector.AccountId)
                                ? collector.AccountId
                                : !string.IsNullOrWhiteSpace(collector.AccessKeyId)
                                ? collector.AccessKeyId
                                : AccessKeyID;
                    collector.CollectOccupancyData(credentials, accountNumber, ref mediaSnapshots, ref volumes, ref imageRecords, ref awsS3Buckets, NewDataMappingEnabled == YesNoSelection.No);
                    InsertMediaDataToRepository(mediaSnapshots, volumes, imageRecords, awsS3Buckets, accountNumber, inventoryId);
                    SubmitSummaryData(collector);
                    // Advances only after a successful insert, so a failed or skipped account
                    // leaves the header-writing sequence number unchanged.
                    inventoryId++;
                }
                else
                {
                    collector.SummaryManager.AddSummaryForArnWithNoAccess(accessKeyId);
                    SubmitSummaryData(collector);
                    Logger.LogDomError("Failed to switch to role:" + arn);
                }
            }catch (Exception ex){
                Logger.LogError($"Fail in CollectMediaInventoryPerAccount. Account:{accessKeyId}. Rol ARN: {arn} with error:{ex.Message}");
            }
        }

        /// <summary>
        /// When executionSequence is 1, writes one MediaVolumeInventory and one MediaImageInventory
        /// header row for Server, both with InventoryID 1 and the current UTC time converted by
        /// ToSelrifenDate. On every call it then inserts the snapshot, volume and image record
        /// collections, even empty ones, and inserts the bucket list only when it is non-empty.
        /// </summary>
        private void InsertMediaDataToRepository(Dictionary<string, MediaSnapshotInventory> mediaSnapshots,
                                                 Dictionary<string, MediaVolumeInventoryRecord> volumes,
                                                 Dictionary<string, MediaImageInventoryRecord> imageRecords,
                                                 List<MediaBucketInventory> awsS3Buckets, string accountNumber, int executionSequence = 1)
        {
            if (executionSequence == 1)
            {
                Logger.LogInfo("Insert media data to repository");

                // With CommitSnapshot set to Yes, the caller's snapshot dictionary is emptied
                // before insert, but only in the first sequence. Later sequences still insert
                // their snapshots.
                if (CommitSnapshot == YesNoSelection.Yes){
                    mediaSnapshots.Clear();
                }

                Logger.LogInfo("Inserting media volume inventory ...");
                Repository.MediaVolumeInventory.BulkInsert(new List<MediaVolumeInventory>() {
                new MediaVolumeInventory(){
                    // The header rows use InventoryID 1 whatever the sequence or account.
                    InventoryID = 1,
                    InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                    ServerName = Server
                }
                });

                Logger.LogInfo("Inserting media image inventory ...");
                Repository.MediaImageInventory.BulkInsert(new List<MediaImageInventory>() {
                    new MediaImageInventory(){
                    InventoryDate= DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                    InventoryID = 1,
                    ServerName = Server
                }});
            }

            Logger.LogInfo($"Inserting media snapshots ...({mediaSnapshots.Values?.Count})");
            Repository.MediaSnapshotInventory.BulkInsert(mediaSnapshots.Values);
            Logger.LogInfo($"Inserting media volumes ...({volumes.Values?.Count})");
            Repository.MediaVolumeInventoryRecord.BulkInsert(volumes.Values);
            Logger.LogInfo($"Inserting media image records ...({imageRecords.Values?.Count})");
            Repository.MediaImageInventoryRecord.BulkInsert(imageRecords.Values);

            // A null or empty bucket list skips this insert.
            if (awsS3Buckets?.Count > 0)
            {
                Logger.LogInfo($"Inserting S3 Buckets to media inventory ...({awsS3Buckets?.Count})");
                Repository.MediaBucketInventory.BulkInsert(awsS3Buckets);
            }
        }

        /// <summary>
        /// Same as the backup overload except that summaries are not filtered by collection type.
        /// Every summary and every ResourcesCollected row the collector holds is written.
        /// </summary>
        private void SubmitSummaryData(OccupancyDataCollector collector)
        {
            if (!collector.CreateDataCollectionSummary)
            {
                return;
            }
            Logger.LogInfo("Submit Summary Data to repository...");
            try
            {
                var summariesToInsert = collector.SummaryManager.Summaries.Select(s => s.GetSummary());
                var resourcesCollectedToInsert = collector.SummaryManager.Summaries.SelectMany(s => s.GetResourcesCollected());

                if (summariesToInsert.Any())
                {
                    Logger.LogInfo("Inserting DataCollectedSummary to repository...");
                    Repository.DataCollectionSummary.BulkInsert(summariesToInsert);
                }

                if (resourcesCollectedToInsert.Any())
                {
                    Logger.LogInfo("Inserting ResourcesCollected to repository...");
                    Repository.DataCollectionSummaryResourcesCollected.BulkInsert(resourcesCollectedToInsert);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in SubmitSummaryData with error:" + ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        #endregion IMediaInventoryCollector

        #region IPolicyCollector

        /// <summary>
        /// A StartDate or EndDate equal to DateTime.MinValue is treated as unset and replaced with
        /// the current UTC time. Because the plugin properties themselves are assigned, the new
        /// values remain for later use of this instance.
        /// </summary>
        public void CollectPolicy()
        {
            Logger.LogDomInfo($"AwsNative: Managed Plugin build {Selrifen.Branded.BuildId}");
            Logger.LogInfo("CollectPolicy managed plugin entry point...");

            InitializeCaptureUtil();

            StartDate = StartDate == DateTime.MinValue ? DateTime.UtcNow : StartDate;
            EndDate = EndDate == DateTime.MinValue ? DateTime.UtcNow : EndDate;

            try
            {
                CollectPolicyByAccessType();
                Logger.LogInfo("Done with collecting policy data");
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Unknown types go to the IAM-user handler, and both delegated types and RoleAccess go to
        /// the role handler.
        /// </summary>
        private void CollectPolicyByAccessType()
        {
            switch (AccessType)
            {
                case ACCESS_TYPE.UserAccess:
                default:
                    CollectPolicyByIamUser();
                    break;
                case ACCESS_TYPE.RoleAccess:
                case ACCESS_TYPE.DelegatedAdminAccess:
                case ACCESS_TYPE.DelegatedAdminAccessRoleBased:
                    CollectPolicyByIamRole();
                    break;
            }
        }

        /// <summary>
        /// Collects policy data for the single key-pair account. The key check runs even in
        /// playback, and failing access returns after the summary without an exception.
        /// </summary>
        private void CollectPolicyByIamUser()
        {
            Logger.LogDomInfo("Collect policy with IAM User");
            PolicyDataCollector policyCollector = null;

            // Verify that the necessary server properties are set:
            CheckServerPropertiesForIamUser();

            try
            {
                Logger.LogInfo("Get credential using access key and secret");
                BasicAWSCredentials credentials = new BasicAWSCredentials(AccessKeyID, SecretAccessKey);

                // The credentials and access type go to the constructor. The remaining settings
                // are applied by the chain on the next line.
                policyCollector = new PolicyDataCollector(credentials, ACCESS_TYPE.UserAccess);
                // The timespan runs from StartDate to EndDate with no extra day, unlike the backup
                // and in-progress collectors.
                policyCollector.SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .SetTimespan(StartDate, EndDate)
                    .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                    .SetCaptureMode(CaptureMode)
                    .Initialize(AwsConstants.policy);

                if (policyCollector == null)
                {
                    Logger.LogDomError("Unable to create AWS policy data collector");
                    return;
                }

                if (CaptureMode != Selrifen.Capture.Capture.Playback)
                {
                    List<AwsUtility.RegionAccess> regionAccesses;
                    var accessVerified = AwsUtility.VerifyAccess(credentials, policyCollector.GetRegionsEndpoint(), out regionAccesses, false);
                    policyCollector.SetRegionAccesses(AccessKeyID, regionAccesses);
                    if (!accessVerified)
                    {
                        Logger.LogDomError("Unable to access AWS resources");
                        Logger.LogDomWarn("Skipping policy collection");
                        SubmitSummaryData(policyCollector, AwsConstants.policy);
                        return;
                    }
                }

                policyCollector.CollectPolicyData(credentials, NewDataMappingEnabled == YesNoSelection.No);

                // The client, tag and virtual-machine lists are read only after CollectPolicyData
                // has filled the collector.
                List<CmdbClient> cmdbClients = policyCollector.GetAllClients();
                List<ClientTag> cmdbClientsTags = policyCollector.GetAllCMDBClientTags();
                List<VMachine> vMachines = policyCollector.GetVMachines();

                InsertPolicyDataToRepository(cmdbClients, vMachines, cmdbClientsTags);
                SubmitSummaryData(policyCollector, AwsConstants.policy);
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in CollectMediaInventoryByIamUser with error:" + ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Works out an account ID, runs the optional current-account pass, then loops over role
        /// ARNs or organization accounts through CollectPolicyPerAccount. As elsewhere, credentials
        /// stay null for RoleAccess and the role-based type.
        /// </summary>
        private void CollectPolicyByIamRole()
        {
            Logger.LogDomInfo($"Collect policy with {AccessType.GetStringValue()}");
            PolicyDataCollector policyCollector = null;

            // Verify that the necessary server properties are set:
            CheckServerProperties(AccessType);

            try
            {
                BasicAWSCredentials credentials = null;
                string accessKeyId;
                if (AccessType == ACCESS_TYPE.RoleAccess || AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased)
                {
                    Logger.LogInfo("Using default credential from instance");
                    if (AccessType == ACCESS_TYPE.RoleAccess)
                    {
                        accessKeyId = GetAccessKeyIdFromPolicyArn(PolicyArn);
                    }
                    else
                    {
                        var callIdentity = AwsAssumeRole.GetCallIdentity(credentials);
                        Logger.LogDebug("CallerId: " + callIdentity?.Account);
                        accessKeyId = callIdentity?.Account;

                    }
                }
                else
                {
                    Logger.LogInfo("Using delegated administration credentials from instance");
                    accessKeyId = AccessKeyID;
                    credentials = new BasicAWSCredentials(AccessKeyID, SecretAccessKey);
                }

                policyCollector = new PolicyDataCollector(credentials, AccessType);
                policyCollector.SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                    .SetTimespan(StartDate, EndDate)
                    .SetAccessKeyId(accessKeyId)
                    .SetCaptureMode(CaptureMode)
                    .Initialize(AwsConstants.policy);

                if (policyCollector == null)
                {
                    Logger.LogDomError("Unable to create AWS occupancy data collector");
                    return;
                }

                List<AwsUtility.RegionAccess> regionAccesses;
                var accessVerified = false;
                // The current-account pass inserts policy data directly. Its verification result
                // then goes to each per-role call.
                if (AccessType == ACCESS_TYPE.RoleAccess && CollectCurrentAccountRoleAccess)
                {
                    Logger.LogDomInfo("Collecting media inventory in current account ...");

                    if (CaptureMode != Selrifen.Capture.Capture.Playback)
                    {
                        accessVerified = AwsUtility.VerifyAccess(credentials, policyCollector.GetRegionsEndpoint(), out regionAccesses, false);
                        policyCollector.SetRegionAccesses(accessKeyId, regionAccesses);
                    }
                    
                    if (!accessVerified && CaptureMode != Selrifen.Capture.Capture.Playback)
                    {
                        Logger.LogDomError("Unable to access AWS resources");
                        Logger.LogDomWarn("Skipping policy collection in current account");
                        SubmitSummaryData(policyCollector, AwsConstants.policy);
                    }
                    else
                    {
                        policyCollector.CollectPolicyData(credentials, NewDataMappingEnabled == YesNoSelection.No);

                        List<CmdbClient> cmdbClients = policyCollector.GetAllClients();
                        List<ClientTag> cmdbClientsTags = policyCollector.GetAllCMDBClientTags();
                        List<VMachine> vMachines = policyCollector.GetVMachines();

                        InsertPolicyDataToRepository(cmdbClients, vMachines, cmdbClientsTags);
                        SubmitSummaryData(policyCollector, AwsConstants.policy);
                    }
                }

                if (AccessType == ACCESS_TYPE.RoleAccess)
                {
                    AwsPolicy aPolicy = new AwsPolicy();
                    List<string> roles = aPolicy.GetRolesFromPolicy(credentials, PolicyArn);
                    if (roles == null || roles.Count < 1)
                    {
                        string message = string.Format($"Unable to find valid Roles ARN in policy: {PolicyArn}");
                        Logger.LogDomError(message);
                    }

                    foreach (var arn in roles)
                    {
                        accessKeyId = GetAccessKeyIdFromPolicyArn(arn);
                        var roleCredentials = AwsAssumeRole.AssumeRole(credentials, arn, true, ACCESS_TYPE.RoleAccess);
                        // Here accessType comes before accessVerified in the argument list, the
                        // reverse of the backup and media per-account methods.
                        CollectPolicyPerAccount(policyCollector, roleCredentials, accessKeyId, arn, AccessType, accessVerified, null);
                    }
                }
                else
                {
                    var accounts = GetAccounts(credentials);

                    var simulatedAccessType = ACCESS_TYPE.RoleAccess;
                    var access = AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased;
                    // Despite its name, this holds the admin's own account ID, taken from
                    // AccountId or otherwise AccessKeyId, for the fallback comparison.
                    var accountNumber = policyCollector.AccountId ?? policyCollector.AccessKeyId;
                    foreach (AwsNative.Models.Account account in accounts)
                    {
                        var arn = $"arn:aws:iam::{account.Id}:role/{OrganizationAccessRole}";
                        accessKeyId = account.Id;
                        simulatedAccessType = ACCESS_TYPE.RoleAccess;
                        Logger.LogInfo($"Collecting policy with Account:{accessKeyId}, Account Name:{account.Name}, Assuming Role: {OrganizationAccessRole}, Simulated AccessType: {simulatedAccessType.GetStringValue()}");
                        var roleCredentials = AwsAssumeRole.AssumeRole(credentials, arn, access, AccessType);
                        // Only the admin's own account reuses the top-level credentials when the
                        // assume fails.
                        if (roleCredentials is null && account.Id == accountNumber)
                        {
                            roleCredentials = credentials;
                            simulatedAccessType = access ? ACCESS_TYPE.RoleAccess : ACCESS_TYPE.DelegatedAdminAccess;
                            Logger.LogInfo($"Collecting backuplog with Account:{accessKeyId}, Account Name:{account.Name}, NO Assuming Role (fallback), Simulated AccessType: {simulatedAccessType.GetStringValue()}");
                        }
                        CollectPolicyPerAccount(policyCollector, roleCredentials, accessKeyId, arn, simulatedAccessType, accessVerified, account.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Fail in CollectPolicyByIamRole with error: " + ex.Message);
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Builds a new PolicyDataCollector from the given credentials and accessType, and applies
        /// the same gate as the other per-account methods. ResetCollection runs before
        /// CollectPolicyData. The gathered clients, tags and virtual machines are then inserted and
        /// the summary follows. Errors are logged and not rethrown, so the account loop continues.
        /// </summary>
        private void CollectPolicyPerAccount(PolicyDataCollector collector, AWSCredentials credentials, string accessKeyId, string arn, ACCESS_TYPE accessType, bool accessVerified, string? accountName)
        {
            try
            {
                collector = new PolicyDataCollector(credentials, accessType);
                collector.SetCollectInAllRegions(CollectInAllRegions == YesNoSelection.No)
                    .SetRegionsToCollect(GetRegionsToCollect())
                    .SetCreateDataCollectionSummary(CreateDataCollectionSummary == YesNoSelection.No)
                    .SetAccessKeyId(accessKeyId)
                    .SetAccountName(accountName)
                    .SetTimespan(StartDate, EndDate)
                    .SetCaptureMode(CaptureMode)
                    .Initialize(AwsConstants.policy);
                if ((AccessType != ACCESS_TYPE.DelegatedAdminAccessRoleBased && credentials is not null) || (AccessType == ACCESS_TYPE.DelegatedAdminAccessRoleBased||CaptureMode == Selrifen.Capture.Capture.Playback))
                {
                    Logger.LogInfo("Collecting policy with RoleArn:" + arn);

                    if (collector == null)
                    {
                        Logger.LogDomError("Unable to create AWS occupancy data collector for RoleArn: " + arn);
                        Logger.LogDomWarn("Skipping policy collection");
                        return;
                    }

                    if (accessVerified == false && CaptureMode != Selrifen.Capture.Capture.Playback)
                    {
                        List<AwsUtility.RegionAccess> regionAccesses;
                        accessVerified = AwsUtility.VerifyAccess(credentials, collector.GetRegionsEndpoint(), out regionAccesses, false);
                        collector.SetRegionAccesses(accessKeyId, regionAccesses);
                        if (accessVerified == false)
                        {
                            Logger.LogDomError("Unable to access AWS resources for RoleArn: " + arn);
                            Logger.LogDomWarn("Skipping policy collection");
                            SubmitSummaryData(collector, AwsConstants.policy);
                            return;
                        }
                    }

                    // Resets the collector's gathered state before collecting, so the lists read
                    // below reflect only this collection.
                    collector.ResetCollection();
                    collector.CollectPolicyData(credentials, NewDataMappingEnabled == YesNoSelection.No);

                    List<Selrifen.ManagedAPI.CmdbClient> cmdbClients = collector.GetAllClients();
                    List<Selrifen.ManagedAPI.ClientTag> cmdbClientsTags = collector.GetAllCMDBClientTags();
                    List<Selrifen.ManagedAPI.VMachine> vMachines = collector.GetVMachines();

                    InsertPolicyDataToRepository(cmdbClients, vMachines, cmdbClientsTags);
                    SubmitSummaryData(collector, AwsConstants.policy);
                }
                else
                {
                    collector.SummaryManager.AddSummaryForArnWithNoAccess(accessKeyId);
                    SubmitSummaryData(collector, AwsConstants.policy);
                    Logger.LogDomError("Failed to switch to role: " + arn);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError($"Fail in CollectPolicyPerAccount. Account:{accessKeyId}. Rol ARN: {arn} with error:{ex.Message}");
            }
        }

        /// <summary>
        /// Inserts CMDB clients, then client tags, then virtual machines. Each list is inserted
        /// only when it has entries.
        /// </summary>
        private void InsertPolicyDataToRepository(List<Selrifen.ManagedAPI.CmdbClient> cmdbClients, List<Selrifen.ManagedAPI.VMachine> vMachines, List<Selrifen.ManagedAPI.ClientTag> cmdbClientsTags)
        {
            Logger.LogInfo("Insert policy data to repository");

            if (cmdbClients.Count > 0)
            {
                Logger.LogInfo($"Inserting all (unprotected + protected) clients: {cmdbClients.Count} records");
                Repository.CmdbClient.BulkInsert(cmdbClients);
            }

            if (cmdbClientsTags.Count > 0)
            {
                Logger.LogDomInfo($"Inserting cmdb client tags to repository: {cmdbClientsTags.Count} records");
                Repository.ClientTag.BulkInsert(cmdbClientsTags);
            }

            if (vMachines.Count > 0)
            {
                Logger.LogInfo($"Inserting all vMachines: {vMachines.Count} records");
                Repository.VMachine.BulkInsert(vMachines);
            }
        }

        #endregion IPolicyCollector

        /// <summary>
        /// Returns the same build ID that the entry points log and that InitializeCaptureUtil
        /// records with the capture utility.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return Selrifen.Branded.BuildId;
        }

        #region CheckServerProperties
        /// <summary>
        /// Called directly by the IAM-user paths, so it runs in playback too. The key ID is checked
        /// before the secret. Both fail only on null or empty, so a whitespace value passes.
        /// </summary>
        private void CheckServerPropertiesForIamUser()
        {
            // Access key ID
            if (String.IsNullOrEmpty(AccessKeyID))
                throw new CollectBackupException("'Access key ID' server property is empty");

            // Secret access key
            if (String.IsNullOrEmpty(SecretAccessKey))
                throw new CollectBackupException("'Secret access key' server property is empty");
        }

        /// <summary>
        /// RoleAccess needs only the policy ARN. Its credentials are not supplied through
        /// properties.
        /// </summary>
        private void CheckServerPropertiesForIamRole()
        {
            // Policy ARN
            if (String.IsNullOrEmpty(PolicyArn))
                throw new CollectBackupException("'Policy ARN' server property is empty");
        }

        /// <summary>
        /// Key-based delegation needs the key pair, the organization or OU list, and the role name
        /// to assume. Each is checked in that order, and the first empty one throws.
        /// </summary>
        private void CheckServerPropertiesForDelegatedAdmin()
        {
            // Access key ID
            if (String.IsNullOrEmpty(AccessKeyID))
                throw new CollectBackupException("'Access key ID' server property is empty");

            // Secret access key
            if (String.IsNullOrEmpty(SecretAccessKey))
                throw new CollectBackupException("'Secret access key' server property is empty");

            if (String.IsNullOrEmpty(OrganizationOrOUs))
                throw new CollectBackupException("'Organization or OU list' server property is empty");

            if (String.IsNullOrEmpty(OrganizationAccessRole))
                throw new CollectBackupException("'Organization Account Access Role Name' server property is empty");
            
        }

        /// <summary>
        /// Role-based delegation needs no keys, only the organization or OU list and the role name.
        /// </summary>
        private void CheckServerPropertiesForDelegatedAdminRoleBased()
        {
            if (String.IsNullOrEmpty(OrganizationOrOUs))
                throw new CollectBackupException("'Organization or OU list' server property is empty");

            if (String.IsNullOrEmpty(OrganizationAccessRole))
                throw new CollectBackupException("'Organization Account Access Role Name' server property is empty");

        }


        /// <summary>
        /// In playback, no check runs at all. Otherwise the matching check runs, and an access type
        /// outside the four throws InvalidOperationException. The message shows the AccessType
        /// property, which matches the argument because every caller passes AccessType.
        /// </summary>
        private void CheckServerProperties(ACCESS_TYPE accessType)
        {
            if (CaptureMode != Selrifen.Capture.Capture.Playback) { 
                switch (accessType)
                {
                    case ACCESS_TYPE.UserAccess:
                        CheckServerPropertiesForIamUser();
                        return;
                    case ACCESS_TYPE.RoleAccess:
                        CheckServerPropertiesForIamRole();
                        return;
                    case ACCESS_TYPE.DelegatedAdminAccess:
                        CheckServerPropertiesForDelegatedAdmin();
                        return;
                    case ACCESS_TYPE.DelegatedAdminAccessRoleBased:
                        CheckServerPropertiesForDelegatedAdminRoleBased();
                        return;
                    default:
                        var message = $"Unknown access type: {AccessType}";
                        throw new InvalidOperationException(message);
                }
            }
        }

        /// <summary>
        /// Only an empty RegionsToCollect outside playback is rejected. GetRegionsToCollect calls
        /// this before splitting the text.
        /// </summary>
        private void CheckServerPropertiesForNotCollectingInSpecificRegions()
        {
            if (CaptureMode != Selrifen.Capture.Capture.Playback && String.IsNullOrEmpty(RegionsToCollect))
                throw new CollectBackupException("'Regions To Collect' server property is empty");
        }

        #endregion CheckServerProperties

        #region IBackupCollector-Delegated-Admin-Common
        /// <summary>
        /// Creates an Organizations client for the access type and credentials, then lists the
        /// accounts selected by the OU settings. testConn is true only from the test-connection
        /// path.
        /// </summary>
        private List<AwsNative.Models.Account> GetAccounts(AWSCredentials roleCredentials, bool testConn = false) {
            var client = AwsOrganizationUtil.CreateAmazonOrganizationsClient(AccessType, roleCredentials);
            return AwsOrganizationUtil.ListAccounts(client, OrganizationOrOUs, OrganizationUnitListType, OrgAccountsValidationMode, testConn) ;
        }
      
        #endregion
        /// <summary>
        /// Maps CaptureMode to the flag "capture", "playback", or an empty string for any other
        /// mode. It then hands the mode, the plugin version, the flag and the directory to the
        /// capture utilities. GetCapturePath runs last, so in Capture mode each call creates a new
        /// directory.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            string _capture;

            switch (CaptureMode)
            {
                case Selrifen.Capture.Capture.Capture:
                    _capture = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case Selrifen.Capture.Capture.Playback:
                    _capture = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
                default:
                    _capture = "";
                    break;
            }
            // The AWS capture mode is set before the general capture utility is configured.
            AWSCaptureUtility.SetMode(CaptureMode);
            CaptureUtil.SetPluginVersion("AwsNative", Selrifen.Branded.BuildId);
            CaptureUtil.SetCaptureFlag(_capture);
            CaptureUtil.SetCaptureDirectory(GetCapturePath());
        }
    }
}
