/*
 * Collects DynamoDB backup inventory for one region in two phases that share the userNames map.
 * The CloudTrail phase maps a key to the user who made each CreateBackup call, where the key is
 * the UTC long date plus backup name plus table name. The DynamoDB phase lists the backups, builds
 * the same key for each one and marks it Automated when the key is found, otherwise Manual. Each
 * backup is written into mediaSnapshots, and each phase records its own success or failure in the
 * summary, so the first phase must run before the second.
 */
using Amazon;
using Amazon.CloudTrail;
using Amazon.CloudTrail.Model;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.ElasticFileSystem;
using Amazon.ElasticFileSystem.Model;
using Amazon.FSx;
using Amazon.FSx.Model;
using Amazon.Redshift;
using Amazon.Redshift.Model;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AwsNative
{
    public partial class OccupancyDataCollector
    {
        #region Product Collection Methods

        /// <summary>
        /// A failure in one phase does not stop the other, so the summary can get two status
        /// entries for DynamoDB.
        /// </summary>
        void CollectDynamoDB(AWSCredentials awsCredentials, RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, RequestExtension.DataCollectionSummary summary)
        {
            Logger.LogInfo("CollectDynamoDB...");

            try
            {
                // With null credentials the client is built from the region alone, and the SDK
                // resolves credentials from its default chain.
                var client = awsCredentials != null ? new AmazonCloudTrailClient(awsCredentials, aregion) : new AmazonCloudTrailClient(aregion);

                // Only CreateBackup events are requested, at most 50 per page.
                var eventReq = new LookupEventsRequest
                {
                    MaxResults = 50,
                    LookupAttributes = new List<LookupAttribute>() { new LookupAttribute() { AttributeKey = LookupAttributeKey.EventName, AttributeValue = "CreateBackup" } }
                };

                var eventResp = AWSCaptureUtility.GetWithCaptureJson(() => client.LookupEvents(eventReq), "CloudTrail.LookupEvents.CreateBackup", false, null);

                // Clearing here keeps keys from an earlier call from matching this region's
                // backups.
                userNames.Clear();
                while (true)
                {
                    foreach (var @event in eventResp.Events)
                    {
                        // Missing keys on this dynamic object throw, which is what the nested
                        // try/catch blocks below rely on.
                        dynamic jsonObj = _serializer.DeserializeObject(@event.CloudTrailEvent);

                        var userName = string.Empty;
                        try
                        {
                            try
                            {
                                // The session issuer's name is used first, then
                                // userIdentity.userName; if both are missing the event is still
                                // recorded with an empty user.
                                userName = jsonObj[@"userIdentity"][@"sessionContext"][@"sessionIssuer"][@"userName"];
                            }
                            catch (Exception) //no session context user name?
                            {
                                userName = jsonObj[@"userIdentity"][@"userName"];
                            }
                        }
                        catch (Exception ex) 
                        {
                            Logger.LogWarn("CollectDynamoDB - userName: " + ex.Message);
                        }

                        var backupDate = string.Empty;
                        // If eventTime does not parse, the date part of the key stays empty, so
                        // this entry can never match a backup's key.
                        var eventTime = DateTime.MinValue.ToUniversalTime();                   
                        if (DateTime.TryParse(jsonObj[@"eventTime"], out eventTime))
                        {
                            var backupDateUtc = eventTime.ToUniversalTime();
                            // The long date string drops the time of day, so two backups with the
                            // same name and table on the same day share one key.
                            backupDate = backupDateUtc.ToLongDateString();
                        }

                        try
                        {
                            // With no separators, backup name b1 on table t1 gives the key "<long
                            // date>b1t1".
                            backupDate += (string)jsonObj[@"requestParameters"][@"backupName"];
                        }
                        catch (Exception ex)
                        {
                            Logger.LogWarn("CollectDynamoDB - backupName: " + ex.Message);
                        }

                        try
                        {
                            backupDate += (string)jsonObj[@"requestParameters"][@"tableName"];
                        }
                        catch (Exception ex)
                        {
                            Logger.LogWarn("CollectDynamoDB - tableName: " + ex.Message);
                        }

                        // A repeated key overwrites the earlier user, so the last event read wins.
                        userNames[backupDate] = userName;
                    }

                    // An empty NextToken means CloudTrail has no more pages.
                    if (string.IsNullOrEmpty(eventResp.NextToken))
                    {
                        break;
                    }

                    eventReq.NextToken = eventResp.NextToken;
                    eventResp = AWSCaptureUtility.GetWithCaptureJson(() => client.LookupEvents(eventReq), "CloudTrail.LookupEvents.CreateBackup", true, () => new LookupEventsResponse());
                }

                // Success is recorded even when single events failed to yield a user, backup name
                // or table name.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.dynamoDBName);
            }
            catch (Exception ex)
            {
                // userNames may be partly filled here; backups it does not cover are treated as
                // Manual in the next phase.
                var failureMessage = "CollectDynamoDB - LookupEvents: " + ex.Message;
                Logger.LogWarn(failureMessage);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.dynamoDBName, failureMessage);
            }

            try
            {
                var client = awsCredentials != null ? new AmazonDynamoDBClient(awsCredentials, aregion) : new AmazonDynamoDBClient(aregion);
                var backupReq = new ListBackupsRequest();
                // ListBackups pages are read by following LastEvaluatedBackupArn until it is empty.
                do
                {
                var backupResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.ListBackups(backupReq));

                foreach (var backup in backupResp.BackupSummaries)
                {
                    long? expDate = null;

                    var policyName = "Manual";
                    var scheduleName = "Manual";
                    var backupName = backup.BackupName;

                    // This key must be built exactly like the CloudTrail key above, or no backup
                    // will ever be classified as Automated.
                    var backupDate = backup.BackupCreationDateTime.ToUniversalTime().ToLongDateString();
                    backupDate += backup.BackupName;
                    backupDate += backup.TableName;

                    if (userNames.ContainsKey(backupDate))
                    {
                        // A matched backup keeps a null expiration date.
                        policyName = "Automated (" + userNames[backupDate] + ")";
                        scheduleName = "Automated (" + backup.BackupName + ")";
                    }
                    else
                    {
                        // An unmatched backup is labelled Manual and given an expiration date of
                        // DateTime.MaxValue.
                        expDate = DateTime.MaxValue.ToSelrifenDate();
                        scheduleName += " (" + backup.BackupName + ")";
                    }

                    // When the backupId pattern matches the ARN, the captured ID is added to the
                    // name so that backups sharing a name get separate keys.
                    var match = AwsConstants.backupId.Match(backup.BackupArn);
                    if (match != null && match.Success)
                    {
                        backupName +=  " (" + match.Groups["backupID"].Value.Trim() + ")";
                    }

                    // Entries are keyed by the decorated name, so a later backup with the same
                    // name and ID replaces the earlier one.
                    mediaSnapshots[backupName] = new MediaSnapshotInventory
                    {
                        SnapshotID = backupName,
                        ClientName = backup.TableName,
                        TargetName = backup.TableName,
                        Region = aregion.DisplayName,
                        PolicyName = policyName,
                        ScheduleName = scheduleName,

                        CanonicalType = AwsConstants.canonicalType,
                        ProprietaryType = AwsConstants.dynamoDBName + " (" + backup.BackupType + ")",
                        StartDate = backup.BackupCreationDateTime.ToUniversalTime().ToSelrifenDate(),
                        ExpirationDate = expDate,
                        ByteCount = backup.BackupSizeBytes
                    };

                    // This flag is set once at least one backup has been listed in any region.
                    runAwsBackup = true;
                }
                // When LastEvaluatedBackupArn is empty, the loop ends.
                backupReq.ExclusiveStartBackupArn = backupResp.LastEvaluatedBackupArn;
                } while (!string.IsNullOrEmpty(backupReq.ExclusiveStartBackupArn));

                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.dynamoDBName);
            }
            catch (Exception ex)
            {
                // Entries added from earlier pages stay in mediaSnapshots after this failure.
                var failureMessage = "CollectDynamoDB - BackupSummary: " + ex.Message;
                Logger.LogWarn(failureMessage);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.dynamoDBName, failureMessage);
            }
        }        
        #endregion
    }
}
