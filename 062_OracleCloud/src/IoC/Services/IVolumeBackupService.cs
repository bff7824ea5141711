namespace OracleCloud.IoC.Services
{
	/// <summary>
	/// Collects the VolumeBackup backup jobs of the given compartments (registered in OracleCloudPlugin.InitializeDI).
	/// </summary>
	public interface IVolumeBackupService : IBackupJobService
	{
	}
}
