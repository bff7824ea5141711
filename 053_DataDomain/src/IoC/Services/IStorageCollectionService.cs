using System.Threading.Tasks;
using DataDomain.Dto.Storage;

namespace DataDomain.IoC.Services
{
    /// <summary>
    /// Collects data about storage from server
    /// </summary>
    public interface IStorageCollectionService
    {
        /// <summary>
        /// Collects Storage from server. Returns StorageUnits and StorageUnitAttributes.
        /// </summary>
        Task<(StorageUnit[], StorageUnitAttribute[])> Collect(int serverId);
    }
}
