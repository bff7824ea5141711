/*
 * Name/value pair; both strings must be given when the object is created.
 */
namespace Selrifen.DataCollection.Container1.Domain.Entities
{
    public class Param
    {
        public required string Name { get; init; }
        public required string Value { get; init; }
    }
}
