/*
 * Converts a string-keyed concurrent dictionary of fileset summaries into a bag of fileset events.
 */
using System.Collections.Concurrent;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Mappers.Model;

namespace Selrifen.Rubrik.Factories
{
    public interface IFilesetEventFactory
    {
        ConcurrentBag<FilesetEvent> Factory(ConcurrentDictionary<string, FilesetSummary> filesets);
    }
}
