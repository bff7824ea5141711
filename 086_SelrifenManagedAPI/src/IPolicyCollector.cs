/*
 * One-method contract a plugin implements to collect policy data.
 */
using Selrifen.ManagedAPI;

namespace Selrifen.ManagedAPI
{
	public interface IPolicyCollector
	{
		void CollectPolicy();
	}
}
