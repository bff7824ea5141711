/*
 * Identifies one backup set by ID and name, with its backup mount, server and owning organization
 * ID.
 */
namespace PhoenixREST.Api.Dto
{
    public class OracleBackupSetDto
    {
        public long backupsetID { get; set; }
        public string backupMountName { get; set; }
        public string serverName { get; set; }
        public string backupsetName { get; set; }

        public long organizationID { get; set; }
    }
}
