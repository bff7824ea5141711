/*
 * Holds an Oracle store backup set: organization, store, storage and backup set identifiers, the
 * mount name, an IP whitelist string, a bandwidth limit, and the last backup's job ID and status.
 */
namespace PhoenixREST.Api.Dto
{
    public class OracleStoreBackupSetDto
    {
        public long organizationID { get; set; }
        public string organizationName { get; set; }
        public long oracleStoreID { get; set; }
        public string serverName { get; set; }
        public string resourceType { get; set; }
        public long backupsetID { get; set; }
        public string backupMountName { get; set; }
        public string storageName { get; set; }
        public string ipWhitelist { get; set; }
        /// <summary>
        /// Kept as a long; this type states and checks no unit.
        /// </summary>
        public long maxBandwidth { get; set; }
        public long storageId { get; set; }
        public bool backupEnabled { get; set; }
        public Lastbackupdetails lastBackupDetails { get; set; }
        public string backupsetName { get; set; }
    }

    /// <summary>
    /// Has the same two fields as LastBackupDetailsDto but is a separate class, so values of one
    /// cannot be assigned to the other.
    /// </summary>
    public class Lastbackupdetails
    {
        public long jobID { get; set; }
        public string status { get; set; }
    }


}
