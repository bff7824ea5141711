/*
 * Contract for collecting backup jobs; the getter methods report the clients, version and
 * completion date gathered by CollectBackupJobs.
 */
using Selrifen.ManagedAPI;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SynoHyperBackup.IoC.Services
{
    public interface IBackupJobService
    {
        Task<List<BackupJob>> CollectBackupJobs(Selrifen.Capture.Capture capture, DateTime startDate, DateTime endDate);
        List<Client> GetClients();
        string GetServerVersion();
        string GetServerPlatform();
        DateTime GetLatestCompletionDate();
    }
}
