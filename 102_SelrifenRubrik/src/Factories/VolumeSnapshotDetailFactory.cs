/*
 * Builds a volume group snapshot summary from an event, using the given id, the event's time and
 * the volume's effective SLA domain, with the cloud state set to zero.
 */
using VolumeGroupSnapshotSummary = Selrifen.Rubrik.Api.Internal.VolumeGroupSnapshotSummary;
using Selrifen.Rubrik.Api;
using System;

namespace Selrifen.Rubrik.Factories
{
    internal class VolumeSnapshotDetailFactory
    {
        internal VolumeGroupSnapshotSummary CreateDummySnapshot(VolumeGroupSummary volume, EventSummary bEvent, string snapshotId)
        {
            return new VolumeGroupSnapshotSummary
            {
                Id = snapshotId,
                Date = DateHelper.ToDateTimeOffset(bEvent.Time, DateTimeOffset.UtcNow),
                SlaName = volume.EffectiveSlaDomainName,
                SlaId = volume.EffectiveSlaDomainId,
                CloudState = 0L
            };
        }
    }
}
