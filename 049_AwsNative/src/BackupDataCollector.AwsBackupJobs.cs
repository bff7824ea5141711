using Amazon;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.ElasticFileSystem;
using Amazon.ElasticFileSystem.Model;
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.Runtime;
using Amazon.S3;
using AwsNative.Factories;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using System.Collections.Concurrent;
using BackupJob = Selrifen.ManagedAPI.BackupJob;

namespace AwsNative
{
	internal partial class BackupDataCollector
	{
		/// <summary>
		/// Turns one finished copy job into a job record. The record is stored under the copy job
		/// id, and the resource behind it is marked as protected. Jobs still running are skipped,
		/// so they are picked up on a later pass once they have finished.
		/// </summary>
		private void CollectBackupJob(
			CopyJob copy,
			RegionEndpoint aregion,
			AmazonBackupClient client,
			AWSCredentials awsCredentials,
			TagResourceOrigin resourceOrigin)
		{
			//ignore jobs in 'RUNNING' state
			if (copy.State == BackupJobState.RUNNING)
				return;
			
			long? expirationTime = null;
			string? policyName = "Automated"; 
			string? scheduleName = "Automated";
			if (copy.CreatedBy != null)
			{
				GetBackupPlanRequest bpReq = new GetBackupPlanRequest();
				bpReq.BackupPlanId = copy.CreatedBy?.BackupPlanId;
				bpReq.VersionId = copy.CreatedBy?.BackupPlanVersion;
				GetBackupPlanResponse? bpResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<GetBackupPlanResponse>(() => client.GetBackupPlan(bpReq), null, false, null);

				foreach (BackupRule backRule in bpResp?.BackupPlan?.Rules ?? new List<BackupRule>())
				{
					if (backRule.RuleId == copy.CreatedBy?.BackupRuleId)
					{
						if (backRule.Lifecycle != null)
						{
							DateTime dt = copy.CreationDate;
							// Expiry is the creation time plus the rule's DeleteAfterDays. For
							// example, creation at day 0 with 35 days gives expiry at day 35,
							// converted to UTC before it is stored.
							dt = dt.AddDays(backRule.Lifecycle.DeleteAfterDays);
							expirationTime = dt.ToUniversalTime().ToSelrifenDate();
						}
						else
						{
							//Default to never expires, but we do not see that value show up in AWS console so we're assuming it to be a fallback for corrupted or misconfigured data.
							//Additionally, if we cannot guarantee this job will expire then we will not add in retention logic for the unvailability calculation. 
							//this should allow the job to show up in other monitors, but not cause the retention overlap monitor to yield a false negative.
							expirationTime = DateTime.MaxValue.ToSelrifenDate();
						}
						//4) Policy is backup plan defined in aws
						policyName = bpResp.BackupPlan?.BackupPlanName;

						//5) Schedule is backup rule defined in the backup plan
						scheduleName = backRule.RuleName;
					}
				}
			}

			
			BackupJob job = new BackupJob
			{
				LevelName = copyLevelName,
				PolicyName = policyName,
				ScheduleName = scheduleName,
				ProprietaryType = "Amazon S3",
				CanonicalType = AwsConstants.canonicalType
			};
			job.Key = copy.CopyJobId;

			job.RemediationUrl = _linkFactory.Factory(copy, aregion);
			// Level names that are not in the map fall back to the "Unknown" entry, so that entry
			// must exist.
			job.LevelCode = BackupLevelNameMap.ContainsKey(job.LevelName) ? BackupLevelNameMap[job.LevelName].LevelCode : BackupLevelNameMap["Unknown"].LevelCode;
			job.CanonicalLevel = BackupLevelNameMap.ContainsKey(job.LevelName) ? BackupLevelNameMap[job.LevelName].CanonicalName : BackupLevelNameMap["Unknown"].CanonicalName;
			job.Description = copy.CopyJobId;
			//Maybe we need to store the full ARN for the S3 Object in a seperated key value pair? Default to the ResourceArn.
			job.ClientName = copy.ResourceArn ?? copy.ResourceName ?? string.Empty;
			job.TargetName = job.ClientName;
			job.GroupSession = copy.CopyJobId;
			job.ByteCount = AwsConstants.UnknownBytesCount;
			job.BytesProtected = copy.BackupSizeInBytes;
			// The client name is resolved in a fixed order: first the backupClient pattern, then
			// the backupClient1 pattern, then the plain ResourceName. EFS and EBS are left out of
			// the ResourceName step because they are resolved by id further down.
			var match = AwsConstants.backupClient.Match(job.ClientName ?? string.Empty);
			if (match != null && match.Success)
			{
				job.ClientName = match.Groups["client"].Value.Trim();
				if (_instanceIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
				{
					job.Description = job.Description + "; " + job.ClientName;
					job.ClientName = _instanceIdToName[job.ClientName];
				}
				job.TargetName = job.ClientName;

				//Propagation of data occurs after all volume data has been discovered.
			}
			else
			{
				match = AwsConstants.backupClient1.Match(job.ClientName ?? string.Empty);
				if (match != null && match.Success)
				{
					job.ClientName = match.Groups["client"].Value.Trim();
					job.TargetName = job.ClientName;
					if (idToInstance.ContainsKey(job.ClientName))
					{
						job.TargetName = idToInstance[job.ClientName].Engine + " " + idToInstance[job.ClientName].EngineVersion;
						if (copy.State != BackupJobState.FAILED)
						{
							// AllocatedStorage is multiplied up as gibibytes into bytes, so 20
							// becomes 21474836480. This is skipped for failed jobs, which keep the
							// size reported by the job.
							job.BytesProtected = idToInstance[job.ClientName].AllocatedStorage * 1024L * 1024L * 1024L;
						}
						job.GroupName = idToInstance[job.ClientName].AvailabilityZone;
					}
				}
				else if (
				        !string.IsNullOrEmpty(copy.ResourceName) &&
				        copy.ResourceType.CompareTo(AwsConstants.efsName) != 0 &&
				        copy.ResourceType.CompareTo(AwsConstants.ebsName) != 0)
				{
					job.ClientName = copy.ResourceName;
					job.TargetName = job.ClientName;
				}
			}

			if (copy.ResourceType.CompareTo(AwsConstants.efsName) == 0)
			{
				// The file system id is kept in the description before the client name is replaced
				// by the file system's name.
				if (idToEFS.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(idToEFS[job.ClientName].Name))
				{
					job.Description = job.Description + "; " + job.ClientName;
					job.BytesProtected = idToEFS[job.ClientName].SizeInBytes.Value;
					job.ClientName = idToEFS[job.ClientName].Name;
					job.TargetName = job.ClientName;
				}
			}
			else if (copy.ResourceType.CompareTo(AwsConstants.ebsName) == 0)
			{
				// The volume's tag name becomes the target. The client then moves on to the
				// attached instance, and to that instance's name when one is known.
				if (_volIdToVolData.ContainsKey(job.ClientName))
				{
					string volId = job.ClientName;
					if (!string.IsNullOrEmpty(_volIdToVolData[volId].tagName))
					{
						job.ClientName = _volIdToVolData[volId].tagName;
					}
					job.TargetName = job.ClientName;
					if (!string.IsNullOrEmpty(_volIdToVolData[volId].instanceId))
					{
						job.ClientName = _volIdToVolData[volId].instanceId;

						if (_instanceIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
						{
							job.Description = job.Description + "; " + job.ClientName;
							job.ClientName = _instanceIdToName[job.ClientName];
						}
					}
					if (!string.IsNullOrEmpty(_volIdToVolData[volId].availabilityZone))
					{
						job.GroupName = _volIdToVolData[volId].availabilityZone;
					}
				}
			}

			//Placing the S3 calls here since the ClientName is determined above.
			if (copy.ResourceType.CompareTo("S3") == 0)
			{
				if (CollectTags)
				{
					var s3Client = awsCredentials != null
					? new AmazonS3Client(awsCredentials, aregion)
					: new AmazonS3Client(aregion);

					// Tags are collected under the client name worked out above, so this step has
					// to come after name resolution.
					CollectTagsForResource(s3Client, copy.ResourceName, job.ClientName, copy.ResourceType, resourceOrigin);
				}
				job.BytesProtected = CollectSizeForS3Resources(awsCredentials, aregion, copy.ResourceName, copy.CreationDate.ToUniversalTime());
			}
			//the StartDate should be ser to CreationDate
			job.StartDate = copy.CreationDate.ToUniversalTime().ToSelrifenDate();
			job.ExpirationDate = expirationTime;

			//CompletionDate may be equal to CreationDate)
			job.JobDuration = 0;
			// Duration stays 0 unless completion is strictly later than creation. For example,
			// creation at 100 and completion at 160 give 60 in the ToSelrifenDate units.
			if (copy.CompletionDate > copy.CreationDate)
				job.JobDuration =
					copy.CompletionDate.ToSelrifenDate()
					- copy.CreationDate.ToSelrifenDate();
			job.GroupDate = job.StartDate;
			job.GroupDuration = job.JobDuration;
			// This sets the group name to the policy name, which replaces any availability zone
			// assigned to it above.
			job.GroupName = job.PolicyName;

			var evt = new BackupEvent
			{
				ErrorCount = 0,
				ErrorSet = 0,
				EventDate = job.StartDate,
				MessageText = @"Request completed successfully."
			};
			// A failed job carries its status message and an error count of 1. Every other
			// finished state is reported as a success.
			if (copy.State == BackupJobState.FAILED)
			{
				evt.MessageText = copy.StatusMessage;
				evt.ErrorCount = 1;
				evt.ErrorSet = (int)ErrorSet.BACKUP_UNKNOWN_ERROR;
			}
			job.BackupEvent.Add(evt);
			AddEncryptedAndImmutableValues(job, copy, client, null);
			AddBackupTypeExtensionFromResourceType(job, copy.ResourceType);
			// If the key is already present, the first record stored wins and this one is dropped.
			if (!_backupJobs.ContainsKey(job.Key))
				_backupJobs.Add(job.Key, job);

			// This tracks the latest completion time seen across all the jobs collected.
			if (copy.CompletionDate.ToUniversalTime() > _latestCompletionDate)
				_latestCompletionDate = copy.CompletionDate.ToUniversalTime();

			// The client name is used as the key, so jobs that resolve to the same name share one
			// client entry.
			if (_clients.ContainsKey(job.ClientName))
				_clients[job.ClientName].IsProtected = true;
			else
			{
				var client1 = new ClientData();
				client1.ClientName = job.ClientName;
				client1.ClientDescription = job.Description;
				client1.IsProtected = true;
				// Contact has the form "<account>_<region display name>".
				client1.Contact = string.Format(AccountNumber + "_"+ aregion.DisplayName);

				string resourceType = copy.ResourceType.ToLower();

				// Resource types that are not in the maps give empty client types.
				client1.CanonicalClientType = ResorceTypeMapCanonical.ContainsKey(resourceType) ? ResorceTypeMapCanonical[resourceType] : string.Empty;
				client1.ProprietaryClientType = ResorceTypeMapProprietary.ContainsKey(resourceType) ? ResorceTypeMapProprietary[resourceType] : string.Empty;
				_clients.Add(client1.ClientName, client1);
			}
		}
		private void CollectBackupJob(
			Amazon.Backup.Model.BackupJob backup,
			RegionEndpoint aregion,
			AmazonBackupClient client,
			AWSCredentials awsCredentials,
			TagResourceOrigin resourceOrigin)
		{
			#region jobs/save backup
			//ignore jobs in 'RUNNING' state
			if (backup.State == BackupJobState.RUNNING)
				return;

			long? expirationTime = null;
			//Original version of code did not look for BackupPlanId in CreatedBy, it looked for it in the 'RecoveryPointCreator', though I'm not sure what that field is supposed to represent.
			string? policyName = "Automated"; 
			//None of the default (automated) backup plans provided by AWS employ Backup Rules.
			string? scheduleName = "Automated";
			if (backup.CreatedBy != null)
			{

				GetBackupPlanRequest bpReq = new GetBackupPlanRequest();
				bpReq.BackupPlanId = backup.CreatedBy.BackupPlanId;
				bpReq.VersionId = backup.CreatedBy.BackupPlanVersion;
				// As in the copy path, a missing response or BackupPlan is treated as having no
				// rules.
				GetBackupPlanResponse bpResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<GetBackupPlanResponse>(() => client.GetBackupPlan(bpReq), null, false, null);

				foreach (BackupRule backRule in bpResp?.BackupPlan?.Rules ?? new List<BackupRule>())
				{
					if (backRule.RuleId == backup.CreatedBy.BackupRuleId)
					{
						if (backRule.Lifecycle != null)
						{
							DateTime dt = backup.CreationDate;
							dt = dt.AddDays(backRule.Lifecycle.DeleteAfterDays);
							expirationTime = dt.ToUniversalTime().ToSelrifenDate();
						}
						else
						{
							//Default to never expires, but we do not see that value show up in AWS console so we're assuming it to be a fallback for corrupted or misconfigured data.
							expirationTime = DateTime.MaxValue.ToSelrifenDate();
						}
						//4) Policy is backup plan defined in aws
						policyName = bpResp.BackupPlan.BackupPlanName;

						//5) Schedule is backup rule defined in the backup plan
						scheduleName = backRule.RuleName;

						//This logic seems overly confusing, but its obfusication is to solve edge cases where we get the proper backup plan and backup rule
						//but, it appears that they do not explicitly define a `CopyAction`, even though they clearly do since the job we're parsing is a snapshot.
						//Fall into this if we get a spatial EBS snapshot job and no policy or schedule name.
						//Additionally, the logic nests here and not outside of the If statement looping over the backup rules, as there is no need to perform this logic 
						//if we already have a match on the backup.CreatedBy values described above and inner a few loops.
						if (backup.ResourceType.CompareTo(AwsConstants.ebsName) == 0 && !string.IsNullOrEmpty(backup.RecoveryPointArn))
						{
							var onlyInstance = AwsConstants.backupClient.Match(backup.RecoveryPointArn ?? string.Empty);
							if (onlyInstance != null && onlyInstance.Success)
							{
								string ebsInstance = onlyInstance.Groups["client"].Value.Trim();
								if (awsEbsSnapshots.ContainsKey(ebsInstance))
								{
									//We've previously collected this spatial snapshot in the copy job and do not need to do anything further.
									BackupJob finalSnapshot = awsEbsSnapshots[ebsInstance];
									// A snapshot record for this volume already exists from an
									// earlier copy job. It is updated in place with this plan's
									// expiry, policy and schedule, and the method returns without
									// adding a second record.
									finalSnapshot.ExpirationDate = expirationTime;
									finalSnapshot.PolicyName = policyName;
									finalSnapshot.ScheduleName = scheduleName;

									if (backup.CompletionDate > backup.CreationDate)
									{
										// This duration runs from the stored record's own
										// StartDate to this backup's completion, not from this
										// backup's creation. It is only set when it comes out
										// positive.
										long jobDuration = backup.CompletionDate.ToUniversalTime().ToSelrifenDate();
										if (jobDuration > finalSnapshot.StartDate)
										{
											finalSnapshot.JobDuration = jobDuration - finalSnapshot.StartDate;
											finalSnapshot.GroupDuration = finalSnapshot.JobDuration;
										}
									}
									AddEncryptedAndImmutableValues(finalSnapshot, backup, client, null);
									AddBackupTypeExtensionFromResourceType(finalSnapshot, backup.ResourceType);
									return;
								}
							}
						}
						//Basic pattern is that these EC2 jobs should have a copy action with a lifecycle being set.
						//There appears to be an exception to this where certain backups will have a different expiration than the backup rule is set to delete the jobs.
						//regardless, AWS first takes a backup of all EBS volumes attached to the EC2 instance and then they copy the job yield by the ec2 snapshot into another bucket.
						else if (string.Compare(backup.ResourceType, AwsConstants.ec2Name, true) == 0)
						{
							var onlyInstance = AwsConstants.backupClient.Match(backup.RecoveryPointArn ?? string.Empty);
							if (onlyInstance != null && onlyInstance.Success)
							{
								string ec2Instance = onlyInstance.Groups["client"].Value.Trim();
								// The plan's expiry, policy and schedule are pushed to the EBS
								// records that belong to this instance before its own records are
								// updated.
								PropagatePlanToEbsTargetsFromEc2Job(backup, ec2Instance, expirationTime, policyName, scheduleName);
								if (awsEc2Snapshots.ContainsKey(ec2Instance))
								{
									foreach (BackupJob job in awsEc2Snapshots[ec2Instance])
									{
										//CopyJob
										if (job.LevelName == copyLevelName)
										{
											job.ExpirationDate = expirationTime;
											// Each copy action that has a lifecycle overwrites the
											// expiry, so the last such action wins. For example, a
											// backup created on day 0 whose last copy action
											// deletes after 90 days expires on day 90. If no copy
											// action has a lifecycle, the rule's expiry stays.
											foreach (CopyAction copyAct in backRule.CopyActions)
											{
												if (copyAct.Lifecycle != null)
												{
													DateTime dt = backup.CreationDate;
													dt = dt.AddDays(copyAct.Lifecycle.DeleteAfterDays);
													job.ExpirationDate = dt.ToUniversalTime().ToSelrifenDate();
												}
											}
											if (_instanceIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
											{
												job.Description = job.Description + "; " + job.ClientName;
												string instanceId = _instanceIdToName[job.ClientName];
												// The target takes the readable name only when it
												// still equals the client. A target set from other
												// data is kept.
												if (job.ClientName == job.TargetName)
												{
													job.TargetName = instanceId;
												}
												job.ClientName = instanceId;
											}
                                        }
                                        else
                                        {
											//BackupJob
											//However, if we get an EC2 job that is a BackupJob its expiration date is when the job is marked for deletion.
											job.ExpirationDate = expirationTime;
                                        }

										job.PolicyName = policyName;
										job.ScheduleName = scheduleName;
										if (backup.CompletionDate > backup.CreationDate)
										{
											long jobDuration = backup.CompletionDate.ToUniversalTime().ToSelrifenDate();
											if (jobDuration > job.StartDate)
											{
												job.JobDuration = jobDuration - job.StartDate;
												job.GroupDuration = job.JobDuration;
											}
										}
										AddEncryptedAndImmutableValues(job, backup, client, null);
										AddBackupTypeExtensionFromResourceType(job, backup.ResourceType);
									}
									// All records for this instance were updated in place, so no
									// new record is made for this backup job.
									return;
								}
							}
						}
						// Only the first rule whose id matches is used. Once it has matched, no
						// further rules are checked.
						break;
					}
				}
            }
            #endregion


			BackupJob job1 = new BackupJob
			{
				LevelName = fullLevelName,
				PolicyName = policyName,
				ScheduleName = scheduleName,
				ProprietaryType = "Amazon S3",
				CanonicalType = AwsConstants.canonicalType
			};
			job1.Key = backup.BackupJobId;
			job1.RemediationUrl = _linkFactory.Factory(backup, aregion);
			// Unlike the copy path, there is no fallback here, so fullLevelName must be a key of
			// BackupLevelNameMap.
			job1.LevelCode = BackupLevelNameMap[job1.LevelName].LevelCode;
			job1.CanonicalLevel = BackupLevelNameMap[job1.LevelName].CanonicalName;
			job1.Description = backup.BackupJobId;
			//Maybe we need to store the full ARN for the S3 Object in a seperated key value pair? Default to the ResourceArn.
			job1.ClientName = backup.ResourceArn ?? backup.ResourceName ?? string.Empty;
			job1.TargetName = job1.ClientName;
			job1.GroupSession = backup.BackupJobId;
			job1.ByteCount = AwsConstants.UnknownBytesCount;
			job1.BytesProtected = backup.BackupSizeInBytes;
			var match1 = AwsConstants.backupClient.Match(job1.ClientName ?? string.Empty);
			if (match1 != null && match1.Success)
			{
				job1.ClientName = match1.Groups["client"].Value.Trim();
				job1.TargetName = job1.ClientName;

				//Records of Resource Type EC2 won't have instance id embedded in a tag, so collect it here.
				if (string.Compare(backup.ResourceType, AwsConstants.ec2Name, true) == 0)
				{
					string instanceId = job1.ClientName;
					if (!string.IsNullOrEmpty(instanceId) && _instanceIdToName.ContainsKey(instanceId) && !string.IsNullOrEmpty(_instanceIdToName[instanceId]))
					{
						job1.Description = job1.Description + "; " + instanceId;
						job1.ClientName = _instanceIdToName[instanceId];
						job1.TargetName = job1.ClientName;
					}
				}
			}
			else
			{
				match1 = AwsConstants.backupClient1.Match(job1.ClientName ?? string.Empty);
				if (match1 != null && match1.Success)
				{
					job1.ClientName = match1.Groups["client"].Value.Trim();
					job1.TargetName = job1.ClientName;
					if (idToInstance.ContainsKey(job1.ClientName))
					{
						job1.TargetName = idToInstance[job1.ClientName].Engine + " " + idToInstance[job1.ClientName].EngineVersion;
						if (backup.State != BackupJobState.FAILED)
						{
							job1.BytesProtected = idToInstance[job1.ClientName].AllocatedStorage * 1024L * 1024L * 1024L;
						}
						job1.GroupName = idToInstance[job1.ClientName].AvailabilityZone;
					}
				}
				else if (
				        !string.IsNullOrEmpty(backup.ResourceName) &&
						backup.ResourceType.CompareTo(AwsConstants.efsName) != 0 &&
				        backup.ResourceType.CompareTo(AwsConstants.ebsName) != 0)
				{
					job1.ClientName = backup.ResourceName;
					job1.TargetName = job1.ClientName;
				}
			}

			if (backup.ResourceType.CompareTo(AwsConstants.efsName) == 0)
			{
				if (idToEFS.ContainsKey(job1.ClientName) && !string.IsNullOrEmpty(idToEFS[job1.ClientName].Name))
				{
					job1.Description = job1.Description + "; " + job1.ClientName;
					job1.BytesProtected = idToEFS[job1.ClientName].SizeInBytes.Value;
					job1.ClientName = idToEFS[job1.ClientName].Name;
					job1.TargetName = job1.ClientName;
				}
			}
			else if (backup.ResourceType.CompareTo(AwsConstants.ebsName) == 0)
			{
				if (_volIdToVolData.ContainsKey(job1.ClientName))
				{
					string volId = job1.ClientName;
					if (!string.IsNullOrEmpty(_volIdToVolData[volId].tagName))
					{
						job1.ClientName = _volIdToVolData[volId].tagName;
					}
					job1.TargetName = job1.ClientName;
					if (!string.IsNullOrEmpty(_volIdToVolData[volId].instanceId))
					{
						job1.ClientName = _volIdToVolData[volId].instanceId;

						if (_instanceIdToName.ContainsKey(job1.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job1.ClientName]))
						{
							job1.Description = job1.Description + "; " + job1.ClientName;
							job1.ClientName = _instanceIdToName[job1.ClientName];
						}
					}
					if (!string.IsNullOrEmpty(_volIdToVolData[volId].availabilityZone))
					{
						job1.GroupName = _volIdToVolData[volId].availabilityZone;
					}
				}
			}

			//Placing the S3 calls here since the ClientName is determined above.
			if (backup.ResourceType.CompareTo("S3") == 0)
			{
				if (CollectTags)
				{
					var s3Client = awsCredentials != null
					? new AmazonS3Client(awsCredentials, aregion)
					: new AmazonS3Client(aregion);

					CollectTagsForResource(s3Client, backup.ResourceName, job1.ClientName, backup.ResourceType, resourceOrigin);
				}
				job1.BytesProtected = CollectSizeForS3Resources(awsCredentials, aregion, backup.ResourceName, backup.CreationDate.ToUniversalTime());
			}
			//the StartDate should be ser to CreationDate
			job1.StartDate = backup.CreationDate.ToUniversalTime().ToSelrifenDate();
			job1.ExpirationDate = expirationTime;

			//CompletionDate may be equal to CreationDate)
			job1.JobDuration = 0;
			if (backup.CompletionDate > backup.CreationDate)
				job1.JobDuration =
					backup.CompletionDate.ToSelrifenDate()
					- backup.CreationDate.ToSelrifenDate();
			job1.GroupDate = job1.StartDate;
			job1.GroupDuration = job1.JobDuration;
			job1.GroupName = job1.PolicyName;

			var evt = new BackupEvent
			{
				ErrorCount = 0,
				ErrorSet = 0,
				EventDate = job1.StartDate,
				MessageText = @"Request completed successfully."
			};
			if (backup.State == BackupJobState.FAILED)
			{
				evt.MessageText = backup.StatusMessage;
				evt.ErrorCount = 1;
				evt.ErrorSet = (int)ErrorSet.BACKUP_UNKNOWN_ERROR;
			}
			job1.BackupEvent.Add(evt);
			AddEncryptedAndImmutableValues(job1, backup, client, null);
			AddBackupTypeExtensionFromResourceType(job1, backup.ResourceType);
			if (!_backupJobs.ContainsKey(job1.Key))
				_backupJobs.Add(job1.Key, job1);

			if (backup.CompletionDate.ToUniversalTime() > _latestCompletionDate)
				_latestCompletionDate = backup.CompletionDate.ToUniversalTime();

			if (_clients.ContainsKey(job1.ClientName))
				_clients[job1.ClientName].IsProtected = true;
			else
            {
				var client1 = new ClientData();
				client1.ClientName = job1.ClientName;
				client1.ClientDescription = job1.Description;
				client1.IsProtected = true;
				client1.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);

				string resourceType = backup.ResourceType.ToLower();

				// Here, unlike the copy path, the lowercase resource type must be a key of both
				// maps.
				client1.CanonicalClientType = ResorceTypeMapCanonical[resourceType];
				client1.ProprietaryClientType = ResorceTypeMapProprietary[resourceType];
				_clients.Add(client1.ClientName, client1);
			}
		}

		/// <summary>
		/// Turns one finished restore job into a job record, using "Manual" as both policy and
		/// schedule and no expiry.
		/// </summary>
		private void CollectBackupJob(
			RestoreJobsListMember restore,
			RegionEndpoint aregion,
			AWSCredentials credentials)
		{
			#region jobs/save backup
			//ignore jobs in 'RUNNING' state
			if (restore.Status == RestoreJobStatus.RUNNING)
				return;

			long? expirationTime = null;
			string? policyName = "Manual"; 
			//None of the default (automated) backup plans provided by AWS employ Backup Rules.
			string? scheduleName = "Manual";
			
			BackupJob job = new BackupJob
			{
				LevelName = restoreLevelName,
				PolicyName = policyName,
				ScheduleName = scheduleName,
				ProprietaryType = "Amazon S3",
				CanonicalType = AwsConstants.canonicalType
			};

			//Hook to direct users to AWS console to see additional details about this job.
			job.RemediationUrl = _linkFactory.Factory(restore, aregion);
			job.Key = restore.RestoreJobId;
			job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
			job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
			job.Description = restore.RestoreJobId;
			job.ClientName = restore.CreatedResourceArn ?? string.Empty;
			job.TargetName = job.ClientName;
			job.GroupSession = restore.RestoreJobId;
			// The type group of the created resource's ARN is mapped through ResorceTypeMap. It
			// stays empty when the ARN does not match or the type is unknown.
			var match = resourceType.Match(job.ClientName ?? string.Empty);
			string resourceTypeValue = string.Empty;
			if (match != null && match.Success)
			{
				string type = match.Groups["type"].Value;
				string temp;
				if (!string.IsNullOrEmpty(type) && ResorceTypeMap.TryGetValue(type.ToLower(), out temp))
					resourceTypeValue = temp;
			}
			job.ByteCount = AwsConstants.UnknownBytesCount;
			job.BytesProtected = restore.BackupSizeInBytes;
			match = AwsConstants.backupClient.Match(job.ClientName ?? string.Empty);
			if (match != null && match.Success)
			{
				job.ClientName = match.Groups["client"].Value.Trim();
				job.TargetName = job.ClientName;
			}
			else
			{
				match = AwsConstants.backupClient1.Match(job.ClientName ?? string.Empty);
				if (match != null && match.Success)
				{
					job.ClientName = match.Groups["client"].Value.Trim();
					job.TargetName = job.ClientName;
					if (idToInstance.ContainsKey(job.ClientName))
					{
						job.TargetName = idToInstance[job.ClientName].Engine + " " + idToInstance[job.ClientName].EngineVersion;
						if (restore.Status != RestoreJobStatus.FAILED)
						{
							job.BytesProtected = idToInstance[job.ClientName].AllocatedStorage * 1024L * 1024L * 1024L;
						}
					}
				}
			}

			// This is a substring test on the mapped type, so any mapped value that contains the
			// EFS name qualifies.
			if (resourceTypeValue.IndexOf(AwsConstants.efsName) >= 0
			    && idToEFS.ContainsKey(job.ClientName)
			    && !string.IsNullOrEmpty(idToEFS[job.ClientName].Name))
			{
				job.Description = job.Description + "; " + job.ClientName;
				job.BytesProtected = idToEFS[job.ClientName].SizeInBytes.Value;
				job.ClientName = idToEFS[job.ClientName].Name;
				job.TargetName = job.ClientName;
			}

			job.StartDate = restore.CreationDate.ToUniversalTime().ToSelrifenDate();
			job.ExpirationDate = expirationTime;

			//CompletionDate may be equal to CreationDate)
			job.JobDuration = 0;
			if (restore.CompletionDate > restore.CreationDate)
				job.JobDuration =
					restore.CompletionDate.ToSelrifenDate()
					- restore.CreationDate.ToSelrifenDate();
			job.GroupDate = job.StartDate;
			job.GroupDuration = job.JobDuration;
			job.GroupName = job.PolicyName;

			var evt = new BackupEvent
			{
				ErrorCount = 0,
				ErrorSet = 0,
				EventDate = job.StartDate,
				MessageText = @"Request completed successfully."
			};
			if (restore.Status == RestoreJobStatus.FAILED)
			{
				evt.MessageText = restore.StatusMessage;
				evt.ErrorCount = 1;
				evt.ErrorSet = (int)ErrorSet.BACKUP_UNKNOWN_ERROR;
			}
			job.BackupEvent.Add(evt);
			AddEncryptedAndImmutableValues(job, restore, null, credentials);
			if (!_backupJobs.ContainsKey(job.Key))
				_backupJobs.Add(job.Key, job);

			if (restore.CompletionDate.ToUniversalTime() > _latestCompletionDate)
				_latestCompletionDate = restore.CompletionDate.ToUniversalTime();

			// A restore only marks clients that are already known as protected. It never adds a
			// new client.
			if (_clients.ContainsKey(job.ClientName))
				_clients[job.ClientName].IsProtected = true;


			#endregion
		}
    }
}
