namespace Selrifen.WebApi.Helpers.Constants
{
    /// <summary>
    /// Shared literals for the web API; values here are matched against stored data and settings
    /// keys, so changing one breaks the lookup.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Fixed report identifier used for the zones administration report; it must match the
        /// report stored on the server.
        /// </summary>
        public const string ZONES_ADMIN_REPORT_GUID      = "db48690d-f2e1-437f-be3e-14db6c4cd379";
        /// <summary>
        /// Declared as short, so any new page size must stay within 32767.
        /// </summary>
        public const short REPORT_DATA_PAGE_SIZE         = 5000;
        /// <summary>
        /// Marker string placed in data to flag a hashtable that is to be emitted as JSON; it must
        /// not change without updating whatever emits or reads it.
        /// </summary>
        public const string HASHTABLE_TO_JSON_MARK       = "#HASHTABLE_TO_JSON#";

        /// <summary>
        /// Timeout for WCF calls; the unit is not fixed here, so check its consumer before changing
        /// it.
        /// </summary>
        public const int DEFAULT_WCF_TIMEOUT = 60;

        /// <summary>
        /// Keys for general settings; the string value, not the constant name, is the stored key.
        /// </summary>
        public static class GeneralSettingsConstants
        {
            public const string EmailServer                       = "EmailServer";             // Email server name
            public const string EmailPort                         = "EmailPort";               // Email smtp port
            public const string EmailAccountName                  = "EmailAccountName";        // Email account name
            public const string EmailPassword                     = "EmailPassword";           // Email account password
            public const string EmailFromEmail                    = "EmailFromEmail";          // Sender email address for generated emails
            public const string EmailFromName                     = "EmailFromName";           // Sender display name for generated emails
            public const string EmailReportURL                    = "EmailReportURL";          // URL for the report viewer deep link
            /// <summary>
            /// Stored key lacks the Email prefix, unlike its neighbours, so keep the literal as is.
            /// </summary>
            public const string EmailRequireSSL                   = "RequireSSL";              // Server requires SSL connections
            public const string EmailStartTLS                     = "StartTLS";                // Server uses STARTTLS
            public const string EmailSendAnon                     = "EmailSendAnon";           // Email doesn't require authentication

            public const string LinkToSavedReport                 = "LinkToSavedReport";       // Saved report ID to pull up when accessing the Reporting URL.

            public const string ObladexCachePath                      = "ObladexCachePath";            // Serialized Job Run Visualization file path
            public const string ObladexCacheRetentionDays             = "ObladexCacheRetentionDays";   // Serialized Job Run Visualization retention in days
            /// <summary>
            /// Fallback retention used when ObladexCacheRetentionDays has no value.
            /// </summary>
            public const int    ObladexCacheRetentionDaysDefault      = 32;

            /// <summary>
            /// Stored key differs from the constant name; keep the literal.
            /// </summary>
            public const string ReportTimeZone                    = "HtmlReportTimeZone";      //User-defined time zone for reports
            public const string SfAlwaysGreenDefaultMask          = "SfAlwaysGreenDefaultMask";
            public const string SfAlwaysRedDefaultMask            = "SfAlwaysRedDefaultMask";
            public const string ZeroByteErrorCsv                  = "ZeroByteErrorCsv";        //User-defined comma delimited zero byte error
            public const string MaintenanceSettings               = "MaintenanceSettings";
            public const string VpConnectDateFormat               = "VpConnectDateFormat";
            public const string UmpCommandMinutesBeforeTimeout    = "UmpCommandMinutesBeforeTimeout";
            public const string TestEmailRecipient                = "TestEmailRecipient";      //Recipient Email Address for Test Email purpose

            /// <summary>
            /// Negative id that cannot clash with positive lookup item ids.
            /// </summary>
            public const int    PagedCriteriaLookupItemId          = -1000;
            /// <summary>
            /// Prefix ends with a dot, so names are built as prefix plus member name.
            /// </summary>
            public const string PagedCriteriaReportInterfacePrefix = "PagedCriteria.";
            public const string ServiceNowSelrifenFieldName          = "u_selrifen_id";
            public const string SelrifenRestApiClientId              = "ApiClientId";
            public const string SelrifenRestApiClientSecret          = "ApiClientSecret";
            public const string SelrifenRestApiClientStatus          = "ApiClientStatus";
        }
    }
}
