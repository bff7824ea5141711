/*
 * Pairs a managed-volume event, through the generic base, with its snapshot summary.
 */
using Selrifen.Rubrik.Api.Internal;

namespace Selrifen.Rubrik.Mappers.Model
{
    public class ManagedVolumeEvent : RubrikEventBase<ManagedVolumeSummary>
    {
        public ManagedVolumeSnapshotSummary Snapshot { get; set; }
    }
}
