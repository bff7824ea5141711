namespace OracleCloud.IoC.Services
{
	/// <summary>
	/// Collects the MySqlBackup backup jobs of the given compartments (registered in OracleCloudPlugin.InitializeDI).
	/// </summary>
	public interface IMySqlBackupService : IBackupJobService
	{
	}
}
