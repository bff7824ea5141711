/*
 * Declares asynchronous collection of backup jobs within a date window, plus GetClients, which
 * returns a list of clients.
 */
using Selrifen.Capture;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PowerProtectCSM.IoC.Services
{
    public interface IBackupJobService
    {
        Task<List<Selrifen.ManagedAPI.BackupJob>> CollectBackupJobs(Capture capture, string serverName, DateTime startDate, DateTime endDate);
        List<Selrifen.ManagedAPI.Client> GetClients();
    }
}
