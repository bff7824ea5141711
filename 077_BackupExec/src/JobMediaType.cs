/*
 * Links a job history to its media type name and raw media type.
 */
using System;

namespace BackupExec
{
    public class JobMediaType
    {
        #region Fields
        public String JobHistoryID { get; set; }
        public String MediaTypeName { get; set; }
        public String MediaType { get; set; }
        #endregion
    }
}
