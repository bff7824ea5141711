/*
 * Contract for collecting backup jobs, either within a start and end date or still in progress,
 * each from a capture with an optional endpoint-data flag, plus a synchronous client lookup.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelveVelMetallic.Dto;


namespace PelveVelMetallic.IoC.Services
{
    public interface IBackupJobService
    {
        Task<List<BackupJob>> CollectBackupJobs(Capture capture, DateTime startDate, DateTime endDate, bool collectEndpointData = false);
        Task<List<InProgressBackupJob>> CollectInProgressBackupJobs(Capture capture, bool collectEndpointData = false);
        List<Client> GetClients();
    }
}
