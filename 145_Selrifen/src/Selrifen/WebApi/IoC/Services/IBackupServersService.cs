/*
 * Declares how backup servers are returned as response objects and how one server's password
 * fields are changed.
 */
using Selrifen.WebApi.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Services
{
    public interface IBackupServersService
    {
        Task<BackupServerResponse[]> GetBackupServers(bool showAllFields);
        /// <summary>
        /// Maps each field name to its new password value.
        /// </summary>
        Task                         UpdatePasswordFields(int backupServerId, Dictionary<string, string> passwordFields);
    }
}
