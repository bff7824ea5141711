/*
 * One-method contract a plugin implements to collect disaster recovery data.
 */
using Selrifen.ManagedAPI;

namespace Selrifen.ManagedAPI
{
    public interface IDisasterRecoveryDataCollector
    {
        void CollectDisasterRecoveryData();
    }
}
