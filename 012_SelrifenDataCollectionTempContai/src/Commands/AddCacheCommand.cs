/*
 * Command carrying a required key and string value for a cache entry, set once at creation.
 */
using Selrifen.DataCollection.Core.Domain;


namespace Selrifen.DataCollection.TempContainer2.Domain.Commands;

public class AddCacheCommand : ICommand
{
    public required string Key { get; init; }
    public required string Value { get; init; }
}
