/*
 * Collects policy-related backup data for one AWS account, region by region, on top of the shared
 * logic in BackupDataCollector. For each region it opens a DataCollectionSummary and runs the EBS
 * and S3 collectors. While validRegion stays true it then records a CloudTrail status, collects
 * EBS policies, and runs the RDS, Redshift and FSx collectors against the same summary.
 * CollectPolicyData picks either this flow or the V1 flow, which keeps the same order but uses the
 * v1 collectors. ResetCollection swaps in empty client and machine maps.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.ManagedAPI.Extensions.RequestExtension;
using Amazon;
using Amazon.Runtime;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.RDS.Model;
using Amazon.RDS;
using Amazon.Redshift;
using Amazon.Redshift.Model;
using Amazon.CloudWatch.Model;
using Amazon.CloudWatch;
using Amazon.CloudTrail;
using Amazon.CloudTrail.Model;
using Amazon.FSx;
using Amazon.DLM;
using Amazon.DLM.Model;
using Amazon.S3;

namespace AwsNative
{
    /// <summary>
    /// Uses the base collector's state (client and machine maps, region flags, time window) and
    /// adds only the per-region policy flow; IsBackupJobsCollection is overridden to return false.
    /// </summary>
    internal class PolicyDataCollector : BackupDataCollector
    {
        public PolicyDataCollector(AWSCredentials credentials, AwsNative.ACCESS_TYPE accessType)
        {
            // Access type and credentials are stored on the base class before any collection runs,
            // and quick evaluation is turned off for this collector.
            SetAccessType(accessType);
            SetCredentials(credentials);
            SetQuickEvaluationEnabled(false);
        }

        /// <summary>
        /// newDataMappingEnabled defaults to true; passing false sends the whole account through
        /// CollectPolicyDataV1 and returns without running the loop below.
        /// </summary>
        public void CollectPolicyData(AWSCredentials awsCredentials, bool newDataMappingEnabled = true)
        {
            // If new data mapping is not enabled, call CollectPolicyData v1.:
            if (!newDataMappingEnabled)
            {
                CollectPolicyDataV1(awsCredentials);
                return; //Stop processing data for this account.
            }

            foreach (RegionEndpoint awsRegion in GetRegionsEndpoint())
            {
                Logger.LogDomInfo("Region {0}", awsRegion.DisplayName);
                // Both flags are reset at the start of every region so that a value left by the
                // previous region does not decide this one. validRegion is read twice below: once
                // after EBS and S3 collection, and again after the EBS policy step.
                validRegion = true; runAwsBackup = false;

                // One summary per region starts with success status and is passed to each
                // collector below; the CloudTrail step adds its own resource status to it.
                DataCollectionSummary summary = SummaryManager.AddSummary(AccountId, GetSummaryAccountLabel(), AccessType, GetCredentialAccessKey(),
                awsRegion, AwsConstants.successStatus, null);

                // EBS 
                CollectEBS(awsCredentials, awsRegion, summary, TagResourceOrigin.CMDBClient, false);

                // Collect S3 Clients
                CollectS3Clients(awsCredentials, awsRegion, summary, TagResourceOrigin.CMDBClient);

                // Do not collect CloudTrail if there is no data for this region.
                if (validRegion)
                {
                    // Create cloud trail client
                    try
                    {
                        AmazonCloudTrailClient cloudTrailClient = awsCredentials != null ?
                            new AmazonCloudTrailClient(awsCredentials, awsRegion) :
                            new AmazonCloudTrailClient(awsRegion);
                        Amazon.CloudTrail.Model.LookupEventsRequest lookupEventsRequest = new Amazon.CloudTrail.Model.LookupEventsRequest();
                        // The request is limited to 50 events, to the collector's
                        // StartTime-to-EndTime window, and to events named CreateSnapshot.
                        lookupEventsRequest.MaxResults = 50;
                        lookupEventsRequest.StartTime = StartTime;
                        lookupEventsRequest.EndTime = EndTime;
                        List<LookupAttribute> lookAttributes = new List<LookupAttribute>();
                        lookAttributes.Add(new LookupAttribute { AttributeKey = new LookupAttributeKey("EventName"), AttributeValue = "CreateSnapshot" });
                        lookupEventsRequest.LookupAttributes = lookAttributes;
                        // Reached only if the client and request were built without throwing. An
                        // exception instead records a failure for the same canonicalType entry,
                        // with a CloudTrail prefix, and the region continues.
                        SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.canonicalType);
                    }
                    catch (Exception e)
                    {
                        string message = "CloudTrail: " + e.Message;
                        Logger.LogWarn(message);
                        SummaryManager.AddFailureResourceStatus(summary, AwsConstants.canonicalType, message);
                    }

                    // Runs whether the CloudTrail step succeeded or failed, as long as the region
                    // is still valid.
                    CollectEbsPolicy(awsCredentials, awsRegion, summary);
                }

                // Checked again rather than merged with the block above, so the RDS, Redshift and
                // FSx collectors see validRegion as it stands after the EBS policy step.
                if (validRegion)
                {
                    CollectRDS(awsCredentials, awsRegion, summary, TagResourceOrigin.CMDBClient, false);
                    CollectRedshift(awsCredentials, awsRegion, summary, TagResourceOrigin.CMDBClient, false);
                    CollectFSx(awsCredentials, awsRegion, summary, TagResourceOrigin.CMDBClient, false);
                }
            }
        }

        /// <summary>
        /// Assigns new empty dictionaries instead of clearing the existing ones, so any holder of
        /// the old dictionaries keeps their contents.
        /// </summary>
        public void ResetCollection()
        {
            this._clients = new Dictionary<string, ClientData>();
            this._vmachines = new Dictionary<string, VMachine>();
        }

        /// <summary>
        /// Returns false, so base logic that checks IsBackupJobsCollection treats this collector as
        /// not collecting backup jobs.
        /// </summary>
        protected override bool IsBackupJobsCollection()
        {
            return false;
        }

        /// <summary>
        /// Same region loop and step order as CollectPolicyData, but with the v1 EBS, RDS, Redshift
        /// and FSx collectors; the S3, CloudTrail and EBS policy steps are shared.
        /// </summary>
        public void CollectPolicyDataV1(AWSCredentials awsCredentials)
        {
            foreach (RegionEndpoint awsRegion in GetRegionsEndpoint())
            {
                Logger.LogDomInfo("Region {0}", awsRegion.DisplayName);
                validRegion = true; runAwsBackup = false;

                DataCollectionSummary summary = SummaryManager.AddSummary(AccountId, GetSummaryAccountLabel(), AccessType, GetCredentialAccessKey(),
                awsRegion, AwsConstants.successStatus, null);

                // EBS 
                CollectEBSv1(awsCredentials, awsRegion, summary, TagResourceOrigin.CMDBClient, false);

                // Collect S3 Clients
                CollectS3Clients(awsCredentials, awsRegion, summary, TagResourceOrigin.CMDBClient);

                // Do not collect CloudTrail if there is no data for this region.
                if (validRegion)
                {
                    // Create cloud trail client
                    try
                    {
                        AmazonCloudTrailClient cloudTrailClient = awsCredentials != null ?
                            new AmazonCloudTrailClient(awsCredentials, awsRegion) :
                            new AmazonCloudTrailClient(awsRegion);
                        Amazon.CloudTrail.Model.LookupEventsRequest lookupEventsRequest = new Amazon.CloudTrail.Model.LookupEventsRequest();
                        lookupEventsRequest.MaxResults = 50;
                        lookupEventsRequest.StartTime = StartTime;
                        lookupEventsRequest.EndTime = EndTime;
                        List<LookupAttribute> lookAttributes = new List<LookupAttribute>();
                        lookAttributes.Add(new LookupAttribute { AttributeKey = new LookupAttributeKey("EventName"), AttributeValue = "CreateSnapshot" });
                        lookupEventsRequest.LookupAttributes = lookAttributes;
                        SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.canonicalType);
                    }
                    catch (Exception e)
                    {
                        string message = "CloudTrail: " + e.Message;
                        Logger.LogWarn(message);
                        SummaryManager.AddFailureResourceStatus(summary, AwsConstants.canonicalType, message);
                    }

                    CollectEbsPolicy(awsCredentials, awsRegion, summary);
                }

                if (validRegion)
                {
                    CollectRDSv1(awsCredentials, awsRegion, summary, TagResourceOrigin.CMDBClient, false);
                    CollectRedshiftV1(awsCredentials, awsRegion, summary, TagResourceOrigin.CMDBClient, false);
                    CollectFSxV1(awsCredentials, awsRegion, summary, TagResourceOrigin.CMDBClient, false);
                }
            }
        }
    }
}
