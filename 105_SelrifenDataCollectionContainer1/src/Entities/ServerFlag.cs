/*
 * Named boolean setting; Value is false unless set.
 */
namespace Selrifen.DataCollection.Container1.Domain.Entities
{
    public class ServerFlag
    {
        public required string Setting { get; init; }
        public bool Value { get; init; }
    }
}
