/*
 * Converts a string-keyed concurrent dictionary of virtual machine summaries into a bag of VM
 * events.
 */
using System.Collections.Concurrent;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Mappers.Model;

namespace Selrifen.Rubrik.Factories
{
    public interface IVmEventFactory
    {
        ConcurrentBag<VmEvent> Factory(ConcurrentDictionary<string, VirtualMachineSummary> machines);
    }
}
