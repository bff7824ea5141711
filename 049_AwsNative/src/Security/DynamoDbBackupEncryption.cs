/*
 * Determines whether a DynamoDB backup is encrypted, returning null when that cannot be known.
 * IsBackupEncrypted first reads the SSE status recorded in the backup's source-table details. If
 * no status is recorded, it takes the table name from the backup ARN and asks IsTableEncrypted,
 * which describes the live table. Both service calls block on the async result, and any exception
 * is logged as a warning and turned into null rather than thrown.
 */
using System;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using AwsNative.Utils;
using Selrifen.ManagedAPI;

namespace AwsNative.Security
{
    public static class DynamoDbBackupEncryption
    {
        public static bool? IsBackupEncrypted(AmazonDynamoDBClient client, string backupArn)
        {
            var describeRequest = new DescribeBackupRequest()
            {
                BackupArn = backupArn
            };
            try
            {
                // Blocking on .Result means a failed call surfaces as an exception that the catch
                // below turns into null.
                var describeBackupResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeBackupAsync(describeRequest).Result);
                var backupDescription = describeBackupResponse?.BackupDescription;
                if (backupDescription?.SourceTableFeatureDetails != null)
                {
                    var description = backupDescription.SourceTableFeatureDetails.SSEDescription;
                    // A missing or empty status counts as unknown, so it falls through to the
                    // table lookup instead of counting as unencrypted.
                    if (description != null && !String.IsNullOrEmpty(description.Status))
                    {
                        // Only ENABLED, compared case-insensitively, gives true; any other
                        // reported status gives false.
                        return string.Equals(description.Status, SSEStatus.ENABLED, StringComparison.OrdinalIgnoreCase);
                    }
                }

                // Sem metadado de SSE no backup, fallback para a tabela de origem
                var tableName = ExtractTableNameFromBackupArn(backupArn);
                if (!string.IsNullOrEmpty(tableName))
                {
                    // A null from the table lookup leaves the backup result null as well.
                    var isTableEncrypted = IsTableEncrypted(client, tableName);
                    if (isTableEncrypted.HasValue)
                        return isTableEncrypted.Value;
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn("CollectDynamoDB - Error collecting encrypted field: " + ex.Message);
                return null;
            }
        }

        public static bool? IsTableEncrypted(AmazonDynamoDBClient client, string tableName)
        {
            try
            {
                if (string.IsNullOrEmpty(tableName))
                    return null;

                var request = new DescribeTableRequest { TableName = tableName };
                var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeTableAsync(request).Result);
                var table = response.Table;
                if (table == null)
                    return null;

                if (table.SSEDescription != null && !String.IsNullOrEmpty(table.SSEDescription.Status))
                    return string.Equals(table.SSEDescription.Status, SSEStatus.ENABLED, StringComparison.OrdinalIgnoreCase);

                // A table that reports no SSE status is treated as encrypted.
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Dynamo DescribeTable failed: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// For a name such as arn:aws:dynamodb:region:acct:table/Orders/backup/x, the text after
        /// ':table/' runs up to the next '/', giving 'Orders'. With no further slash the rest of
        /// the string is used. A missing marker, or nothing after it, gives null.
        /// </summary>
        private static string ExtractTableNameFromBackupArn(string backupArn)
        {
            if (string.IsNullOrEmpty(backupArn))
                return null;

            const string marker = ":table/";
            var markerIdx = backupArn.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
            if (markerIdx < 0)
                return null;

            var start = markerIdx + marker.Length;
            if (start >= backupArn.Length)
                return null;

            var slashAfterTable = backupArn.IndexOf('/', start);
            if (slashAfterTable < 0)
                return backupArn.Substring(start);

            return backupArn.Substring(start, slashAfterTable - start);
        }
    }
}
