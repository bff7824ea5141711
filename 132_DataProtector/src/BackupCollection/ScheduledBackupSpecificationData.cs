using System;
using System.Collections.Generic;

namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Класс, содержащий информацию о бэкап спесифшн.
    /// </summary>
    public class ScheduledBackupSpecificationData
    {
        public ScheduledBackupSpecificationData()
        {
            // The list is created here so callers can add to it without checking for null.
            ClientTargetInfo = new List<ClientTargetInfo>();
        }
        // Из сессии
        public string Name { get; set; }                        // Имя
        public DateTime StartTimeUtc { get; set; }              // Время старта

        // Из Object in Session
        public List<ClientTargetInfo> ClientTargetInfo { get; set; }    // Список клиентов и целей для них.
    }
}
