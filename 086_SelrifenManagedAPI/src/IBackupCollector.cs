/*
 * One-method contract a plugin implements to collect backup logs.
 */
namespace Selrifen.ManagedAPI
{
	public interface IBackupCollector
	{
		void CollectBackupLog();
	}
}
