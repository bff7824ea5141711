/*
 * Collects backup data for one AWS account across regions and reshapes it into client, CMDB, tag
 * and job lists. Chained setters configure the collector, then Initialize resolves the account
 * identity, picks the region endpoints and creates SummaryManager, and this must happen before
 * CollectBackupData or SetRegionAccesses run. CollectBackupData walks each region: EBS first, then
 * CloudTrail CreateSnapshot events and EBS policies, then RDS, DynamoDB, Redshift and FSx. AWS
 * Backup is collected in a second pass over the regions that requested it. Results build up in
 * shared dictionaries such as _backupJobs and _clients, which the Get methods later turn into
 * output lists.
 */
using Amazon;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.CloudTrail;
using Amazon.CloudWatch;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.ElasticFileSystem;
using Amazon.FSx;
using Amazon.Organizations;
using Amazon.Redshift;
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.Runtime;
using Amazon.SecurityToken;
using AwsNative.Factories;
using AwsNative.TemporaryResources.Strategies;
using AwsNative.Utils;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System.Web.Script.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using BackupJob = Selrifen.ManagedAPI.BackupJob;

namespace AwsNative
{
	internal partial class BackupDataCollector
	{
		/// <summary>
		/// Created in the constructor with MaxJsonLength raised to Int32.MaxValue, so large
		/// CloudTrail event payloads can be deserialized.
		/// </summary>
		protected readonly JavaScriptSerializer _serializer;

		public readonly ClientExtensionFactory _clientExtensionFactory = new ClientExtensionFactory();

		/// <summary>
		/// CollectBackupData returns this dictionary itself, not a copy. GetAllClients and
		/// GetProtectedClients also read it to add clients for jobs that have no matching _clients
		/// entry.
		/// </summary>
		private Dictionary<string, BackupJob> _backupJobs = new Dictionary<string, BackupJob>();

		/// <summary>
		/// Starts at DateTime.MinValue converted to UTC and is returned unchanged by
		/// GetLatestCompletionDate.
		/// </summary>
		private DateTime _latestCompletionDate = DateTime.MinValue.ToUniversalTime();

		private Dictionary<string, InProgressBackupJob> _inProgressBackupJobs = new Dictionary<string, InProgressBackupJob>();

		private Dictionary<string, RegionEndpoint> _jobKeyByRegion = new Dictionary<string, RegionEndpoint>();

		protected Dictionary<string, ClientData> _clients = new Dictionary<string, ClientData>();

		protected Dictionary<string, VMachine> _vmachines = new Dictionary<string, VMachine>();

		/// <summary>
		/// Maps a policy name to its retention in days. It is cleared at the start of each region,
		/// so expiration dates are only computed from the current region's policies.
		/// </summary>
		private Dictionary<string, int> _policyIdToRetention = new Dictionary<string, int>();

		private Dictionary<string, string> _instanceIdToName = new Dictionary<string, string>();

		private Dictionary<string, VolumeData> _volIdToVolData = new Dictionary<string, VolumeData>();

		private Dictionary<string, List<string>> _amiToSnapshotIds = new Dictionary<string, List<string>>();

		private IDictionary<string, BackupVaultListMember> _vaultsByArn = new Dictionary<string, BackupVaultListMember>();
		/// <summary>
		/// Both recovery point maps compare keys with OrdinalIgnoreCase, so an ARN or snapshot ID
		/// matches whatever its letter case.
		/// </summary>
		private IDictionary<string, RecoveryPointByBackupVault> _recoveryPointsByArn = new Dictionary<string, RecoveryPointByBackupVault>(StringComparer.OrdinalIgnoreCase);
		private IDictionary<string, RecoveryPointByBackupVault> _recoveryPointsBySnapshotId = new Dictionary<string, RecoveryPointByBackupVault>(StringComparer.OrdinalIgnoreCase);

		private string fullLevelName = "full";
		private string copyLevelName = "copy";
		private string restoreLevelName = "restore";

