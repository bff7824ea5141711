/*
 * Holds string constants for UMP metadata: the names grouped here as SCXML tags, a key for default
 * values, and two literal strings for a true value.
 */
namespace SharedCommon.Constants
{
    /// <summary>
    /// Settings and constants for the UMP Metadata
    /// </summary>
    public static class UmpMetadataConstants
    {
        #region SCXML Tag Names

        public const string DataLink = "DataLink";
        

        public const string ControlPropertyName = "ControlPropertyName";

        

        public const string CriteriaName = "CriteriaName";

        public const string ControlName = "ControlName";  

        public const string Title = "Title";
        
        public const string IncludeBackupServerTimezone = "IncludeBackupServerTimezone";
            
        /// <summary>
        /// The constant's name differs from its text, so searches for the string must use
        /// BackupServerTimeDisplayProperty.
        /// </summary>
        public const string DisplayInBackupServerTimeProperty = "BackupServerTimeDisplayProperty";
        public const string BackupServerTimeOnly = "BackupServerTimeOnly";

        public const string IsHidden = "IsHidden";

        public const string Mode = "Mode";

        public const string TimeZone = "TimeZone";

        public const string UseCsv = "UseCsv";
        #endregion

        #region Default Values

        public const string DefaultValue = "DefaultValue";

        #endregion

        #region Values

        /// <summary>
        /// Being const, this and _1 are compiled into every caller, so changing them requires
        /// rebuilding each referencing assembly.
        /// </summary>
        public const string _true = "true";

        public const string _1 = "1";

        #endregion
    }
}
