/*
 * Backup job contract: test connectivity, collect a capture's jobs between start and end dates,
 * then derive the client list from those collected jobs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Selrifen.Capture;
using Selrifen.ManagedAPI;
using CohesityHelios.Dto;

namespace CohesityHelios.IoC.Services;

public interface IBackupJobService
{
    Task<ResponseDefault> TestConnection();

    Task<List<BackupJob>> CollectBackupJobs(Capture capture, DateTime startDate,
        DateTime endDate);


    List<Client> GetClients(List<BackupJob> jobs);
}
