/*
 * Server with an integer id and a required name.
 */
namespace Selrifen.DataCollection.Container1.Domain.Entities
{
    public class Server
    {
        public int Id { get; init; }
        public required string Name { get; init; }
    }
}
