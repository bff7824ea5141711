/*
 * String keys and values that name report criteria, shared between SSRS reports and the web GUI.
 */
namespace Common.Constants
{
    public class CriteriaStrings
    {
        public const string CacheGuid = "CacheGuid";
        public const string StartRow = "StartRow";
        public const string RowCount = "RowCount";
        public const string AlertConfigId = "AlertConfigId";
        public const string DataCollectionAlerting = "DataCollectionAlerting";

        // Anomaly Chart
        public const string AnomalyChartDetails = "AnomalyChartDetails";

        // in query we rely exact order, its better to always use constants
        public const string DateRangeType = "DateRangeType";   // SSRS
        /// <summary>
        /// The value spells Datetime with a lower-case t, unlike the constant name; string keys
        /// compare case-sensitively by default, so use the constant rather than retyping the text.
        /// </summary>
        public const string FromDateTime = "FromDatetime";     // SSRS
        public const string ToDateTime = "ToDatetime";         // SSRS
        public const string JobDate = "JobDate";
        public const string FromDateWithoutTime = "FromDateWithoutTime";       // webgui
        public const string ToDateWithoutTime = "ToDateWithoutTime";           // webgui
        public const string FromBackupDay = "FromBackupDay";   // SSRS
        public const string ToBackupDay = "ToBackupDay";       // SSRS

        // value
        public const string PredefinedLast24Hours = "PredefinedLast24Hours";
        /// <summary>
        /// The stored value is "Custom", not the constant's name.
        /// </summary>
        public const string CustomDateRange = "Custom";

        // SSRS only
        public const string ShowUnzonedClients = "ShowUnzonedClients";
        public const string TimeZone = "TimeZone";

        // keys
        public const string CollectionStatus = "CollectionStatus";
        public const string ViewState = "ViewState";
        public const string AlertFilter = "AlertFilter";
        public const string IsAlert = "IsAlert";
        public const string PercentOver = "PercentOver";

        // WebGUI only
        public const string MEASUREUNITCOLUMNNAME = "MeasureUnitChart";
        public const string SkipIgnoredItemsForAlerting = "SkipIgnoredItemsForAlerting";
        /// <summary>
        /// This value starts with a lower-case g, unlike its constant name.
        /// </summary>
        public const string GridGroupBy = "gridGroupBy";
    }
}
