/*
 * Gathers backup occupancy inventory from an AWS account, region by region, into caller-owned
 * dictionaries of snapshots, volumes and image records, plus a bucket list. A fluent chain of
 * setters configures the collector. Initialize then resolves the account identity, picks the
 * region endpoints and creates the SummaryManager. CollectOccupancyData must run after that, since
 * it walks the stored endpoints and adds one summary per region, unless the older V1 path is
 * chosen. Within a region, CollectEBS runs first, and its outcome, held in validRegion and
 * runAwsBackup, decides which other services are queried. Instance-level lookup dictionaries carry
 * data between the EBS steps and, where they are not cleared, across regions.
 */
using System;
using Amazon;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using Amazon.Runtime;
// AWS Namespaces
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.DLM;
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.Redshift;
using Amazon.Redshift.Model;
using Amazon.ElasticFileSystem;
using Amazon.ElasticFileSystem.Model;
using Amazon.FSx;
using Amazon.FSx.Model;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.CloudWatch;
using Amazon.S3;
using Amazon.Backup;
using Amazon.Backup.Model;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using System.Web;
using Amazon.CostExplorer;
using AwsNative.Utils;

namespace AwsNative
{
	public partial class OccupancyDataCollector
	{
		private JavaScriptSerializer _serializer;

		/// <summary>
		/// Defaults to UserAccess, which selects the full enumerable region list when credentials
		/// are present.
		/// </summary>
		private ACCESS_TYPE AccessType { get; set; } = ACCESS_TYPE.UserAccess;

		private AWSCredentials Credentials { get; set; }

		public string AccessKeyId { get; protected set; }

		public string AccountNumber { get; private set; }

		public string AccountId { get; protected set; }

		public string AccountAlias { get; protected set; }

		public string AccountName { get; protected set; }

		/// <summary>
		/// Read only when CollectInAllRegions is false; AwsUtility turns these names into
		/// endpoints.
		/// </summary>
		protected System.Collections.Generic.IList<string> RegionsToCollect { get; set; }

		/// <summary>
		/// Defaults to true, so RegionsToCollect is ignored unless SetCollectInAllRegions(false) is
		/// called.
		/// </summary>
		protected bool CollectInAllRegions { get; set; } = true;

		protected bool CollectBuckets { get; set; } = true;

		public bool CreateDataCollectionSummary { get; protected set; }

		/// <summary>
		/// When true, a region whose EBS collection failed skips the RDS, DynamoDB, Redshift, FSx
		/// and AWS Backup steps.
		/// </summary>
		private bool QuickEvaluationEnabled;

		protected Selrifen.Capture.Capture CaptureMode { get; set; }

		public DataCollectionSummaryManager SummaryManager { get; set; }

		private string ServerName;

		/// <summary>
		/// Filled by Initialize and null until then, so CollectOccupancyData depends on Initialize
		/// having run.
		/// </summary>
		private System.Collections.Generic.IList<RegionEndpoint> regionsEndpoint;

		public List<AwsUtility.RegionAccess> RegionAccesses { get; private set; }

		/// <summary>
		/// Reset to true at the start of each region and set to false by CollectEBS when it throws.
		/// </summary>
		private bool validRegion = true;

		/// <summary>
		/// Reset per region; CollectEBS sets it once any instance or volume is seen, and only then
		/// is CollectAwsBackup called.
		/// </summary>
		private bool runAwsBackup;

		/// <summary>
		/// Maps a volume id to its first attachment's instance id, or to an empty string when
		/// unattached. It is not cleared in CollectEBS, so entries from earlier regions remain.
		/// </summary>
		private Dictionary<string, string> _volIdToAttachment = new Dictionary<string, string>();

		/// <summary>
		/// Keys are policy ids parsed from snapshot descriptions, seeded with 0 and later replaced
		/// by the lifecycle policy's retain count; cleared at the start of every CollectEBS.
		/// </summary>
		private Dictionary<string, int> _policyIdToRetention = new Dictionary<string, int>();

