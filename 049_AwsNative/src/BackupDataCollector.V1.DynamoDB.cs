/*
 * Gathers DynamoDB backup information for one region in two independent passes. The first pass
 * pages through CloudTrail CreateBackup events from StartTime, and up to EndTime unless
 * in-progress mode is set. It records in the shared userNames map who requested each backup, keyed
 * by a date string plus the backup name and table name. The second pass pages through DynamoDB
 * ListBackups over the same window and passes each summary to either the in-progress or the
 * completed job collector. Each pass reports its own success or failure to the summary, so a
 * CloudTrail failure does not stop the backup listing.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.CostExplorer;
using Amazon.ElasticFileSystem;
using Amazon.EC2;
using Selrifen.ManagedAPI;
using Microsoft.Win32;
using AwsNative.Utils;
using System.Numerics;
using Amazon.EC2.Model;
using Selrifen.ManagedAPI.Extensions.RequestExtension;
using Amazon.CloudTrail;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using Amazon.DynamoDBv2.DocumentModel;
using DbLinq.Schema.Dbml;
using Amazon.CloudWatch.Model;
using Amazon.SecurityToken;
using Amazon.SecurityToken.Model;
using static AwsNative.Utils.AWSCaptureUtility;
using Amazon.Auth.AccessControlPolicy;



namespace AwsNative
{
    partial class BackupDataCollector

    {
        /// <summary>
        /// With null credentials, both clients are built from the region alone and so use the SDK's
        /// default credential resolution.
        /// </summary>
        protected void CollectDynamoDBv1(Amazon.Runtime.AWSCredentials awsCredentials, Amazon.RegionEndpoint aregion, DataCollectionSummary summary, bool isInProgress = false)
        {
            Logger.LogInfo($"CollectDynamoDBv1...");


            try
            {
                var cloudTrailClient = awsCredentials != null
                    ? new AmazonCloudTrailClient(awsCredentials, aregion)
                    : new AmazonCloudTrailClient(aregion);

                var eventReq = new Amazon.CloudTrail.Model.LookupEventsRequest();
                eventReq.MaxResults = 50;
                eventReq.StartTime = this.StartTime;
                // In-progress mode leaves the end time open, so events up to the present are
                // included.
                if (!isInProgress)
                    eventReq.EndTime = this.EndTime;
                var lookupAttributes = new System.Collections.Generic.List<Amazon.CloudTrail.Model.LookupAttribute>();
                lookupAttributes.Add(new Amazon.CloudTrail.Model.LookupAttribute()
                {
                    AttributeKey = new Amazon.CloudTrail.LookupAttributeKey("EventName"),
                    AttributeValue = "CreateBackup",
                });
                eventReq.LookupAttributes = lookupAttributes;

                var eventResp = AWSCaptureUtility.GetWithCaptureJson(() => cloudTrailClient.LookupEvents(eventReq), "CloudTrail.LookupEvents.CreateBackup", false, null, Utility.GetCallerMemberName());

                // The map is cleared before it is refilled, so entries from an earlier call cannot
                // carry over; it is complete before the backup pass starts.
                userNames.Clear();
                do
                {


                    foreach (var eventRes in eventResp.Events)
                    {
                        // The event's raw JSON text is deserialized into a dynamic object so that
                        // nested fields can be read by key, and a missing key throws.
                        dynamic eventDes = _serializer.DeserializeObject(eventRes.CloudTrailEvent);

                        var userName = string.Empty;
                        try
                        {
                            try
                            {
                                // Sessions from an assumed role carry the name under
                                // sessionIssuer. If that lookup throws, the plain IAM userName is
                                // tried, and if that also fails the name stays empty and a warning
                                // is logged.
                                userName = eventDes["userIdentity"]["sessionContext"]["sessionIssuer"]["userName"];

                            }
                            catch (Exception)
                            {
                                userName = eventDes["userIdentity"]["userName"];
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogWarn($"CollectDynamoDB - userName: " + ex.Message);
                        }

                        var startTime = string.Empty;
                        // If eventTime does not parse, startTime stays empty and the key has no
                        // date prefix.
                        DateTime dt = DateTime.MinValue.ToUniversalTime();

                        if (DateTime.TryParse(eventDes["eventTime"], out dt))
                        {
                            // The long date string drops the time of day, so two backups of the
                            // same table with the same name at 09:00 and 17:00 on one day give the
                            // same key.
                            startTime = dt.ToUniversalTime().ToLongDateString();
                        }

                        // The key is the date, backup name and table name joined with no
                        // separators; a missing part is skipped after a warning.
                        var vaultName = startTime;
                        try
                        {
                            vaultName += eventDes["requestParameters"]["backupName"];

                        }
                        catch (Exception ex)
                        {
                            Logger.LogWarn($"CollectDynamoDB - backupName: " + ex.Message);
                        }
                        try
                        {
                            // For DynamoDBV1, CloudTrail records contain the table name in requestParameters.tableName
                            vaultName += eventDes["requestParameters"]["tableName"];
                        }
                        catch (Exception ex)
                        {
                            Logger.LogWarn($"CollectDynamoDB - tableName: " + ex.Message);
                        }

                        // The indexer overwrites rather than throws, so for a duplicate key the
                        // event processed last wins.
                        userNames[vaultName] = userName;

                    }

                    if (string.IsNullOrEmpty(eventResp.NextToken))
                    {
                        break;
                    }
                    // Later pages reuse the same request with only the continuation token added,
                    // so the event name and time filters still apply.
                    eventReq.NextToken = eventResp.NextToken;

                    eventResp = AWSCaptureUtility.GetWithCaptureJson(() => cloudTrailClient.LookupEvents(eventReq), "CloudTrail.LookupEvents.CreateBackup", true, () => new Amazon.CloudTrail.Model.LookupEventsResponse(), Utility.GetCallerMemberName());

                
                } while (true);
                // Success is recorded only after every page is read; any exception skips to the
                // catch, and the second pass still runs.
                this.SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.dynamoDBName);
            }
            catch (Exception ex)
            {
                string errorMessage = $"CollectDynamoDBv1 - LookupEvents: {ex.Message}";
                Logger.LogWarn(errorMessage);
                this.SummaryManager.AddFailureResourceStatus(summary, AwsConstants.dynamoDBName, errorMessage);
            }


            try
            {
                // A separate try block lets the backup listing run even when the CloudTrail pass
                // failed.
                var DynamoClient = awsCredentials != null
                    ? new AmazonDynamoDBClient(awsCredentials, aregion)
                    : new AmazonDynamoDBClient(aregion);
                var backupReq = new Amazon.DynamoDBv2.Model.ListBackupsRequest();
                backupReq.TimeRangeLowerBound = this.StartTime;
                if (!isInProgress)
                    backupReq.TimeRangeUpperBound = this.EndTime;
                // ListBackups pages are read by following LastEvaluatedBackupArn until it is empty.
                do
                {
                var backupResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => DynamoClient.ListBackups(backupReq), null, false, null);
                foreach (var b in backupResp.BackupSummaries)

                {
                    // A failure on one summary is logged and recorded, and the loop continues with
                    // the remaining summaries.
                    try
                    {
                        if (isInProgress)
                        {
                            CollectDynamoDBInProgressJobV1(b, aregion);
                        }
                        else
                        {
                            CollectDynamoDBBackupJobV1(b, aregion);
                        }
                        // The flag is set only when at least one summary was processed without
                        // throwing.
                        runAwsBackup = true;
                    }
                    catch (Exception ex)
                    {
                        string errorMessage = $"CollectDynamoDBv1 - BackupSummary: {ex.Message}";
                        Logger.LogWarn(errorMessage);
                        this.SummaryManager.AddFailureResourceStatus(summary, AwsConstants.dynamoDBName, errorMessage);
                    }
                } 
                // An empty LastEvaluatedBackupArn marks the last page and ends the loop.
                backupReq.ExclusiveStartBackupArn = backupResp.LastEvaluatedBackupArn;
                } while (!string.IsNullOrEmpty(backupReq.ExclusiveStartBackupArn));
                // This success entry is added even if some summaries recorded failures, so
                // dynamoDBName can hold both statuses.
                this.SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.dynamoDBName);
            }
            catch (Exception ex)
            {
                string errorMessage = $"CollectDynamoDBv1 - ListBackups: {ex.Message}";
                Logger.LogWarn(errorMessage);
                this.SummaryManager.AddFailureResourceStatus(summary, AwsConstants.dynamoDBName, errorMessage);
            }
        }
    }
} 
