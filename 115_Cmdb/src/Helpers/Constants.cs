/*
 * Shared settings enums, the capture name and message format strings. Enums carry StringValue
 * labels for display, and FieldSeparator also carries the real separator character in Description.
 * Most messages are composite format strings: the count of {n} indexes in each string sets how
 * many arguments a caller must supply, and a mismatch throws a FormatException at formatting time.
 */
using Selrifen.ManagedAPI;
using System.ComponentModel;

namespace Cmdb.Helpers
{
    public static class Constants
    {
        #region Settings

        #region Date
        /// <summary>
        /// Prefix text shared by zone type column names.
        /// </summary>
        public const string ZoneTypeColumnStart = "zonetype_";

        /// <summary>
        /// Order of day, month and year in CMDB dates. StringValue gives the three-letter form, for
        /// example D_M_Y as DMY.
        /// </summary>
        public enum CmdbDateFormat
        {
            [StringValue("MDY")]
            M_D_Y,
            [StringValue("DMY")]
            D_M_Y,
            [StringValue("YMD")]
            Y_M_D
        }
        #endregion

        #region Number
        /// <summary>
        /// Each label opens with a space and shows 1234567890 with two decimals written in that
        /// grouping and decimal style.
        /// </summary>
        public enum CmdbNumberFormat
        {
            //GroupSeparator: Comma, DecimalSeparator: Period:
            //Example: 1,234,567,890.00
            [StringValue(" 1,234,567,890.00")]
            GComma_DPeriod,

            //GroupSeparator: Blank, DecimalSeparator: Period:
            //Example: 1 234 567 890.00
            [StringValue(" 1 234 567 890.00")]
            GBlank_DPeriod,

            //GroupSeparator: Empty, DecimalSeparator: Period:
            //Example: 1234567890.00
            [StringValue(" 1234567890.00")]
            NoGroup_DPeriod,

            //GroupSeparator: Period, DecimalSeparator:Comma:
            //Example: 1.234.567.890,00
            [StringValue(" 1.234.567.890,00")]
            GPeriod_DComma,

            //GroupSeparator: Blank, DecimalSeparator: Comma:
            //Example: 1 234 567 890,00
            [StringValue(" 1 234 567 890,00")]
            GBlank_DComma,

            //GroupSeparator: Empty, DecimalSeparator: Comma:
            //Example: 1234567890,00
            [StringValue(" 1234567890,00")]
            NoGroup_DComma

        }
        #endregion

        #region CSV
        /// <summary>
        /// StringValue is the text shown to the user, while Description holds the separator
        /// character itself; for example, Semicolon maps to ;.
        /// </summary>
        public enum FieldSeparator
        {
            [StringValue("Comma (,)")]
            [Description(",")]
            Comma,
            [StringValue("Semicolon (;)")]
            [Description(";")]
            Semicolon,
            [StringValue("Pipe (|)")]
            [Description("|")]
            Pipe
        }
        #endregion

        #region Capture

        /// <summary>
        /// Name of the capture used to record and replay collected CMDB data. ClientDataCollector
        /// passes the same text as a literal, so the two must stay equal.
        /// </summary>
        public const string PolicyCaptureName = "PolicyCapture";

        #endregion

        #endregion

        #region Messages
        /// <summary>
        /// Messages below use composite format indexes; a string without any, such as
        /// MsgConvertType, is used as fixed text.
        /// </summary>
        public static class Msg
        {
            //IGenericDSProcessor messages
            public const string MsgFileNotFound = "File does not exist. {0}";
            public const string MsgHeader = "Error reading header. {0}";

            //CsvMapper messages
            public const string MsgConvertType = "cannot be converted to type";
            public const string MsgLineNull = "Line {0} ignored because is null or empty.";
            public const string MsgProcessingLine = "Processing line {0}. {1}";
            public const string MsgColumn = "Column {0}: {1}";
            public const string MsgColumnNotFound = "Column name {0} is not recognized.";
            public const string MsgColumnType = "Error converting value {0}. {1}";
            public const string MsgColumnNameMissing = "Column name must be defined ({0}).";
            public const string MsgColumnNoDefined = "No header defined for value {0}";
            public const string MsgHttpAccesinFile = "Error accesing the http file. Status code {0}";
            public const string MsgDeletingFile = "Error deleting temp file. {0}";
            public const string MsgHttpResponse = "Error in Http response. {0}";
            /// <summary>
            /// Takes the name of the missing item as its only argument.
            /// </summary>
            public const string MsgServPropMissing = "You must provide the {0}.";
            public const string MsgServerProp = "Server properties: {0}";

            public const string MsgNoRowSQL = "No rows found with the SQL query.";

            //CmdbReader
            public const string MsgColumnCropped = "Warning: Line {0}. Field {1} has been trimmed because has more than {2} characters.";
            /// <summary>
            /// Takes the line and field. The trimming warning above takes, as its third argument,
            /// the character limit that was exceeded.
            /// </summary>
            public const string MsgDateNotComplete = "Warning: Line {0}. Field {1} does not have the time complete.";
                   
            /// <summary>
            /// These progress texts end in a space with no newline.
            /// </summary>
            public const string MsgDownloading = "Downloading data from {0}... ";
            public const string MsgExtracting = "Extracting data from {0}... ";
            public const string MsgTestConn = "Testing connection {0}... ";

            //CmdbDataSource
            public const string MsgErrConn = "{0}: Failed to open connection. {1}";
            /// <summary>
            /// These take a label in {0} before the colon and the detail in {1}.
            /// </summary>
            public const string MsgErrFileAccess = "{0}: Failed accesing file. {1}";
            public const string MsgErrExtracting = "{0}: Failed extracting data. {1}";
            public const string MsgErrGen = "{0}: {1}";                                    
            public const string MsgJobMsgLegacy = "Error Set loaded from file import";
            /// <summary>
            /// Takes the line number and then the error detail.
            /// </summary>
            public const string MsgJobMapp = "Error mapping backup job. Line {0}. {1}";
                        
            public const string MsgErrSQLQuery = "An error occurred executing the statement, please check the query syntax. {0}";
            public const string MsgMapping = "Mapping backup jobs";
            public const string MsgPath = "File path: {0}";
            public const string MsgDelimiterIncorrect = "Indicated delimiter not found in file({0}), please check the file and the server properties.";
        }
        #endregion
    }
}
