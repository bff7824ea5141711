/*
 * Pairs text patterns found in failure messages with an error code and an ErrorSet category, and
 * lists them in one fixed-order table. Two patterns share code E0004 and the network category,
 * while the last entry, "Error:", carries E0001 with the not-an-error category.
 */
using System;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using NetApp.Manage;

namespace NetApp
{
    /// <summary>
    /// One table row: the pattern text, its code and its category, all settable after construction.
    /// </summary>
    class ErrorInfo
    {
        public const string PATTERN1 = "Target_fail";
        public const string PATTERN2 = "volume is not online; cannot execute operation";
        public const string PATTERN3 = "replication transfer failed to complete";
        public const string PATTERN4 = "cannot connect to source filer";
        public const string PATTERN_LAST = "Error:";
        public String Pattern { get; set; }
        public String ErrorCode { get; set; }
        public ErrorSet ErrorSet { get; set; }
        public ErrorInfo(String pattern, String errorCode, ErrorSet errorSet)
        {
            Pattern = pattern;
            ErrorCode = errorCode;
            ErrorSet = errorSet;
        }
    }

    class ErrorMapping
    {
        /// <summary>
        /// Static readonly fixes the array reference, but its elements and their properties can
        /// still be changed at run time.
        /// </summary>
        public static readonly ErrorInfo[] ErrorMappings = { new ErrorInfo(ErrorInfo.PATTERN1, "E0002", ErrorSet.BACKUP_SOFTWARE_ERROR),
                                                             new ErrorInfo(ErrorInfo.PATTERN2, "E0003", ErrorSet.BACKUP_MEDIA_IO_ERROR),
                                                             new ErrorInfo(ErrorInfo.PATTERN3, "E0004", ErrorSet.BACKUP_NETWORK_ERROR),
                                                             new ErrorInfo(ErrorInfo.PATTERN4, "E0004", ErrorSet.BACKUP_NETWORK_ERROR),
                                                             new ErrorInfo(ErrorInfo.PATTERN_LAST,  "E0001", ErrorSet.BACKUP_NOT_AN_ERROR)
                                                           };
    }
}
