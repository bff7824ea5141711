/*
 * Shared string and integer constants for the ticketing code: setting keys, a record field name,
 * ticketing system names, numeric ids, backup success modes and the default resolution note. As
 * const fields, their values are copied into calling assemblies at compile time, so changing one
 * needs those assemblies rebuilt.
 */
namespace Selrifen.Ticketing.Common
{
    public static class Constants
    {
        public const string DetailsForWorknotes = "DetailsForWorknotes";
        public const string WorkNotes = "work_notes";

        public const string BackupData = "BackupData";
        public const string CONNECTION_SUCCESS_MSG = "Connection to the server succeeded.";
        public const string LOGNAMEITSM = "ITSM: ";
        public const string SERVICENOW = "SERVICENOW";
        public const string MICROFOCUS = "MICROFOCUS";
        public const string JIRAONPREM = "JiraOnPrem";
        public const string CONNECTWISE = "CONNECTWISE";
        public const string BMCREMEDY = "BMCREMEDY";
        public const string CHERWELL = "CHERWELL";
        public const string CUSTOMINTEGRATION = "CUSTOMINTEGRATION";
        /// <summary>
        /// Only two of the systems named above have a numeric id in this class.
        /// </summary>
        public const int SERVICENOW_ID = 1;

        public const int CONNECTWISE_ID = 4;

        public const string EnableServiceNowNewSettings = "EnableServiceNowNewSettings";

        public const int SUCCESSBACKUP_ALL_TARGETS = 1;
        public const int SUCCESSBACKUP_ANY_TARGET = 2;

        //Default text for blank resolution notes
        public const string DEFAULT_RESOLUTION_NOTE = "AUTOMATICALLY CLOSED BY SELRIFEN";

        public const string QueryDeletedIncidents = "QueryDeletedIncidents";
    }
}
