/*
 * Declares the backup job operations: reading server versions, collecting backup jobs for a server
 * and date range, and listing clients from the collected jobs.
 */
using RenveVel.Dto;

using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenveVel.IoC.Services
{
    public interface IBackupJobService
    {
        Task<List<ServerVersion>> GetServerVersions();
        Task<List<BackupJob>> CollectBackupJobs(Capture capture, string serverName, DateTime startDate, DateTime endDate);
        List<Client> GetClients();
    }
}
