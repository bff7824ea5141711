/*
 * Holds a SQL Server backup set: resource, storage, policy, enabled flag, last backup details and
 * a content object that selects instances and databases.
 */
using PhoenixREST.Api.Dto.PhoenixCommonJobObj;

namespace PhoenixREST.Api.Dto
{
    public class SqlServerBackupSetDto
    {
        public string resourceName { get; set; }
        public string resourceType { get; set; }
        public string organizationName { get; set; }
        public string storageName { get; set; }
        public string backupPolicyName { get; set; }
        public bool backupEnabled { get; set; }
        public SqlServerBackupSetContent backupContent { get; set; }
        public LastBackupDetailsDto lastBackupDetails { get; set; }
        public long backupsetID { get; set; }
        public long organizationID { get; set; }
        /// <summary>
        /// Named backupName, where the other backup set types use backupsetName.
        /// </summary>
        public string backupName { get; set; }
    }

    public class SqlServerBackupSetContent
    {
        /// <summary>
        /// Each all-or-list choice pairs a bool with an array; nothing in this type keeps the two
        /// consistent.
        /// </summary>
        public bool includeAllInstances { get; set; }
        public string[] includeInstanceList { get; set; }
        public string[] excludeDBPattern { get; set; }
        public bool includeAllDBs { get; set; }
    }
}
