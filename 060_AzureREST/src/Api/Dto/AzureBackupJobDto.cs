/*
 * Classifies one Azure Backup or web app job record and derives display values from it: the
 * operation string marks web app backup or snapshot jobs, the management type marks storage jobs,
 * and the attached web app's backup schedule supplies a schedule label and a retention-based
 * expiry. The job properties must be set before any classifier runs, and AzureWebApp must be set
 * for the schedule-based answers.
 */
using System;
using Newtonsoft.Json;
namespace AzureREST.Api.Dto
{
    public class AzureBackupJobDto : BaseAzureResourceDto
    {
        public BackupJobPropertiesDto properties { get; set; }
        /// <summary>
        /// Source of the backup schedule and retention used below. When it is null,
        /// GetWebAppExpirationDate returns null and GetWebAppBackupSchedule falls back to On Demand
        /// for non-snapshot jobs.
        /// </summary>
        public AzureWebAppsDto AzureWebApp { get; set; }
        public string RemediateUrl { get; set; }

        /// <summary>
        /// This is distinguishable by the propertiesDto.operation that should be:
        /// - Microsoft.Web/sites/backups - for system events
        /// - Microsoft.Web/sites/snapshots - for actual backups
        /// </summary>
        public bool IsWebAppJob()
        {
            return this.IsWebAppBackupJob() || this.IsWebAppSnapshotJob();
        }

        public bool IsWebAppBackupJob()
        {
            // Exact, case-sensitive match on operation, so properties and operation must both be
            // non-null before this method and IsWebAppSnapshotJob are called.
            return this.properties.operation.Equals("Microsoft.Web/sites/backups");
        }

        public bool IsWebAppSnapshotJob()
        {
            return this.properties.operation.Equals("Microsoft.Web/sites/snapshots");
        }

        public bool IsAzureStorage()
        {
            // Unlike the web app checks, a missing management type gives false, and the match
            // ignores case.
            return this.properties.backupManagementType?.Equals(
                "AzureStorage",
                StringComparison.InvariantCultureIgnoreCase) ?? false;
        }

        public string GetWebAppBackupSchedule()
        {
            // Snapshot jobs get a fixed label and never read the web app schedule.
            if (this.IsWebAppSnapshotJob())
                return "Every 1 hour";

            if (this.AzureWebApp?.properties?.backupSchedule == null)
                return "On Demand";

            var freq = this.AzureWebApp?.properties?.backupSchedule?.frequencyUnit ?? string.Empty;
            // Adds the plural ending only for intervals above one: unit Day with interval 3 gives
            // Every 3 Days, while interval 1 gives Every 1 Day.
            if (!string.IsNullOrEmpty(freq)
                && this.AzureWebApp?.properties?.backupSchedule != null
                && this.AzureWebApp?.properties?.backupSchedule?.frequencyInterval > 1)
            {
                freq += "s";
            }

            var schedule = $"Every {this.AzureWebApp?.properties?.backupSchedule?.frequencyInterval.ToString()} {freq}";
            return schedule;
        }

        public long? GetWebAppExpirationDate()
        {
            if (string.IsNullOrEmpty(this.properties?.startTime) || this.AzureWebApp == null)
                return null;

            // Snapshots keep a fixed 30 days. Backup jobs start at 0 and take the schedule's
            // retention only when it is positive, so a backup with no schedule or with zero
            // retention returns null.
            int days = this.IsWebAppSnapshotJob() ? 30 : 0;
            // Parsed with the current culture; a string that is not a date throws FormatException.
            var startDate = DateTime.Parse(this.properties.startTime);
            if (this.IsWebAppBackupJob())
            {
                if (this.AzureWebApp.properties?.backupSchedule != null)
                {
                    if (this.AzureWebApp.properties.backupSchedule?.retentionPeriodInDays > 0)
                    {
                        days = this.AzureWebApp.properties.backupSchedule.retentionPeriodInDays;
                    }
                }
            }

            if (days > 0)
            {
                // For example, a start of the 1st plus 30 snapshot days expires on the 31st,
                // converted by ToSelrifenDate.
                var expirationDate = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(startDate.AddDays(days));
                return expirationDate;
            }

            return null;
        }
    }

    public class BackupJobPropertiesDto
    {
        public string jobType { get; set; }
        public string duration { get; set; }
        public string entityFriendlyName { get; set; }
        public string backupManagementType { get; set; }
        public string operation { get; set; }
        public bool? isUserTriggered { get; set; }
        public string status { get; set; }
        /// <summary>
        /// Parsed by GetWebAppExpirationDate as the job start.
        /// </summary>
        public string startTime { get; set; }
        public string endTime { get; set; }
        public string activityId { get; set; }
        public string time { get; set; }
        public ErrorDetails[] errorDetails { get; set; }

        public string virtualMachineVersion { get; set; }
        public string storageAccountName { get; set; }
        public string storageAccountVersion { get; set; }
        public string containerName { get; set; }
        public string containerType { get; set; }
        public string dpmServerName { get; set; }
        public string mabServerName { get; set; }
        public string mabServerType { get; set; }
        public string workloadType { get; set; }
        public JobDetailsExtendedinfo extendedInfo { get; set; }


        public long sizeInBytes { get; set; }
        public string log { get; set; }


        #region WebApp props
        public string webAppsName { get; set; }
        public string blobName { get; set; }
        public string finishedTimeStamp { get; set; }
        public string backupName { get; set; }
        public string created { get; set; }
        #endregion WebApp props
    }
}
