/*
 * Links a product's StorageTier value to a Tier value; both default to zero.
 */
namespace Selrifen.DataCollection.Container1.Domain.Entities
{
    public class StorageTierMap
    {
        public required string Product { get; init; }
        public int StorageTier { get; init; }
        public int Tier { get; init; }
    }
}
