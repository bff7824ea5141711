/*
 * Links a job history to the name of its policy.
 */
using System;

namespace BackupExec
{
    public class JobPolicy
    {
        #region Fields
        public String JobHistoryID { get; set; }
        public String PolicyName { get; set; }
        #endregion
    }
}
