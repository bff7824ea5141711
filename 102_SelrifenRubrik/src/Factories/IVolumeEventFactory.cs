/*
 * Converts a string-keyed concurrent dictionary of volume group summaries into a bag of volume
 * group events.
 */
using System.Collections.Concurrent;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Mappers.Model;

namespace Selrifen.Rubrik.Factories
{
    public interface IVolumeEventFactory
    {
        ConcurrentBag<VolumeGroupEvent> Factory(ConcurrentDictionary<string, VolumeGroupSummary> volumes);
    }
}
