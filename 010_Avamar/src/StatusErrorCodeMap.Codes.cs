namespace Avamar
{
    using System.Collections.Generic;
    using Selrifen.ManagedAPI;

    /// <summary>
    /// The codes themselves: an activity's status code (or MCS error code) to its error set and
    /// description. The single instance is built once and is not changed afterwards.
    /// </summary>
    internal partial class StatusErrorCodeMap
    {
        private StatusErrorCodeMap()
        {
            // Keys are matched exactly; Add throws if a duplicate key is added.
            IDictionary<string, LookupStatusErrorCode> d = new Dictionary<string, LookupStatusErrorCode>();

            d.Add("30000", new LookupStatusErrorCode { Code = ErrorSet.BACKUP_NOT_AN_ERROR, Description = "Activity completed successfully." });
            d.Add("30005", new LookupStatusErrorCode { Code = ErrorSet.BACKUP_FILE_IO_ERROR, Description = "Activity completed with exceptions." });
            d.Add("30901", new LookupStatusErrorCode { Code = ErrorSet.BACKUP_ABORTED_ERROR, Description = "Activity cancelled." });
            d.Add("30910", new LookupStatusErrorCode { Code = ErrorSet.BACKUP_WINDOW_ERROR, Description = "Activity failed - timed out before starting." });
            d.Add("30915", new LookupStatusErrorCode { Code = ErrorSet.BACKUP_TIMEOUT_ERROR, Description = "Activity failed - timed out before completion." });
            d.Add("30999", new LookupStatusErrorCode { Code = ErrorSet.BACKUP_SOFTWARE_ERROR, Description = "Activity failed - client error(s)." });

            map = d;
            UnrecognizedCode = new LookupStatusErrorCode { Code = ErrorSet.BACKUP_UNKNOWN_ERROR, Description = "Unrecognized status code." };
        }
    }
}