		/// <summary>
		/// Reset to true for each region. Once CollectEBS has run, its value decides whether
		/// CloudTrail, policy and the other service collections run for that region.
		/// </summary>
		protected bool validRegion = true;
		private IList<RegionEndpoint> regionsEndpoint;
		/// <summary>
		/// Reset to false for each region and read after the service collections. When it is true,
		/// the region is queued for the delayed AWS Backup pass.
		/// </summary>
		protected bool runAwsBackup = false;
		protected AWSCredentials Credentials { get; set; }
		public string AccessKeyId { get; protected set; }
		public string AccountNumber { get; protected set; }
		public string AccountId { get; protected set; }
		public string AccountAlias { get; protected set; }
		public string AccountName { get; protected set; }
		private bool QuickEvaluationEnabled { get; set; } = true;
		private bool CollectTags { get; set; } = true;
		protected bool CollectInAllRegions { get; set; } = true;
		/// <summary>
		/// Stored as the integer day count of the LookBackDays value; the default is the Days7
		/// member.
		/// </summary>
		private int CollectCostsLookBack { get; set; } = (int)LookBackDays.Days7;
		protected IList<string> RegionsToCollect { get; set; }
		protected ACCESS_TYPE AccessType { get; set; } = ACCESS_TYPE.UserAccess;
		public bool CreateDataCollectionSummary { get; protected set; }
		protected Capture CaptureMode { get; set; }
		public DataCollectionSummaryManager SummaryManager { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }
		public string Version { get; set; }
		public List<AwsUtility.RegionAccess> RegionAccesses { get; private set; }

		private Dictionary<string, BackupJob> awsEbsSnapshots = new Dictionary<string, BackupJob>();
		private Dictionary<string, List<BackupJob>> awsEc2Snapshots = new Dictionary<string, List<BackupJob>>();

		private LinkFactory _linkFactory = new LinkFactory();

		private Dictionary<string, InProgressBackupJob> awsEbsSnapshotsForInprogress = new Dictionary<string, InProgressBackupJob>();
		private Dictionary<string, List<InProgressBackupJob>> awsEc2SnapshotsForInprogress = new Dictionary<string, List<InProgressBackupJob>>();

		private Dictionary<string, DBCluster> idToRdsCluster = new Dictionary<string, DBCluster>();
		private Dictionary<string, DBInstance> idToInstance = new Dictionary<string, DBInstance>();
		private Dictionary<string, DBSnapshot> idToSnapshot = new Dictionary<string, DBSnapshot>();
		private Dictionary<string, string> userNames = new Dictionary<string, string>();

		private Dictionary<string, Amazon.Redshift.Model.Cluster> idToCluster = new Dictionary<string, Amazon.Redshift.Model.Cluster>();

		private Dictionary<string, string> fsIdToName = new Dictionary<string, string>();
		private Dictionary<string, Amazon.FSx.Model.FileSystem> idToFs = new Dictionary<string, Amazon.FSx.Model.FileSystem>();

		private Dictionary<string, Amazon.ElasticFileSystem.Model.FileSystemDescription> idToEFS = new Dictionary<string, Amazon.ElasticFileSystem.Model.FileSystemDescription>();

		/// <summary>
		/// The serializer is the only state built here; every other field has an initializer.
		/// </summary>
		public BackupDataCollector()
		{
			_serializer = new JavaScriptSerializer();
			_serializer.MaxJsonLength = Int32.MaxValue;
		}

		/// <summary>
		/// Each setter only assigns its value and returns this so calls can be chained. No setter
		/// validates its input.
		/// </summary>
		public BackupDataCollector SetCredentials(AWSCredentials credentials)
		{
			Credentials = credentials;
			return this;
		}

		public BackupDataCollector SetAccessType(ACCESS_TYPE accessType)
		{
			AccessType = accessType;
			return this;
		}