		/// <summary>
		/// Groups EBS snapshots under client names parsed from descriptions; nothing here clears
		/// it, so entries accumulate across regions.
		/// </summary>
		private Dictionary<string, List<MediaSnapshotInventory>> awsEc2Snapshots = new Dictionary<string, List<MediaSnapshotInventory>>();

		private Dictionary<string, DBCluster> idToRdsCluster = new Dictionary<string, DBCluster>();

		private Dictionary<string, DBInstance> idToInstance = new Dictionary<string, DBInstance>();

		private Dictionary<string, string> userNames = new Dictionary<string, string>();

		private Dictionary<string, Cluster> idToCluster = new Dictionary<string, Cluster>();

		private Dictionary<string, string> fsIdToName = new Dictionary<string, string>();

		private Dictionary<string, Amazon.FSx.Model.FileSystem> idToFs = new Dictionary<string, Amazon.FSx.Model.FileSystem>();

		private Dictionary<string, Amazon.ElasticFileSystem.Model.FileSystemDescription> idToEFS = new Dictionary<string, Amazon.ElasticFileSystem.Model.FileSystemDescription>();

		public OccupancyDataCollector()
		{
			_serializer = new JavaScriptSerializer();
			// Raises the JSON length cap to the maximum so large payloads are not rejected by the
			// serializer's default limit.
			_serializer.MaxJsonLength = int.MaxValue;
		}

		/// <summary>
		/// Each Set method stores one option and returns this, so calls chain before Initialize;
		/// the name given here becomes MediaServerName on every record built.
		/// </summary>
		public OccupancyDataCollector SetServerName(string serverName)
		{
			ServerName = serverName;
			return this;
		}

		public OccupancyDataCollector SetCredentials(AWSCredentials credentials)
		{
			Credentials = credentials;
			return this;
		}

		public OccupancyDataCollector SetAccessType(ACCESS_TYPE accessType)
		{
			AccessType = accessType;
			return this;
		}

		public OccupancyDataCollector SetQuickEvaluationEnabled(bool quickEvaluationEnabled)
		{
			QuickEvaluationEnabled = quickEvaluationEnabled;
			return this;
		}

		public OccupancyDataCollector SetCollectInAllRegions(bool collectInAllRegions)
		{
			CollectInAllRegions = collectInAllRegions;
			return this;
		}

		public OccupancyDataCollector SetRegionsToCollect(System.Collections.Generic.IList<string> regionsToCollect)
		{
			RegionsToCollect = regionsToCollect;
			return this;
		}

		public OccupancyDataCollector SetCollectBuckets(bool collectBuckets)
		{
			CollectBuckets = collectBuckets;
			return this;
		}

		/// <summary>
		/// Must be set before Initialize, which reads it once when building the SummaryManager.
		/// </summary>
		public OccupancyDataCollector SetCreateDataCollectionSummary(bool createDataCollectionSummary)
		{
			CreateDataCollectionSummary = createDataCollectionSummary;
			return this;
		}

		internal OccupancyDataCollector SetAccessKeyId(string accessKeyId)
		{
			AccessKeyId = accessKeyId;
			return this;
		}

		internal OccupancyDataCollector SetAccountName(string accountName)
		{
			// Blank or whitespace names are stored as null, so labels fall through to the alias.
			AccountName = string.IsNullOrWhiteSpace(accountName) ? null : accountName.Trim();
			return this;
		}

		public OccupancyDataCollector SetCaptureMode(Selrifen.Capture.Capture captureMode)
		{
			CaptureMode = captureMode;
			return this;
		}

		/// <summary>
		/// Order matters: identity first so later summaries carry it, then endpoints, then the
		/// SummaryManager. In Playback mode the identity lookup is skipped, leaving AccountId,
		/// AccountAlias and AccountNumber unset.
		/// </summary>
		public OccupancyDataCollector Initialize()
		{
			if (CaptureMode != Selrifen.Capture.Capture.Playback)
			{
				SetAccountNumber();
			}
			InitializeRegionEndpoints();
			InitializeBackupDataSummary();
			return this;
		}

