namespace OracleCloud.IoC.Services
{
	/// <summary>
	/// Collects the Autonomous Database backup jobs of the given compartments (registered in OracleCloudPlugin.InitializeDI).
	/// </summary>
	public interface IAutonomousDbService : IBackupJobService
	{
	}
}
