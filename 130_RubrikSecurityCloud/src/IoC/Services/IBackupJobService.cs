/*
 * Declares a service contract for collecting backup jobs between two dates, listing clients and
 * reading the server version.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RubrikSecurityCloud.IoC.Services
{
    public interface IBackupJobService
    {
        Task<List<BackupJob>> CollectBackupJobsAsync(DateTime startDate, DateTime endDate);
        List<Client> GetClients();
        Task<string> GetServerVersionAsync();
    }
}
