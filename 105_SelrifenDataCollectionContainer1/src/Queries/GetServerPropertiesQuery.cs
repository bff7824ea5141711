/*
 * Query for a server's properties, keyed by server name and connector, with a result type that is
 * not nullable.
 */
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain.Queries
{
    public class GetServerPropertiesQuery : IQuery<ServerProperties>
    {
        public required string ServerName { get; init; }
        public required string Connector { get; init; }
    }
}