		public BackupDataCollector SetQuickEvaluationEnabled(bool quickEvaluationEnabled)
		{
			QuickEvaluationEnabled = quickEvaluationEnabled;
			return this;
		}

		public BackupDataCollector SetCollectTags(bool collectTags)
		{
			CollectTags = collectTags;
			return this;
		}

		public BackupDataCollector SetCollectInAllRegions(bool collectInAllRegions)
		{
			CollectInAllRegions = collectInAllRegions;
			return this;
		}


		public BackupDataCollector SetTimespan(DateTime startTime, DateTime endTime)
		{
			StartTime = startTime;
			EndTime = endTime;
			return this;
		}

		public BackupDataCollector SetRegionsToCollect(IList<string> regionsToCollect)
		{
			RegionsToCollect = regionsToCollect;
			return this;
		}

		public BackupDataCollector SetCreateDataCollectionSummary(bool createDataCollectionSummary)
		{
			CreateDataCollectionSummary = createDataCollectionSummary;
			return this;
		}

		internal BackupDataCollector SetAccessKeyId(string accessKeyId)
		{
			AccessKeyId = accessKeyId;
			return this;
		}
		internal BackupDataCollector SetAccountName(string accountName)
		{
			// A blank or whitespace-only name becomes null and any other name is trimmed.
			// ApplyAccountNumberForContact and GetSummaryAccountLabel then fall back to the alias
			// for a blank name.
			AccountName = string.IsNullOrWhiteSpace(accountName) ? null : accountName.Trim();
			return this;
		}

		public BackupDataCollector SetCollectCostsLookBack(LookBackDays days)
		{
			CollectCostsLookBack = (int)days;
			return this;
		}

		public BackupDataCollector SetCaptureMode(Capture captureMode)
		{
			this.CaptureMode = captureMode;
			return this;
		}

		public BackupDataCollector Initialize(string collectionType)
		{
			// In Playback capture mode the identity lookup is skipped. AccountId, AccountAlias and
			// AccountNumber then keep whatever values they already had.
			if (this.CaptureMode != Capture.Playback)
			{
				SetAccountNumber();
			}
			InitializeRegionEndpoints();
			// SummaryManager is created here. CollectBackupData and SetRegionAccesses dereference
			// it, so they need Initialize to have run first.
			InitializeBackupDataSummary(collectionType);
			return this;
		}

		private void InitializeRegionEndpoints()
		{
			// An explicit region list is used only when CollectInAllRegions is false. Otherwise
			// the access type decides, and without credentials every enumerable region is used.
			if (!CollectInAllRegions)
			{
				SetEndpointsWithRegionsToCollect();
			}
			else
			{
				if (Credentials != null)
				{
					SetRegionsEndpointByAccessType();
				}
				else
				{
					SetEndpointsWithAllEnumerableRegions();
				}
			}
		}

		private void SetEndpointsWithRegionsToCollect()
		{
			regionsEndpoint = AwsUtility.GetDescribeRegionEndpoints(RegionsToCollect);
		}

		private void SetEndpointsWithAllEnumerableRegions()
		{
			regionsEndpoint = AwsUtility.GetAllEnumerableRegionsEndpoint();
		}

		private void SetRegionsEndpointByAccessType()
		{
			// User and delegated-admin access use the full enumerable region list. The two
			// role-based types ask AWS for the account's regions, and any other value falls back
			// to the full list.
			switch (AccessType)
			{
				case ACCESS_TYPE.UserAccess:
				case ACCESS_TYPE.DelegatedAdminAccess:
					SetEndpointsWithAllEnumerableRegions();
					break;
				case ACCESS_TYPE.RoleAccess:
				case ACCESS_TYPE.DelegatedAdminAccessRoleBased:
					SetEndpointsWithDescribeRegion();
					break;
				default:
					SetEndpointsWithAllEnumerableRegions();
					break;
			}
		}