		private void InitializeRegionEndpoints()
		{
			// An explicit region list wins; with all regions requested but no credentials, the
			// full enumerable list is used.
			if (!CollectInAllRegions)
			{
				SetEndpointsWithRegionsToCollect();
				return;
			}

			if (Credentials != null)
			{
				SetRegionsEndpointByAccessType();
				return;
			}

			SetEndpointsWithAllEnumerableRegions();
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
			// User and delegated admin access, and any unlisted type, use the full enumerable
			// list; the role-based types ask the account which regions it has.
			switch (AccessType)
			{
				case ACCESS_TYPE.UserAccess:
				case ACCESS_TYPE.DelegatedAdminAccess:
				default:
					SetEndpointsWithAllEnumerableRegions();
					break;
				case ACCESS_TYPE.RoleAccess:
				case ACCESS_TYPE.DelegatedAdminAccessRoleBased:
					SetEndpointsWithDescribeRegion();
					break;
			}
		}

		private void SetEndpointsWithDescribeRegion()
		{
			if (Credentials == null)
			{
				throw new CollectBackupException("AWS Credentials were not provided");
			}

			regionsEndpoint = AwsUtility.GetDescribeRegionEndpoints(Credentials, out bool requestNotAuthorized);
			// If DescribeRegions was refused, the collector falls back to every enumerable region.
			if (requestNotAuthorized)
			{
				SetEndpointsWithAllEnumerableRegions();
			}
		}

		public System.Collections.Generic.IList<RegionEndpoint> GetRegionsEndpoint()
		{
			return regionsEndpoint;
		}

		private void SetAccountNumber()
		{
			if (CaptureMode != Selrifen.Capture.Capture.Playback)
			{
				string accountAlias = null;
				// GetIdentity may return null yet still supply an alias through the out parameter;
				// the else branch keeps that alias.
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
				// Runs whether or not the identity call succeeded, so AccountNumber can fall back
				// to the access key id.
				ApplyAccountNumberForContact();
			}
		}

		private void ApplyAccountNumberForContact()
		{
			// The id part prefers the account id and falls back to the access key id, trimmed.
			string accountIdDigits = string.IsNullOrWhiteSpace(AccountId)
				? (AccessKeyId?.Trim() ?? string.Empty)
				: AccountId.Trim();

			// The name part prefers AccountName, then the trimmed alias.
			string explicitName = !string.IsNullOrWhiteSpace(AccountName)
				? AccountName
				: (!string.IsNullOrWhiteSpace(AccountAlias) ? AccountAlias.Trim() : string.Empty);

			// Example: name Prod and id 123456789012 give "Prod - 123456789012". A name equal to
			// the id, or a missing name, gives just the id. With no id at all, the name alone is
			// used, possibly empty.
			if (!string.IsNullOrWhiteSpace(explicitName) && !string.IsNullOrWhiteSpace(accountIdDigits) &&
				!string.Equals(explicitName, accountIdDigits, StringComparison.Ordinal))
			{
				AccountNumber = explicitName + " - " + accountIdDigits;
			}
			else if (!string.IsNullOrWhiteSpace(accountIdDigits))
			{
				AccountNumber = accountIdDigits;
			}
			else
			{
				AccountNumber = explicitName ?? string.Empty;
			}
		}

		/// <summary>
		/// Unlike AccountNumber, this is a single value chosen in priority order: name, alias,
		/// account id, then access key id, which may be null.
		/// </summary>
		private string GetSummaryAccountLabel()
		{
			if (!string.IsNullOrWhiteSpace(AccountName))
			{
				return AccountName;
			}

			if (!string.IsNullOrWhiteSpace(AccountAlias))
			{
				return AccountAlias;
			}

			if (!string.IsNullOrWhiteSpace(AccountId))
			{
				return AccountId;
			}

			return AccessKeyId;
		}

		private void InitializeBackupDataSummary()
		{
			SummaryManager = new DataCollectionSummaryManager(AwsConstants.mediaInventory, CreateDataCollectionSummary);
		}

