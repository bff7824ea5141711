/*
 * Converts a string-keyed concurrent dictionary of MSSQL database summaries into database events.
 */
using System.Collections.Concurrent;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Mappers.Model;

namespace Selrifen.Rubrik.Factories
{
    public interface IMssqlEventFactory
    {
        ConcurrentBag<MsSqlDbEvent> Factory(ConcurrentDictionary<string, MssqlDbSummary> databases);
    }
}
