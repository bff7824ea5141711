/*
 * Builds a placeholder VM snapshot detail from an event's time. "Unknown" is used for the VM name
 * and SLA fields when the machine is null, but the event must not be null, because its Time is
 * read directly.
 */
#region

using System;
using Selrifen.Rubrik.Api;

#endregion

namespace Selrifen.Rubrik.Factories
{
    internal class VmSnapshotDetailFactory
    {
        public VmSnapshotDetail CreateDummySnapshot(VirtualMachineSummary virtualMachine, EventSummary bEvent, string snapshotId)
        {

            var vmSnapshotDetail = new VmSnapshotDetail
            {
                Id = snapshotId,
                VmName = virtualMachine?.Name ?? "Unknown",
                Date = DateHelper.ToDateTimeOffset(bEvent.Time, DateTimeOffset.UtcNow),
                SlaName = virtualMachine?.EffectiveSlaDomainName ?? "Unknown",
                SlaId = virtualMachine?.EffectiveSlaDomainId ?? "Unknown",

                // Add missing properties to fake it.
                CloudState = 0,
            };

            return vmSnapshotDetail;
        }


    }
}
