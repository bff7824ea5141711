/*
 * Media inventory collection contract, plus an enum whose only member is 1.
 */
using Selrifen.ManagedAPI;

namespace Selrifen.ManagedAPI
{
	public interface IMediaInventoryCollector
	{
		void CollectMediaInventory();
	}
	public enum InventoryID { Default = 1 }
}
