/*
 * Builds a concurrent bag of managed volume events from a string-keyed dictionary of managed
 * volume summaries.
 */
using System.Collections.Concurrent;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers.Model;

namespace Selrifen.Rubrik.Factories
{
    public interface IManagedVolumeEventFactory
    {
        ConcurrentBag<ManagedVolumeEvent> Factory(ConcurrentDictionary<string, ManagedVolumeSummary> managedVolumes);
    }
}
