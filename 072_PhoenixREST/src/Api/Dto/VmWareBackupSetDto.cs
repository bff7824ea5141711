/*
 * Holds a VMware backup set for one VM: its vCenter, datacenter and host names, the disks excluded
 * from backup, its policy, enabled flag and last backup details, with numeric IDs.
 */
using PhoenixREST.Api.Dto.PhoenixCommonJobObj;
using System.Collections.Generic;

namespace PhoenixREST.Api.Dto
{
    public class VmWareBackupSetDto
    {
        public string name { get; set; }
        public string vCenter { get; set; }
        public string dataCenter { get; set; }
        public string vhost { get; set; }
        public string organizationName { get; set; }
        /// <summary>
        /// A List rather than an array as in the other set types; null until assigned.
        /// </summary>
        public List<string> diskExcludeList { get; set; }
        public string backupPolicyName { get; set; }
        public bool backupEnabled { get; set; }
        public LastBackupDetailsDto lastBackupDetails { get; set; }
        public long vCenterID { get; set; }
        public long vmID { get; set; }
        public long organizationID { get; set; }
    }
}
