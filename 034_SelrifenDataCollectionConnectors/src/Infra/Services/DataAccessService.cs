/*
 * Collects an inventory of S3 buckets (size, object count, encryption, object lock) for one AWS
 * account, or for many accounts reached through assumed roles, and tallies per-account and
 * per-region successes and failures into summary buffers. The constructor builds base credentials
 * from the connector's access type, looks up the caller's account and fixes the region list once.
 * A public entry point (by IAM user or by IAM role) then sets the current buffer, active
 * credentials and role ARN for each account before calling CollectS3Buckets, which lists buckets,
 * maps each to its region and queries CloudWatch and S3 per bucket. Every AWS call goes through
 * retry wrappers that build a fresh client from _activeCreds and, after token-expiry errors, call
 * the refresh method, which can re-assume _currentRoleArn. Because these fields are shared
 * instance state, each per-account step resets them before it collects.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using Amazon;
using Amazon.CloudWatch;
using Amazon.CloudWatch.Model;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using AwsNative;
using AwsNative.Utils;
using Selrifen.DataCollection.Connectors.AWS.Domain.Entities;
using Selrifen.DataCollection.Connectors.AWS.Infra.Services.Interfaces;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System.Text.RegularExpressions;
using System.Threading;
using Amazon.SecurityToken.Model;
using AwsNative.Models;
using System.Threading.Tasks;
using Amazon.SecurityToken;
using Metric = Amazon.CloudWatch.Model.Metric;

namespace Selrifen.DataCollection.Connectors.AWS.Infra.Services
{
    /// <summary>
    /// Holds per-run state in fields rather than parameters: which summary buffer receives tallies,
    /// which credentials the next client is built from, and which role a refresh re-assumes. The
    /// public collection methods overwrite this state as they move from account to account.
    /// </summary>
    public class DataAccessService : IDataAccessService
    {
        public string Version { get; set; }
        private Plugin _connector;
        private CancellationToken _cancellationToken;
        private AWSStorageCollectionRequest _request;
        /// <summary>
        /// Base credentials from the constructor. For the instance-profile and inherited access
        /// types it stays null, and the client factories then fall back to the SDK's default
        /// credential lookup.
        /// </summary>
        private AWSCredentials _credentials;
        /// <summary>
        /// Display form of the account: "alias - id" when an alias exists, otherwise the bare id,
        /// e.g. alias prod and account 111 give "prod - 111". The IAM user path stamps this string
        /// on each row as AccountId.
        /// </summary>
        private string _accountNumber;
        /// <summary>
        /// Bare account id from the caller identity; _accountAlias below holds the alias alone and
        /// may be null.
        /// </summary>
        private string _accountId;
        private string _accountAlias;
        /// <summary>
        /// Holds an account number in most paths: the digits taken from the policy ARN (instance
        /// profile), the caller's account (inherited) or the connector's key id (delegated
        /// administrator). The role loops overwrite it with each target account's id before
        /// building that account's buffer.
        /// </summary>
        private string _accessKeyId;
        /// <summary>
        /// Regions that every phase iterates: access verification, bucket listing and the
        /// per-region grouping of buckets. Set once by InitializeRegionEndpoints.
        /// </summary>
        private IList<RegionEndpoint> _regionsEndpoint;
        /// <summary>
        /// Filled from the out value of each access verification; the latest verification
        /// overwrites it.
        /// </summary>
        private List<AwsUtility.RegionAccess> _regionAccesses;
        // Active credentials (may be role-assumed)
        private AWSCredentials _activeCreds;
        // Track the current role (for credential refreshes)
        private string _currentRoleArn;

        // Refresh loop guard
        private int _refreshCount;
        /// <summary>
        /// Start of the ten-minute window in which RefreshCredentialsForCurrentContext counts
        /// refreshes; callers reset it together with _refreshCount whenever a new account or
        /// credential set begins.
        /// </summary>
        private DateTime _refreshWindowStartUtc;
        /// <summary>
        /// Buffer that every AddSuccess and AddFailure call in this class writes to. Entry points
        /// point it at an account-level buffer (empty region), and the region loops repoint it at
        /// regional buffers with the same account, access type and credential label. Every write
        /// checks it for null, so with summaries off and no buffer set, tallies are simply not
        /// recorded.
        /// </summary>
        private DataCollectionSummaryBuffer _currentBuffer;

        /// <summary>
        /// Read-only and set to true, so the metrics, encryption and object-lock queries always run
        /// and a row is added only when collectedViaCloudWatch ends up true.
        /// </summary>
        private readonly bool _collectMetrics = true;

        /// <summary>
        /// Buffers in creation order, one per distinct key built in GetOrCreateSummaryBuffer; the
        /// dictionary below indexes the same objects by key while ignoring case, so "US-EAST-1" and
        /// "us-east-1" resolve to one buffer.
        /// </summary>
        public List<DataCollectionSummaryBuffer> SummaryBuffers { get; } = new List<DataCollectionSummaryBuffer>();
        private readonly Dictionary<string, DataCollectionSummaryBuffer> _summaryBuffersByKey =
            new Dictionary<string, DataCollectionSummaryBuffer>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Returns the buffer for an account, access type, credential label and region, creating
        /// and registering it on first use. When the connector does not ask for summaries it
        /// returns _currentBuffer unchanged, which keeps tallies in whatever buffer is current, or
        /// drops them if none is.
        /// </summary>
        private DataCollectionSummaryBuffer GetOrCreateSummaryBuffer(
            string region,
            string accessType,
            string accessCredentials,
            string accountId,
            string accountAlias)
        {
            if (_connector.CreateDataCollectionSummary != YesNoSelection.Yes)
            {
                return _currentBuffer;
            }

            // The key ends in a fixed collection type, e.g. account 111, access type Single, label
            // K1 and region eu-west-1 give "111|Single|K1|eu-west-1|Storage Device". An empty
            // region forms the account-level key, so repeated calls for the same account reuse one
            // buffer and accumulate into it.
            var key =
                $"{accountId}|{accessType}|{accessCredentials}|{region}|{"Storage Device"}";

            if (_summaryBuffersByKey.TryGetValue(key, out var existing))
            {
                return existing;
            }

            // New buffers start with CollectionStatus Success; failure paths later overwrite the
            // status and FailureMessage, while AddSuccess and AddFailure keep per-category
            // tallies.
            var created = new DataCollectionSummaryBuffer
            {
                AccessType = accessType,
                AccessCredentials = accessCredentials,
                AccountId = accountId,
                AccountAlias = accountAlias,
                Region = region,
                BackupProduct = "AWS Native",
                CollectionType = "Storage Device",
                CollectionStatus = "Success"
            };

            // Registered in both the index and the public list, so later lookups with the same key
            // return this same object.
            _summaryBuffersByKey[key] = created;
            SummaryBuffers.Add(created);
            return created;
        }

        /// <summary>
        /// Moves _currentBuffer to the buffer for the given region while keeping its account,
        /// access type, credential label and alias. Passing an empty region returns to the
        /// account-level buffer; e.g. from the "111|Multiple|Role: R||..." buffer, region us-west-2
        /// selects "111|Multiple|Role: R|us-west-2|...".
        /// </summary>
        private void SetCurrentSummaryBufferForRegion(string region)
        {
            // With no current buffer yet, a Single buffer is built from the connector's key id and
            // the caller's account, with nulls passed as empty strings.
            if (_currentBuffer == null)
            {
                _currentBuffer = GetOrCreateSummaryBuffer(
                    region ?? string.Empty,
                    "Single",
                    _connector?.AccessKeyID ?? string.Empty,
                    _accountId ?? string.Empty,
                    _accountAlias ?? string.Empty);
                return;
            }

            // When summaries are off, GetOrCreateSummaryBuffer returns _currentBuffer itself, so
            // this assignment leaves the current buffer unchanged.
            _currentBuffer = GetOrCreateSummaryBuffer(
                region ?? string.Empty,
                _currentBuffer.AccessType,
                _currentBuffer.AccessCredentials,
                _currentBuffer.AccountId,
                _currentBuffer.AccountAlias);
        }

        /// <summary>
        /// Steps run in a fixed order: credentials and _accessKeyId are set first because
        /// SetAccountNumber uses _credentials and InitializeRegionEndpoints branches on whether
        /// _credentials is null. Any failure of the identity lookup propagates out of the
        /// constructor.
        /// </summary>
        public DataAccessService(Plugin connector, AWSStorageCollectionRequest request, CancellationToken cancellationToken)
        {
            _connector = connector;
            _request = request;
            _cancellationToken = cancellationToken;
            // Process-wide SDK setting: clients adjust request signing time when the local clock
            // differs from AWS time, which affects every SDK client in the process, not only this
            // instance's.
            AWSConfigs.CorrectForClockSkew = true;

            // Access-key mode uses the stored key pair directly and leaves _accessKeyId null.
            if (_connector.AccessType == ACCESS_TYPE.AccessKey)
            {
                _credentials = new BasicAWSCredentials(_connector.AccessKeyID, _connector.SecretAccessKey);
            }
            else
            {
                BasicAWSCredentials basicAwsCredentials = null;
                string accessKeyIdString;

                // Instance profile and inherited modes leave _credentials null, so later clients
                // use the SDK's default credential lookup, such as the host's instance role.
                if (_connector.AccessType == ACCESS_TYPE.InstanceProrfile || _connector.AccessType == ACCESS_TYPE.Inherited)
                {
                    Logger.LogInfo("Using default credential from instance");

                    if (_connector.AccessType == ACCESS_TYPE.InstanceProrfile)
                    {
                        // Only the account digits of the policy ARN are kept, e.g.
                        // "arn:aws:iam::111:policy/P" yields "111".
                        accessKeyIdString = GetAccessKeyIdFromPolicyArn(_connector.PolicyArn);
                    }
                    else
                    {
                        // The caller identity's Account becomes _accessKeyId; a null response
                        // leaves it null.
                        var info = AwsAssumeRole.GetCallIdentity(basicAwsCredentials) as GetCallerIdentityResponse;
                        Logger.LogDebug("CallerId: " + info?.Account);

                        accessKeyIdString = info?.Account;
                    }
                }
                else
                {
                    // Remaining access types, such as delegated administrator, build key-pair
                    // credentials like access-key mode but also record the key id in _accessKeyId.
                    Logger.LogInfo("Using delegated administrator credential from instance");

                    // We don't need to get caller identity, assume role will add the needed data to RegionAccess
                    accessKeyIdString = _connector.AccessKeyID;

                    basicAwsCredentials = new BasicAWSCredentials(_connector.AccessKeyID, _connector.SecretAccessKey);
                }

                _credentials = basicAwsCredentials;
                _accessKeyId = accessKeyIdString;
            }

            SetAccountNumber();
            InitializeRegionEndpoints();
        }

        /// <summary>
        /// Extracts the digits after "iam::" from an ARN, e.g. "arn:aws:iam::222:role/Reader" gives
        /// "222". Returns an empty string when the pattern is absent; a null argument makes
        /// Regex.Match throw ArgumentNullException. It is used on both policy and role ARNs.
        /// </summary>
        private string GetAccessKeyIdFromPolicyArn(string policyArn)
        {
            var accessKeyIdString = string.Empty;
            var regexPattern = @"iam::(\d+)";
            var match = Regex.Match(policyArn, regexPattern);

            if (match.Success)
            {
                accessKeyIdString = match.Groups[1].Value;
            }

            return accessKeyIdString;
        }

        /// <summary>
        /// Resolves the caller identity and alias with the base credentials and stores three forms
        /// of the account: the display string, the bare id and the alias. A null response leaves
        /// all three unchanged, which is null at construction.
        /// </summary>
        private void SetAccountNumber()
        {
            try
            {
                var (response, accountAlias) = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                    () => GetIdentityWithAlias());
                if (response is not null)
                {
                    _accountNumber = string.IsNullOrEmpty(accountAlias) ? response.Account : accountAlias + " - " + response.Account;
                    _accountId = response.Account;
                    _accountAlias = accountAlias;
                }

                // Record identity verification success with endpoint
                if (_currentBuffer != null)
                {
                    // This method runs only from the constructor, when _currentBuffer is still
                    // null, so neither this success nor the failure below is recorded.
                    _currentBuffer.AddSuccess("Account");
                }
            }
            catch (Exception endpointEx)
            {
                if (_currentBuffer != null)
                {
                    // Access type and role are appended only for non-key modes; _currentRoleArn is
                    // still null at this point, so the text shows "N/A".
                    var roleInfo = _connector.AccessType == ACCESS_TYPE.AccessKey ? "" : $" (AccessType: {_connector.AccessType}, Role: {_currentRoleArn ?? "N/A"})";
                    _currentBuffer.AddFailure("Account", $"sts:GetCallerIdentity - Failed to get caller identity{roleInfo}: {endpointEx.Message}");
                }
                // The rethrow makes construction fail when the caller identity cannot be read.
                throw;
            }
        }

        /// <summary>
        /// Returns the identity together with the alias that AwsUtility.GetIdentity hands back
        /// through its out parameter, as one value for SetAccountNumber to deconstruct.
        /// </summary>
        private Tuple<GetCallerIdentityResponse, string> GetIdentityWithAlias()
        {
            string accountAlias = null;
            var callerIdentity = AwsUtility.GetIdentity(_connector.AccessType, _credentials, out accountAlias);
            return new Tuple<GetCallerIdentityResponse, string>(callerIdentity, accountAlias);
        }

        /// <summary>
        /// Picks a name for an account in priority order: a non-blank organization account name
        /// (trimmed), then the account alias from the given credentials, then the bare account id,
        /// else null. Lookup errors are logged as warnings and give null, so a failed lookup does
        /// not stop collection. The only caller passes no organization name.
        /// </summary>
        private string ResolveAccountDisplayName(
            AWSCredentials credentials,
            ACCESS_TYPE accessType,
            string organizationAccountName = null)
        {
            if (!string.IsNullOrWhiteSpace(organizationAccountName))
            {
                return organizationAccountName.Trim();
            }

            try
            {
                string accountAlias = null;
                var callerIdentity = AwsUtility.GetIdentity(accessType, credentials, out accountAlias);
                if (!string.IsNullOrWhiteSpace(accountAlias))
                {
                    return accountAlias;
                }

                if (!string.IsNullOrWhiteSpace(callerIdentity?.Account))
                {
                    return callerIdentity.Account;
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Unable to resolve account display name for storage collection: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Chooses the region list once. A fixed list applies when all-region collection is off;
        /// otherwise non-null base credentials go through the access-type switch, and null base
        /// credentials (instance profile and inherited) get every enumerable region without any
        /// lookup.
        /// </summary>
        private void InitializeRegionEndpoints()
        {
            if (_connector.CollectInAllRegions == YesNoSelection.No)
            {
                SetEndpointsWithRegionsToCollect();

                return;
            }

            if (_credentials != null)
            {
                SetRegionsEndpointByAccessType();

                return;
            }

            SetEndpointsWithAllEnumerableRegions();
        }

        /// <summary>
        /// Collects one account with the base credentials. With summaries on it selects a Single
        /// account-level buffer, verifies access outside playback, resets the refresh state with no
        /// role ARN, then collects buckets. A verification failure is recorded and logged but
        /// collection continues; a collection exception marks the current buffer failed and is
        /// rethrown.
        /// </summary>
        public async Task<List<S3BucketStorageData>> CollectMediaInventoryByIamUser()
        {
            var mediaInventory = new List<S3BucketStorageData>();

            _currentBuffer = GetOrCreateSummaryBuffer(
                "",
                "Single",
                _connector.AccessKeyID,
                _accountId,
                _accountAlias);

            if (!_request.IsPlayback())
            {
                bool accessVerified = false;
                try
                {
                    List<AwsUtility.RegionAccess> regionAccesses = null;
                    // Verification runs against every configured region; its boolean only decides
                    // the warning below, and an exception is recorded under Region instead of
                    // ending the run.
                    accessVerified = AwsUtility.VerifyAccess(_credentials, _regionsEndpoint, out regionAccesses, false);
                    _regionAccesses = regionAccesses;

                    // Record successful region enumeration for this account
                    if (_regionsEndpoint != null)
                    {
                        // Each region is tallied as a Region success in its own regional buffer,
                        // then the current buffer returns to the account-level one so later
                        // tallies land there. These successes are recorded whenever VerifyAccess
                        // returns, even when it returns false.
                        foreach (var region in _regionsEndpoint)
                        {
                            SetCurrentSummaryBufferForRegion(region.SystemName);
                            _currentBuffer?.AddSuccess("Region");
                        }

                        SetCurrentSummaryBufferForRegion("");
                    }
                }
                catch (Exception regionEx)
                {
                    if (_currentBuffer != null)
                    {
                        _currentBuffer.AddFailure("Region", $"ec2:DescribeRegions - Access verification failed: {regionEx.Message}");
                    }
                }

                if (!accessVerified)
                {
                    Logger.LogDomWarn($"Access Verification Failed for Account '{_accountNumber ?? _connector.AccessKeyID}'. Attempting to Continue Data Collection.");
                }
            }

            // No role ARN is set, so a token-expiry refresh during this run never re-assumes a
            // role; in access-key mode it keeps the active credentials.
            _activeCreds = _credentials;
            _currentRoleArn = null;
            _refreshCount = 0;
            _refreshWindowStartUtc = DateTime.UtcNow;

            try
            {
                // A blank alias becomes null, which leaves each row's AccountName null.
                var accountAlias =
                    string.IsNullOrWhiteSpace(_accountAlias)
                        ? null
                        : _accountAlias;
                // Rows get the display form, e.g. "prod - 111", as AccountId, or the connector key
                // id when the account lookup left it null.
                var accountMediaInventory = await CollectOccupancyData(
                    _credentials,
                    _accountNumber ?? _connector.AccessKeyID,
                    accountAlias);

                mediaInventory.AddRange(accountMediaInventory);
            }
            catch (Exception ex)
            {
                if (_currentBuffer != null)
                {
                    _currentBuffer.CollectionStatus = "Failure";
                    _currentBuffer.FailureMessage = ex.Message;
                }
                throw;
            }

            return mediaInventory;
        }

        /// <summary>
        /// Collects across accounts reached through roles and returns all rows together. Instance
        /// profile mode can first collect the current account, then assumes each role listed in the
        /// configured policy; other modes list organization accounts and assume the organization
        /// role in each. A failure for one role or account is recorded in that account's buffer and
        /// the loop moves on; only the optional current-account step rethrows.
        /// </summary>
        public async Task<List<S3BucketStorageData>> CollectMediaInventoryByIamRole()
        {
            var mediaInventory = new List<S3BucketStorageData>();

            // Counter passed through each per-account call and incremented per successful account;
            // it does not change which rows are returned.
            var inventoryId = 1;

            // Stays false unless the current-account step verifies access; when true, each
            // per-account call skips its own verification.
            bool accessVerified = false;


            if (_connector.AccessType == ACCESS_TYPE.InstanceProrfile && _connector.CollectCurrentAccountRoleAccess)
            {
                Logger.LogDomInfo($"Collecting media inventory in current account ...");


                // For instance profile, create a separate buffer for current account
                // The instance profile role is in the CURRENT account, not the discovered storage accounts
                // So we explicitly use the current account's AccountId
                _currentBuffer = GetOrCreateSummaryBuffer(
                    "",
                    "Multiple",
                    "Instance Profile",
                    _accountId, // Explicitly use current account (from GetCallerIdentity), not storage buckets
                    _accountAlias);

                // Verify access
                if (!_request.IsPlayback())
                {
                    try
                    {
                        List<AwsUtility.RegionAccess> regionAccesses = null;
                        accessVerified = AwsUtility.VerifyAccess(_credentials, _regionsEndpoint, out regionAccesses, false);
                        _regionAccesses = regionAccesses;

                        // Record successful region enumeration for this role's account
                        if (_regionsEndpoint != null)
                        {
                            foreach (var region in _regionsEndpoint)
                            {
                                SetCurrentSummaryBufferForRegion(region.SystemName);
                                _currentBuffer?.AddSuccess("Region");
                            }

                            SetCurrentSummaryBufferForRegion("");
                        }
                    }
                    catch (Exception regionEx)
                    {
                        if (_currentBuffer != null)
                        {
                            var roleInfo = $" (AccessType: {_connector.AccessType})";
                            _currentBuffer.AddFailure("Region", $"ec2:DescribeRegions - Access verification failed{roleInfo}: {regionEx.Message}");
                        }
                    }
                }

                // Collect for current account
                if (!accessVerified && !_request.IsPlayback())
                {
                    Logger.LogDomWarn($"Access Verification Failed for Account '{_accountId ?? _accessKeyId}'. Attempting to Continue Data Collection.");
                }

                _activeCreds = _credentials; // assume EC2 instance role already in place
                _currentRoleArn = null; // no dynamic refresh
                _refreshCount = 0;
                _refreshWindowStartUtc = DateTime.UtcNow;

                try
                {
                    var accountAlias =
                        string.IsNullOrWhiteSpace(_accountAlias)
                            ? null
                            : _accountAlias;
                    // Important: pass the current call/account context, not accessKeyId from above
                    var accountMediaInventory = await CollectOccupancyData(
                        _credentials,
                        _accountId ?? _accessKeyId,
                        accountAlias);

                    mediaInventory.AddRange(accountMediaInventory);
                }
                catch (Exception ex)
                {
                    if (_currentBuffer != null)
                    {
                        _currentBuffer.CollectionStatus = "Failure";
                        _currentBuffer.FailureMessage = ex.Message;
                    }
                    throw;
                }

                inventoryId++;
            }

            if (_connector.AccessType == ACCESS_TYPE.InstanceProrfile)
            {
                // Role ARNs are read from the configured policy with the base credentials; the
                // result, named accessKeyId, is a list of ARN strings. A null or empty list yields
                // a warning and no iterations.
                var accessKeyId = new AwsPolicy().GetRolesFromPolicy(_credentials, _connector.PolicyArn);

                if (accessKeyId is null
                    || accessKeyId.Count < 1)
                {
                    Logger.LogDomWarn(string.Format("Unable to find valid Roles ARN in policy:" + _connector.PolicyArn));
                }

                foreach (var atr in accessKeyId ?? Enumerable.Empty<string>())
                {
                    // The target account is the digits in the role ARN, e.g.
                    // "arn:aws:iam::222:role/R" gives "222"; it keys the buffer and becomes every
                    // row's AccountId for this role.
                    _accessKeyId = GetAccessKeyIdFromPolicyArn(atr);
                    // Create a separate summary buffer for this specific account/role combination
                    // This ensures we have individual entries in the summary view for each account
                    _currentBuffer = GetOrCreateSummaryBuffer(
                        "",
                        "Multiple",
                        $"Role: {atr}",
                        _accessKeyId,
                        _accountAlias);

                    AWSCredentials roleCredentials;
                    try
                    {
                        // Each role is assumed from the base credentials, so one role's session
                        // never feeds the next.
                        roleCredentials = AwsAssumeRole.AssumeRole(
                            _credentials,
                            atr,
                            true,
                            _connector.AccessType);
                        
                        // Record successful role assumption
                        if (_currentBuffer != null)
                        {
                            _currentBuffer.AddSuccess("Account");
                        }
                    }
                    catch (Exception roleEx)
                    {
                        // A role that cannot be assumed marks its own buffer failed and the loop
                        // continues, so it costs only that role's rows.
                        if (_currentBuffer != null)
                        {
                            _currentBuffer.AddFailure("Account", $"sts:AssumeRole - Failed to assume role {atr}: {roleEx.Message}");
                            _currentBuffer.CollectionStatus = "Failure";
                            _currentBuffer.FailureMessage = roleEx.Message;
                        }
                        continue;
                    }

                    // The name lookup uses the assumed credentials, so it reports the target
                    // account's alias or id; a non-blank result replaces the caller's alias that
                    // was copied into the buffer when it was created.
                    var accountAlias = ResolveAccountDisplayName(roleCredentials, ACCESS_TYPE.InstanceProrfile);
                    if (_currentBuffer != null && !string.IsNullOrWhiteSpace(accountAlias))
                    {
                        _currentBuffer.AccountAlias = accountAlias;
                    }

                    // Passes the connector's access type, so the per-account call sets
                    // _currentRoleArn to this ARN and a token-expiry refresh re-assumes it.
                    var (accountMediaInventory, newInventoryId) = await CollectMediaInventoryPerAccountAsync(
                        roleCredentials,
                        _accessKeyId,
                        atr,
                        accessVerified,
                        _connector.AccessType,
                        inventoryId,
                        accountAlias);

                    // Null rows mean the per-account call failed and already recorded the failure.
                    inventoryId = newInventoryId;
                    if (accountMediaInventory != null)
                    {
                        mediaInventory.AddRange(accountMediaInventory);
                    }
                }
            }
            else
            {
                // Organization mode: a failure to list accounts is logged and treated as an empty
                // list, so the method returns no rows and records nothing in any buffer.
                List<AwsNative.Models.Account> accounts = null;
                try
                {
                    accounts = GetAccounts(_credentials);
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Failed to list accounts: {ex.Message}");
                }

                // The caller's own account id, used to detect the account this process already
                // runs in.
                var selfAccountId = _accountId ?? _accessKeyId;
                foreach (var account in accounts ?? new List<AwsNative.Models.Account>())
                {
                    // Role in the target account built from the organization role name, e.g.
                    // account 333 and role OrgReader give "arn:aws:iam::333:role/OrgReader".
                    var arn = $"arn:aws:iam::{account.Id}:role/{_connector.OrganizationAccessRole}";

                    // Default simulated access type for normal org flow (not the fallback-to-self case)
                    var simAccessType = ACCESS_TYPE.InstanceProrfile;
                    // True only in inherited mode; it labels the buffer "Instance Profile" and is
                    // passed to AssumeRole, while other modes label the buffer with the connector
                    // key id.
                    var instanceProfile = _connector.AccessType == ACCESS_TYPE.Inherited;

                    // Prepare books & context BEFORE building messages
                    _accessKeyId = account.Id;

                    // Create a buffer for AssumeRole attempt - use Inherited if using instance profile
                    _currentBuffer = GetOrCreateSummaryBuffer(
                        "",
                        "Multiple",
                        instanceProfile ? "Instance Profile" : _connector.AccessKeyID,
                        _accessKeyId,
                        account.Name);

                    Logger.LogInfo($"Collecting Storage Device with Account:{_accessKeyId}, Account Name:{account.Name}, Assuming Role: {_connector.OrganizationAccessRole}, Simulated AccessType: {simAccessType.GetStringValue()}");

                    AWSCredentials roleCredentials;
                    try
                    {
                        // A failure is recorded and leaves roleCredentials null, so the checks
                        // below choose between the self-account fallback and skipping.
                        roleCredentials = AwsAssumeRole.AssumeRole(
                            _credentials,
                            arn,
                            instanceProfile,
                            _connector.AccessType);
                        if (_currentBuffer != null)
                            _currentBuffer.AddSuccess("Account");
                    }
                    catch (Exception roleEx)
                    {
                        roleCredentials = null;

                        if (_currentBuffer != null)
                        {
                            _currentBuffer.AddFailure("Account", $"sts:AssumeRole - Failed to assume role {arn}: {roleEx.Message}");
                        }
                    }

                    // If assume-role failed AND we're enumerating the same account we're already running as,
                    // fall back to current creds instead of skipping the account.
                    if (roleCredentials is null && account.Id == selfAccountId)
                    {
                        // The self-account fallback reuses the base credentials. Outside inherited
                        // mode the simulated type becomes DelegatedAdministrator, which makes the
                        // per-account call leave _currentRoleArn null, so refreshes keep the base
                        // credentials; in inherited mode it stays InstanceProrfile and a refresh
                        // would re-assume this ARN.
                        roleCredentials = _credentials;
                        simAccessType = instanceProfile ? ACCESS_TYPE.InstanceProrfile : ACCESS_TYPE.DelegatedAdministrator;

                        Logger.LogInfo($"Collecting Storage Device with Account:{_accessKeyId}, Account Name:{account.Name}, NO Assuming Role (fallback), Simulated AccessType: {simAccessType.GetStringValue()}");

                        if (_currentBuffer != null)
                        {
                            _currentBuffer.AccessType = "Multiple";
                        }
                    }

                    // Any other account whose role could not be assumed is marked failed and
                    // skipped.
                    if (roleCredentials is null)
                    {
                        if (_currentBuffer != null)
                        {
                            _currentBuffer.CollectionStatus = "Failure";
                            _currentBuffer.FailureMessage = "Failed to obtain credentials";
                        }
                        continue;
                    }

                    // The organization account's name is passed as the display name for its rows.
                    var (accountMediaInventory, newInventoryId) = await CollectMediaInventoryPerAccountAsync(
                        roleCredentials,
                        _accessKeyId,
                        arn,
                        accessVerified,
                        simAccessType,
                        inventoryId,
                        account.Name);

                    inventoryId = newInventoryId;
                    if (accountMediaInventory != null)
                    {
                        mediaInventory.AddRange(accountMediaInventory);
                    }
                }
            }

            return mediaInventory;
        }

        /// <summary>
        /// Builds an Organizations client for the connector's access type and lists accounts
        /// filtered by the configured organization or OU list, list type and validation mode. The
        /// only caller leaves testConn false.
        /// </summary>
        private List<AwsNative.Models.Account> GetAccounts(AWSCredentials roleCredentials, bool testConn = false)
        {
            var organizationsClient = AwsOrganizationUtil.CreateAmazonOrganizationsClient(
                _connector.AccessType, roleCredentials);

            return AwsOrganizationUtil.ListAccounts(organizationsClient, _connector.OrganizationOrOUs,
                _connector.OrganizationUnitListType, _connector.OrgAccountsValidationMode, testConn);
        }


        /// <summary>
        /// Runs one account: optional access verification, credential and refresh-state setup,
        /// bucket collection and an account-id consistency check. Returns the rows and the updated
        /// counter; on any exception it records the failure in the current buffer and returns null
        /// rows with the counter unchanged, so one account's failure does not stop the caller's
        /// loop.
        /// </summary>
        private async Task<(List<S3BucketStorageData> media, int inventoryId)> CollectMediaInventoryPerAccountAsync(
            AWSCredentials credentials,
            string accessKeyId,
            string arn,
            bool accessVerified,
            ACCESS_TYPE accessType,
            int inventoryId,
            string accountDisplayName = null)
        {
            var mediaInventory = new List<S3BucketStorageData>();
            
            // Note: _currentBuffer should already be set by the caller

            var sw = Stopwatch.StartNew();
            try
            {
                // Proceeds when credentials exist, in inherited mode even with null credentials,
                // or in playback; e.g. delegated administrator with null credentials falls to the
                // failure branch below.
                if ((_connector.AccessType != ACCESS_TYPE.Inherited && credentials is not null)
                    || _connector.AccessType == ACCESS_TYPE.Inherited
                    || _request.IsPlayback())
                {
                    Logger.LogInfo($"Collecting media inventory with RoleArn:{arn}");

                    // Skipped when verification already succeeded earlier, and in playback.
                    if (!accessVerified
                        && !_request.IsPlayback())
                    {
                        try
                        {
                            List<AwsUtility.RegionAccess> regionAccesses = null;
                            accessVerified = AwsUtility.VerifyAccess(credentials, _regionsEndpoint, out regionAccesses, false);
                            _regionAccesses = regionAccesses;

                            // Record successful region enumeration for this role's account
                            if (_regionsEndpoint != null)
                            {
                                // Region successes go to this account's regional buffers, then the
                                // account-level buffer is restored.
                                foreach (var region in _regionsEndpoint)
                                {
                                    SetCurrentSummaryBufferForRegion(region.SystemName);
                                    _currentBuffer?.AddSuccess("Region");
                                }

                                SetCurrentSummaryBufferForRegion("");
                            }
                        }
                        catch (Exception regionEx)
                        {
                            if (_currentBuffer != null)
                            {
                                var roleInfo = $" (AccessType: {accessType}, Role: {arn})";
                                _currentBuffer.AddFailure("Region", $"ec2:DescribeRegions - Access verification failed{roleInfo}: {regionEx.Message}");
                            }
                        }

                        if (!accessVerified)
                        {
                            Logger.LogDomWarn($"Access Verification Failed for RoleArn:{arn}. Attempting to Continue Data Collection.");
                        }
                    }

                    // The role ARN is kept only when the passed access type is instance profile or
                    // inherited; e.g. the self-account fallback passes DelegatedAdministrator, so
                    // refreshes keep the base credentials instead of re-assuming.
                    _activeCreds = credentials;
                    _currentRoleArn = accessType == ACCESS_TYPE.InstanceProrfile || accessType == ACCESS_TYPE.Inherited ? arn : null;
                    _refreshCount = 0;
                    _refreshWindowStartUtc = DateTime.UtcNow;

                    mediaInventory = await CollectOccupancyData(
                        credentials,
                        accessKeyId,
                        accountDisplayName);

                    // CollectS3Buckets stamps every row with the accountNumber argument; a
                    // differing AccountId is only logged as a warning and the rows are kept.
                    if (mediaInventory.Any(b => b.AccountId != accessKeyId))
                    {
                        Logger.LogDomWarn($"AccountId mismatch in per-account run. Expected {accessKeyId} but rows have: " +
                            string.Join(",", mediaInventory.Select(b => b.AccountId).Distinct()));
                    }

                    // Cleared after collection so a refresh in a later call does not re-assume
                    // this account's role.
                    _currentRoleArn = null;
                    inventoryId++;
                }
                else
                {
                    Logger.LogDomWarn($"Failed to switch to role:{arn}");
                    
                    if (_currentBuffer != null)
                    {
                        _currentBuffer.CollectionStatus = "Failure";
                        _currentBuffer.FailureMessage = $"Failed to switch to role:{arn}";
                    }
                }
            }
            catch (Exception ex)
            {
                // The elapsed-time log at the end is skipped on this path.
                Logger.LogDomWarn($"Fail in CollectMediaInventoryPerAccount. Account:{accessKeyId}. Rol ARN: {arn} with error:{ex.Message}");
                
                if (_currentBuffer != null)
                {
                    _currentBuffer.CollectionStatus = "Failure";
                    _currentBuffer.FailureMessage = ex.Message;
                }
                return (null, inventoryId);
            }

            sw.Stop();
            Logger.LogInfo($"Account {accessKeyId} completed in {sw.Elapsed}.");
            return (mediaInventory, inventoryId);
        }

        /// <summary>
        /// Entry point for a single credential set; delegates entirely to CollectS3Buckets.
        /// </summary>
        public async Task<List<S3BucketStorageData>> CollectOccupancyData(
            AWSCredentials awsCredentials,
            string accountNumber,
            string accountDisplayName = null)
        {
            return await CollectS3Buckets(awsCredentials, accountNumber, accountDisplayName);
        }

        /// <summary>
        /// Works in two phases. First it walks the regions until one ListBuckets call returns
        /// buckets, then asks for each bucket's location through that same regional client. Second,
        /// for each configured region it takes the buckets located there and queries CloudWatch
        /// metrics, encryption and object lock with clients for that region, adding one row per
        /// bucket. Per-call errors are tallied and collection goes on; an exception escaping both
        /// phases, including cancellation, is recorded and logged, and the rows gathered so far are
        /// returned.
        /// </summary>
        public async Task<List<S3BucketStorageData>> CollectS3Buckets(
            AWSCredentials awsCredentials,
            string accountNumber,
            string accountDisplayName = null)
        {
            var buckets = new List<S3BucketStorageData>();

            // Starts a fresh refresh window for these credentials but leaves _currentRoleArn as
            // the caller set it, so refreshes re-assume the caller's role.
            _activeCreds = awsCredentials;
            _refreshCount = 0;
            _refreshWindowStartUtc = DateTime.UtcNow;
            // Bucket|region|account keys already turned into rows, used only to log duplicates.
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            Logger.LogDomInfo("Collecting S3 Buckets...");

            // Start with empty regional context; we'll switch per region during collection
            SetCurrentSummaryBufferForRegion("");

            try
            {
                // Maps each listed bucket object to its location name; buckets whose location
                // lookup fails are left out and are not in the final mismatch check.
                var regionToBuckets = new Dictionary<Amazon.S3.Model.S3Bucket, string>();
                // ToList on a null region list throws, which lands in the outer catch.
                var enumerableRegions = _regionsEndpoint.ToList();

                bool anyRegionListed = false;
                // S3 ListBuckets returns all buckets of the account regardless of region, so one
                // successful non-empty listing is enough. An empty or null listing does not end
                // the loop, so an account with no buckets is listed in every region; a
                // KeyNotFoundException, which the code logs as the end of playback, stops the
                // loop.
                foreach (var region in enumerableRegions)
                {
                    _cancellationToken.ThrowIfCancellationRequested();

                    try
                    {
                        var listedBuckets = ExecuteS3WithRefresh(region, s3 =>
                        {
                            return AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                                () => s3.ListBuckets());
                        }, operationName: "ListBuckets");

                        // Set on any successful call, even one that returns no buckets, so the
                        // failure status below applies only when every region's listing threw.
                        anyRegionListed = true;
                        if (_currentBuffer != null)
                        {
                            _currentBuffer.AddSuccess("S3 Buckets");
                        }

                        if (listedBuckets?.Buckets?.Count() > 0)
                        {
                            _cancellationToken.ThrowIfCancellationRequested();

                            foreach (var bucket in listedBuckets.Buckets)
                            {
                                _cancellationToken.ThrowIfCancellationRequested();

                                // Need bucket's region (bucket endpoints aren't global)
                                try
                                {
                                    // The location call uses the listing region's client, not a
                                    // client in the bucket's own region.
                                    var locResp = ExecuteS3WithRefresh(region, s3 =>
                                    {
                                        return AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                                            () => s3.GetBucketLocation(bucket.BucketName));
                                    }, operationName: "GetBucketLocation:" + bucket.BucketName);

                                    if (_currentBuffer != null)
                                    {
                                        _currentBuffer.AddSuccess("S3 Buckets");
                                    }

                                    // An empty location stands for us-east-1, e.g. a bucket there
                                    // reports "" and is mapped to "us-east-1"; any other value is
                                    // kept as returned and must equal a region SystemName to be
                                    // processed later.
                                    var bRegion = !string.IsNullOrEmpty(locResp.Location.Value)
                                        ? locResp.Location.Value
                                        : "us-east-1";
                                    regionToBuckets.Add(bucket, bRegion);
                                }
                                catch (Exception ex)
                                {
                                    if (_currentBuffer != null)
                                    {
                                        var roleInfo = _connector.AccessType == ACCESS_TYPE.AccessKey ? $" (Region: {region.DisplayName})" : $" (AccessType: {_connector.AccessType}, Role: {_currentRoleArn ?? "N/A"}, Region: {region.DisplayName})";
                                        _currentBuffer.AddFailure("S3 Buckets", $"s3:GetBucketLocation - Failed to get bucket location for {bucket.BucketName}{roleInfo}: {ex.Message}");
                                    }
                                }
                            }

                            // Stop after the first good listing
                            break;
                        }
                    }
                    catch (KeyNotFoundException) { Logger.LogInfo("Playback End - Collect S3 Buckets - Region:" + region.DisplayName); break; }
                    catch (Exception hostEx)
                    {
                        // A failed listing in one region is tallied with the region and role
                        // details and the next region is tried.
                        if (_currentBuffer != null)
                        {
                            var roleInfo = _connector.AccessType == ACCESS_TYPE.AccessKey ? $" (Region: {region.DisplayName})" : $" (AccessType: {_connector.AccessType}, Role: {_currentRoleArn ?? "N/A"}, Region: {region.DisplayName})";
                            _currentBuffer.AddFailure("S3 Buckets", $"s3:ListAllMyBuckets - Failed to list buckets in {region.DisplayName}{roleInfo}: {hostEx.Message}");
                        }
                    }
                }

                // The buffer is marked failed only when no region listed successfully; failures of
                // single location lookups do not change the status.
                if (!anyRegionListed && _currentBuffer != null)
                {
                    _currentBuffer.CollectionStatus = "Failure";
                    _currentBuffer.FailureMessage = "Failed to list any S3 buckets across regions.";
                }

                // Buckets are visited region by region in the configured order. A bucket whose
                // location is not a configured region's SystemName is never processed, e.g. a
                // bucket in ap-south-2 when only us-east-1 and eu-west-1 are configured, and it
                // shows up in the missing-bucket warning at the end.
                if (regionToBuckets?.Count > 0)
                {
                    foreach (var aregion in _regionsEndpoint)
                    {
                        // Update region-specific context for this operation
                        SetCurrentSummaryBufferForRegion(aregion.SystemName);
                        // The regional switch above comes before this check, so after this loop
                        // _currentBuffer is the last configured region's buffer, not the
                        // account-level one.
                        _cancellationToken.ThrowIfCancellationRequested();
                        if (!regionToBuckets.ContainsValue(aregion.SystemName))
                        {
                            continue;
                        }

                        // Selects the buckets whose location equals this region's SystemName.
                        foreach (var bucket in regionToBuckets.Where(kvp => kvp.Value == aregion.SystemName).Select(kvp => kvp.Key))
                        {
                            _cancellationToken.ThrowIfCancellationRequested();

                            var sw = Stopwatch.StartNew();
                            // Defaults kept when a query fails: zero size and count, Unknown
                            // encryption, Disabled lock.
                            long bucketSize = 0, objectCount = 0;
                            string encryption = "Unknown";
                            string objectLockFlag = "Disabled";

                            // Decides whether the bucket gets a row. It is set true after a
                            // successful metric query or after the access-denied fallback; the
                            // general metric failure leaves it false, so such a bucket is dropped
                            // from the results and listed as missing.
                            var collectedViaCloudWatch = false;
                            if (_collectMetrics) // <- only do metrics when enabled
                            {
                                try
                                {
                                    // Queries one day back with one-day (86400-second) periods and
                                    // the Average statistic. The doubled braces in the
                                    // interpolated string produce single braces, so the search
                                    // schema reads {AWS/S3,BucketName,StorageType}. Object count
                                    // uses the AllStorageTypes dimension directly.
                                    var metricRequest = new GetMetricDataRequest
                                    {
                                        StartTimeUtc = DateTime.UtcNow.AddDays(-1),
                                        EndTimeUtc = DateTime.UtcNow,
                                        MetricDataQueries = new List<MetricDataQuery>
                                        {
                                            new MetricDataQuery
                                            {
                                                Id = "size",
                                                // Bucket size is summed across every storage type published for the bucket.
                                                Expression = $"SUM(SEARCH('{{AWS/S3,BucketName,StorageType}} MetricName=\"BucketSizeBytes\" BucketName=\"{bucket.BucketName}\"', 'Average', 86400))"
                                            },
                                            new MetricDataQuery
                                            {
                                                Id = "count",
                                                MetricStat = new MetricStat
                                                {
                                                    Metric = new Metric
                                                    {
                                                        Namespace = "AWS/S3",
                                                        MetricName = "NumberOfObjects",
                                                        Dimensions = new List<Dimension>
                                                        {
                                                            new Dimension { Name = "BucketName", Value = bucket.BucketName },
                                                            new Dimension { Name = "StorageType", Value = "AllStorageTypes" }
                                                        }
                                                    },
                                                    Period = 86400,
                                                    Stat = "Average"
                                                }
                                            }
                                        }
                                    };

                                    // Uses a client for the bucket's own region, since S3 storage
                                    // metrics are published in CloudWatch in that region.
                                    var cwResponse = await ExecuteCWWithRefreshAsync(
                                        aregion,
                                        cw => AWSCaptureUtility.GetWithCaptureJsonAutoTagAsync(
                                            () => cw.GetMetricDataAsync(metricRequest, _cancellationToken)),
                                        operationName: "GetMetricData:" + bucket.BucketName);

                                    if (_currentBuffer != null)
                                    {
                                        _currentBuffer.AddSuccess("CloudWatch");
                                    }

                                    // Takes the first value of each result, or 0 when the result
                                    // or its values are missing, and the cast truncates toward
                                    // zero, e.g. 1536.7 bytes becomes 1536.
                                    bucketSize = (long)(cwResponse.MetricDataResults.FirstOrDefault(r => r.Id == "size")?.Values.FirstOrDefault() ?? 0);
                                    objectCount = (long)(cwResponse.MetricDataResults.FirstOrDefault(r => r.Id == "count")?.Values.FirstOrDefault() ?? 0);

                                    // Fallback SIZE + COUNT if no datapoints
                                    if (objectCount == 0 && bucketSize == 0)
                                    {
                                        // Both zero also covers a truly empty bucket, which then
                                        // costs one listing page; if only one metric is zero no
                                        // fallback runs. The listing adds onto the current zero
                                        // values.
                                        CollectMetricsViaListObjectsV2(aregion, bucket, ref objectCount, ref bucketSize);
                                    }

                                    collectedViaCloudWatch = true;
                                }
                                catch (AmazonServiceException ex) when (ex.ErrorCode == "AccessDenied")
                                {
                                    // Denied metric access is tallied as a CloudWatch failure and
                                    // the bucket is counted by listing objects instead; the flag
                                    // is still set so the row is kept.
                                    if (_currentBuffer != null)
                                    {
                                        var roleInfo = _connector.AccessType == ACCESS_TYPE.AccessKey ? $" (Region: {aregion.DisplayName})" : $" (AccessType: {_connector.AccessType}, Role: {_currentRoleArn ?? "N/A"}, Region: {aregion.DisplayName})";
                                        _currentBuffer.AddFailure("CloudWatch", $"cloudwatch:GetMetricData - Access denied for GetMetricData on {bucket.BucketName}{roleInfo}: {ex.Message}");
                                    }
                                    Logger.LogWarn($"CloudWatch access denied for {bucket.BucketName} in {aregion.SystemName}, falling back to ListObjectsV2.");
                                    CollectMetricsViaListObjectsV2(aregion, bucket, ref objectCount, ref bucketSize);
                                    collectedViaCloudWatch = true; // we already did the fallback
                                }
                                catch (Exception ex)
                                {
                                    // Any other error, such as a final expired-token rethrow or a
                                    // canceled delay, keeps the zero defaults and leaves the flag
                                    // false, so no row is added for this bucket even though
                                    // encryption and lock are still queried.
                                    if (_currentBuffer != null)
                                    {
                                        var roleInfo = _connector.AccessType == ACCESS_TYPE.AccessKey ? $" (Region: {aregion.DisplayName})" : $" (AccessType: {_connector.AccessType}, Role: {_currentRoleArn ?? "N/A"}, Region: {aregion.DisplayName})";
                                        _currentBuffer.AddFailure("CloudWatch", $"cloudwatch:GetMetricData - Failed to get metrics for {bucket.BucketName}{roleInfo}: {ex.Message}");
                                    }
                                    Logger.LogWarn($"Failed to get CloudWatch/ListObjectsV2 metrics for {bucket.BucketName} in {aregion.SystemName}: {ex.Message}");
                                }

                                // Encryption
                                try
                                {
                                    // Encryption and object lock are queried for every bucket in
                                    // this block regardless of the metric outcome.
                                    var encryptionResponse = await ExecuteS3WithRefreshAsync(
                                        aregion,
                                        s3 => AWSCaptureUtility.GetWithCaptureJsonAutoTagAsync(
                                            () => s3.GetBucketEncryptionAsync(new GetBucketEncryptionRequest { BucketName = bucket.BucketName }, _cancellationToken)),
                                        operationName: "GetBucketEncryption:" + bucket.BucketName);

                                    if (_currentBuffer != null)
                                    {
                                        _currentBuffer.AddSuccess("S3 Buckets");
                                    }

                                    // Reports the default algorithm of the first rule, e.g.
                                    // "AES256" or "aws:kms"; a missing configuration, rule or
                                    // algorithm gives "None".
                                    var rule = encryptionResponse.ServerSideEncryptionConfiguration?.ServerSideEncryptionRules?.FirstOrDefault();
                                    var algo = rule?.ServerSideEncryptionByDefault?.ServerSideEncryptionAlgorithm ?? "None";
                                    encryption = algo.ToString();
                                }
                                catch (AmazonS3Exception ex) when (ex.ErrorCode == "ServerSideEncryptionConfigurationNotFoundError")
                                {
                                    // A bucket with no encryption configuration is reported as
                                    // None rather than as a failure, and nothing is tallied.
                                    encryption = "None";
                                }
                                catch (AmazonServiceException ex) when (ex.ErrorCode == "AccessDenied")
                                {
                                    // Denied and other failed calls record Unknown, which stays
                                    // distinct from None, the value for a bucket without
                                    // configuration.
                                    if (_currentBuffer != null)
                                    {
                                        var roleInfo = _connector.AccessType == ACCESS_TYPE.AccessKey ? $" (Region: {aregion.DisplayName})" : $" (AccessType: {_connector.AccessType}, Role: {_currentRoleArn ?? "N/A"}, Region: {aregion.DisplayName})";
                                        _currentBuffer.AddFailure("S3 Buckets", $"s3:GetEncryptionConfiguration - Access denied for GetBucketEncryption on {bucket.BucketName}{roleInfo}.");
                                    }
                                    Logger.LogWarn($"Access denied for GetBucketEncryption on {bucket.BucketName} ({aregion.SystemName}).");
                                    encryption = "Unknown";
                                }
                                catch (Exception ex)
                                {
                                    if (_currentBuffer != null)
                                    {
                                        var roleInfo = _connector.AccessType == ACCESS_TYPE.AccessKey ? $" (Region: {aregion.DisplayName})" : $" (AccessType: {_connector.AccessType}, Role: {_currentRoleArn ?? "N/A"}, Region: {aregion.DisplayName})";
                                        _currentBuffer.AddFailure("S3 Buckets", $"s3:GetEncryptionConfiguration - Failed to get encryption for {bucket.BucketName}{roleInfo}: {ex.Message}");
                                    }
                                    Logger.LogWarn($"Failed to get encryption for {bucket.BucketName} ({aregion.SystemName}): {ex.Message}");
                                    encryption = "Unknown";
                                }

                                // Object Lock
                                try
                                {
                                    var lockResponse = await ExecuteS3WithRefreshAsync(
                                        aregion,
                                        s3 => AWSCaptureUtility.GetWithCaptureJsonAutoTagAsync(
                                            () => s3.GetObjectLockConfigurationAsync(new GetObjectLockConfigurationRequest { BucketName = bucket.BucketName }, _cancellationToken)),
                                        operationName: "GetObjectLockConfiguration:" + bucket.BucketName);

                                    if (_currentBuffer != null)
                                    {
                                        _currentBuffer.AddSuccess("S3 Buckets");
                                    }

                                    // The lock string is mode plus optional duration: GOVERNANCE
                                    // with 30 default days gives "GOVERNANCE:30d", COMPLIANCE with
                                    // 1 year gives "COMPLIANCE:1y", and an enabled lock without
                                    // default retention gives "Enabled". Days are checked before
                                    // years.
                                    var olc = lockResponse?.ObjectLockConfiguration;
                                    if (string.Equals(olc?.ObjectLockEnabled?.ToString(), "Enabled", StringComparison.OrdinalIgnoreCase))
                                    {
                                        var dr = olc?.Rule?.DefaultRetention;
                                        string mode = dr?.Mode?.ToString() ?? "Enabled";
                                        string dur = "";
                                        if (dr != null)
                                        {
                                            if (dr.Days > 0) dur = $":{dr.Days}d";
                                            else if (dr.Years > 0) dur = $":{dr.Years}y";
                                        }
                                        objectLockFlag = $"{mode}{dur}";
                                    }
                                    else
                                    {
                                        objectLockFlag = "Disabled";
                                    }
                                }
                                catch (AmazonS3Exception ex) when (string.Equals(ex.ErrorCode, "ObjectLockConfigurationNotFoundError", StringComparison.OrdinalIgnoreCase))
                                {
                                    // A bucket without lock configuration is Disabled and tallies
                                    // nothing; denied or failed calls give Unknown instead.
                                    objectLockFlag = "Disabled";
                                }
                                catch (AmazonServiceException ex) when (ex.ErrorCode == "AccessDenied")
                                {
                                    if (_currentBuffer != null)
                                    {
                                        var roleInfo = _connector.AccessType == ACCESS_TYPE.AccessKey ? $" (Region: {aregion.DisplayName})" : $" (AccessType: {_connector.AccessType}, Role: {_currentRoleArn ?? "N/A"}, Region: {aregion.DisplayName})";
                                        _currentBuffer.AddFailure("S3 Buckets", $"s3:GetObjectLockConfiguration - Access denied for GetObjectLockConfiguration on {bucket.BucketName}{roleInfo}.");
                                    }
                                    Logger.LogWarn($"Access denied for GetObjectLockConfiguration on {bucket.BucketName} ({aregion.SystemName}).");
                                    objectLockFlag = "Unknown";
                                }
                                catch (Exception ex)
                                {
                                    if (_currentBuffer != null)
                                    {
                                        var roleInfo = _connector.AccessType == ACCESS_TYPE.AccessKey ? $" (Region: {aregion.DisplayName})" : $" (AccessType: {_connector.AccessType}, Role: {_currentRoleArn ?? "N/A"}, Region: {aregion.DisplayName})";
                                        _currentBuffer.AddFailure("S3 Buckets", $"s3:GetObjectLockConfiguration - Failed to get object lock for {bucket.BucketName}{roleInfo}: {ex.Message}");
                                    }
                                    Logger.LogWarn($"Failed to get object lock for {bucket.BucketName} ({aregion.SystemName}): {ex.Message}");
                                    objectLockFlag = "Unknown";
                                }
                            }

                            // De-dup & add row
                            if ((_collectMetrics && collectedViaCloudWatch) || !_collectMetrics)
                            {
                                // A repeated key is only logged; the row is still added.
                                var dedupeKey = $"{bucket.BucketName}|{aregion.SystemName}|{accountNumber}";
                                if (!seen.Add(dedupeKey))
                                    Logger.LogError("Duplicate processing detected: " + dedupeKey);

                                sw.Stop();
                                // The timer covers the metric, encryption and lock calls for this
                                // bucket; more than five minutes produces a warning.
                                if (sw.Elapsed > TimeSpan.FromMinutes(5))
                                    Logger.LogWarn($"Slow bucket: {bucket.BucketName} ({aregion.SystemName}) took {sw.Elapsed}.");

                                // Region holds the display name, not the SystemName used for
                                // grouping; a missing creation date becomes default(DateTime)
                                // converted to UTC, and a blank display name becomes a null
                                // AccountName.
                                buckets.Add(new S3BucketStorageData
                                {
                                    BucketName = bucket.BucketName,
                                    BucketCreationDate = bucket.CreationDate.GetValueOrDefault().ToUniversalTime(),
                                    AccountId = accountNumber,
                                    AccountName = string.IsNullOrWhiteSpace(accountDisplayName) ? null : accountDisplayName,
                                    Region = aregion.DisplayName,
                                    Size = bucketSize,
                                    ObjectCount = objectCount,
                                    EncryptionType = encryption,
                                    ObjectLock = objectLockFlag
                                });
                            }
                        }
                    }
                }

                // Compares bucket names rather than counts alone: the warning appears only when
                // some located bucket produced no row, e.g. one dropped after a metric failure or
                // located outside the configured regions.
                if (buckets.Count != regionToBuckets.Count)
                {
                    var got = new HashSet<string>(buckets.Select(b => b.BucketName));
                    var expect = new HashSet<string>(regionToBuckets.Keys.Select(b => b.BucketName));
                    var missing = expect.Except(got).ToList();
                    if (missing.Count > 0)
                        Logger.LogWarn($"Bucket discovery mismatch. Expected:{expect.Count} Got:{got.Count}. Missing: {string.Join(", ", missing)}");
                }
            }
            catch (Exception ex)
            {
                // Catches anything from either phase, including OperationCanceledException from
                // the cancellation checks, so cancellation ends collection with a logged warning
                // and partial rows instead of propagating.
                if (_currentBuffer != null)
                {
                    var roleInfo = _connector.AccessType == ACCESS_TYPE.AccessKey ? "" : $" (AccessType: {_connector.AccessType}, Role: {_currentRoleArn ?? "N/A"})";
                    _currentBuffer.AddFailure("S3 Buckets", $"s3:ListAllMyBuckets - While trying to Collect S3 Buckets{roleInfo}: {ex.Message}");
                }
                Logger.LogDomWarn("While trying to Collect S3 Buckets: " + ex.Message);
            }

            return buckets;
        }

        /// <summary>
        /// Counts objects and sums sizes by paging through ListObjectsV2 until no continuation
        /// token remains, adding to the caller's ref totals. Each page is one wrapped call with up
        /// to two retries. Any error, including cancellation thrown after a page, records an S3
        /// failure and stops paging for this bucket while keeping the partial totals.
        /// </summary>
        private void CollectMetricsViaListObjectsV2(RegionEndpoint aregion, Amazon.S3.Model.S3Bucket bucket, ref long objectCount, ref long bucketSize)
        {
            string continuation = null;
            int pages = 0;
            do
            {
                try
                {
                    var listRequest = new ListObjectsV2Request { BucketName = bucket.BucketName, ContinuationToken = continuation };
                    var listResponse = ExecuteS3WithRefresh(
                        aregion,
                        s3 =>
                        {
                            return AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                                () => s3.ListObjectsV2(listRequest));
                        },
                        maxRetries: 2,
                        operationName: "ListObjectsV2:" + bucket.BucketName);

                    _cancellationToken.ThrowIfCancellationRequested();

                    // The previous token is kept to detect a listing that reports truncation but
                    // returns the same next token; that case is logged as an error.
                    var token = continuation;
                    continuation = listResponse.IsTruncated == true ? listResponse.NextContinuationToken : null;
                    if (listResponse.IsTruncated == true && string.Equals(token, continuation, StringComparison.Ordinal))
                        Logger.LogError($"Pagination stuck for {bucket.BucketName} in {aregion.SystemName} (token not advancing). prev='{token}'");

                    // LongCount and per-object Size ?? 0 keep the totals in long; objects without
                    // a size count as zero bytes.
                    objectCount += listResponse.S3Objects.LongCount();
                    bucketSize += listResponse.S3Objects.Sum(o => o.Size ?? 0);

                    continuation = listResponse.IsTruncated == true ? listResponse.NextContinuationToken : null;
                    pages++;

                    // light heartbeat every 100 pages (~100k objects if 1,000/page)
                    if (pages % 100 == 0)
                    {
                        Logger.LogInfo($"ListObjectsV2 progress {bucket.BucketName} [{aregion.SystemName}]: {pages} pages so far...");
                    }

                    // Record success
                    if (_currentBuffer != null)
                    {
                        _currentBuffer.AddSuccess("S3 Buckets");
                    }
                }
                catch (Exception ex)
                {
                    if (_currentBuffer != null)
                    {
                        var roleInfo = _connector.AccessType == ACCESS_TYPE.AccessKey 
                            ? $" (Region: {aregion.DisplayName})" 
                            : $" (AccessType: {_connector.AccessType}, Role: {_currentRoleArn ?? "N/A"}, Region: {aregion.DisplayName})";
                        _currentBuffer.AddFailure("S3 Buckets", $"s3:ListBucket - Failed ListObjectsV2 for {bucket.BucketName}{roleInfo}: {ex.Message}");
                    }
                    // Bail out of this bucket but don't kill the whole run
                    break;
                }
            } while (continuation != null);
        }

        /// <summary>
        /// Maps the configured region names to endpoints.
        /// </summary>
        private void SetEndpointsWithRegionsToCollect()
        {
            _regionsEndpoint = AwsUtility.GetDescribeRegionEndpoints(GetRegionsToCollect());
        }

        /// <summary>
        /// Reached only with non-null base credentials. Instance profile and inherited types use a
        /// describe-regions lookup; access key, delegated administrator and any other type get
        /// every enumerable region.
        /// </summary>
        private void SetRegionsEndpointByAccessType()
        {
            switch (_connector.AccessType)
            {
                case ACCESS_TYPE.InstanceProrfile:
                case ACCESS_TYPE.Inherited:
                    SetEndpointsWithDescribeRegion();
                    break;
                case ACCESS_TYPE.AccessKey:
                case ACCESS_TYPE.DelegatedAdministrator:
                default:
                    SetEndpointsWithAllEnumerableRegions();
                    break;
            }
        }

        private void SetEndpointsWithAllEnumerableRegions()
        {
            _regionsEndpoint = AwsUtility.GetAllEnumerableRegionsEndpoint();
        }

        /// <summary>
        /// Returns the configured region names split on any line ending with blank lines removed,
        /// e.g. us-east-1 and eu-west-1 on separate lines plus a trailing blank line give two
        /// names. When all-region collection is on it returns an empty list; outside playback an
        /// empty setting throws first.
        /// </summary>
        private IList<string> GetRegionsToCollect()
        {
            IList<string> regionsList = new List<string>();

            if (_connector.CollectInAllRegions == YesNoSelection.No)
            {
                CheckServerPropertiesForNotCollectingInSpecificRegions();

                regionsList = _connector.RegionsToCollect.Split(
                    new[] { "\r\n", "\r", "\n" },
                    StringSplitOptions.RemoveEmptyEntries);
            }

            return regionsList;
        }

        /// <summary>
        /// Needs base credentials and throws CollectBackupException without them. If the
        /// describe-regions lookup reports an error, every enumerable region is used instead.
        /// </summary>
        private void SetEndpointsWithDescribeRegion()
        {
            if (_credentials is null)
            {
                throw new CollectBackupException("AWS Credentials were not provided");
            }

            bool isError;
            _regionsEndpoint = AwsUtility.GetDescribeRegionEndpoints(_credentials, out isError);
            if (isError)
            {
                SetEndpointsWithAllEnumerableRegions();
            }
        }

        private void CheckServerPropertiesForNotCollectingInSpecificRegions()
        {
            // Enforced only outside playback; in playback an empty setting passes this check.
            if (!_request.IsPlayback() && string.IsNullOrEmpty(_connector.RegionsToCollect))
            {
                throw new CollectBackupException(
                    "'Regions To Collect' server property is empty");
            }
        }

        /// <summary>
        /// Detects AWS API failures caused by temporary security token expiration.
        /// 
        /// This function checks for known AWS Amazon Web Services service exception error codes
        /// indicating that the current credentials have expired or are otherwise invalid,
        /// such as "ExpiredToken" or "RequestExpired".
        /// 
        /// </summary>
        /// <param name="ex">The exception returned from an AWS SDK operation (can be Amazon.Runtime.AmazonServiceException or generic Exception).</param>
        /// <returns>
        /// <c>true</c> if the exception corresponds to an AWS token expiration or credential refresh scenario; otherwise, <c>false</c>.
        /// </returns>  
        private bool IsExpiredToken(Exception ex)
        {
            // Typical AWS SDK surfaces "ExpiredToken" in AmazonServiceException.ErrorCode
            if (ex is AmazonServiceException se)
            {
                var code = se.ErrorCode ?? "";
                // Matching ignores case and also covers ExpiredTokenException and
                // RequestTimeTooSkewed; exceptions that are not AmazonServiceException, such as
                // network errors, return false so the retry wrappers rethrow them at once.
                return code.Equals("ExpiredToken", StringComparison.OrdinalIgnoreCase)
                    || code.Equals("ExpiredTokenException", StringComparison.OrdinalIgnoreCase)
                    || code.Equals("RequestExpired", StringComparison.OrdinalIgnoreCase)
                    || code.Equals("RequestTimeTooSkewed", StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        /// <summary>
        /// Renews _activeCreds after a token-expiry error, bounded by a counter that resets every
        /// ten minutes. Role-based types re-assume _currentRoleArn from the base credentials; other
        /// types keep the current credentials, or the base ones when none are set.
        /// </summary>
        private void RefreshCredentialsForCurrentContext()
        {
            // Guard: bail if we're thrashing
            var now = DateTime.UtcNow;

            // The window restarts when unset or older than ten minutes; e.g. a refresh eleven
            // minutes after the window started resets the count to 0 first.
            if (_refreshWindowStartUtc == default || (now - _refreshWindowStartUtc) > TimeSpan.FromMinutes(10))
            {
                _refreshWindowStartUtc = now;
                _refreshCount = 0;
            }

            // The count is checked before it is incremented, so thirteen refreshes (counts 0 to
            // 12) succeed in one window and the fourteenth call throws OperationCanceledException,
            // which the retry wrappers do not catch.
            if (_refreshCount > 12)
            {
                Logger.LogError("Abort: too many credential refreshes for this account within 10 minutes.");
                throw new OperationCanceledException("Too many credential refreshes");
            }

            switch (_connector.AccessType)
            {
                case ACCESS_TYPE.InstanceProrfile:
                case ACCESS_TYPE.DelegatedAdministrator:
                case ACCESS_TYPE.Inherited:
                    // Only a role ARN can be re-assumed. The STS call is made again each time
                    // (AssumeRole keeps no cached session).
                    if (!string.IsNullOrEmpty(_currentRoleArn))
                    {
                        Logger.LogWarn($"Refreshing STS credentials for RoleArn: {_currentRoleArn} (#{_refreshCount})");
                        _activeCreds = AwsAssumeRole.AssumeRole(_credentials, _currentRoleArn, accessType: _connector.AccessType);
                    }
                    else
                    {
                        // Non-role path (rare on S3) – just use base creds
                        _activeCreds = _credentials;
                    }

                    // With no role ARN this path logs an error and returns before incrementing, so
                    // these refreshes never reach the limit.
                    if (string.IsNullOrEmpty(_currentRoleArn))
                    {
                        Logger.LogError($"Requested credential refresh under {_connector.AccessType} but _currentRoleArn is null.");
                        // Still fall back to base creds to avoid null client construction
                        _activeCreds = _credentials;
                        return;
                    }
                    break;
                // Access-key and any other type: the active credentials are kept as they are, and
                // only a null value is replaced with the base credentials.
                default:
                    // Final fallback if nothing else worked
                    if (_activeCreds is null)
                    {
                        _activeCreds = _credentials;
                    }
                    break;
            }

            // Counted for role re-assumption and for the default branch.
            _refreshCount++;
        }

        /// <summary>
        /// Runs a synchronous S3 call with a new client per attempt, so credentials renewed by the
        /// refresh take effect on the next try. Only token-expiry errors are retried: with
        /// maxRetries 2 there are three attempts with waits of 1000 then 2000 ms, and the third
        /// failure rethrows the original exception. Other exceptions propagate on the first
        /// attempt.
        /// </summary>
        private T ExecuteS3WithRefresh<T>(RegionEndpoint region, Func<AmazonS3Client, T> op, int maxRetries = 2, string operationName = null)
        {
            int delay = 1000;
            for (int attempt = 0; attempt <= maxRetries; attempt++)
            {
                // A null _activeCreds builds the client with the SDK's default credential lookup;
                // the using block disposes each attempt's client.
                using (var s3 = _activeCreds is null ? new AmazonS3Client(region) : new AmazonS3Client(_activeCreds, region))
                {
                    try
                    {
                        return op(s3);
                    }
                    catch (Exception ex) when (IsExpiredToken(ex))
                    {
                        if (attempt == 0) Logger.LogWarn("Retrying after ExpiredToken on " + (operationName ?? "(unknown)"));
                        if (attempt == maxRetries) throw;
                        Logger.LogWarn($"S3 {operationName ?? "(unknown)"} hit ExpiredToken (attempt {attempt + 1}/{maxRetries + 1}). Refreshing...");
                        RefreshCredentialsForCurrentContext();
                        // When cancellation is requested the wait is skipped and the next attempt
                        // runs at once; the token itself is not thrown here.
                        if (!_cancellationToken.IsCancellationRequested)
                        {
                            try { Thread.Sleep(delay); } catch { /* ignore */ }
                            delay *= 2;
                        }
                    }
                }
            }
            // Reached only when maxRetries is negative, since the final attempt either returns or
            // rethrows.
            throw new InvalidOperationException("Max retries exceeded for S3 " + (operationName ?? "(unknown)"));
        }

        /// <summary>
        /// Async form of the S3 wrapper with the same attempt count, backoff and rethrow rules; the
        /// awaited operation completes before its client is disposed.
        /// </summary>
        private async Task<T> ExecuteS3WithRefreshAsync<T>(RegionEndpoint region, Func<AmazonS3Client, Task<T>> op, int maxRetries = 2, string operationName = null)
        {
            int delay = 1000;
            int attempt = 0;
            while (attempt <= maxRetries)
            {
                using (var client = _activeCreds is null ? new AmazonS3Client(region) : new AmazonS3Client(_activeCreds, region))
                {
                    try
                    {
                        return await op(client).ConfigureAwait(false);
                    }
                    catch (Exception ex) when (IsExpiredToken(ex))
                    {
                        if (attempt == 0) Logger.LogWarn("Retrying after ExpiredToken on " + (operationName ?? "(unknown)"));
                        if (attempt == maxRetries) throw;
                        Logger.LogWarn($"S3 {operationName ?? "(unknown)"} hit ExpiredToken (attempt {attempt + 1}/{maxRetries + 1}). Refreshing...");
                        RefreshCredentialsForCurrentContext();
                        if (!_cancellationToken.IsCancellationRequested)
                        {
                            // Unlike the synchronous wrapper, a cancellation during the wait
                            // throws TaskCanceledException out of this method.
                            await Task.Delay(delay, _cancellationToken).ConfigureAwait(false);
                            delay *= 2;
                        }
                    }
                }
                // Incremented after the using block, so the next attempt builds a new client from
                // the possibly refreshed credentials.
                attempt++;
            }
            throw new InvalidOperationException("Max retries exceeded for S3 " + (operationName ?? "(unknown)"));
        }

        /// <summary>
        /// CloudWatch counterpart of the async S3 wrapper, with the same retry, refresh and backoff
        /// behaviour, and the same TaskCanceledException when cancellation hits a wait.
        /// </summary>
        private async Task<T> ExecuteCWWithRefreshAsync<T>(RegionEndpoint region, Func<AmazonCloudWatchClient, Task<T>> op, int maxRetries = 2, string operationName = null)
        {
            int delay = 1000;
            int attempt = 0;
            while (attempt <= maxRetries)
            {
                using (var client = _activeCreds is null ? new AmazonCloudWatchClient(region) : new AmazonCloudWatchClient(_activeCreds, region))
                {
                    try
                    {
                        return await op(client).ConfigureAwait(false);
                    }
                    catch (Exception ex) when (IsExpiredToken(ex))
                    {
                        if (attempt == 0) Logger.LogWarn("Retrying after ExpiredToken on " + (operationName ?? "(unknown)"));
                        if (attempt == maxRetries) throw;
                        Logger.LogWarn($"CloudWatch {operationName ?? "(unknown)"} hit ExpiredToken (attempt {attempt + 1}/{maxRetries + 1}). Refreshing...");
                        RefreshCredentialsForCurrentContext();
                        if (!_cancellationToken.IsCancellationRequested)
                        {
                            await Task.Delay(delay, _cancellationToken).ConfigureAwait(false);
                            delay *= 2;
                        }
                    }
                }
                attempt++;
            }
            throw new InvalidOperationException("Max retries exceeded for CloudWatch " + (operationName ?? "(unknown)"));
        }
    }
}
