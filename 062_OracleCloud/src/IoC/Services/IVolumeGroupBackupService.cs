namespace OracleCloud.IoC.Services
{
	/// <summary>
	/// Collects the VolumeGroupBackup backup jobs of the given compartments (registered in OracleCloudPlugin.InitializeDI).
	/// </summary>
	public interface IVolumeGroupBackupService : IBackupJobService
	{
	}
}
