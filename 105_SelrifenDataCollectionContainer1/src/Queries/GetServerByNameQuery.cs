/*
 * Looks up a server by name; the nullable result type allows for no match.
 */
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain.Queries
{
    public class GetServerByNameQuery : IQuery<Server?>
    {
        public required string Name { get; init; }
    }
}
