/*
 * Maps text patterns from clustered failure messages to error codes E0011 to E0016 and an ErrorSet
 * category, in one fixed-order table. Three patterns are software errors and two are network
 * errors, while the last, "Unknown", maps to E0011 with the not-an-error category.
 * ClusteredErrorInfo has the same shape as ErrorInfo but is its own type, so rows from the two
 * tables cannot share one array.
 */
using System;
using Selrifen.ManagedAPI;
using Selrifen.Capture;

namespace NetApp
{
    class ClusteredErrorInfo
    {
        /// <summary>
        /// Pattern text is used as written, including its ending.
        /// </summary>
        public const string PATTERN1 = "Update failed consistency group check..";
        public const string PATTERN2 = "Unable to get checkpoint information.";
        public const string PATTERN3 = "Scheduled update was delayed because another SnapMirror operation for the relationship is in progress.";
        public const string PATTERN4 = "Network Error";
        public const string PATTERN5 = "SM_REF_SNAP_UNKNOWN";
        public const string PATTERN_LAST = "Unknown";
        public String Pattern { get; set; }
        public String ErrorCode { get; set; }
        public ErrorSet ErrorSet { get; set; }
        public ClusteredErrorInfo(String pattern, String errorCode, ErrorSet errorSet)
        {
            Pattern = pattern;
            ErrorCode = errorCode;
            ErrorSet = errorSet;
        }
    }

    class ClusteredErrorMapping
    {
        /// <summary>
        /// Static readonly fixes only the array reference; rows and their properties stay
        /// changeable, and entry order is the order written here.
        /// </summary>
        public static readonly ClusteredErrorInfo[] ClusteredErrorMappings = { new ClusteredErrorInfo(ClusteredErrorInfo.PATTERN1, "E0012", ErrorSet.BACKUP_SOFTWARE_ERROR),
                                                                               new ClusteredErrorInfo(ClusteredErrorInfo.PATTERN2, "E0013", ErrorSet.BACKUP_SOFTWARE_ERROR),
                                                                               new ClusteredErrorInfo(ClusteredErrorInfo.PATTERN3, "E0014", ErrorSet.BACKUP_SOFTWARE_ERROR),
                                                                               new ClusteredErrorInfo(ClusteredErrorInfo.PATTERN4, "E0015", ErrorSet.BACKUP_NETWORK_ERROR),
                                                                               new ClusteredErrorInfo(ClusteredErrorInfo.PATTERN5, "E0016", ErrorSet.BACKUP_NETWORK_ERROR),
                                                                               new ClusteredErrorInfo(ClusteredErrorInfo.PATTERN_LAST,  "E0011", ErrorSet.BACKUP_NOT_AN_ERROR)
                                                                           };
    }
}