		/// <summary>
		/// Uses the SummaryManager, so call after Initialize; regions without access are summarised
		/// only when CreateDataCollectionSummary is on.
		/// </summary>
		public void SetRegionAccesses(string accessKey, List<AwsUtility.RegionAccess> regionAccesses)
		{
			RegionAccesses = regionAccesses;
			if (CreateDataCollectionSummary)
			{
				SummaryManager.AddSummaryForRegionsWithNoAccess(AccountId, GetSummaryAccountLabel(), AccessType, accessKey, RegionAccesses);
			}
		}

		/// <summary>
		/// Prefers the configured AccessKeyId; only when it is null or empty are the credentials
		/// resolved to read their access key.
		/// </summary>
		protected string GetCredentialAccessKey()
		{
			string accessKey = AccessKeyId;
			if (Credentials == null)
				Logger.LogDebug("GetCredentials is null");
			if (string.IsNullOrEmpty(AccessKeyId) && (Credentials != null))
				accessKey = Credentials.GetCredentials().AccessKey;
			return accessKey;
		}

		public void CollectOccupancyData(AWSCredentials awsCredentials, string accountNumber, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaVolumeInventoryRecord> volumes, ref Dictionary<string, MediaImageInventoryRecord> imageRecords, ref List<MediaBucketInventory> awsS3Buckets, bool newDataMappingEnabled = true)
		{
			// With the new mapping off, the whole run goes through CollectOccupancyDataV1 and none
			// of the steps below execute.
			if (!newDataMappingEnabled)
			{
				CollectOccupancyDataV1(awsCredentials, accountNumber, ref mediaSnapshots, ref volumes, ref imageRecords, ref awsS3Buckets);
				return;
			}

			foreach (RegionEndpoint region in GetRegionsEndpoint())
			{
				Logger.LogDomInfo("Region {0}", region.DisplayName);
				RequestExtension.DataCollectionSummary summary = SummaryManager.AddSummary(
					AccountId,
					GetSummaryAccountLabel(),
					AccessType,
					GetCredentialAccessKey(),
					region,
					AwsConstants.successStatus);

				// Both flags are reset per region so one region's outcome does not carry into the
				// next.
				validRegion = true;
				runAwsBackup = false;
				CollectEBS(awsCredentials, region, ref mediaSnapshots, ref volumes, ref imageRecords, summary);
				// EBS runs first because the other steps are skipped when it failed under quick
				// evaluation; without quick evaluation every service is tried anyway.
				if (validRegion || !QuickEvaluationEnabled)
				{
					CollectRDS(awsCredentials, region, ref mediaSnapshots, ref imageRecords, summary);
					CollectDynamoDB(awsCredentials, region, ref mediaSnapshots, summary);
					CollectRedshift(awsCredentials, region, ref mediaSnapshots, ref imageRecords, summary);
					CollectFSx(awsCredentials, region, ref mediaSnapshots, ref imageRecords, summary);
					if (runAwsBackup)
					{
						Logger.LogDomInfo("Region {0} - AwsBackup", region.DisplayName);
						CollectAwsBackup(awsCredentials, region, ref mediaSnapshots, ref imageRecords, summary);
					}
				}
			}

			// The instance records built by CollectEBS served only as an id-to-name lookup. They
			// are discarded and rebuilt as one record per client and region from the snapshots of
			// all regions.
			imageRecords.Clear();
			foreach (MediaSnapshotInventory snapshot in mediaSnapshots.Values)
			{
				// The key is the plain concatenation of client name and region display name.
				// Example: two snapshots for client web in one region, of 8 GiB and 16 GiB, give
				// one record with ByteCount 24 GiB and FileCount 2.
				string regionClientName = snapshot.ClientName + snapshot.Region;
				if (!imageRecords.ContainsKey(regionClientName))
				{
					imageRecords[regionClientName] = new MediaImageInventoryRecord()
					{
						ClientName = snapshot.ClientName,
						InventoryID = 1,
						MediaGroupName = snapshot.Region,
						MediaServerName = ServerName,
						ByteCount = snapshot.ByteCount,
						FileCount = 1
					};
				}
				else
				{
					imageRecords[regionClientName].ByteCount += snapshot.ByteCount;
					imageRecords[regionClientName].FileCount = imageRecords[regionClientName].FileCount + 1;
				}
			}
			// Precompression and dedup counts are set equal to the raw count, so no reduction is
			// reported.
			foreach (MediaImageInventoryRecord image in imageRecords.Values)
			{
				image.ByteCountPrecompression = image.ByteCount;
				image.ByteCountDedup = image.ByteCount;
			}
			// The caller's list is cleared and the ref parameter then points at the new list; with
			// buckets off, the list is left as passed.
			if (CollectBuckets)
			{
				awsS3Buckets.Clear();
				awsS3Buckets = CollectS3Buckets(awsCredentials, accountNumber);
			}
		}