		private void SetEndpointsWithDescribeRegion()
		{
			// A DescribeRegions-based lookup needs credentials, so the method fails at once
			// without them.
			if (Credentials == null)
			{
				throw new CollectBackupException("AWS Credentials were not provided");
			}
			bool shouldFallback;
			regionsEndpoint = AwsUtility.GetDescribeRegionEndpoints(Credentials, out shouldFallback);
			// When the lookup reports that a fallback is needed, the regions it returned are
			// replaced by the full enumerable list.
			if (shouldFallback)
			{
				SetEndpointsWithAllEnumerableRegions();
			}
		}

		public IList<RegionEndpoint> GetRegionsEndpoint()
		{
			return this.regionsEndpoint;
		}

		private void SetAccountNumber()
		{
			string accountAlias = null;
			// AccountId is set only when the identity response is non-null. A non-blank alias is
			// still kept when the response is null.
			var response = AwsUtility.GetIdentity(AccessType, Credentials, out accountAlias);
			if (response != null)
			{
				AccountId = response.Account;
				AccountAlias = accountAlias;
			}
			else if (!string.IsNullOrWhiteSpace(accountAlias))
			{
				AccountAlias = accountAlias;
			}

			ApplyAccountNumberForContact();
		}

		private void ApplyAccountNumberForContact()
		{
			// The ID is AccountId when present, otherwise the trimmed AccessKeyId, otherwise
			// empty. The display name is AccountName, otherwise the trimmed alias, otherwise
			// empty.
			string accountId = string.IsNullOrWhiteSpace(AccountId) ? (AccessKeyId?.Trim() ?? string.Empty) : AccountId.Trim();
			string displayName = !string.IsNullOrWhiteSpace(AccountName)
					? AccountName
					: (!string.IsNullOrWhiteSpace(AccountAlias) ? AccountAlias.Trim() : string.Empty);

			// Example: name "Prod" with ID "123" gives "Prod - 123". If the name equals the ID
			// exactly, only "123" is kept. With no ID at all, only the name is used.
			if (!string.IsNullOrWhiteSpace(displayName) && !string.IsNullOrWhiteSpace(accountId)
				&& !string.Equals(displayName, accountId, StringComparison.Ordinal))
			{
				AccountNumber = $"{displayName} - {accountId}";
			}
			else if (!string.IsNullOrWhiteSpace(accountId))
			{
				AccountNumber = accountId;
			}
			else
			{
				AccountNumber = displayName ?? string.Empty;
			}
		}
		/// <summary>
		/// Display label for AWS identity rows (<see cref="DataCollectionSummaryManager"/>): configured account name, then alias, then ID.
		/// </summary>
		protected string GetSummaryAccountLabel()
		{
			if (!string.IsNullOrWhiteSpace(AccountName)) return AccountName;
			if (!string.IsNullOrWhiteSpace(AccountAlias)) return AccountAlias;
			if (!string.IsNullOrWhiteSpace(AccountId)) return AccountId;
			// Returns AccessKeyId as the last resort, even when it is null or blank.
			return AccessKeyId;
		}
		private void InitializeBackupDataSummary(string collectionType)
		{
			SummaryManager = new DataCollectionSummaryManager(collectionType, CreateDataCollectionSummary);
		}

		public void SetRegionAccesses(string accessKey, List<AwsUtility.RegionAccess> regionAccesses)
		{
			// RegionAccesses is always stored, but rows for regions without access are added to
			// the summary only when CreateDataCollectionSummary is on.
			RegionAccesses = regionAccesses;
			if (CreateDataCollectionSummary)
			{
				SummaryManager.AddSummaryForRegionsWithNoAccess(AccountId, GetSummaryAccountLabel(), AccessType, accessKey, RegionAccesses);
			}
		}

