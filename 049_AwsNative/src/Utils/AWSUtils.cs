/*
 * Static helpers that pull pieces out of AWS ARN strings and sort AWS resources into kinds. Most
 * parsers match the ARN with a regular expression or split it on ':' or '/' and return the segment
 * they find. When the input is empty or does not fit, they return null, or "ND" for the service
 * name. The snapshot helpers decide whether an EC2 snapshot belongs to AWS Backup. They check the
 * description against a pattern from AwsConstants first and fall back to tag keys. No member keeps
 * state, so they can be called in any order.
 */
using Amazon.Backup.Model;
using Amazon.EC2.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AwsNative.Utils
{
    class AWSUtils
    {

        /// <summary>
        /// Returns the logical prefix of a name ending in -&lt;8+ digits&gt;-&lt;8+ lowercase
        /// hex&gt;, taken from the text after the ARN's last colon, or null when the text has no
        /// such shape.
        /// </summary>
        public static string? TryExtractLogicalName(string resourceArn)
        {
            if (string.IsNullOrEmpty(resourceArn))
            {
                return null;
            }

            int lastColon = resourceArn.LastIndexOf(':');
            // A colon at the very end leaves nothing to match, so null is returned without running
            // the pattern.
            if (lastColon < 0 || lastColon + 1 >= resourceArn.Length)
            {
                return null;
            }

            // Typical pattern for autoscaling group names: <logical>-<YYYYmmdd>-<hex>
            // e.g. app-prod-BastionAsg-20231006151634403900000001-20f22a60
            const string pattern = @"^(?<name>[a-zA-Z0-9\-]+)-\d{8,}-[a-f0-9]{8,}$";
            var candidate = resourceArn.Substring(lastColon + 1);
            // The whole candidate must be letters, digits and hyphens; the greedy name group
            // backtracks until the last two hyphen-separated segments fit, so the example above
            // yields app-prod-BastionAsg. Uppercase hex in the final segment fails the match.
            var match = Regex.Match(candidate, pattern);
            if (match.Success)
            {
                return match.Groups["name"].Value;
            }

            return null;
        }

        /// <summary>
        /// Tries to extract an EC2 InstanceId (i-xxxxxxxxxxxxxxxxx) from a resource ARN.
        /// </summary>
        public static string? TryExtractInstanceId(string resourceArn)
        {
            if (string.IsNullOrEmpty(resourceArn))
            {
                return null;
            }

            // EC2 instance ARN examples:
            // arn:aws:ec2:us-east-1:123456789012:instance/i-0123456789abcdef0
            const string pattern = @"arn:aws:ec2:[^:]+:\d+:instance/(?<instanceId>i-[a-f0-9]+)";
            // The pattern is not anchored and matches only the aws partition; the ID stops at the
            // first character that is not lowercase hex, so "instance/i-0abc/x" yields i-0abc.
            var match = Regex.Match(resourceArn, pattern);
            if (match.Success)
            {
                return match.Groups["instanceId"].Value;
            }

            return null;
        }

        /// <summary>
        /// Returns the fifth colon-separated field, e.g. 123456789012 for
        /// arn:aws:ec2:us-east-1:123456789012:instance/i-1; an ARN with an empty account field,
        /// such as arn:aws:s3:::bucket, gives an empty string rather than null.
        /// </summary>
        public static string GetAccountIdFromArn(string resourceArn)
        {
            if (string.IsNullOrWhiteSpace(resourceArn))
                return null;

            var parts = resourceArn.Split(':');
            // arn:partition:service:region:account-id:resource
            if (parts.Length < 6 || parts[0] != "arn")
                return null;

            return parts[4];
        }

        /// <summary>
        /// When AwsConstants.AwsRegionToUsageTypePrefix maps the region to a prefix P, the result
        /// is "P-" + base; an unknown, null or empty region, or a null or empty base, returns the
        /// base unchanged.
        /// </summary>
        public static string GetPrefixedUsageType(string region, string baseUsageType)
        {
            if (string.IsNullOrEmpty(region) || string.IsNullOrEmpty(baseUsageType))
            {
                return baseUsageType;
            }

            if (AwsConstants.AwsRegionToUsageTypePrefix.TryGetValue(region, out var prefix))
            {
                return prefix + "-" + baseUsageType;
            }
            return baseUsageType;
        }


        /// <summary>
        /// Service segment of an AWS ARN: arn:aws:ec2:us-east-1:... -> "EC2"
        /// </summary>
        public static string GetServiceTypeFromARN(String arn)
        {
            if (string.IsNullOrEmpty(arn))
            {
                return "ND";
            }
            try
            {
                // Only the aws partition is recognised; matching ignores case and the result is
                // upper-cased, so arn:aws:rds:... and ARN:AWS:Rds:... both give RDS. A failed
                // match or any exception yields "ND".
                Match match = Regex.Match(arn, @"^arn:aws:([a-z0-9\-]+):", RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    return match.Groups[1].Value.ToUpperInvariant();
                }
                return "ND";
            }
            catch
            {
                return "ND";
            }
        }
        /// <summary>
        /// Extrait l’identifiant de ressource RDS (dernière partie) depuis l’ARN.
        /// ex: arn:aws:rds:us-east-1:123:db:mydb -> mydb
        /// </summary>
        public static string? ExtractRdsResourceName(string arn)
        {
            if (string.IsNullOrEmpty(arn))
            {
                return null;
            }
            // Group 2 is everything after the db, cluster or snapshot segment up to the end,
            // including any further colons; other RDS resource types return null.
            Match match = Regex.Match(arn, @"arn:aws:rds:[^:]+:[^:]+:(db|cluster|snapshot):(.+)$");
            if (match.Success)
            {
                return match.Groups[2].Value;
            }
            return null;
        }

        /// <summary>
        /// True if the EBS snapshot is likely from an AWS Backup plan.
        /// Uses description (aws_backup id / recovery client) and snapshot tags (aws:backup*).
        /// </summary>
        public static bool IsPlanRelatedEbsSnapshot(Snapshot snapshot, out string amiIdFromDesc)
        {
            // The out value is set only when the description pattern yields a non-empty client
            // group; it stays null when the answer comes from tags.
            amiIdFromDesc = null;
            var description = snapshot?.Description ?? string.Empty;

            var match = AwsConstants.backupClientTarget.Match(description);
            bool fromDesc = match != null && match.Success && !string.IsNullOrEmpty(match.Groups["client"]?.Value);
            if (fromDesc)
            {
                amiIdFromDesc = match.Groups["client"].Value.Trim();
            }

            if (fromDesc)
                return true;
            // Tags are checked only when the description gave no client; a null snapshot passes
            // null tags, which returns false.
            return HasAwsBackupTag(snapshot?.Tags);
        }

        /// <summary>
        /// True if any tag key looks like AWS Backup–managed (aws:backup, aws:backup:job-id, …).
        /// </summary>
        public static bool HasAwsBackupTag(IList<Tag> tags)
        {
            if (tags == null)
                return false;
            // The prefix test ignores case, so aws:backup:job-id, AWS:Backup and aws:backupx all
            // match; null tags and null keys count as empty and are skipped.
            foreach (var tag in tags)
            {
                var key = tag?.Key ?? "";
                if (key.StartsWith("aws:backup", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(key, "aws:backup:job-id", StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gets backup vault that has given arn
        /// </summary>
        /// <param name="vaultArn"></param>
        /// <returns></returns>
        public static BackupVaultListMember? GetVault(string vaultArn, IDictionary<string, BackupVaultListMember>? vaultsByArn)
        {
            if (vaultsByArn == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(vaultArn))
            {
                return null;
            }
            // The lookup uses the dictionary's own key comparer; a missing ARN leaves vault at its
            // default, null.
            vaultsByArn.TryGetValue(vaultArn, out var vault);

            return vault;
        }

        public static string ExtractSnapshotIdFromArn(string resourceArn)
        {
            if (string.IsNullOrEmpty(resourceArn))
                return null;

            // Format typique : arn:aws:ec2:region:account:snapshot/snap-xxxx
            var lastSlash = resourceArn.LastIndexOf('/');
            // Text after the last slash wins, e.g. arn:aws:ec2:us-east-1:123:snapshot/snap-0abc
            // gives snap-0abc; a trailing slash falls through to the colon rule.
            if (lastSlash >= 0 && lastSlash + 1 < resourceArn.Length)
            {
                return resourceArn.Substring(lastSlash + 1);
            }

            // Fallback : après “:”
            var idx = resourceArn.LastIndexOf(':');
            if (idx >= 0 && idx + 1 < resourceArn.Length)
            {
                return resourceArn.Substring(idx + 1);
            }

            // When neither separator leaves any text after it, the input comes back unchanged.
            return resourceArn;
        }

    }
}
