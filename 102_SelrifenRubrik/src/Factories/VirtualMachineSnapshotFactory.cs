/*
 * Maps virtual machine summaries to VMSnapshot records, one for each machine with a protection
 * date; machines without one are skipped, and a null input returns null. The result is a deferred
 * LINQ query, so it is rebuilt each time it is enumerated.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;

namespace Selrifen.Rubrik.Factories
{
    internal class VirtualMachineSnapshotFactory
    {
        public IEnumerable<VMSnapshot> Factory(ConcurrentBag<VirtualMachineSummary> machines)
        {
            if (machines == null)
                return null;

            var validMachines = machines.Where(t => t.ProtectionDate != null);

            if (validMachines == null)
                return null;
            
            return validMachines
                    .Select(machine => new VMSnapshot
                    {
                        VMKey = machine.Id + machine.Name,
                        BackupManifest = machine.ConfiguredSlaDomainName,
                        CreateTime = SelrifenUtils.ToDotNetDate(machine.ProtectionDate),
                        Description = machine.SnapshotConsistencyMandate.ToString(),
                        ParentSnapID = machine.ParentAppInfo?.Id ?? "Unknown",
                        PowerState = (long)machine.PowerStatus.GetHashCode(),
                        ReplaySupported = false,
                        VMSnapName = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ToDotNetDate(machine.ProtectionDate)).ToString(),
                        VMSnapID = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ToDotNetDate(machine.ProtectionDate)).ToString(),
                        FileID = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ToDotNetDate(machine.ProtectionDate))
                    });
        }
    }
}
