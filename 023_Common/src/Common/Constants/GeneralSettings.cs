/*
 * Holds two kinds of constants side by side: string keys under which email, customer-support and
 * report settings are looked up, and numeric or boolean defaults for email timing, report
 * retention and the purge jobs. Keys carry no "Default" suffix, while most fallbacks do. Because
 * every member is const, its value is copied into callers at compile time, so changing one means
 * rebuilding the assemblies that use it.
 */
namespace Common.Constants
{
    public class GeneralSettings
    {
        public const string EmailServer = "EmailServer";
        public const string EmailPort = "EmailPort";
        public const string EmailAccountName = "EmailAccountName";
        public const string EmailPassword = "EmailPassword";
        public const string EmailFromEmail = "EmailFromEmail";
        public const string EmailFromName = "EmailFromName";
        /// <summary>
        /// The stored key text does not always match the member name: EmailLegacyIgnoreTLS reads
        /// "LegacyIgnoreTLS" and EmailRequireSSL reads "RequireSSL", so search by the string value
        /// when tracing a setting.
        /// </summary>
        public const string EmailLegacyIgnoreTLS = "LegacyIgnoreTLS";
        public const string EmailAuthenticationType = "EmailAuthenticationType";
        public const string EmailTenantId = "EmailTenantId";
        public const string EmailClientId = "EmailClientId";
        public const string EmailClientSecret = "EmailClientSecret";        
        public const string EmailRequireSSL = "RequireSSL";
        public const string StartTLS = "StartTLS";
        public const string EmailSendAnon = "EmailSendAnon";
        /// <summary>
        /// Fallback paired with the EmailSmtpMsTimeout key on the next line; any value stored under
        /// that key is in the same millisecond unit.
        /// </summary>
        public const int EmailSmtpTimeoutDefault = 200000; // 200 seconds in ms
        public const string EmailSmtpMsTimeout = "EmailSmtpMsTimeout";
        /// <summary>
        /// 3600000 ms is one hour, far longer than the 200-second SMTP fallback above.
        /// </summary>
        public const int EmailWaitTimeoutMs = 3600000; // 3600 seconds in ms
        public const int EmailConcurrencyCount = 2;
        /// <summary>
        /// This retention is in hours, while RetentionDaysDefault beside it is in days; 24 hours is
        /// one day.
        /// </summary>
        public const int AutoSavedReportRetentionHoursDefault = 24;
        public const int RetentionDaysDefault = 45;
        public const bool ReportsPruningEnabledDefault = false;

        /// <summary>
        /// Most purge areas below come as an age limit plus an enabled flag, and every such flag
        /// here is false. Units follow the member name: days for most, weeks for weekly summaries
        /// (52, about a year) and months for monthly ones (12). ActivityLogPurgeDaysDefault and
        /// SnapshotRetentionDefault have no flag here.
        /// </summary>
        public const int BackupDataPurgeDaysDefault = 365;
        public const bool BackupDataPurgeEnabledDefault = false;

        public const int OccupancyDataPurgeDaysDefault = 365;
        public const bool OccupancyDataPurgeEnabledDefault = false;

        public const int MediaDataPurgeDaysDefault = 365;
        public const bool MediaDataPurgeEnabledDefault = false;

        public const int PolicyDataPurgeDaysDefault = 365;
        public const bool PolicyDataPurgeEnabledDefault = false;

        public const int SystemEventsDataPurgeDaysDefault = 365;
        public const bool SystemEventsDataPurgeEnabledDefault = false;

        public const int WeeklySummariesPurgeWeeksDefault = 52;
        public const bool WeeklySummariesPurgeEnabledDefault = false;

        public const int MonthlySummariesPurgeMonthsDefault = 12;
        public const bool MonthlySummariesPurgeEnabledDefault = false;

        public const int ServerMessagesPurgeDaysDefault = 90;
        public const bool ServerMessagesPurgeEnabledDefault = false;

        public const int ActivityLogPurgeDaysDefault = 7;

        public const int SnapshotRetentionDefault = 7;

        public const bool OutdatedClientsPurgeEnabledDefault = false;

        public const int OutdatedClientsPurgeDaysDefault = 7;

        public const bool JobLogMessagePurgeEnabledDefault = false;
        public const int JobLogMessagePurgeDaysDefault = 3;

        public const bool OrphanAssetPurgeEnabledDefault = false;
        public const int OrphanAssetPurgeDaysDefault = 7;

        public const bool SelrifenUserAuditPurgeEnabledDefault = false;
        /// <summary>
        /// 2557 days is seven 365-day years (2555) plus two leap days.
        /// </summary>
        public const int SelrifenUserAuditPurgeDaysDefault = 2557; // 7 years

        /// <summary>
        /// Unlike its neighbours, this flag has no Default suffix and is true; RequestRetentionDays
        /// gives its age limit in days.
        /// </summary>
        public const bool RequestsPruningEnabled = true;
        public const int RequestRetentionDays = 35; // days
        public const int MaintenaceWindowHoursDefault = 2;
        public const int MaxRowsToPurgeDefault = 1000;
        
        public const string GroupLevelColumn = "grouplevel";
        // the setting of HtmlReportTimeZone is tricky business since if not set, or properly configured the report can be set to 
        // the GMT timezone which differs from the Backup Server TZ, resulting in a different report displaying differing starttimes for backups.
        public const string ReportTimeZone = "HtmlReportTimeZone";
        public const int BackupServerTimezoneId = 200;
        public const int GmtTimezoneId = 76;
        
        public const bool ReportMemcacheEnabledDefault = false;
        /// <summary>
        /// These three are fixed false values with no matching key in this class, so changing them
        /// means editing the constant and rebuilding.
        /// </summary>
        public const bool AllowCustomSqlToUpdate = false;
        public const bool AllowCustomSqlToDelete = false;
        public const bool AllowCustomSqlToRunSp = false;
        public const int MaxNumberOfAltaVexExportedRowsDefault = 80000;
        public const int TimeoutForAltaVexRequestsDefault = 600;

        public const string CustomerSupportBaseUrl = "CustomerSupportBaseUrl";
        public const string CustomerSupportAccountId = "CustomerSupportAccountId";
        public const string CustomerSupportClientId = "CustomerSupportClientId";
        public const string CustomerSupportClientSecret = "CustomerSupportClientSecret";
        public const string CustomerSupportUserName = "CustomerSupportUserName";
        public const string CustomerSupportPassword = "CustomerSupportPassword";
        public const string CustomerSupportEmail = "CustomerSupportEmail";
        public const string CustomerSupportEmailToCase = "CustomerSupportEmailToCase";
    }
}
