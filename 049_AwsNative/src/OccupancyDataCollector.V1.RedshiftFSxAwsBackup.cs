/*
 * Builds backup inventory for one AWS region from Redshift, FSx and AWS Backup. Clusters and file
 * systems become image records, and snapshots, backups and recovery points become snapshot
 * records, all written into the caller's dictionaries. Each collector first pages through the
 * resources and fills class-level lookups (idToCluster, idToFs, fsIdToName), which its second
 * paging loop then reads to derive expiration dates and display names. The AWS Backup collector
 * also reads idToInstance, idToEFS and awsEc2Snapshots. For EBS and EC2 points it edits records
 * already present instead of adding new ones. Each collector reports success or failure for its
 * resource type into the summary.
 */
using Amazon;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.FSx;
using Amazon.FSx.Model;
using Amazon.Redshift;
using Amazon.Redshift.Model;
using Amazon.Runtime;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AwsNative
{
	public partial class OccupancyDataCollector
	{
		/// <summary>
		/// The ss group gets the text after "Copied " and rg gets the text after " from " up to a
		/// "] "; both groups are greedy.
		/// </summary>
		public static Regex copyFrom = new Regex(@"\[Copied (?<ss>.*) from (?<rg>.*)] .*", RegexOptions.Compiled | RegexOptions.IgnoreCase);
		/// <summary>
		/// Unanchored: everything after the first "snapshot:" to the end of the line becomes the
		/// snapshot group.
		/// </summary>
		public static Regex snapshotReg = new Regex(@"snapshot:(?<snapshot>.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
		/// <summary>
		/// Used below to cut a recovery point ARN down to the part after "recovery-point:".
		/// </summary>
		public static Regex recoveryPoint = new Regex(@"recovery-point:(?<point>.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
		/// <summary>
		/// Fallback for recovery point ARNs that have no "recovery-point:" part.
		/// </summary>
		public static Regex awsbackup = new Regex(@"awsbackup:(?<point>.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		private void CollectRedshiftV1(AWSCredentials awsCredentials, RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaImageInventoryRecord> imageRecords, RequestExtension.DataCollectionSummary summary)
        {
			Logger.LogInfo("CollectRedshift...");

			try
			{
				// With null credentials the client is built from the region alone, so the SDK's
				// default credential resolution applies.
				var msClient = (awsCredentials != null) ? new AmazonRedshiftClient(awsCredentials, aregion) : new AmazonRedshiftClient(aregion);
				var cReq = new DescribeClustersRequest { };
				var cResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClustersResponse>(() => msClient.DescribeClusters(cReq), null, false, null);

				while (true)
				{
					foreach (Cluster cluster in cResp.Clusters)
					{
						// The snapshot loop below reads this map to find a cluster's automated
						// retention, so clusters must be fully paged before snapshots are read.
						idToCluster[cluster.ClusterIdentifier] = cluster;
						imageRecords[cluster.ClusterIdentifier] = new MediaImageInventoryRecord
						{
							ClientName = cluster.ClusterIdentifier,
							InventoryID = 1,
							MediaGroupName = aregion.DisplayName,
							MediaServerName = ServerName,
						};
					}

					// Paging ends when the service returns no marker; each later page is requested
					// with the previous marker.
					if (String.IsNullOrEmpty(cResp.Marker))
						break;
					cReq.Marker = cResp.Marker;
					cResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClustersResponse>(() => msClient.DescribeClusters(cReq), null, true, () => { return new DescribeClustersResponse { }; });
				}

				var ssReq = new DescribeClusterSnapshotsRequest { };
				var ssResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClusterSnapshotsResponse>(() => msClient.DescribeClusterSnapshots(ssReq), null, false, null);

				while (true)
				{
					foreach (Snapshot snapshot in ssResp.Snapshots)
					{
						// Default expiry is far in the future, kept for manual snapshots with zero
						// or negative retention and for automated snapshots whose cluster was not
						// listed.
						long? ed = SelrifenUtils.ToSelrifenDate(DateTime.MaxValue);
						string polname = "Manual";
						if (snapshot.SnapshotType == "manual")
						{
							// A manual snapshot created at 14:30 with retention 7 expires 7 days
							// later at 14:30, then is converted to UTC.
							if (snapshot.ManualSnapshotRetentionPeriod > 0)
							{
								var expDate = snapshot.SnapshotCreateTime;
								expDate = expDate.AddDays(snapshot.ManualSnapshotRetentionPeriod);
								ed = expDate.ToUniversalTime().ToSelrifenDate();
							}
						}
						else
						{
							polname = "Automated";
							if (idToCluster.ContainsKey(snapshot.ClusterIdentifier))
							{
								var expDate = snapshot.SnapshotCreateTime;
								// Automated expiry is counted from midnight of the creation day:
								// created at 14:30 with cluster retention 5 gives midnight 5 days
								// later.
								expDate = expDate.Date;
								expDate = expDate.AddDays(idToCluster[snapshot.ClusterIdentifier].AutomatedSnapshotRetentionPeriod);
								ed = expDate.ToUniversalTime().ToSelrifenDate();
							}
						}

						// An empty or null source region is kept as is; otherwise the system name
						// is replaced by its display name.
						string regFrom = snapshot.SourceRegion;
						if (!String.IsNullOrEmpty(snapshot.SourceRegion))
						{
							regFrom = RegionEndpoint.GetBySystemName(snapshot.SourceRegion).DisplayName;
						}
						// Keyed by snapshot identifier, so a repeated identifier overwrites the
						// earlier entry. The cast to long truncates before scaling, so 1.7 MB
						// becomes 1 × 1024 × 1024 = 1,048,576 bytes.
						mediaSnapshots[snapshot.SnapshotIdentifier] = new MediaSnapshotInventory
						{
							SnapshotID = snapshot.SnapshotIdentifier,
							ClientName = snapshot.ClusterIdentifier,
							TargetName = snapshot.DBName,
							Region = aregion.DisplayName,
							RegionFrom = regFrom,
							PolicyName = polname,
							ScheduleName = polname,
							StartDate = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate(),
							ExpirationDate = ed,
							ByteCount = (long)snapshot.TotalBackupSizeInMegaBytes * 1024 * 1024,
							CanonicalType = AwsConstants.canonicalType,
							ProprietaryType = AwsConstants.rsName,
						};
					}

					if (String.IsNullOrEmpty(ssResp.Marker))
						break;
					ssReq.Marker = ssResp.Marker;
					ssResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClusterSnapshotsResponse>(() => msClient.DescribeClusterSnapshots(ssReq), null, true, () => { return new DescribeClusterSnapshotsResponse { }; });
				}

				// Success is recorded only after every page of clusters and snapshots has been
				// read; any exception skips this, but entries already added stay in the
				// dictionaries.
				SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.rsName);
			}
			catch (Exception ex)
			{
				// The failure message names the collector and is both logged and stored in the
				// summary.
				string msg = "CollectRedshift: " + ex.Message;
				Logger.LogWarn(msg);
				SummaryManager.AddFailureResourceStatus(summary, AwsConstants.rsName, msg);
			}
		}

		private void CollectFSxV1(AWSCredentials awsCredentials, RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaImageInventoryRecord> imageRecords, RequestExtension.DataCollectionSummary summary)
        {
			Logger.LogInfo("CollectFSx...");

			try
			{
				var msClient = (awsCredentials != null) ? new AmazonFSxClient(awsCredentials, aregion) : new AmazonFSxClient(aregion);
				var fsReq = new DescribeFileSystemsRequest { };
				var fsResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeFileSystemsResponse>(() => msClient.DescribeFileSystems(fsReq), null, false, null);

				while (true)
				{
					foreach (Amazon.FSx.Model.FileSystem fileSystem in fsResp.FileSystems)
					{
						// idToFs and fsIdToName are read by the backup loop below, so every file
						// system page is read first.
						idToFs[fileSystem.FileSystemId] = fileSystem;
						string fsName = fileSystem.FileSystemId;
						foreach (var tg in fileSystem.Tags)
						{
							// use this to build full name for display reporting purposes
							if (String.Compare(tg.Key, "Name", true) == 0 && !String.IsNullOrEmpty(tg.Value))
							{
								// A Name tag of "shared" on "fs-1" gives the display name "shared
								// (fs-1)"; without a non-empty Name tag the bare ID is used.
								fsName = tg.Value + " (" + fsName + ")";
							}
						}
						fsIdToName[fileSystem.FileSystemId] = fsName;

						// image record
						imageRecords[fileSystem.FileSystemId] = new MediaImageInventoryRecord
						{
							ClientName = fsName,
							InventoryID = 1,
							MediaGroupName = aregion.DisplayName,
							MediaServerName = ServerName,
						};
					}

					if (String.IsNullOrEmpty(fsResp.NextToken))
						break;
					fsReq.NextToken = fsResp.NextToken;
					fsResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeFileSystemsResponse>(() => msClient.DescribeFileSystems(fsReq), null, true, () => { return new DescribeFileSystemsResponse { }; });
				}

				var ssReq = new DescribeBackupsRequest { };
				var ssResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeBackupsResponse>(() => msClient.DescribeBackups(ssReq), null, false, null);

				while (true)
				{
					foreach (Backup backup in ssResp.Backups)
					{
						long? ed = SelrifenUtils.ToSelrifenDate(DateTime.MaxValue);
						string polname = "Manual";
						// Type is compared case-insensitively; every non-automatic backup stays
						// "Manual" with the far-future expiry.
						if (String.Compare(backup.Type, BackupType.AUTOMATIC, true) == 0)
						{
							polname = "Automated";
							// Only file systems with a Windows configuration supply a retention;
							// other automatic backups keep the far-future expiry.
							if (idToFs.ContainsKey(backup.FileSystem.FileSystemId) && idToFs[backup.FileSystem.FileSystemId].WindowsConfiguration != null)
							{
								var expDate = backup.CreationTime;
								expDate = expDate.Date;
								// Counted from midnight of the creation day, as with Redshift
								// automated snapshots.
								expDate = expDate.AddDays(idToFs[backup.FileSystem.FileSystemId].WindowsConfiguration.AutomaticBackupRetentionDays);
								ed = expDate.ToUniversalTime().ToSelrifenDate();
							}
						}

						// Client and target show the display name from fsIdToName when one exists,
						// otherwise the raw file system ID.
						var fsId = backup.FileSystem.FileSystemId;
						if (fsIdToName.ContainsKey(fsId) && !String.IsNullOrEmpty(fsIdToName[fsId]))
						{
							fsId = fsIdToName[fsId];
						}

						// Storage capacity is scaled by 1024³, so a capacity of 32 gives
						// 34,359,738,368 bytes; it comes from the backup's own file system
						// description.
						mediaSnapshots[backup.BackupId] = new MediaSnapshotInventory
						{
							SnapshotID = backup.BackupId,
							ClientName = fsId,
							TargetName = fsId,
							Region = aregion.DisplayName,
							PolicyName = polname,
							ScheduleName = polname,
							StartDate = backup.CreationTime.ToUniversalTime().ToSelrifenDate(),
							ExpirationDate = ed,
							ByteCount = long.Parse(backup.FileSystem.StorageCapacity.ToString()) * 1024 * 1024 * 1024,
							CanonicalType = AwsConstants.canonicalType,
							ProprietaryType = AwsConstants.fsName,
						};
					}

					if (String.IsNullOrEmpty(ssResp.NextToken))
						break;
					ssReq.NextToken = ssResp.NextToken;
					ssResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeBackupsResponse>(() => msClient.DescribeBackups(ssReq), null, true, () => { return new DescribeBackupsResponse { }; });
				}

				SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.fsName);
			}
			catch (Exception ex)
			{
				string msg = "CollectFSx: " + ex.Message;
				Logger.LogWarn(msg);
				SummaryManager.AddFailureResourceStatus(summary, AwsConstants.fsName, msg);
			}

		}

		private void CollectAwsBackupV1(AWSCredentials awsCredentials, RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaImageInventoryRecord> imageRecords, RequestExtension.DataCollectionSummary summary)
        {
			// CollectEFS is called first with the same credentials and region; the EFS naming step
			// below reads idToEFS.
			CollectEFS(awsCredentials, aregion, summary);
			Logger.LogInfo("CollectAwsBackup...");

			try
			{
				var msClient = (awsCredentials != null) ? new AmazonBackupClient(awsCredentials, aregion) : new AmazonBackupClient(aregion);
				var lbvReq = new ListBackupVaultsRequest { };
				var lbvResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListBackupVaultsResponse>(() => msClient.ListBackupVaults(lbvReq), null, false, null);

				while (true)
				{
					foreach (var bvl in lbvResp.BackupVaultList)
					{
						var lrpReq = new ListRecoveryPointsByBackupVaultRequest { };
						lrpReq.BackupVaultName = bvl.BackupVaultName;
						// Recovery points are paged separately for each vault, inside the paging
						// loop over vaults.
						var lrpResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListRecoveryPointsByBackupVaultResponse>(() => msClient.ListRecoveryPointsByBackupVault(lrpReq), null, false, null);

						while (true)
						{
							foreach (var rp in lrpResp.RecoveryPoints)
							{
								// Expiry starts as null here, unlike the other collectors; it
								// stays null when no plan created the point or the plan has no
								// matching rule.
								long? ed = null;
								string polname = "Manual";
								string schname = "Manual";

								if (rp.CreatedBy != null)
								{
									var bpReq = new GetBackupPlanRequest { };
									bpReq.BackupPlanId = rp.CreatedBy.BackupPlanId;
									bpReq.VersionId = rp.CreatedBy.BackupPlanVersion;
									GetBackupPlanResponse bpPolResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<GetBackupPlanResponse>(() => msClient.GetBackupPlan(bpReq), null, false, null);

									bool foundRule = false;
									// A null response or plan yields an empty rule list, so the
									// point falls through as "Manual".
									foreach (var r in bpPolResp?.BackupPlan?.Rules ?? new List<BackupRule>())
									{
										// Expiry comes from the rule's lifecycle (creation plus
										// DeleteAfterDays, keeping the time of day), or is
										// far-future when the rule has none.
										if (r.RuleId == rp.CreatedBy.BackupRuleId)
										{
											if (r.Lifecycle != null)
											{
												var expDate = rp.CreationDate;
												expDate = expDate.AddDays(r.Lifecycle.DeleteAfterDays);
												ed = expDate.ToUniversalTime().ToSelrifenDate();
											}
											else
											{
												ed = SelrifenUtils.ToSelrifenDate(DateTime.MaxValue);
											}
											polname = bpPolResp.BackupPlan.BackupPlanName;
											schname = r.RuleName;

											// An EBS point whose ARN matches only updates the
											// existing snapshot record of that ID and adds no
											// record of its own.
											if (rp.ResourceType.CompareTo(AwsConstants.ebsName) == 0)
											{
												var rpm = AwsConstants.backupClient.Match(rp.RecoveryPointArn);
												if (rpm == null || !rpm.Success)
												{
													// This continues the rule loop, not the recovery
													// point loop, so foundRule stays false and the point
													// is recorded by the general path below.
													continue;
												}
												var ss = rpm.Groups["client"].Value.Trim();
												if (mediaSnapshots.ContainsKey(ss))
												{
													// Update existing snapshot record
													mediaSnapshots[ss].ExpirationDate = ed;
													mediaSnapshots[ss].PolicyName = polname;
													mediaSnapshots[ss].ScheduleName = schname;
												}
												foundRule = true;
												break;
											}
											else if (rp.ResourceType.CompareTo(AwsConstants.ec2Name) == 0)
											{
												// An EC2 point updates every entry in
												// awsEc2Snapshots under the matched image ID; if the
												// ID is absent, foundRule stays false and a general
												// record is made.
												var rpm = AwsConstants.backupClient.Match(rp.RecoveryPointArn);
												if (rpm != null && rpm.Success)
												{
													var ami = rpm.Groups["client"].Value.Trim();
													if (awsEc2Snapshots.ContainsKey(ami))
													{
														foreach (var mi in awsEc2Snapshots[ami])
														{
															// Entries with a source snapshot take the parent's
															// expiry, unless a copy action has a lifecycle. Each
															// such action overwrites the expiry in turn, so the
															// last one wins.
															if (mi.SnapshotIDFrom != null)
															{
																// allow images to have expiration date of parent backup
																mi.ExpirationDate = ed;

																foreach (var act in r.CopyActions)
																{
																	if (mi.RegionFrom == null)
																	{
																		mi.RegionFrom = aregion.DisplayName;
																	}
																	if (act.Lifecycle != null)
																	{
																		var expDate = rp.CreationDate;
																		expDate = expDate.AddDays(act.Lifecycle.DeleteAfterDays);
																		mi.ExpirationDate = expDate.ToUniversalTime().ToSelrifenDate();
																	}
																}
																// Replaces a client key with the client name from
																// its image record when one exists.
																if (imageRecords.ContainsKey(mi.ClientName))
																{
																	mi.ClientName = imageRecords[mi.ClientName].ClientName;
																}
															}
															else
															{
																mi.ExpirationDate = ed;
															}
															mi.PolicyName = polname;
															mi.ScheduleName = schname;
															mi.ProprietaryType = rp.ResourceType + " (AWS Backup)";
														}
														foundRule = true;
														break;
													}
												}
											}
										}
									}
									// Handled EBS and EC2 points skip the general record; all
									// other points, with or without a plan, continue below.
									if (foundRule)
										continue;
								}

								// By default the resource ARN is both client and target, and the
								// size is the recovery point's reported size.
								string client = rp.ResourceArn;
								string target = client;
								long size = rp.BackupSizeInBytes;
								var m = AwsConstants.backupClient.Match(client);
								if (m != null && m.Success)
								{
									client = m.Groups["client"].Value.Trim();
									target = client;
								}
								else
								{
									// The second pattern is tried only when the first fails. A
									// match found in idToInstance gives an "engine version" target
									// and a size of allocated storage × 1024³.
									m = AwsConstants.backupClient1.Match(client);
									if (m != null && m.Success)
									{
										client = m.Groups["client"].Value.Trim();
										target = client;
										if (idToInstance.ContainsKey(client))
										{
											target = idToInstance[client].Engine + " " + idToInstance[client].EngineVersion;
											size = long.Parse(idToInstance[client].AllocatedStorage.ToString()) * 1024 * 1024 * 1024;
										}
									}
								}

								// use new friendly ID so all recovery points of same resource are grouped together
								string iname = rp.RecoveryPointArn;
								// The snapshot ID is the text after "recovery-point:", else after
								// "awsbackup:", else after the last '/'. With no '/', LastIndexOf
								// gives -1 and the whole ARN is kept.
								var m2 = recoveryPoint.Match(rp.RecoveryPointArn);
								if (m2 != null && m2.Success)
								{
									iname = m2.Groups["point"].Value.Trim();
								}
								else
								{
									m2 = awsbackup.Match(iname);
									if (m2 != null && m2.Success)
									{
										iname = m2.Groups["point"].Value.Trim();
									}
									else
									{
										iname = iname.Substring(iname.LastIndexOf('/') + 1);
									}
								}

								// for EFS - the resource name is usually the file system ID which is meaningless, so we use the EFS friendly name (if present)
								if (rp.ResourceType.CompareTo(AwsConstants.efsName) == 0 && idToEFS.ContainsKey(client))
								{
									// An EFS client found in idToEFS is shown as "name (id)" when
									// it has a name, otherwise just the ID, and its size replaces
									// the recovery point size.
									var fsName = String.IsNullOrEmpty(idToEFS[client].Name) ? client : idToEFS[client].Name + " (" + client + ")";
									size = idToEFS[client].SizeInBytes.Value;
									client = fsName;
									target = fsName;
								}

								// Keyed by the shortened ID, so points that shorten to the same ID
								// overwrite one another.
								mediaSnapshots[iname] = new MediaSnapshotInventory
								{
									SnapshotID = iname,
									ClientName = client,
									TargetName = target,
									Region = aregion.DisplayName,
									PolicyName = polname,
									ScheduleName = schname,
									StartDate = rp.CreationDate.ToUniversalTime().ToSelrifenDate(),
									ExpirationDate = ed,
									ByteCount = size,
									CanonicalType = AwsConstants.canonicalType,
									ProprietaryType = rp.ResourceType + " (AWS Backup)",
								};
							}

							// Paging through recovery points ends when no NextToken is returned;
							// vault paging below follows the same rule.
							if (String.IsNullOrEmpty(lrpResp.NextToken))
								break;
							lrpReq.NextToken = lrpResp.NextToken;
							lrpResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListRecoveryPointsByBackupVaultResponse>(() => msClient.ListRecoveryPointsByBackupVault(lrpReq), null, true, () => { return new ListRecoveryPointsByBackupVaultResponse { }; });
						}
					}

					if (String.IsNullOrEmpty(lbvResp.NextToken))
						break;
					lbvReq.NextToken = lbvResp.NextToken;
					lbvResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListBackupVaultsResponse>(() => msClient.ListBackupVaults(lbvReq), null, true, () => { return new ListBackupVaultsResponse { }; });
				}

				// Any exception in any vault aborts the remaining vaults and records failure
				// instead; entries and edits made before it remain.
				SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.awsBackupName);
			}
			catch (Exception ex)
			{
				string msg = "CollectAwsBackup: " + ex.Message;
				Logger.LogWarn(msg);
				SummaryManager.AddFailureResourceStatus(summary, AwsConstants.awsBackupName, msg);
			}

		}
	}
}
