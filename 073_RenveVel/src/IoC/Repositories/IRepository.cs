/*
 * Declares data access keyed by a capture name: completed jobs in an optional time window, a job's
 * event logs and server versions, plus a connection test and a settable shared semaphore.
 */
using RenveVel.Dto;

using System;
using System.Threading.Tasks;

namespace RenveVel.IoC.Repositories
{
    public interface IRepository
    {
        Task<System.Collections.Generic.List<CompletedJob>> GetCompletedJobs(string captureName, DateTime? timeFrom = null, DateTime? timeTo = null);
        Task<System.Collections.Generic.List<JobEventLog>> GetJobEventLogs(string captureName, CompletedJob job);
        Task<System.Collections.Generic.List<ServerVersion>> GetServerVersions(string captureName);

        Task<bool> TestConnection();
        System.Threading.SemaphoreSlim SharedSemaphore { get; set; }
    }
}
