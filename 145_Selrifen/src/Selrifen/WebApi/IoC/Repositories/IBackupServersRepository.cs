using AppServerReference;
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Repositories
{
    /// <summary>
    /// Repository over the backup-server data from the application server.
    /// </summary>
    public interface IBackupServersRepository
    {
        /// <summary>
        /// Returns three arrays in one call; callers must read the tuple items together (the second holds each server's
        /// properties, by the first's index).
        /// </summary>
        Task<(Server[], ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[][], BackupProduct[])> GetBackupServers();
        Task<(Server, ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[], BackupProduct)>     GetBackupServer(int backupServerId);
        /// <summary>
        /// Fields are passed as key-value pairs in the service's own array type.
        /// </summary>
        Task                                                                                          UpdateBackupServer(int backupServerId, ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[] backupServerFields);
    }
}
