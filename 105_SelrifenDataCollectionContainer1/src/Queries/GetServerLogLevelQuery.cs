/*
 * Query for a server's log level, keyed by server name and connector; the result may be null.
 */
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain.Queries
{
    public class GetServerLogLevelQuery : IQuery<ServerLogLevel?>
    {
        public required string ServerName { get; init; }
        public required string Connector { get; init; }
    }
}
