/*
 * As a record, two tiers with equal Id, Name and Product compare equal.
 */
namespace Selrifen.DataCollection.Container1.Domain.Entities
{
    public record StorageTier
    {
        public required int Id { get; init; }
        public required string Name { get; init; }
        public required string Product { get; init; }
    }
}
