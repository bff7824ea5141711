/*
 * Carries a volume-group event with its snapshot summary; a volume-group summary can be held here
 * and in the inherited BackupObject.
 */
using VolumeGroupSnapshotSummary = Selrifen.Rubrik.Api.Internal.VolumeGroupSnapshotSummary;
using Selrifen.Rubrik.Api;

namespace Selrifen.Rubrik.Mappers.Model
{
    public class VolumeGroupEvent : RubrikEventBase<VolumeGroupSummary>
    {
        public VolumeGroupSnapshotSummary Snapshot { get; set; }

        public VolumeGroupSummary VolumeGroupSummary { get; set; }
    }

}
