using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain.Commands
{
    /// <summary>
    /// Starts as an empty list, so a command created without tiers still carries an empty sequence
    /// and never null.
    /// </summary>
    public class InsertStorageTiersIfNecessaryCommand : ICommand
    {
        public IEnumerable<StorageTier> StorageTiers = new List<StorageTier>();
    }
}
