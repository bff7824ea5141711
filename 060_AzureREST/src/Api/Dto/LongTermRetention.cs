/*
 * Holds restore point, retention policy and SQL backup data, and turns a policy plus a backup's
 * dates into display labels. GetLTRPolicy and GetLTRSchedule both express the backup's lifetime as
 * an ISO 8601 week period and compare it with the policy's monthly and yearly retention strings.
 * When neither matches they fall back to weekly. GetPITRPolicy labels the point-in-time retention
 * days.
 */
using System;

namespace AzureREST.Api.Dto
{
    /// <summary>
    /// A restore point whose dates stay as unparsed strings.
    /// </summary>
    public class RestorePointDto
    {
        public string name { get; set; }
        public string id { get; set; }
        public string type { get; set; }
        public BackupProperties properties { get; set; }
    }

    public class BackupProperties
    {
        public string restorePointType { get; set; }
        public string earliestRestoreDate { get; set; }
        public string restorePointCreationDate { get; set; }
        public string databaseName { get; set; }
        public string databaseDeletionTime { get; set; }
        public string backupTime { get; set; }
        public string backupStorageRedundancy { get; set; }
    }


    public class RetentionPolicyDto
    {
        public string name { get; set; }
        public string id { get; set; }

        public string type { get; set; }

        
        public RetentionPolicyProperties properties { get; set; }

        /// <summary>
        /// Subtracts the backup date from the expiration date and keeps whole weeks. A 30-day gap
        /// gives 30 / 7 = 4 and "P4W". A gap under 7 days, a negative gap, or a date that fails to
        /// parse gives an empty string.
        /// </summary>
        private string GetLTRRetentionFrecuency(string expirationDate, string backupDate)
        {
            try
            {
                var retentionDays = DateTime.Parse(expirationDate).Subtract(DateTime.Parse(backupDate));
                var retentionWeeks = retentionDays.Days / 7;
                return retentionWeeks <= 0 ? string.Empty : $"P{retentionWeeks}W";
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Monthly is checked before yearly, so when both retention strings equal the computed
        /// period the result is monthly. With null properties no dates are parsed at all. The
        /// comparison is exact and case-sensitive, so only a retention string written in weeks,
        /// such as "P4W", can ever match.
        /// </summary>
        public string GetLTRPolicy(string expirationDate, string backupDate)
        {
            if (properties == null)
            {
                return "Weekly LTR";
            }

            var retention = GetLTRRetentionFrecuency(expirationDate, backupDate);

            if (!string.IsNullOrEmpty(properties.monthlyRetention) && properties.monthlyRetention.Equals(retention))
            {
                return "Monthly  LTR";
            }
            if (!string.IsNullOrEmpty(properties.yearlyRetention) && properties.yearlyRetention.Equals(retention))
            {
                return $"{"Yearly"}{" "}{"LTR"}";
            }

            return $"{"Weekly"}{" "}{"LTR"}";
        }

        /// <summary>
        /// Uses the same matching as GetLTRPolicy, but returns only the bare schedule word.
        /// </summary>
        public string GetLTRSchedule(string expirationDate, string backupDate)
        {
            if (properties == null)
            {
                return "Weekly";
            }

            var retention = GetLTRRetentionFrecuency(expirationDate, backupDate);

            if (!string.IsNullOrEmpty(properties.monthlyRetention) && properties.monthlyRetention.Equals(retention))
            {
                return "Monthly";
            }
            if (!string.IsNullOrEmpty(properties.yearlyRetention) && properties.yearlyRetention.Equals(retention))
            {
                return "Yearly";
            }

            return "Weekly";
        }

        /// <summary>
        /// Reads properties without a null check, so they must be set first. A policy named "x"
        /// with 7 days gives "PITR x 7 Days"; zero or negative days leave the count out.
        /// </summary>
        public string GetPITRPolicy()
        {
            if (properties.retentionDays > 0)
            {
                return $"{"PITR"} {this.name} {properties.retentionDays} Days";
            }

            return $"{"PITR"}{" "}{this.name}";

        }
    }

    /// <summary>
    /// Integer fields stay 0 when absent, which GetPITRPolicy treats as having no day count.
    /// </summary>
    public class RetentionPolicyProperties
    {
        public int retentionDays { get; set; }
        public string weeklyRetention { get; set; }
        public string monthlyRetention { get; set; }
        public string yearlyRetention { get; set; }
        public int weekOfYear { get; set; }
    }

    /// <summary>
    /// A SQL backup entry; its times are strings whose pair of expiration and backup time fits the
    /// date arguments of the label methods above.
    /// </summary>
    public class SqlBackupDto
    {
        public string name { get; set; }
        public string id { get; set; }
        public string type { get; set; }
        public SqlBackupProperties properties { get; set; }
    }

    public class SqlBackupProperties
    {
        public string serverName { get; set; }
        public string serverCreateTime { get; set; }
        public string databaseName { get; set; }
        public string backupTime { get; set; }
        public string backupExpirationTime { get; set; }
        public string backupStorageRedundancy { get; set; }
    }
}
