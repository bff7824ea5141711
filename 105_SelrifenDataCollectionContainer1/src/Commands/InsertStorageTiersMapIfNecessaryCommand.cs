using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain.Commands
{
    /// <summary>
    /// Holds tier mappings despite the field name; it likewise defaults to an empty list.
    /// </summary>
    public class InsertStorageTiersMapIfNecessaryCommand : ICommand
    {
        public IEnumerable<StorageTierMap> StorageTiers = new List<StorageTierMap>();
    }
}
