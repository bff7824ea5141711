/*
 * One-method contract a plugin implements to collect media activity.
 */
using Selrifen.ManagedAPI;

namespace Selrifen.ManagedAPI
{
	public interface IMediaActivityCollector
	{
		void CollectMediaActivity();
	}
}
