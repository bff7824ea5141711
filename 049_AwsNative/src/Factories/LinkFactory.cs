/*
 * Builds AWS console links for reported resources: one Factory overload per SDK model type, plus
 * one for a dynamic event whose resource ARN is taken apart. Every overload puts the
 * RegionEndpoint's SystemName into both the host name and the region query parameter, and
 * URL-encodes the identifier read from the model. Each returns null instead of throwing when the
 * region name or a required identifier is empty, or when anything inside the try fails, and it
 * logs a warning in that last case. The overloads share no state, so one instance can serve any
 * number of calls.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Amazon;
using Amazon.Backup.Model;
using Amazon.DynamoDBv2.Model;
using Amazon.EC2.Model;
using Amazon.FSx.Model;
using Amazon.RDS.Model;
using Amazon.Redshift.Model;
using AwsNative.Utils;
using Selrifen.ManagedAPI;

namespace AwsNative.Factories;
	internal class LinkFactory
    {
        /// <summary>
        /// Reads the first entry of the event's "resources" list and returns that entry's "ARN"
        /// value as text, ignoring later entries. It returns null when the list is missing, is not
        /// an IList&lt;object&gt; or is empty, and also when reading throws, after logging a
        /// warning.
        /// </summary>
        private string GetResourceArn(object ctEvent)
        {
            try
            {
                // The as cast yields null when the value is some other type, so the null-and-count
                // check below covers a wrong type as well as a missing or empty list.
                var resources = DynamicExtensions.TryGetValue(ctEvent, "resources") as IList<object>;
                
                if (resources != null && resources.Count > 0)
                {
                    // The ?. keeps a missing ARN as null instead of calling ToString on it.
                    var resourceArn = DynamicExtensions.TryGetValue(resources[0], "ARN")?.ToString();
                    return resourceArn;
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Warning: Failed to get ResourceARN in GetResourceArn. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Splits the event's first resource ARN into a console path. The service is the text
        /// StringUtils.GetBetween finds between "arn:aws:" and ":", the segment between the last
        /// two slashes becomes a pluralized section, and the text after the last slash becomes the
        /// item name. For example, arn:aws:svc:us-east-1:111:type/parent/Name gives service svc,
        /// section parents and item name.
        /// </summary>
        public string Factory(dynamic ctEvent, RegionEndpoint aregion)
        {
            try
            {
                // A null aregion throws here, and the catch below turns that into null as well.
                if (string.IsNullOrEmpty(aregion.SystemName))
                    return null;

                string resoureArn = GetResourceArn(ctEvent);

                // Null when the event carries no resource ARN, so no link is attempted.
                if (string.IsNullOrEmpty(resoureArn))
                    return null;

                string resource = AwsNative.Utils.StringUtils.GetBetween(resoureArn, "arn:aws:", ":");

                // The resource part needs at least two slashes; with fewer, no section and name
                // can be cut out and the method returns null.
                int slashPos = resoureArn.LastIndexOf("/");

                if (slashPos == -1)
                    return null;

                // Searches only the text before the last slash, so this finds the slash just
                // before the section segment.
                int slashPos2 = resoureArn.Substring(0, slashPos).LastIndexOf("/");

                if (slashPos2 == -1)
                    return null;

                // Text strictly between the last two slashes, e.g. "parent" in "type/parent/Name";
                // it is empty when the two slashes are adjacent, and that case is rejected below.
                string resource2 = resoureArn.Substring(slashPos2 + 1, slashPos - slashPos2 - 1);

                // Everything after the last slash; this is empty when the ARN ends with a slash.
                string resourceNameValue = resoureArn.Substring(slashPos + 1);

                if (string.IsNullOrEmpty(resource2) || string.IsNullOrEmpty(resourceNameValue))
                    return null;

                // The section gets an "s" appended, and the name is lowercased before
                // URL-encoding, so "parent/Name" becomes the fragment "#/parents/name"; {1} fills
                // both host and query with the region.
                string link = string.Format("https://{1}.console.aws.amazon.com/{0}/home?region={1}#/{2}/{3}",
                    resource,
                    aregion.SystemName,
                    resource2 + "s",
                    HttpUtility.UrlEncode(resourceNameValue.ToLower()));

                return link;
            }
            catch (Exception ex)
            {
                // Any failure, including a null argument, is logged and becomes null, so a caller
                // can leave the link empty.
                Logger.LogWarn("Error generating remediate_url for RegionEndpoint. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Links to the task page under the datasync console path by TaskId; a null task throws
        /// inside the try and also ends as null.
        /// </summary>
        public string Factory(DataRepositoryTask task, RegionEndpoint aregion)
        {
            try
            {
                if (string.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(task.TaskId))
                {
                    return null;
                }

                string link = string.Format("https://{0}.console.aws.amazon.com/datasync/home?region={0}#tasks/{1}",
                    aregion.SystemName,
                    HttpUtility.UrlEncode(task.TaskId));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for DataRepositoryTask. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Uses the same db-snapshot page fragment as the DBSnapshot overload; Engine and
        /// DBClusterSnapshotIdentifier are both required, and each is URL-encoded separately into
        /// the engine and id parameters.
        /// </summary>
        public string Factory(DBClusterSnapshot snapshot, RegionEndpoint aregion)
        {
            try
            {
                if (String.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(snapshot.DBClusterSnapshotIdentifier) || string.IsNullOrEmpty(snapshot.Engine))
                {
                    return null;
                }

                string link = string.Format("https://{0}.console.aws.amazon.com/rds/home?region={0}#db-snapshot:engine={1};id={2}",
                    aregion.SystemName,
                    HttpUtility.UrlEncode(snapshot.Engine),
                    HttpUtility.UrlEncode(snapshot.DBClusterSnapshotIdentifier));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for DBClusterSnapshot. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Restore jobs link to the Backup console's jobs/restore page by RestoreJobId.
        /// </summary>
        public string Factory(RestoreJobsListMember restore, RegionEndpoint aregion)
        {
            try
            {
                if (string.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(restore.RestoreJobId))
                {
                    return null;
                }

                string link = string.Format("https://{0}.console.aws.amazon.com/backup/home?region={0}#jobs/restore/{1}",
                    aregion.SystemName,
                    HttpUtility.UrlEncode(restore.RestoreJobId));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for RestoreJobsListMember. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Links to the redshiftv2 cluster-details page, with the cluster identifier URL-encoded as
        /// the cluster parameter.
        /// </summary>
        public string Factory(Cluster cluster, RegionEndpoint aregion)
        {
            try
            {
                if (string.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(cluster.ClusterIdentifier))
                {
                    return null;
                }

                string link = string.Format("https://{0}.console.aws.amazon.com/redshiftv2/home?region={0}#cluster-details?cluster={1}",
                    aregion.SystemName,
                    HttpUtility.UrlEncode(cluster.ClusterIdentifier));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for Cluster. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Backup jobs link to the Backup console's #/jobs/backup page by BackupJobId.
        /// </summary>
        public string Factory(Amazon.Backup.Model.BackupJob backup, RegionEndpoint aregion)
        {
            try
            {
                if (String.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(backup.BackupJobId))
                {
                    return null;
                }

                string link = string.Format("https://{0}.console.aws.amazon.com/backup/home?region={0}#/jobs/backup/{1}",
                    aregion.SystemName,
                    HttpUtility.UrlEncode(backup.BackupJobId));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for BackupJob. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Copy jobs link to the Backup console's #/jobs/copy page by CopyJobId.
        /// </summary>
        public string Factory(CopyJob copy, RegionEndpoint aregion)
        {
            try
            {
                if (String.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(copy.CopyJobId))
                {
                    return null;
                }

                string link = string.Format("https://{0}.console.aws.amazon.com/backup/home?region={0}#/jobs/copy/{1}",
                    aregion.SystemName,
                    HttpUtility.UrlEncode(copy.CopyJobId));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for CopyJob. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Needs both Engine and DBSnapshotIdentifier; if either is empty the result is null.
        /// </summary>
        public string Factory(DBSnapshot snapshot, RegionEndpoint aregion)
        {
            try
            {
                if (String.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(snapshot.Engine) || string.IsNullOrEmpty(snapshot.DBSnapshotIdentifier))
                {
                    return null;
                }

                string link = string.Format("https://{0}.console.aws.amazon.com/rds/home?region={0}#db-snapshot:engine={1};id={2}",
                    aregion.SystemName,
                    HttpUtility.UrlEncode(snapshot.Engine),
                    HttpUtility.UrlEncode(snapshot.DBSnapshotIdentifier));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for DBSnapshot. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// FSx backups link to the fsx console's backup-details page by BackupId.
        /// </summary>
        public string Factory(Amazon.FSx.Model.Backup backup, RegionEndpoint aregion)
        {
            try
            {
                if (String.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(backup.BackupId))
                {
                    return null;
                }

                string link = string.Format("https://{0}.console.aws.amazon.com/fsx/home?region={0}#backup-details/{1}",
                    aregion.SystemName,
                    HttpUtility.UrlEncode(backup.BackupId));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for FSx.Model.Backup. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        public string Factory(Amazon.EC2.Model.Snapshot snapshot, RegionEndpoint aregion)
        {
            try
            {
                if (String.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(snapshot.SnapshotId))
                {
                    return null;
                }

                // The region is passed twice, as {0} and {1}, so the host name and the query
                // parameter get the same value.
                string link = string.Format("https://{0}.console.aws.amazon.com/ec2/home?region={1}#SnapshotDetails:snapshotId={2}",
                    aregion.SystemName,
                    aregion.SystemName,
                    HttpUtility.UrlEncode(snapshot.SnapshotId));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for EC2.Model.Snapshot. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        public string Factory(Amazon.Redshift.Model.Snapshot snapshot, RegionEndpoint aregion)
        {
            try
            {
                if (String.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(snapshot.SnapshotIdentifier))
                {
                    return null;
                }

                string link = string.Format("https://{0}.console.aws.amazon.com/redshiftv2/home?region={1}#SnapshotDetails:snapshotId={2}",
                    aregion.SystemName,
                    aregion.SystemName,
                    HttpUtility.UrlEncode(snapshot.SnapshotIdentifier));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for Redshift.Model.Snapshot. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// The whole BackupArn, colons and slashes included, is URL-encoded into the backupArn
        /// parameter; HttpUtility.UrlEncode turns each ':' into "%3a".
        /// </summary>
        public string Factory(BackupSummary backup, RegionEndpoint aregion)
        {
            try
            {
                if (String.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(backup.BackupArn))
                {
                    return null;
                }

                string link = string.Format("https://{0}.console.aws.amazon.com/dynamodbv2/home?region={1}#backup-details?backupArn={2}",
                    aregion.SystemName,
                    aregion.SystemName,
                    HttpUtility.UrlEncode(backup.BackupArn));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for BackupSummary. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Links to the database page for the event's SourceIdentifier with is-cluster=false, so
        /// the source opens as a DB instance page.
        /// </summary>
        public string Factory(Amazon.RDS.Model.Event rdsEvent, RegionEndpoint aregion)
        {
            try
            {
                if (String.IsNullOrEmpty(aregion.SystemName) || string.IsNullOrEmpty(rdsEvent.SourceIdentifier))
                {
                    return null;
                }

                string link = string.Format("https://{0}.console.aws.amazon.com/rds/home?region={0}#database:id={1};is-cluster=false",
                    aregion.SystemName,
                    HttpUtility.UrlEncode(rdsEvent.SourceIdentifier));

                return link;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error generating remediate_url for RDS.Model.Event. Ex: {0}. Stack: {1}", ex.Message, ex.StackTrace);
                return null;
            }
        }
    }
