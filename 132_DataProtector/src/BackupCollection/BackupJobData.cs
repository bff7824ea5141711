using System;

namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Класс, описывающий информацию о заданиях из backup session ("Объекты в сессии").
    /// </summary>
    public class BackupJobData
    {
        public string JobType { get; set; }                 // Тип задачи - object backup, object restore, object copy, object copy and consolidation, 
                                                            // object consolidation, object mirror, object verification, object vaulting,
                                                            // Media management, Disaster recovery.
        public string Client { get; set; }                  // Имя клиента, с которого производится бэкап.
        public string Target { get; set; }                  // Имя целевого объекта (диска, например)
        public string Description { get; set; }             // Описание объекта.
        public string Status { get; set; }                  // Статус объекта
        public string Level { get; set; }                   // Уровень бэкапа (incremental, differential, automatic, full, transaction log, other)
        /// <summary>
        /// Each time has both a DateTime in UTC and a Unix-seconds form, and the two should
        /// describe the same moment.
        /// </summary>
        public DateTime StartTimeUtc { get; set;}           // Время старта задачи
        public long StartTimeUnix { get; set; }             // Время старта задачи (в формате Unix timestamp).
        public DateTime EndTimeUtc { get; set; }            // Время окончания задачи.
        public long EndTimeUnix { get; set; }               // Время окончания задачи (в формате Unix timestamp)
        public long Duration { get; set; }                  // Длительность задачи в секундах
        public long ByteCount { get; set; }                 // Размер в байтах
        public int FileCount { get; set; }                  // Количество файлов.
        public DateTime ProtectionTimeUtc { get; set; }     // Время cохранения
        public int ErrorCount { get; set; }                 // Количество ошибок.
        public int WarningCount { get; set; }               // Количество warnings.
        public string PolicyName { get; set; }              // Имя policy, инициировавшей задачу.
        public string ScheduleName  { get; set; }           // Имя schedule, инициировавшей задачу.
        /// <summary>
        /// Backup jobs that share GroupSession belong together; GroupDate and GroupDuration
        /// describe the parent session.
        /// </summary>
        public string GroupSession { get; set; }            // Поле для связи backup job'ов
        public string GroupName { get; set; }               // группа, но всегда пустая
        public Int64 GroupDate { get; set; }                // дата начала основной сессии (мигрирующей, колированной)
        public Int64 GroupDuration { get; set; }            // продолжительность родительской сесии
        public string MediaDeviceName { get; set; }         //Имя медиа устройства
    }
}
