using Selrifen.ManagedAPI;
using DataProtector.BackupCollection;
using DataProtector.Utils;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace DataProtector.ServerCommandPlugin.Models
{
    /// <summary>
    /// Контекст сбора сессий
    /// </summary>
    class CollectBackupContext
    {
        /// <summary>
        /// Список всех сессий полученных по полному траффику.
        /// </summary>
        public List<SessionData> SessionList { get; set; }
        /// <summary>
        /// Список рестарт сессий, полученный из полного трафика
        /// </summary>
        public ConcurrentBag<BackupRestartSession> SessionsWithRestart { get; set; }
        /// <summary>
        /// Список всех типов данных.
        /// </summary>
        public ConcurrentBag<string> DataListTypes { get; set; }
        /// <summary>
        /// Список всех backupJob (сессии) отдельным списком
        /// </summary>
        public ConcurrentDictionary<string, BackupJob> AllSessionsBackupJobs { get; set; }
        /// <summary>
        /// Список всех медиа девайсов
        /// </summary>
        public ConcurrentDictionary<string, MediaDeviceData> MediaDevicesDict { get; set; }
        /// <summary>
        /// Информация о времени различных процессов в плагине
        /// </summary>
        public StatisticsStopwatch StatisticsStopwatch { get; set; }
    }
}
