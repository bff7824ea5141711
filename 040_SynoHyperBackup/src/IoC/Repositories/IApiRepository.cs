/*
 * Defines the DSM API calls BackupJobService depends on: server identity, the task list, per-task
 * detail and status by id, and LUN task details by name.
 */
using SynoHyperBackup.Dto;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace SynoHyperBackup.IoC.Repositories
{
    public interface IApiRepository
    {
        Dictionary<string, SynoAPIInfo> APIInfoList { get; set; }

        Task<Dictionary<string, SynoAPIInfo>> GetAPIsInfo();
        Task<bool> TestConnection(out string exceptionMessage, bool logout);
        Task<List<TaskInfo>> GetTasks();
        Task<TaskInfo> GetTaskById(string id);
        Task<BackupInfo> GetTaskStatusById(string id);
        Task<LUNTaskInfo> GetLUNTaskByName(string name);
        Task<DSMServerName> GetServerName();
        Task<DSMVersionInfo> GetVersion();
    }
}