		//Collects the Volumes Snapshots and EBS Polices
		private void CollectEBS(AWSCredentials awsCredentials, RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaVolumeInventoryRecord> volumes, ref Dictionary<string, MediaImageInventoryRecord> imageRecords, RequestExtension.DataCollectionSummary summary)
		{
			Logger.LogDomInfo("CollectEBS...");
			// Retention entries are per region, so the previous region's policy ids are dropped
			// before new snapshots are parsed.
			_policyIdToRetention.Clear();
			try
			{
				// Without explicit credentials, the client is built for the region alone and uses
				// the SDK's default credential lookup.
				var client = awsCredentials != null ? new AmazonEC2Client(awsCredentials, aregion) : new AmazonEC2Client(aregion);

				//INSTANCES
				var instanceReq = new DescribeInstancesRequest();
				// Each listing below pages the same way: one first call, then repeated calls with
				// NextToken until a response has none.
				var instanceResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() =>
					client.DescribeInstances(instanceReq), null, false, null);
				do
				{
					foreach (Reservation r in instanceResp.Reservations)
					{
						foreach (Instance ec2 in r.Instances)
						{
							// Defaults to the instance id; a Name tag with a non-empty value,
							// matched case-insensitively, replaces it, and the last such tag wins.
							string instanceName = ec2.InstanceId;
							foreach (Amazon.EC2.Model.Tag t in ec2.Tags)
							{
								if (string.Compare(t.Key, "Name", true) == 0 && !string.IsNullOrEmpty(t.Value))
									instanceName = t.Value;
							}
							// Keyed by instance id so snapshot parsing can turn an instance id
							// into its display name.
							imageRecords[ec2.InstanceId] = new MediaImageInventoryRecord()
							{
								ClientName = instanceName,
								InventoryID = 1,
								MediaGroupName = aregion.DisplayName,
								MediaServerName = ServerName
							};
							runAwsBackup = true;
						}
					}

					if (!string.IsNullOrEmpty(instanceResp.NextToken))
					{
						instanceReq.NextToken = instanceResp.NextToken;
						instanceResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() =>
							client.DescribeInstances(instanceReq), null, true, () => new DescribeInstancesResponse());
					}
					else
						break;
				}
				while (true);

