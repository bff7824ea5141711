/*
 * Command setting a server's version and platform strings, with the server identified by connector
 * and name; all four values are required.
 */
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain.Commands
{
    public class SetServerVersionAndPlatformCommand : ICommand
    {
        public required string Connector { get; init; }
        public required string ServerName { get; init; }
        public required string ServerVersion { get; init; }
        public required string ServerPlatform { get; init; }
    }
}
