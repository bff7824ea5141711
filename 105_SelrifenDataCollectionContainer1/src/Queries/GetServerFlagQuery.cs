/*
 * Query for the ServerFlag named by Setting; its result type is not nullable.
 */
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain.Queries
{
    public class GetServerFlagQuery : IQuery<ServerFlag>
    {
        public required string Setting { get; init; }
    }
}
