using System.Collections.Generic;
using System.Linq;

namespace DAL.ReportDAL
{
    /// <summary>
    /// Constants used in the report atoms, etc
    /// </summary>
    public class ReportConstants
    {
        /// <summary>
        /// All members are static, so there is no need to create an instance.
        /// </summary>
        public ReportConstants()
        {
        }

        /// <summary>
        /// These fields are the ones that we want to use a csv filtering method on when generating reports. Since these fields can contain a CSV list of filter objects, their filtering should
        /// be done with -IN- not -LIKE-.
        /// </summary>
        public static List<string> csvTextFilterCriteria = new string[] { "ClientFilter", "ExcludeClientFilter", "BackupGroupFilter", "ExcludeBackupGroupFilter", "TargetFilter", "ExcludeTargetFilter", "ServerFilter", "ScheduleFilter", "NameFilter", "DcsFilter", "AssetFilter", "RuleNameFilter", "FqNameFilter", "DescriptionFilter" }.ToList();

    }
}
