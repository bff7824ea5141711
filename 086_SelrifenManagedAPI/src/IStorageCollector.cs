/*
 * One-method contract a plugin implements to collect storage data.
 */
using Selrifen.ManagedAPI;

namespace Selrifen.ManagedAPI
{
    public interface IStorageCollector
    {
        void CollectStorage();
    }
}
