/*
 * Holds a NAS backup set: the host, proxy and share it covers, its storage and policy, whether
 * backup is enabled, and its last backup's job ID and status.
 */
using PhoenixREST.Api.Dto.PhoenixCommonJobObj;

namespace PhoenixREST.Api.Dto
{
    public class NasBackupSetDto
    {
        public string organizationName { get; set; }
        public string ruleType { get; set; }
        public bool backupEnabled { get; set; }
        public string backupPolicyName { get; set; }
        public string hostName { get; set; }
        public string proxyName { get; set; }
        public string shareName { get; set; }
        public string storageName { get; set; }
        /// <summary>
        /// Null on a new instance, since no constructor creates it.
        /// </summary>
        public LastBackupDetailsDto lastBackupDetails { get; set; }
        public long backupsetID { get; set; }
        public long organizationID { get; set; }
        public string backupsetName { get; set; }
    }
}
