/*
 * Builds a ManagedVolumeSnapshotSummary from a volume and one of its events, using the given
 * snapshot id, the volume's effective SLA name and id, and cloud state 0.
 */
using System;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;

namespace Selrifen.Rubrik.Factories
{
    internal class ManagedVolumeSnapshotDetailFactory
    {
        public  ManagedVolumeSnapshotSummary CreateDummySnapshot(ManagedVolumeSummary volume, EventSummary bEvent, string snapshotId)
        {
            return new ManagedVolumeSnapshotSummary
            {
                Id = snapshotId,
                Date = DateHelper.ToDateTimeOffset(bEvent.Time, DateTimeOffset.UtcNow),
                SlaName = volume.EffectiveSlaDomainName,
                SlaId = volume.EffectiveSlaDomainId,
                CloudState = 0
            };
        }
    }
}
