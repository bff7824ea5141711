/*
 * Gathers one region's DynamoDB backups into the shared snapshot dictionary and labels each one
 * Automated or Manual. The first pass pages through CloudTrail CreateBackup events and fills the
 * class-level userNames map, mapping a key of UTC long date string plus backup name plus table
 * name to the user who made the call. The second pass pages through ListBackups, rebuilds the same
 * key for each backup and uses a hit to name that user in the policy. Each pass catches its own
 * exceptions and records its own status in the summary, so the listing still runs when the
 * CloudTrail pass fails.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Amazon.Runtime;
using Amazon.CloudTrail;
using Amazon.CloudTrail.Model;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using System.Text.RegularExpressions;
using AwsNative.Utils;

namespace AwsNative
{
    public partial class OccupancyDataCollector
    {
        /// <summary>
        /// Entries in mediaSnapshots are added or replaced by key, and the summary can receive two
        /// DynamoDB status entries, one per pass.
        /// </summary>
        private void CollectDynamoDBv1(
            AWSCredentials awsCredentials,
            Amazon.RegionEndpoint aregion,
            ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots,
            Selrifen.ManagedAPI.Extensions.RequestExtension.DataCollectionSummary summary)
        {
            Logger.LogInfo("CollectDynamoDB...");

            try
            {
                // With null credentials the client is built from the region alone, so the SDK
                // resolves credentials itself.
                AmazonCloudTrailClient client = awsCredentials != null ? new AmazonCloudTrailClient(awsCredentials, aregion) : new AmazonCloudTrailClient(aregion);
                LookupEventsRequest eventReq = new LookupEventsRequest() { MaxResults = 50 };

                eventReq.LookupAttributes = new List<LookupAttribute>
                {
                    new LookupAttribute
                    {
                        AttributeKey = "EventName",
                        AttributeValue = "CreateBackup",
                    },
                };

                LookupEventsResponse lookupEventsResponse = AWSCaptureUtility.GetWithCaptureJson<LookupEventsResponse>(() => client.LookupEvents(eventReq), "CloudTrail.LookupEvents.CreateBackup", false, null);
                // The map is cleared only after the first page comes back, so if that call throws,
                // entries from an earlier run stay in place.
                userNames.Clear();

                while (true)
                {
                    foreach (Amazon.CloudTrail.Model.Event ev in lookupEventsResponse.Events)
                    {
                        dynamic evObj = _serializer.DeserializeObject(ev.CloudTrailEvent);

                        string userName = string.Empty;
                        // An assumed-role caller's name sits under sessionIssuer and an IAM user's
                        // under userIdentity. If both lookups throw, userName stays empty and only
                        // a warning is logged.
                        try
                        {
                            try
                            {
                                userName = evObj["userIdentity"]["sessionContext"]["sessionIssuer"]["userName"];
                            }
                            catch (Exception)
                            {
                                userName = evObj["userIdentity"]["userName"];
                            }
                        }
                        catch (Exception ex1)
                        {
                            Logger.LogWarn($"CollectDynamoDB - userName: {ex1.Message}");
                        }

                        string backupName = string.Empty;
                        DateTime evTime = DateTime.MinValue.ToUniversalTime();
                        if (DateTime.TryParse(evObj["eventTime"], out evTime))
                        {
                            DateTime evTimeLocal = evTime.ToUniversalTime();
                            backupName = evTimeLocal.ToLongDateString();
                        }

                        try
                        {
                            // For backup "nightly" on table "Orders", the key becomes "<long
                            // date>nightlyOrders".
                            backupName += evObj["requestParameters"]["backupName"];
                        }
                        catch (Exception ex3)
                        {
                            Logger.LogWarn($"CollectDynamoDB - backupName: {ex3.Message}");
                        }

                        try
                        {
                            backupName += evObj["requestParameters"]["tableName"];
                        }
                        catch (Exception ex3)
                        {
                            Logger.LogWarn($"CollectDynamoDB - tableName: {ex3.Message}");
                        }

                        // The indexer overwrites on a duplicate key, so same-named backups of one
                        // table on one day keep the last user read.
                        userNames[backupName] = userName;
                    }

                    // An empty NextToken marks the last CloudTrail page.
                    if (string.IsNullOrEmpty(lookupEventsResponse.NextToken))
                    {
                        break; //exit while loop
                    }

                    eventReq.NextToken = lookupEventsResponse.NextToken;
                    lookupEventsResponse = AWSCaptureUtility.GetWithCaptureJson<LookupEventsResponse>(() => client.LookupEvents(eventReq), "CloudTrail.LookupEvents.CreateBackup", true, () => new LookupEventsResponse());
                }
                // This records success for the CloudTrail pass alone; the backup pass adds its own
                // status.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.dynamoDBName);
            }
            catch (Exception ex)
            {
                var message = $"CollectDynamoDB - LookupEvents: {ex.Message}";
                Logger.LogWarn($"{message}");
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.dynamoDBName, $"{message}");
            }

            try
            {
                AmazonDynamoDBClient client = awsCredentials != null ? new AmazonDynamoDBClient(awsCredentials, aregion) : new AmazonDynamoDBClient(aregion);

                ListBackupsRequest backupReq = new ListBackupsRequest();
                // ListBackups pages are read by following LastEvaluatedBackupArn until it is empty.
                do
                {
                ListBackupsResponse backupResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.ListBackups(backupReq));
                foreach (BackupSummary b in backupResp.BackupSummaries)
                {
                    long? expire = null;
                    string policyName = "Manual";
                    string scheduleName = "Manual";

                    string backupName = b.BackupName;
                    // A missing creation time defaults to DateTime.MinValue, which yields a key no
                    // event can match.
                    DateTime backupCreationTime = b.BackupCreationDateTime.GetValueOrDefault();
                    backupCreationTime = backupCreationTime.ToUniversalTime();

                    string backupCreationTimeString = backupCreationTime.ToLongDateString();
                    backupCreationTimeString += b.BackupName;
                    backupCreationTimeString += b.TableName;

                    // A hit means a CreateBackup event with the same day, name and table was
                    // found. The policy then names the caller and the expiration stays null.
                    if (userNames.ContainsKey(backupCreationTimeString))
                    {
                        policyName = $"Automated ({userNames[backupCreationTimeString]})";
                        scheduleName = $"Automated ({b.BackupName})";
                    }
                    else
                    {
                        // Backups with no matching event are given the maximum date as their
                        // expiration.
                        expire = SelrifenUtils.ToSelrifenDate(DateTime.MaxValue);
                        scheduleName = $"{scheduleName} ({b.BackupName})";
                    }

                    // Appending the ID from the ARN keeps same-named backups from overwriting each
                    // other in mediaSnapshots. Without a regex match, the bare name is the key.
                    Match match = AwsConstants.backupId.Match(b.BackupArn);

                    if (match != null && match.Success)
                    {
                        backupName = $"{backupName} ({match.Groups["backupID"].Value.Trim()})";
                    }

                    mediaSnapshots[backupName] = new MediaSnapshotInventory
                    {
                        SnapshotID = backupName,
                        ClientName = b.TableName,
                        TargetName = b.TableName,
                        Region = aregion.DisplayName,
                        PolicyName = policyName,
                        ScheduleName = scheduleName,
                        CanonicalType = AwsConstants.canonicalType,
                        ProprietaryType = $"{AwsConstants.dynamoDBName} ({b.BackupType})",
                        StartDate = SelrifenUtils.ToSelrifenDate(b.BackupCreationDateTime.ToUniversalTime()),
                        ExpirationDate = expire,
                        ByteCount = b.BackupSizeBytes
                    };
                    // The flag is set once per recorded backup, so it stays unchanged when no
                    // backups are listed.
                    runAwsBackup = true;
                }
                // A null or empty LastEvaluatedBackupArn ends the loop. Otherwise the next request
                // starts after that ARN.
                backupReq.ExclusiveStartBackupArn = backupResp.LastEvaluatedBackupArn;
                } while (!string.IsNullOrEmpty(backupReq.ExclusiveStartBackupArn));
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.dynamoDBName);
            }
            catch (Exception ex)
            {
                // Snapshots added before the failure stay in the dictionary.
                var message = $"CollectDynamoDB - BackupSummary: {ex.Message}";
                Logger.LogWarn($"{message}");
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.dynamoDBName, $"{message}");
            }
        }
    }
}
