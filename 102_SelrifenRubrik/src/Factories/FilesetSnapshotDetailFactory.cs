/*
 * Builds a placeholder fileset snapshot record from a fileset summary, an event and a
 * caller-chosen snapshot id.
 */
using System;
using Selrifen.Rubrik.Api;

namespace Selrifen.Rubrik.Factories
{
    internal class FilesetSnapshotDetailFactory
    {
        internal FilesetSnapshotDetail CreateDummySnapshot(FilesetSummary fileset, EventSummary bEvent, string snapshotId)
        {
            // A null fileset leaves name and SLA fields null, but bEvent must not be null because
            // its Time is read directly; UtcNow is the fallback passed to DateHelper.
            return new FilesetSnapshotDetail()
            {
                Id = snapshotId,
                FilesetName = fileset?.Name,
                Date = DateHelper.ToDateTimeOffset(bEvent.Time, DateTimeOffset.UtcNow),
                SlaName = fileset?.EffectiveSlaDomainName,
                SlaId = fileset?.EffectiveSlaDomainId,
                CloudState = 0,
                LastModified = ""
            };
        }
    }
}
