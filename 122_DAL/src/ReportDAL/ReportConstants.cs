/*
 * Holds a fixed set of filter criterion names, shared as one static list.
 */
using System.Collections.Generic;
using System.Linq;

namespace DAL.ReportDAL
{
    public class ReportConstants
    {
        /// <summary>
        /// Built from an array with LINQ's ToList into a List&lt;string&gt; that keeps the array's
        /// order; as a public static field, this one list is shared by every user of
        /// ReportConstants.
        /// </summary>
        public static List<string> csvTextFilterCriteria = new string[] { 
                                      "ClientFilter", 
                                      "ExcludeClientFilter", 
                                      "BackupGroupFilter", 
                                      "ExcludeBackupGroupFilter", 
                                      "TargetFilter", 
                                      "ExcludeTargetFilter", 
                                      "ServerFilter", 
                                      "ScheduleFilter", 
                                      "NameFilter", 
                                      "DcsFilter", 
                                      "AssetFilter", 
                                      "RuleNameFilter", 
                                      "FqNameFilter", 
                                      "DescriptionFilter" }.ToList();
    }
}
