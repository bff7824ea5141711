/*
 * Command recording, for a server under a given connector, the time of its last successful storage
 * update; both names are required.
 */
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain.Commands
{
    public class SetLastSuccessfulStorageUpdateCommand : ICommand
    {
        public required string Connector { get; init; }
        public required string ServerName { get; init; }
        public DateTime LastSuccessfulStorageUpdate { get; init; }
    }
}