		protected string GetCredentialAccessKey()
		{
			// An explicitly set AccessKeyId wins. Credentials.GetCredentials() is called only when
			// that value is empty and credentials exist, so with neither the result is whatever
			// AccessKeyId holds.
			string accessKey = AccessKeyId;

			if (Credentials == null)
			{
				Logger.LogDebug("GetCredentials is null");
			}

			if (string.IsNullOrEmpty(AccessKeyId) && Credentials != null)
			{
				accessKey = Credentials.GetCredentials().AccessKey;
			}

			return accessKey;
		}

		public Dictionary<string, BackupJob> CollectBackupData(AWSCredentials awsCredentials, bool newDataMappingEnabled = true)
		{
			// With the new mapping disabled, the V1 path handles everything, including the vault
			// map built below.
			if (!newDataMappingEnabled)
			{
				return CollectBackupDataV1(awsCredentials);
			}

			// The vault map is built once for the whole call, before any region is visited.
			_vaultsByArn = BuildVaultsByArn(awsCredentials);

			Logger.LogDebug("In CollectBackupData");
			var ignoreResourcesStrategy = new IgnoreResourcesStrategy(awsCredentials);
			// Regions whose collections set runAwsBackup. They are collected only after every
			// region has finished its first pass.
			List<RegionEndpoint> delayedAwsBackup = new List<RegionEndpoint>();
			IList<RegionEndpoint> endPoints = GetRegionsEndpoint();

			// Enabling region tagging for entire account
			AWSCaptureUtility.EnableRegionTagging(true);
			foreach (RegionEndpoint region in endPoints)
			{
				// One summary row is created per region with success status; the collections below
				// add per-resource statuses to it.
				RequestExtension.DataCollectionSummary summary = this.SummaryManager.AddSummary(AccountId, GetSummaryAccountLabel(), AccessType, GetCredentialAccessKey(), region, AwsConstants.successStatus);
				// Adding the region tag
				AWSCaptureUtility.SetRegionTag(region.SystemName);

				Logger.LogDomInfo("Region {0}", region.DisplayName);

				// These per-region resets stop flags and policy retentions from the previous
				// region leaking into this one.
				validRegion = true;
				runAwsBackup = false;
				_policyIdToRetention.Clear();

				CollectEBS(awsCredentials, region, summary, TagResourceOrigin.Client, false);
				if (validRegion)
				{
					try
					{
						// Uses the given credentials when present; otherwise the region-only
						// constructor relies on the SDK's default credential resolution.
						AmazonCloudTrailClient client = awsCredentials is not null ? new AmazonCloudTrailClient(awsCredentials, region) : new AmazonCloudTrailClient(region);
						var eventReq = new Amazon.CloudTrail.Model.LookupEventsRequest();
						// Pages of up to 50 events, filtered to CreateSnapshot calls between
						// StartTime and EndTime.
						eventReq.MaxResults = 50;
						eventReq.StartTime = StartTime;
						eventReq.EndTime = EndTime;
						var lookupAttributes = new List<Amazon.CloudTrail.Model.LookupAttribute>();
						lookupAttributes.Add(new Amazon.CloudTrail.Model.LookupAttribute { AttributeKey = new Amazon.CloudTrail.LookupAttributeKey("EventName"), AttributeValue = "CreateSnapshot" });
						eventReq.LookupAttributes = lookupAttributes;
						var eventRes = AWSCaptureUtility.GetWithCaptureJson(
							() => client.LookupEvents(eventReq),
							tag: "CloudTrail.LookupEvents.CreateSnapshot",
							caller: nameof(CollectBackupData));
						// Pages through CloudTrail CreateSnapshot events until NextToken is empty.
						// In playback, a later page past the end of the recording reads as an
						// empty response.
						while (true)
						{
							foreach (var cTEvent in eventRes.Events)
							{
								// Each event's CloudTrailEvent JSON string is parsed into a
								// dynamic object and passed on with the region and the raw event.
								dynamic eventDetails = _serializer.DeserializeObject(cTEvent.CloudTrailEvent);
								CollectEbsCloudTrailBackupJob(eventDetails, region, cTEvent);
							}
							if (String.IsNullOrEmpty(eventRes.NextToken))
							{
								break;
							}
							eventReq.NextToken = eventRes.NextToken;
							eventRes = AWSCaptureUtility.GetWithCaptureJson(() => client.LookupEvents(eventReq), tag: "CloudTrail.LookupEvents.CreateSnapshot", swallowNoMoreRecords: true, defaultValueFactory: () => new Amazon.CloudTrail.Model.LookupEventsResponse(), caller: nameof(CollectBackupData));
						}
						// Success is recorded only after every page has been read. An exception
						// from a lookup or from any event handler records a failure for the
						// canonical type, and policy collection still runs afterwards.
						this.SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.canonicalType);
					}
					catch (Exception ex)
					{
						string errortext = $"CloudTrail: {ex.Message}";
						Logger.LogWarn(errortext);
						this.SummaryManager.AddFailureResourceStatus(summary, AwsConstants.canonicalType, errortext);
					}

					CollectEbsPolicy(awsCredentials, region, summary);

					// This goes over every job collected so far, earlier regions included. A job
					// whose PolicyName has a retention here expires that many days after its
					// start; a start on day D with 7 days of retention expires on day D+7.
					foreach (BackupJob job in _backupJobs.Values)
					{
						if (_policyIdToRetention.ContainsKey(job.PolicyName))
						{
							DateTime date = SelrifenUtils.FromSelrifenDate(job.StartDate.Value);
							job.ExpirationDate = SelrifenUtils.ToSelrifenDate(date.AddDays(_policyIdToRetention[job.PolicyName]));
						}
					}
				}
				// With quick evaluation on, a region that EBS collection marked invalid skips all
				// the remaining services. With quick evaluation off, they run anyway.
				if (validRegion || !QuickEvaluationEnabled)
				{
					CollectRDS(awsCredentials, region, summary, TagResourceOrigin.Client, false);
					CollectDynamoDB(awsCredentials, region, summary, false);
					CollectRedshift(awsCredentials, region, summary, TagResourceOrigin.Client, false);
					CollectFSx(awsCredentials, region, summary, TagResourceOrigin.Client, false);
					if (runAwsBackup)
					{
						delayedAwsBackup.Add(region);
					}
				}
			}

