/*
 * Query that asks for the string cached under a required key, fixed at creation.
 */
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.TempContainer2.Domain.Queries;

public class TryGetCachedValueQuery : IQuery<string>
{
    public required string Key { get; init; }
}
