/*
 * Asynchronous read-only contract over OCI resources: compartments, block and boot volumes with
 * their backups, volume groups and group backups, backup policies and their assignments, MySQL
 * backups, DB systems and work requests, and autonomous databases with their backups. List methods
 * take a compartment ID and return the matches as one list, while Get methods fetch a single item
 * by its own ID.
 */
using Oci.CoreService.Models;
using Oci.DatabaseService.Models;
using Oci.IdentityService.Models;
using Oci.MysqlService.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OracleCloud.IoC.Repositories
{
	public interface IApiRepository
	{
		Task<List<Compartment>> ListCompartments(string compartmentId);

		Task<Compartment> GetCompartmentById(string compartmentId);

		Task<List<VolumeBackup>> ListVolumeBackups(string compartmentId);

		Task<Volume> GetVolume(string volumeId);

		/// <summary>
		/// A volume's policy assignments come back as a list, each one pointing at a policy that
		/// GetVolumeBackupPolicy can read.
		/// </summary>
		Task<List<VolumeBackupPolicyAssignment>> GetVolumeBackupPolicyAssetAssignment(string volumeId);

		Task<VolumeBackupPolicy> GetVolumeBackupPolicy(string policyId);

		Task<List<Volume>> ListVolumes(string compartmentId);

		Task<List<VolumeGroupBackup>> ListVolumeGroupBackups(string compartmentId);

		Task<VolumeGroup> GetVolumeGroup(string volumeGroupId);

		Task<List<VolumeGroup>> ListVolumeGroups(string compartmentId);

		Task<List<BootVolumeBackup>> ListBootVolumeBackups(string compartmentId);

		Task<BootVolume> GetBootVolume(string bootVolumeId);

		Task<List<BootVolume>> ListBootVolumes(string compartmentId);

		/// <summary>
		/// Unlike the other list methods, this one also takes a MySQL backup lifecycle state
		/// alongside the compartment.
		/// </summary>
		Task<List<Oci.MysqlService.Models.BackupSummary>> ListDbBackups(string compartmentId, Oci.MysqlService.Models.Backup.LifecycleStateEnum state);

		Task<Oci.MysqlService.Models.DbSystem> GetDbSystem(string dbSystemId);

		Task<List<Oci.MysqlService.Models.DbSystemSummary>> ListDbSystems(string compartmentId);

		Task<List<Oci.MysqlService.Models.WorkRequestSummary>> ListMySqlWorkRequests(string compartmentId);

		Task<Oci.MysqlService.Models.WorkRequest> GetWorkRequest(string workRequestId);

		Task<List<AutonomousDatabaseBackupSummary>> ListAutonomousDatabaseBackups(string compartmentId);

		Task<AutonomousDatabase> GetAutonomousDatabase(string autonomousDatabaseId);

		Task<List<AutonomousDatabaseSummary>> ListAutonomousDatabases(string compartmentId);
	}
}