			// Clearing the Region tag
			AWSCaptureUtility.ClearRegionTag();

			foreach (RegionEndpoint region in delayedAwsBackup)
			{
				Logger.LogDomInfo("Region {0}", region.DisplayName);

				// Adding the region tag
				AWSCaptureUtility.SetRegionTag(region.SystemName);
				// The second pass reuses the summary row created in the first pass and skips any
				// region whose row cannot be found.
				RequestExtension.DataCollectionSummary summary = this.SummaryManager.GetSummaryByRegion(region);
				if (summary != null)
				{
					CollectAwsBackup(awsCredentials, region, summary, TagResourceOrigin.Client, false);
				}
			}
			// Clearing the Region tag
			AWSCaptureUtility.ClearRegionTag();
			// Backup type extensions are filled in before Clear() runs, and _backupJobs is
			// returned after both calls.
			PopulateBackupTypeExtensions();
			Clear();

			return _backupJobs;
		}

		public DateTime GetLatestCompletionDate()
		{
			return _latestCompletionDate;
		}

		public List<ClientTag> GetAllCMDBClientTags()
		{
			// Each stored tag entry is projected into a new ClientTag with the same client name,
			// key, value and resource type.
			return _tags.Values.ToList().Select(x => new ClientTag()
			{
				ClientName = x.ClientName,
				TagKey = x.TagKey,
				TagValue = x.TagValue,
				ResourceType = x.ResourceType
			}).ToList();
		}

