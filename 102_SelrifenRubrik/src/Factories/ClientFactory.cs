/*
 * Turns virtual machine summaries into managed-API client records, one per machine, with the
 * client OS fixed to "Unknown".
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Rubrik.Factories
{
    internal class ClientFactory
    {
        public IEnumerable<Client> Factory(ConcurrentBag<VirtualMachineSummary> machines)
        {
            if (machines == null)
                return null;

            // A null bag yields null rather than an empty sequence; the Select is deferred, so
            // each enumeration reruns the mapping.
            return machines
                .Select(machine => FactoryClient(machine));
        }

        private Client FactoryClient(VirtualMachineSummary machine)
        {
            return new Client()
            {
                ClientName = machine.Name,
                ClientOs = "Unknown",
                Vm_Uuid = machine.Id + machine.Name,
                ClientVersion = machine.Moid,
                ClientDescription = machine.HostName + " (" + machine.HostId + ")"
            };
        }
    }
}
