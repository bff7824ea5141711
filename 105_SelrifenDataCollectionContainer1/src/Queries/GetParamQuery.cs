/*
 * Query for a Param by name; HavingNullHostId is nullable, so it can be left unset or given as
 * true or false.
 */
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain.Queries
{
    public class GetParamQuery : IQuery<Param>
    {
        public required string Name { get; init; }
        public bool? HavingNullHostId { get; init; }
    }
}