				//VOLUMES
				var volumeReq = new Amazon.EC2.Model.DescribeVolumesRequest();
				var volResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() =>
					client.DescribeVolumes(volumeReq), null, false, null);
				do
				{
					foreach (Amazon.EC2.Model.Volume vol in volResp.Volumes)
					{
						// Only the first attachment's instance is kept; unattached volumes store
						// an empty string, which the snapshot step treats as no attachment.
						_volIdToAttachment[vol.VolumeId] = vol.Attachments?.Count > 0 ? vol.Attachments?.ElementAt(0)?.InstanceId : "";
						// Size is in GiB and converted to bytes. Example: 8 becomes 8 x 1024^3 =
						// 8,589,934,592, used for capacity and both byte counts.
						long size = vol.Size.GetValueOrDefault() * 1024L * 1024L * 1024L;
						string volName = vol.VolumeId;
						foreach (Amazon.EC2.Model.Tag t in vol.Tags)
						{
							// Unlike the instance loop, this match is case-sensitive and takes the
							// tag value even when it is empty.
							if (string.Compare(t.Key, "Name") == 0)
								volName = t.Value;
						}
						volumes[vol.VolumeId] = new MediaVolumeInventoryRecord()
						{
							Capacity = size,
							ByteCount = size,
							ByteCountPrecompression = size,
							CreationDate = SelrifenUtils.ToSelrifenDate(vol.CreateTime.ToUniversalTime()),
							InventoryID = 1,
							MediaServerName = ServerName,
							Status = 4, //Always active
							VolumeName = volName
						};
						runAwsBackup = true;
					}

					if (!string.IsNullOrEmpty(volResp.NextToken))
					{
						volumeReq.NextToken = volResp.NextToken;
						volResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeVolumes(volumeReq), null, true, () => new Amazon.EC2.Model.DescribeVolumesResponse());
					}
					else
						break;
				}
				while (true);

				//SNAPSHOTS
				var days = new List<string>();
				// Builds 30 wildcard start-time filters, one per UTC day from 30 days ago through
				// yesterday; i runs from 0 to 29, so snapshots started today are not matched.
				var daysNum = 30;
				var theDay = DateTime.UtcNow.AddDays(-daysNum);
				for (int i = 0; i < daysNum; i++)
				{
					string day = theDay.AddDays(i).ToString("yyyy-MM-ddT");
					days.Add(day + '*');
				}

				var snapshotReq = new Amazon.EC2.Model.DescribeSnapshotsRequest()
				{
					Filters = new List<Amazon.EC2.Model.Filter>()
					{
						new Amazon.EC2.Model.Filter(){
							Name = "start-time",
							Values = days
						}
					}
				};
				// Limits the listing to snapshots owned by the calling account.
				snapshotReq.OwnerIds.Add("self");
				//first API call
				var snapResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeSnapshots(snapshotReq), null, false, null);
				do
				{
					foreach (Amazon.EC2.Model.Snapshot snap in snapResp.Snapshots)
					{
						// Starts with the volume id as client, target and volume name, and
						// converts VolumeSize from GiB to bytes; the parsed values below overwrite
						// the names before storing.
						MediaSnapshotInventory snapshot = new MediaSnapshotInventory()
						{
							SnapshotID = snap.SnapshotId,
							ClientName = snap.VolumeId,
							TargetName = snap.VolumeId,
							VolumeName = snap.VolumeId,
							Region = aregion.DisplayName,
							CanonicalType = AwsConstants.canonicalType,
							StartDate = SelrifenUtils.ToSelrifenDate(snap.StartTime.ToUniversalTime()),
							ByteCount = snap.VolumeSize * 1024L * 1024L * 1024L
						};
						string client1 = snap.VolumeId;
						string target = snap.VolumeId;
						string volumeName = snap.VolumeId;
						string policyName = "Manual";
						string scheduleName = "Manual";
						string regionFrom = null;
						string snapshotIdFrom = null;

						// A null description becomes empty so the pattern matches and the Contains
						// check below still work.
						string description = string.IsNullOrEmpty(snap.Description) ? string.Empty : snap.Description;
						//Selrifen snapshots take the form of:
						//Created by CreateSnapshots for backup policy <instance, target> - destination: <client, target>
						Match match = AwsConstants.backupClientTarget.Match(description);
						// First form: instance and target come from the description, the instance
						// id is mapped to its Name if known, and the snapshot is grouped under the
						// client group.
						if (match != null && match.Success)
						{
							client1 = match.Groups["instance"].Value.Trim();
							if (imageRecords.ContainsKey(client1))
								client1 = imageRecords[client1].ClientName;
							target = match.Groups["target"].Value.Trim();
							volumeName = target;
							string client2 = match.Groups["client"].Value.Trim();
							if (!awsEc2Snapshots.ContainsKey(client2))
								awsEc2Snapshots[client2] = new List<MediaSnapshotInventory>();
							awsEc2Snapshots[client2].Add(snapshot);
						}
						else
						{
							//Selrifen snapshots take the form of:
							//Created by CreateLaunchTemplateSnapshot for launch template <policyId>/<destination> from <target>
							match = AwsConstants.backupClientTarget1.Match(description);
							// Second form: the snapshot is grouped under both the client and
							// destination names, and the target doubles as the source snapshot id
							// unless the copy pattern below replaces it.
							if (match != null && match.Success)
							{
								string client2 = match.Groups["destination"].Value.Trim();
								client1 = match.Groups["client"].Value.Trim();
								target = match.Groups["target"].Value.Trim();
								snapshotIdFrom = target;
								if (!awsEc2Snapshots.ContainsKey(client1))
									awsEc2Snapshots[client1] = new List<MediaSnapshotInventory>();
								awsEc2Snapshots[client1].Add(snapshot);

								if (!awsEc2Snapshots.ContainsKey(client2))
									awsEc2Snapshots[client2] = new List<MediaSnapshotInventory>();
								awsEc2Snapshots[client2].Add(snapshot);

								//see if we have a tahoe backup created
								bool foundTahoe = false;
								foreach (Amazon.EC2.Model.Tag t in snap.Tags)
								{
									// An AWS Backup source-resource tag gives the owning resource;
									// the part before the first colon becomes the client and is
									// mapped to its instance name. Without that tag, the client
									// becomes the orphan-volume name.
									if (string.Compare(t.Key, "aws:backup:source-resource", true) == 0 && !string.IsNullOrWhiteSpace(t.Value))
									{
										foundTahoe = true;
										client1 = t.Value.Split(':')[0];
										if (imageRecords.ContainsKey(client1))
											client1 = imageRecords[client1].ClientName;
										target = client1;
										break;
									}
								}
								if (!foundTahoe)
									client1 = AwsConstants.OrphanVolume;
							}
							else
							{
								//If we have nothing, we look for fallbacks.
								client1 = AwsConstants.OrphanVolume;
								target = snap.VolumeId;
								//We may have it in the Tahoe format for instances where we couldn't find the image-record backup for the instance-id
								match = AwsConstants.instance.Match(description);
								if (match != null && match.Success)
								{
									client1 = match.Groups["instance"].Value.Trim();
									if (imageRecords.ContainsKey(client1))
										client1 = imageRecords[client1].ClientName;
								}
								match = AwsConstants.volume.Match(description);
								if (match != null && match.Success)
									target = "vol-" + match.Groups["volume"].Value.Trim();

								match = AwsConstants.backupPolicySchedule.Match(description);
								if (match != null && match.Success)
								{
									policyName = match.Groups["policy"].Value.Trim();
									scheduleName = match.Groups["schedule"].Value.Trim();
									// Seeds the policy with retention 0; if its lifecycle lookup
									// later fails, it stays 0 and the expiration equals the start
									// date.
									_policyIdToRetention[policyName] = 0;
								}
							}
						}

						// Checked for every form: a copy description sets the source snapshot id
						// and turns the source region's system name into its display name.
						match = copyFrom.Match(description);
						if (match != null && match.Success)
						{
							snapshotIdFrom = match.Groups["ss"].Value.Trim();
							regionFrom = match.Groups["rg"].Value.Trim();
							if (!string.IsNullOrEmpty(regionFrom))
								regionFrom = RegionEndpoint.GetBySystemName(regionFrom).DisplayName;
						}

						//3.4.6 start
						long? expirationDate = SelrifenUtils.ToSelrifenDate(DateTime.MaxValue);
						//default to Vault in EBS, could be AwsBackup or AwsBackupVaultV2
						string protType = AwsConstants.ebsName;
						//if backup was done by AwsBackup service, StartDate is no longer set to be the expiration date, rather be the creation date.
						if (description.Contains("AWS Backup service"))
						{
							// Snapshots made by AWS Backup get no expiration and Automated as both
							// policy and schedule name.
							expirationDate = null;
							policyName = "Automated";
							scheduleName = "Automated";
							protType = protType + " (AWS Backup)";
						}
						//3.4.6 end

						//update volume names for slavages so far
						if (_volIdToAttachment.ContainsKey(snap.VolumeId) && !string.IsNullOrEmpty(_volIdToAttachment[snap.VolumeId]))
						{
							// A recorded attachment overrides whatever client was parsed, and is
							// then mapped from instance id to Name.
							client1 = _volIdToAttachment[snap.VolumeId];
							if (imageRecords.ContainsKey(client1))
								client1 = imageRecords[client1].ClientName;
						}
						// Any value that is a known volume id is replaced with that volume's name.
						if (volumes.ContainsKey(client1))
							client1 = volumes[client1].VolumeName;
						if (volumes.ContainsKey(volumeName))
							volumeName = volumes[volumeName].VolumeName;
						if (volumes.ContainsKey(target))
							target = volumes[target].VolumeName;

						snapshot.ClientName = client1;
						snapshot.TargetName = target;
						snapshot.VolumeName = volumeName;
						snapshot.RegionFrom = regionFrom;
						snapshot.SnapshotIDFrom = snapshotIdFrom;
						snapshot.PolicyName = policyName;
						snapshot.ScheduleName = scheduleName;
						snapshot.ProprietaryType = protType;
						snapshot.ExpirationDate = expirationDate;
						// Keyed by snapshot id, so a snapshot seen again replaces its earlier
						// entry.
						mediaSnapshots[snap.SnapshotId] = snapshot;

					}

					if (!string.IsNullOrEmpty(snapResp.NextToken))
					{
						snapshotReq.NextToken = snapResp.NextToken;
						snapResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeSnapshots(snapshotReq), null, true, () => new Amazon.EC2.Model.DescribeSnapshotsResponse());
					}
					else
						break;
				}
				while (true);

				var dlmClient = awsCredentials != null ? new AmazonDLMClient(awsCredentials, aregion) : new AmazonDLMClient(aregion);
				// Iterates over a copy of the keys because the loop body writes into the
				// dictionary.
				foreach (string policyId in _policyIdToRetention.Keys.ToList())
				{
					var eventReq = new Amazon.DLM.Model.GetLifecyclePolicyRequest();
					eventReq.PolicyId = policyId;

					try
					{
						var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => dlmClient.GetLifecyclePolicy(eventReq), null, false, null);
						// With several schedules, the last one's retain count is kept. Example:
						// counts 7 then 14 leave 14.
						foreach (var rule in response.Policy.PolicyDetails.Schedules)
						{
							_policyIdToRetention[eventReq.PolicyId] = rule.RetainRule.Count;
						}
						SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.ebsName);
					}
					catch (Exception ex)
					{
						// A failing policy lookup is logged and recorded but does not stop the
						// region; its retention stays at 0.
						var ssMessage = "CollectEbsPolicy: " + ex.Message;
						Logger.LogWarn(ssMessage);
						SummaryManager.AddFailureResourceStatus(summary, AwsConstants.ebsName, ssMessage);
					}
				}

				//update the expiration dates
				foreach (var snapshot in mediaSnapshots.Values)
				{
					// Runs over every snapshot collected so far, earlier regions included, but
					// updates only those whose policy name is a current key; the retain count is
					// added to the start date as days, so 14 gives an expiry 14 days after the
					// start.
					if (_policyIdToRetention.ContainsKey(snapshot.PolicyName))
					{
						var createDate = SelrifenUtils.FromSelrifenDate(snapshot.StartDate.Value);
						snapshot.ExpirationDate = SelrifenUtils.ToSelrifenDate(createDate.AddDays(_policyIdToRetention[snapshot.PolicyName]));
					}
				}

				SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.ebsName);
			}
			catch (Exception ex)
			{
				// Any failure in instances, volumes or snapshots ends EBS for this region and
				// marks it invalid, which skips the other services under quick evaluation.
				Selrifen.ManagedAPI.Logger.LogDomInfo(ex.Message);
				validRegion = false;
				SummaryManager.AddFailureResourceStatus(summary, AwsConstants.ebsName, ex.Message);
			}
		}
	}
}
