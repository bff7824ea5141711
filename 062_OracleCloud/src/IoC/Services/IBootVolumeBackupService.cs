namespace OracleCloud.IoC.Services
{
	/// <summary>
	/// Collects the BootVolumeBackup backup jobs of the given compartments (registered in OracleCloudPlugin.InitializeDI).
	/// </summary>
	public interface IBootVolumeBackupService : IBackupJobService
	{
	}
}
