/*
 * Groups the summaries and related events collected for filesets, managed volumes and volume
 * groups, each tagged with the event type it was gathered for. Two IEqualityComparer types let
 * collections be keyed by string ids. ManagedVolumeEventItem can map an event back to one of its
 * snapshots: it parses the event's snapshot date and matches it exactly against each snapshot's
 * Date.
 */
using VolumeGroupSnapshotSummary = Selrifen.Rubrik.Api.Internal.VolumeGroupSnapshotSummary;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Mappers.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Rubrik.Models
{
    internal class FilesetEventItem
    {
        public FilesetSummary FilesetSummary { get; internal set; }
        public List<FilesetEventRelatedItem> RelatedItems { get; internal set; }
        public Event_type2 EventType { get; internal set; }
    }
    internal class ManagedVolumeEventItem
    {
        public Selrifen.Rubrik.Api.Internal.ManagedVolumeSummary ManagedVolumeGroupSummary { get; internal set; }
        public List<ManagedVolumeEventRelatedItem> RelatedItems { get; internal set; }
        public List<Selrifen.Rubrik.Api.Internal.ManagedVolumeSnapshotSummary> Snapshots { get; internal set; }
        public Event_type2 EventType { get; internal set; }
        /// <summary>
        /// Returns null when there are no snapshots or the event gives no date string. Otherwise it
        /// returns the first snapshot whose Date equals the parsed value, so a snapshot whose time
        /// differs by a second is not found.
        /// </summary>
        internal Selrifen.Rubrik.Api.Internal.ManagedVolumeSnapshotSummary GetSnapshotFromEvent(Selrifen.Rubrik.Mappers.Model.ManagedVolumeEvent evt)
        {
            if (this.Snapshots == null || this.Snapshots.Count == 0)
            {
                return null;
            }

            var snapDateStr = evt.Event?.GetSnapshotDate();
            if (String.IsNullOrEmpty(snapDateStr))
            {
                return null;
            }
            var snapshotDateParsed = DateHelper.ToDateTimeOffset(snapDateStr, DateTimeOffset.MinValue);
            return Snapshots?.FirstOrDefault(s => s.Date == snapshotDateParsed);
        }
    }
    /// <summary>
    /// The instance serves as its own comparer, so Equals and GetHashCode ignore this and look only
    /// at their arguments. Two ids match when both parts are equal, with a null Id2 treated as an
    /// empty string. A null Id on x never matches, because the null-conditional result is null, not
    /// 0.
    /// </summary>
    internal class CompositeId : IEqualityComparer<CompositeId>
    {
        internal string Id = null;
        internal string Id2 = null;

        public CompositeId(string id, string id2)
        {
            Id = id;
            Id2 = id2;
        }
        public bool Equals(CompositeId x, CompositeId y)
        {
            return x.Id?.CompareTo(y.Id ?? "") == 0 &&
                    (x.Id2 ?? "").CompareTo(y.Id2 ?? "") == 0;
        }

        /// <summary>
        /// Adds the two string hashes and uses 0 for a null part.
        /// </summary>
        public int GetHashCode(CompositeId x)
        {
            return (x.Id?.GetHashCode() ?? 0) +
                (x.Id2?.GetHashCode() ?? 0);
        }
    }

    internal class ObjectId<T> : IEqualityComparer<ObjectId<T>>
    {
        internal string Id = null;
        internal T Value;
        public ObjectId(string id, T value)
        {
            Id = id;
            Value = value;
        }
        /// <summary>
        /// Equality and the hash both look only at Id, so items with the same Id land in the
        /// same bucket whatever their Values.
        /// </summary>
        public bool Equals(ObjectId<T> x, ObjectId<T> y)
        {
            // A null Id on x gives false, even when y.Id is also null.
            return x.Id?.CompareTo(y.Id ?? "") == 0;
        }
        public int GetHashCode(ObjectId<T> x)
        {
            return x.Id?.GetHashCode() ?? 0;
        }
    }

    /// <summary>
    /// Volume-group counterpart of ManagedVolumeEventItem; here its Snapshots list has no lookup
    /// helper.
    /// </summary>
    internal class VolumeEventItem
    {
        public Selrifen.Rubrik.Api.VolumeGroupSummary VolumeGroupSummary { get; internal set; }
        public List<VolumeEventRelatedItem> RelatedItems { get; internal set; }
        public List<VolumeGroupSnapshotSummary> Snapshots { get; internal set; }
        public Event_type2 EventType { get; internal set; }
    }
}
