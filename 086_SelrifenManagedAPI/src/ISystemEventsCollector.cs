/*
 * One-method contract a plugin implements to collect system events.
 */
using Selrifen.ManagedAPI;

namespace Selrifen.ManagedAPI
{
	public interface ISystemEventsCollector
	{
		void CollectSystemEvents();
	}
}