		public List<CmdbClient> GetAllClients()
		{
			// Records are keyed by client name, so two _clients entries with the same ClientName
			// make ToDictionary throw ArgumentException.
			Dictionary<string, CmdbClient> clients = _clients.Values.ToList().Select(x => new CmdbClient()
			{
				CmdbClientRecordId = x.ClientName + "_" + x.Contact,
				ClientNickName = x.ClientName,
				CmdbBackupClientName = x.ClientName,
				Custom1 = x.ClientDescription,
				Contact = x.Contact,
				BackupRequired = (long)ApiYesNo.Yes,
				CmdbAccount = AccountId
			}).ToDictionary(x => x.CmdbBackupClientName);

			// ami backup jobs are collected at VM level
			foreach (BackupJob job in _backupJobs.Values)
			{
				// Job-derived clients are added only when the name is new and does not start with
				// AmiStart, compared case-insensitively with the current culture. Their record ID
				// and contact use AccountNumber.
				if (!clients.ContainsKey(job.ClientName) && !job.ClientName.StartsWith(AwsConstants.AmiStart, true, null))
				{
					CmdbClient newClient = new CmdbClient();
					newClient.CmdbClientRecordId = job.ClientName + "_" + AccountNumber;
					newClient.ClientNickName = job.ClientName;
					newClient.CmdbBackupClientName = job.ClientName;
					newClient.Custom1 = job.Description;
					newClient.Contact = AccountNumber;
					newClient.BackupRequired = (long)ApiYesNo.Yes;
					newClient.CmdbAccount = AccountId;
					clients.Add(job.ClientName, newClient);
				}
			}
			return clients.Values.ToList();
		}

		public List<Client> GetProtectedClients()
		{
			// Only clients marked IsProtected are included, each copied into a new Client;
			// unprotected ones can come back only through the job fallback below.
			Dictionary<string, Client> clients = _clients.Values.ToList().Where(x => x.IsProtected).Select(x => new Client()
			{
				ClientName = x.ClientName,
				ClientDescription = x.ClientDescription,
				Contact = x.Contact,
				CanonicalClientType = x.CanonicalClientType,
				ProprietaryClientType = x.ProprietaryClientType
			}).ToDictionary(x => x.ClientName);

			// ami backup jobs are collected at VM level
			foreach (BackupJob job in _backupJobs.Values)
			{
				if (!clients.ContainsKey(job.ClientName) && !job.ClientName.StartsWith(AwsConstants.AmiStart, true, null))
				{
					Client newClient = new Client();
					newClient.ClientName = job.ClientName;
					newClient.ClientDescription = job.Description;
					newClient.Contact = AccountNumber;
					clients.Add(job.ClientName, newClient);
				}
			}
			return clients.Values.ToList();
		}

		public List<Client> GetInProgressJobClients()
		{
			// Works like GetProtectedClients, except the fallback clients come from in-progress
			// jobs instead of completed ones.
			Dictionary<string, Client> clients = _clients.Values.ToList().Where(x => x.IsProtected).Select(x => new Client()
			{
				ClientName = x.ClientName,
				ClientDescription = x.ClientDescription,
				Contact = x.Contact,
				CanonicalClientType = x.CanonicalClientType,
				ProprietaryClientType = x.ProprietaryClientType
			}).ToDictionary(x => x.ClientName);

			// ami backup jobs are collected at VM level
			foreach (InProgressBackupJob job in _inProgressBackupJobs.Values)
			{
				if (!clients.ContainsKey(job.ClientName) && !job.ClientName.StartsWith(AwsConstants.AmiStart, true, null))
				{
					Client newClient = new Client();
					newClient.ClientName = job.ClientName;
					newClient.ClientDescription = job.Description;
					newClient.Contact = AccountNumber;
					clients.Add(job.ClientName, newClient);
				}
			}
			return clients.Values.ToList();
		}

		public List<VMachine> GetVMachines()
		{
			// Returns a new list of the collected virtual machines in dictionary enumeration
			// order.
			return _vmachines.Values.ToList();
		}
	}
}
