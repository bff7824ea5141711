namespace AwsNative {
	using System;
	using System.Collections.Generic;
	using Amazon.EC2;
	using Amazon.RDS;
	using Amazon.S3;
	using Selrifen.ManagedAPI;
	using System.Linq;
    using Newtonsoft.Json;
    using Amazon.ElasticFileSystem;
    using Amazon;
    using AwsNative.Factories;
    using Amazon.CostExplorer.Model;
    using Amazon.IdentityManagement;
    using Amazon.S3.Model;
    using AwsNative.Utils;
    using Amazon.Runtime;
    using Amazon.DLM;
    using Amazon.DLM.Model;
    using System.Text.RegularExpressions;

    internal partial class BackupDataCollector {
		
		// EC2 and EBS are basically same process.
		// An EC2 backup echoes as an EBS backup and also include its volume information
		// So, how to do this.
		// When we find an EBS backup, we will attach it to the respective EC2 backup
		// If we find EBS before EC2, we will wait till we find the EC2 and then attach
		// We might have a backup still running when we start collecting, that means we will not have snapshot complete
		// and all data for that backup, until next collection. So, in BackupJob, we will get the snapshot that is in progress,
		// It will not have backup end date time, and will have partial data, we will allow that, but selrifen will not display 
		// it in the queue view. We will keep track of that snapshot to collect next time again to getany change to that job
		// this one code has separate funcitons for each of these.
		private void CollectEbsInProgressJob(Amazon.EC2.Model.Snapshot snapshot, RegionEndpoint aregion)
        {
			// The in-progress twin of CollectEbsBackupJob. It builds the job from the snapshot
			// description and then refines it with the volume and instance lookups. The order
			// matters because each later step overwrites the client and target set by an earlier
			// one.
			InProgressBackupJob job = new InProgressBackupJob
				{
					ProprietaryLevel = fullLevelName,
					PolicyName = "Manual",
					ScheduleName = "Manual",
					ProprietaryType = "Amazon S3",
					CanonicalType = AwsConstants.canonicalType
				};
			// The snapshot id is the job key, so the same snapshot seen twice maps to one entry.
			job.Key = snapshot.SnapshotId;

			// This is an AWS BUG, even though BackupJob Level has been changed to LevelName, these is some structure
			// that requires it to be set
			job.LevelCode = BackupLevelNameMap[job.ProprietaryLevel].LevelCode;
			// fullLevelName, and copyLevelName where it is used, must be keys of
			// BackupLevelNameMap, or the lookup throws.
			job.CanonicalLevel = BackupLevelNameMap[job.ProprietaryLevel].CanonicalName;
			
			job.Description = snapshot.SnapshotId;
			job.ByteCount = AwsConstants.UnknownBytesCount;
			bool isEc2Backup = false;
			
			// A null description becomes empty so the regex matches, Contains and IndexOf below
			// never see null.
			string desc = snapshot.Description ?? string.Empty;

			// Based on these we can identify whether it is EC2 or EBS, if we have EC2 backup, we will collect
			// EC2 only
			// Note AWS for some orphaned volumes, provide a message like
			// Client : Client - vol-0e23dec4815a40b2d Target vol-0e21f2e1815a40b for ex
			Match matches = AwsConstants.backupClientTarget.Match(desc);
			// Three description shapes are tried in order: backupClientTarget, then
			// backupClientTarget1, then the loose instance and volume patterns. Only the first
			// shape that matches is used.
			if (matches != null && matches.Success)
            {
				// We have client here, which we need to grab, and use it for backup job
				job.ClientName = matches.Groups["instance"].Value.Trim();
				// See if we can get name instead;
				if (_instanceIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
                {
					// The instance id is appended before the name replaces it, e.g. "snap-1;
					// i-abc" with the client becoming the instance's name.
					job.Description = $"{job.Description }; {job.ClientName}";
					job.ClientName = _instanceIdToName[job.ClientName];
					isEc2Backup = true;
				}
				var client = matches.Groups["client"].Value.Trim();
				job.TargetName = matches.Groups["target"].Value.Trim();
				// The bucket is keyed by the regex "client" group, not by job.ClientName, so jobs
				// stay grouped even after the client is renamed.
				if (!awsEc2SnapshotsForInprogress.ContainsKey(client))
				{
					awsEc2SnapshotsForInprogress[client] = new List<InProgressBackupJob>();
				}
				awsEc2SnapshotsForInprogress[client].Add(job);
			}
			else
			{
				matches = AwsConstants.backupClientTarget1.Match(desc);
				if (matches != null && matches.Success)
				{
					// We have client here, which we need to grab, and use it for backup job
					var client = matches.Groups["client"].Value.Trim();
					job.ClientName = client;
					job.TargetName = snapshot.VolumeId;
					// This description shape is treated as a copy, so the level is switched and
					// its code and canonical name are looked up again.
					job.ProprietaryLevel = copyLevelName;
					job.LevelCode = BackupLevelNameMap[job.ProprietaryLevel].LevelCode;
					job.CanonicalLevel = BackupLevelNameMap[job.ProprietaryLevel].CanonicalName;
					bool sourceResourceTag = false;
					if (snapshot.Tags != null)
					{
						foreach (var tag in snapshot.Tags)
						{
							if (String.Compare (tag.Key, "aws:backup:source-resource", true) == 0 && !string.IsNullOrWhiteSpace(tag.Value))
							{
								sourceResourceTag = true;
								// The client is the part of the tag value before the first ':'.
								job.ClientName = tag.Value.Split(':')[0];
								// See if we can get name instead;
								if (_instanceIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
								{
									job.Description = $"{job.Description }; {job.ClientName}";
									job.ClientName = _instanceIdToName[job.ClientName];
									isEc2Backup = true;
								}
								job.TargetName = job.ClientName;
								break;
							}
						}
					}
					// Without the source-resource tag the client is the orphan marker, but the job
					// is still bucketed under the regex client below.
					if (!sourceResourceTag)
                    {
						// We dont have source resource tag, 
						job.ClientName = AwsConstants.OrphanVolume;
					}
					if (!awsEc2SnapshotsForInprogress.ContainsKey(client))
					{
						awsEc2SnapshotsForInprogress[client] = new List<InProgressBackupJob>();
					}
					awsEc2SnapshotsForInprogress[client].Add(job);
				}
				else
				{
					// Looks like this is an orphaned volume, and it is without backupClientTarget. Set name of client as backup volume
					// and target as volume id, later if volume is attached, then we will reset it to vm
					job.ClientName = AwsConstants.OrphanVolume;
					job.TargetName = snapshot.VolumeId;
					matches = AwsConstants.instance.Match(desc);
					if (matches != null && matches.Success)
					{
						job.ClientName = matches.Groups["instance"].Value.Trim();
						// See if we can get name instead;
						if (_instanceIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
						{
							job.Description = $"{job.Description }; {job.ClientName}";
							job.ClientName = _instanceIdToName[job.ClientName];
							isEc2Backup = true;
						}
					}
					// Only the volume id's tail is captured, so "vol-" is put back in front.
					matches = AwsConstants.volume.Match(desc);
					if (matches != null && matches.Success)
					{
						job.TargetName = $"vol-{matches.Groups["volume"].Value.Trim()}";
					}
			
					if (desc.IndexOf("copy of Backup", StringComparison.OrdinalIgnoreCase) >= 0)
					{
						job.ProprietaryLevel = copyLevelName;
						job.LevelCode = BackupLevelNameMap[job.ProprietaryLevel].LevelCode;
						job.CanonicalLevel = BackupLevelNameMap[job.ProprietaryLevel].CanonicalName;
					}
					matches = AwsConstants.backupPolicySchedule.Match(desc);
					if (matches != null && matches.Success)
					{
						job.PolicyName = matches.Groups["policy"].Value.Trim();
						job.ScheduleName = matches.Groups["schedule"].Value.Trim();
						// The policy is recorded with a retention of 0; a later snapshot of the
						// same policy writes the same value again.
						_policyIdToRetention[job.PolicyName] = 0;
					}
				}
			}
			
			// Check if we have a volume, and use that for vm instance
			if (_volIdToVolData.ContainsKey(snapshot.VolumeId))
            {
				// When the volume is known, its attached instance overrides whatever client came
				// from the description. Its tag name is used only while the client is still the
				// orphan marker.
				if (!string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].instanceId))
                {
					job.ClientName = _volIdToVolData[snapshot.VolumeId].instanceId;
					// See if we can get name instead;
					if (_instanceIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
					{
						// The description is rebuilt from the snapshot id rather than appended to,
						// so an earlier "; id" suffix is not doubled.
						job.Description = $"{snapshot.SnapshotId}; {job.ClientName}";
						job.ClientName = _instanceIdToName[job.ClientName];
						isEc2Backup = true;
					}
				}
				else if (job.ClientName == AwsConstants.OrphanVolume && !string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].tagName))
				{
					job.ClientName = _volIdToVolData[snapshot.VolumeId].tagName;
				}
				if (!string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].availabilityZone))
                {
					job.GroupName = _volIdToVolData[snapshot.VolumeId].availabilityZone;
				}
            }
			// TargetName may still be a volume id here; when that volume has a tag name, the tag
			// name is shown instead.
			if (_volIdToVolData.ContainsKey(job.TargetName) && !string.IsNullOrEmpty(_volIdToVolData[job.TargetName].tagName))
			{
				job.TargetName = _volIdToVolData[job.TargetName].tagName;
			}
			else if (String.Compare(desc, "PhoenixDRSnapshot", true) == 0)
			{
				job.TargetName = "PhoenixDRSnapshot";
			}
			// The start time is normalised to UTC before conversion.
			job.StartDateTime = (snapshot.StartTime.ToUniversalTime()).ToSelrifenDate();
            // A maximum date stands for "never expires". AWS Backup snapshots get null instead,
            // just below.
            job.ExpirationDate = (DateTime.MaxValue).ToSelrifenDate();
			// If the description contains AWS Backup service, then we know it was a backup job
			if (desc.Contains("AWS Backup service"))
			{
				job.ExpirationDate = null;
				job.PolicyName = "Automated";
				job.ScheduleName = "Automated";
				// AWS Backup snapshots are also tracked by snapshot id, apart from the per-client
				// buckets.
				awsEbsSnapshotsForInprogress[snapshot.SnapshotId] = job;
			}
			job.QueuedDateTime = job.StartDateTime;
			// Only the exact string "100%" counts as done; any other progress, including null,
			// reports Running.
			job.Status = (String.Compare(snapshot.Progress, "100%") == 0) ? "SuccessIP" : "Running";

			// Set value that SP requires
			job.GroupDateTime = job.StartDateTime;
			// GroupName ends up as the policy name, replacing the value set from the volume data
			// above.
			job.GroupName = job.PolicyName;
			// Check to see if we already have this key or not, since there could be duplicates across regions / profiles / accounts
			if (!_inProgressBackupJobs.ContainsKey(job.Key))
			{
				_inProgressBackupJobs.Add(job.Key, job);
			}

			// The region recorded for a key is the one where it was first seen.
			if (!_jobKeyByRegion.ContainsKey(job.Key))
			{
				_jobKeyByRegion.Add(job.Key, aregion);
			}

			// Existing clients are only marked protected. New ones are added unless the name
			// starts with AmiStart, which is compared case-insensitively.
			if (this._clients.ContainsKey(job.ClientName))
			{
				this._clients[job.ClientName].IsProtected = true;
			}
			else if (!job.ClientName.StartsWith(AwsConstants.AmiStart, true, null))
			{
				ClientData client = new ClientData();
				client.ClientName = job.ClientName;
				client.ClientDescription = job.Description;
				client.IsProtected = true;
				// The contact is the account and region, e.g. "123456789012_US East (N.
				// Virginia)".
				client.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
				// The client counts as a VM only when some step resolved an instance id to a name.
				client.CanonicalClientType = isEc2Backup ? AwsConstants.cloudVM : AwsConstants.cloudVolume;
				client.ProprietaryClientType = isEc2Backup ? AwsConstants.ec2Instance : AwsConstants.ebsVolume;
				this._clients.Add(client.ClientName, client);
			}
		}

		private string? GetGroupName(RegionEndpoint aregion)
        {
			// Only role access puts the account number in front of the region, because role access
			// can span accounts.
			if (AccessType != ACCESS_TYPE.RoleAccess)
            {
				return aregion.DisplayName;
			}
			return string.Format(AccountNumber + "_" + aregion.DisplayName);
		}

		/// <summary>
		/// Builds a finished backup job from a snapshot. It applies the same client, target, level
		/// and policy rules as the in-progress version, then adds size, events and encryption data.
		/// Any failure is logged and rethrown with the method name.
		/// </summary>
		private void CollectEbsBackupJob(Amazon.EC2.Model.Snapshot snapshot, RegionEndpoint aregion)
        {
			try
			{
				if (snapshot != null)
				{
					BackupJob job = new BackupJob
					{ LevelName = fullLevelName, PolicyName = "Manual", ScheduleName = "Manual", ProprietaryType = "Amazon S3", CanonicalType= AwsConstants.canonicalType };
					job.Key = snapshot.SnapshotId;

					// This is an AWS BUG, even though BackupJob Level has been changed to LevelName, these is some structure
					// that requires it to be set
					job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
					job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
					job.RemediationUrl = _linkFactory.Factory(snapshot, aregion);

					job.Description = snapshot.SnapshotId;
					job.ByteCount = AwsConstants.UnknownBytesCount;

					bool isEc2Backup = false;
					string desc = snapshot.Description ?? string.Empty;

                    // Snapshots whose description IsWizBackupEvent accepts produce no job and no
                    // client.
                    if (IsWizBackupEvent(desc))
                    {
						return;
                    }

					// Based on these we can identify whether it is EC2 or EBS, if we have EC2 backup, we will collect
					// EC2 only
					// Note AWS for some orphaned volumes, provide a message like
					// Client : Client - vol-0e23dec4815a40b2d Target vol-0e21f2e1815a40b for ex

					Match matches = AwsConstants.backupClientTarget.Match(desc);
					if (matches != null && matches.Success)
					{
						// We have client here, which we need to grab, and use it for backup job
						job.ClientName = matches.Groups["instance"]?.Value.Trim();
						// See if we can get name instead;
						if (_instanceIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
						{
							job.Description = $"{job.Description }; {job.ClientName}";
							job.ClientName = _instanceIdToName[job.ClientName];
							isEc2Backup = true;
						}
						var client = matches.Groups["client"]?.Value.Trim();
						job.TargetName = matches.Groups["target"]?.Value.Trim();
						if (!awsEc2Snapshots.ContainsKey(client))
						{
							awsEc2Snapshots[client] = new List<BackupJob>();
						}
						awsEc2Snapshots[client].Add(job);
					}
					else
					{
						matches = AwsConstants.backupClientTarget1.Match(desc);
						if (matches != null && matches.Success)
						{
							// We have client here, which we need to grab, and use it for backup job
							var client = matches.Groups["client"]?.Value?.Trim();
							job.ClientName = client;
							job.TargetName = snapshot.VolumeId;
							job.LevelName = copyLevelName;
							job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
							job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
							bool sourceResourceTag = false;
							if (snapshot.Tags != null)
							{
								foreach (var tag in snapshot.Tags)
								{
									if (String.Compare(tag.Key, "aws:backup:source-resource", true) == 0 && !string.IsNullOrWhiteSpace(tag.Value))
									{
										sourceResourceTag = true;
										job.ClientName = tag.Value.Split(':')[0];
										// See if we can get name instead;
										if (_instanceIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
										{
											job.Description = $"{job.Description }; {job.ClientName}";
											job.ClientName = _instanceIdToName[job.ClientName];
											isEc2Backup = true;
										}
										job.TargetName = job.ClientName;
										break;
									}
								}
							}
							if (!sourceResourceTag)
							{
								// We dont have source resource tag, 
								job.ClientName = AwsConstants.OrphanVolume;
							}
							if (!awsEc2Snapshots.ContainsKey(client))
							{
								awsEc2Snapshots[client] = new List<BackupJob>();
							}
							awsEc2Snapshots[client].Add(job);
						}
						else
						{
							// Looks like this is an orphaned volume, and it is without backupClientTarget. Set name of client as backup volume
							// and target as volume id, later if volume is attached, then we will reset it to vm
							job.ClientName = AwsConstants.OrphanVolume;
							job.TargetName = snapshot.VolumeId;
							matches = AwsConstants.instance.Match(desc);
							if (matches != null && matches.Success)
							{
								job.ClientName = matches.Groups["instance"].Value.Trim();
								// See if we can get name instead;
								if (_instanceIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
								{
									job.Description = $"{job.Description }; {job.ClientName}";
									job.ClientName = _instanceIdToName[job.ClientName];
									isEc2Backup = true;
								}
							}
							matches = AwsConstants.volume.Match(desc);
							if (matches != null && matches.Success)
							{
								job.TargetName = $"vol-{matches.Groups["volume"].Value.Trim()}";
							}

							if (desc?.IndexOf("copy of Backup", StringComparison.OrdinalIgnoreCase) >= 0)
							{
								job.LevelName = copyLevelName;
								job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
								job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
							}
							matches = AwsConstants.backupPolicySchedule.Match(desc);
							if (matches != null && matches.Success)
							{
								job.PolicyName = matches.Groups["policy"].Value.Trim();
								job.ScheduleName = matches.Groups["schedule"].Value.Trim();
								_policyIdToRetention[job.PolicyName] = 0;
							}
						}
					}

					// Check if we have a volume, and use that for vm instance
					if (_volIdToVolData.ContainsKey(snapshot.VolumeId))
					{
						if (!string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].instanceId))
						{
							job.ClientName = _volIdToVolData[snapshot.VolumeId].instanceId;
							// See if we can get name instead;
							if (_instanceIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
							{
								job.Description = $"{snapshot.SnapshotId}; {job.ClientName}";
								job.ClientName = _instanceIdToName[job.ClientName];
								isEc2Backup = true;
							}
						}
						else if (job.ClientName == AwsConstants.OrphanVolume && !string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].tagName))
						{
							job.ClientName = _volIdToVolData[snapshot.VolumeId].tagName;
						}
						if (!string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].availabilityZone))
						{
							job.GroupName = _volIdToVolData[snapshot.VolumeId].availabilityZone;
						}
					}
					if (_volIdToVolData.ContainsKey(job.TargetName) && !string.IsNullOrEmpty(_volIdToVolData[job.TargetName].tagName))
					{
						job.TargetName = _volIdToVolData[job.TargetName].tagName;
					}
					else if (String.Compare(desc, "PhoenixDRSnapshot", true) == 0)
					{
						job.TargetName = "PhoenixDRSnapshot";
					}
				
					job.StartDate = (snapshot.StartTime.ToUniversalTime()).ToSelrifenDate();
					job.ExpirationDate = (DateTime.MaxValue).ToSelrifenDate();

					// If the description contains AWS Backup service, then we know it was a backup job
					if (desc.Contains("AWS Backup service"))
                    {
						job.ExpirationDate = null;
						job.PolicyName = "Automated";
						job.ScheduleName = "Automated";
						awsEbsSnapshots[snapshot.SnapshotId] = job;
                    }
					string policyName = null;
					// Plan-related snapshots are tracked alongside AWS Backup ones, even without
					// the "AWS Backup service" text.
					if (AwsNative.Utils.AWSUtils.IsPlanRelatedEbsSnapshot(snapshot, out policyName))
						awsEbsSnapshots[snapshot.SnapshotId] = job;

					job.JobDuration = 0;
					// VolumeSize is in GiB. The long factors keep the product from overflowing
					// int, e.g. 8 GiB gives 8 * 1024^3 = 8589934592 bytes.
					job.BytesProtected = snapshot.VolumeSize * 1024L * 1024L * 1024L;

					// Set value that SP requires
					job.GroupDate = job.StartDate;
					job.GroupDuration = job.JobDuration;
					job.GroupSession = snapshot.SnapshotId;
					job.GroupName = job.PolicyName;
					// Add a successful backup event
					BackupEvent backupEvent = new BackupEvent
						{ ErrorCount = 0, ErrorSet = 0 };
					// A non-blank description becomes its own event first. A fresh event object is
					// then made so the success message does not overwrite it.
					if (!string.IsNullOrWhiteSpace(desc))
                    {
						backupEvent.EventDate = job.StartDate;
						backupEvent.MessageText = desc;
						job.BackupEvent.Add(backupEvent);
						backupEvent = new BackupEvent
						{ ErrorCount = 0, ErrorSet = 0 };
                    }
					backupEvent.EventDate = job.StartDate;
					backupEvent.MessageText = "Request completed successfully.";
					job.BackupEvent.Add(backupEvent);


					AddEncryptedAndImmutableValues(job, snapshot);

					// Check to see if we already have this key or not, since there could be duplicates across regions / profiles / accounts
					if (!_backupJobs.ContainsKey(job.Key))
					{
						_backupJobs.Add(job.Key, job);
					}
					// The latest completion date follows the start time, since completed snapshots
					// carry no end time here.
					if (snapshot.StartTime.ToUniversalTime() > _latestCompletionDate)
					{
						_latestCompletionDate = snapshot.StartTime.ToUniversalTime();
					}

					if (this._clients.ContainsKey(job.ClientName))
					{
						this._clients[job.ClientName].IsProtected = true;
					}
                    else if (!job.ClientName.StartsWith(AwsConstants.AmiStart, true, null))
                    {
						ClientData client = new ClientData();
						client.ClientName = job.ClientName;
						client.ClientDescription = job.Description;
						client.IsProtected = true;
						client.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
						client.CanonicalClientType = isEc2Backup ? AwsConstants.cloudVM : AwsConstants.cloudVolume;
						client.ProprietaryClientType = isEc2Backup ? AwsConstants.ec2Instance : AwsConstants.ebsVolume;
						this._clients.Add(client.ClientName, client);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogInfo("CollectEBSBackupJob.Snapshot Ex: " + ex.Message + "  Stack: " + ex.StackTrace);
				// The stack trace is kept only in the log line above; the rethrown exception
				// carries just the message.
				throw new Exception("CollectEBSBackupJob.Snapshot Ex: " + ex.Message + " ");
			}
		}
	}
}
