/*
 * Describes one VM backup set: its host or cluster, organization, excluded disks, policy, whether
 * backup is enabled and the last backup's details, plus numeric IDs for host, VM and organization.
 */
using System.Collections.Generic;
namespace PhoenixREST.Api.Dto
{
    public class HyperVBackupSetDto
    {
        public string name { get; set; }

        public string hyperVHost { get; set; }

        public string clusterName { get; set; }

        public string organizationName { get; set; }

        public List<string> diskExcludeList { get; set; }

        public string backupPolicyName { get; set; }

        public bool backupEnabled { get; set; }
        public PhoenixCommonJobObj.LastBackupDetailsDto lastBackupDetails { get; set; }

        public long hyperVHostID { get; set; }
        public long vmID { get; set; }

        public long organizationID { get; set; }
    }
}
