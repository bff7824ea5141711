/*
 * Gathers DynamoDB backup data for one region in two independent phases. First it pages through
 * CloudTrail CreateBackup events in the StartTime–EndTime window and fills the shared userNames
 * map, keyed by event date plus backup name plus table name, with the requesting user. Then it
 * pages through DynamoDB ListBackups for the same window and passes each BackupSummary to
 * CollectDynamoDBInProgressJob or CollectDynamoDBBackupJob. Each phase has its own try/catch and
 * reports success or failure for dynamoDBName to the summary, so a CloudTrail failure still lets
 * backups be listed.
 */
using Amazon.CloudTrail;
using Amazon.CloudTrail.Model;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions.RequestExtension;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace AwsNative
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// When awsCredentials is null, both clients are built with the region alone and use the
        /// SDK's default credential lookup; isInProgress drops the upper time bound from both
        /// queries and selects the in-progress collector.
        /// </summary>
        protected void CollectDynamoDB(AWSCredentials awsCredentials, Amazon.RegionEndpoint aregion, DataCollectionSummary summary, bool isInProgress = false)
        {
            Logger.LogInfo("CollectDynamoDB...");

            //get user names from cloudtrail
            try
            {
                var cloudTrailClient = (awsCredentials != null) ? new AmazonCloudTrailClient(awsCredentials, aregion) : new AmazonCloudTrailClient(aregion);
                LookupEventsRequest eventReq = new LookupEventsRequest();
                eventReq.MaxResults = 50;
                eventReq.StartTime = StartTime;
                // Leaving EndTime unset for in-progress runs keeps events up to the present in
                // range.
                if (!isInProgress)
                    eventReq.EndTime = EndTime;

                List<LookupAttribute> lookupAttributes = new List<LookupAttribute>();
                lookupAttributes.Add(new LookupAttribute() { AttributeKey = new LookupAttributeKey("EventName"), AttributeValue = "CreateBackup" });
                eventReq.LookupAttributes = lookupAttributes;

                var eventResponse = AWSCaptureUtility.GetWithCaptureJson<LookupEventsResponse>(() => cloudTrailClient.LookupEvents(eventReq),
                    "CloudTrail.LookupEvents.CreateBackup", false, null, "CollectDynamoDB");

                // Clearing first keeps entries from an earlier call, such as another region, out
                // of this run's map.
                userNames.Clear();
                while (true)
                {
                    foreach (Event cEvent in eventResponse.Events)
                    {
                        // CloudTrailEvent is a JSON string; deserializing it to dynamic allows the
                        // nested indexer lookups below, each of which throws when a key is absent.
                        dynamic ev = _serializer.DeserializeObject(cEvent.CloudTrailEvent);

                        string userName = string.Empty;
                        try
                        {
                            // The session issuer's userName is present for assumed-role sessions;
                            // a direct user is read from userIdentity.userName instead, and if
                            // both throw the name stays empty and only a warning is logged.
                            try
                            {
                                userName = ev["userIdentity"]["sessionContext"]["sessionIssuer"]["userName"];
                            }
                            catch (Exception)
                            {
                                userName = ev["userIdentity"]["userName"];
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.LogWarn("CollectDynamoDB - userName: " + e.Message);
                        }
                        string eventTime = string.Empty;
                        DateTime date = DateTime.MinValue.ToUniversalTime();
                        // If eventTime does not parse, the key starts without a date;
                        // ToLongDateString keeps only the day and depends on the current culture.
                        if (DateTime.TryParse(ev["eventTime"], out date))
                        {
                            eventTime = date.ToUniversalTime().ToLongDateString();
                        }
                        try
                        {
                            eventTime += ev["requestParameters"]["backupName"];
                        }
                        catch (Exception e)
                        {
                            Logger.LogWarn("CollectDynamoDB - backupName: " + e.Message);
                        }
                        try
                        {
                            eventTime += ev["requestParameters"]["tableName"];
                        }
                        catch (Exception e)
                        {
                            Logger.LogWarn("CollectDynamoDB - tableName: " + e.Message);
                        }

                        // The key has the form long date, then backup name, then table name, with
                        // no separators. Two backups with the same name and table on the same day
                        // share a key, and the indexer lets the later event overwrite the earlier
                        // one instead of throwing as Add would.
                        userNames[eventTime] = userName;
                    }

                    if (string.IsNullOrEmpty(eventResponse.NextToken))
                        break;

                    eventReq.NextToken = eventResponse.NextToken;
                    eventResponse = AWSCaptureUtility.GetWithCaptureJson<LookupEventsResponse>(() => cloudTrailClient.LookupEvents(eventReq),
                        "CloudTrail.LookupEvents.CreateBackup", true, () => new LookupEventsResponse(), "CollectDynamoDB");
                }
                // Reached only after every page is read; an exception outside the inner try
                // blocks, such as from deserializing, skips to the failure branch.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.dynamoDBName);
            }
            catch (Exception e1)
            {
                string message = "CollectDynamoDB - LookupEvents: " + e1.Message;
                Logger.LogWarn(message);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.dynamoDBName, message);
            }

            try
            {
                // A separate try block, so ListBackups still runs when the CloudTrail lookup above
                // failed.
                var dynamoDBClient = (awsCredentials != null) ? new AmazonDynamoDBClient(awsCredentials, aregion) : new AmazonDynamoDBClient(aregion);
                var backupReq = new ListBackupsRequest();
                backupReq.TimeRangeLowerBound = StartTime;
                if (!isInProgress)
                    backupReq.TimeRangeUpperBound = EndTime;

                // ListBackups pages are read by following LastEvaluatedBackupArn until it is empty.
                do
                {
                var listBackupsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListBackupsResponse>(() => dynamoDBClient.ListBackups(backupReq),
                    null, false, null);

                foreach (BackupSummary backup in listBackupsResponse.BackupSummaries)
                {
                    try
                    {
                        if (isInProgress)
                            CollectDynamoDBInProgressJob(backup, aregion);
                        else
                            CollectDynamoDBBackupJob(backup, aregion, dynamoDBClient);
                        // Set only when a backup's collector returns without throwing; with no
                        // backups in range it is left unchanged.
                        runAwsBackup = true;
                    }
                    catch (Exception e3)
                    {
                        // A failing backup is recorded in the summary and the loop moves on to the
                        // next one.
                        string message = "CollectDynamoDB - BackupSummary: " + e3.Message;
                        Logger.LogWarn(message);
                        SummaryManager.AddFailureResourceStatus(summary, AwsConstants.dynamoDBName, message);
                    }
                }
                backupReq.ExclusiveStartBackupArn = listBackupsResponse.LastEvaluatedBackupArn;
                } while (!string.IsNullOrEmpty(backupReq.ExclusiveStartBackupArn));
                // Added even when per-backup failures were recorded above, so the summary can hold
                // both kinds of status for dynamoDBName.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.dynamoDBName);
            }
            catch (Exception e2)
            {
                // A failure here stops reading any remaining pages.
                string message = "CollectDynamoDB - ListBackups: " + e2.Message;
                Logger.LogWarn(message);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.dynamoDBName, message);
            }
        }
    }
}
