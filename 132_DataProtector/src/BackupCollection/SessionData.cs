using System;

namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Класс, содержащий информацию о сессии.
    /// </summary>
    public class SessionData
    {
        public string Name { get; set; }                    // Имя
        public string Type { get; set; }                    // Тип - backup, restore, object copy, object
                                                            // copy and consolidation, object consolidation,
                                                            // object mirror, object verification, object
                                                            // vault, media management, disaster recovery, 
                                                            // instant recovery, other.
        public string Specification { get; set; }           // Спецификация, под которой запускалась сессия
        /// <summary>
        /// SessionCacheService compares Status with exactly "In Progress", so this text decides
        /// whether a session is cached as Incomplete.
        /// </summary>
        public string Status { get; set; }                  // Состояние - Completed, In progress, Completed w/errors
        public string Mode { get; set; }                    // Режим - Interactive, Automatic
        /// <summary>
        /// StartTimeUnix and EndTimeUnix are in seconds; the cache service compares them with the
        /// collection window bounds in seconds.
        /// </summary>
        public long StartTimeUnix { get; set; }             // Время начала сессии (Unix timestamp).
        public long EndTimeUnix { get; set; }               // Время окончания сессии (Unix timestamp).
        public string Queueing { get; set; }                // Queueing
        public string Duration { get; set; }                // Длительность в секундах.
        public string HostName { get; set; }                // Host name, на котором запускалась сессия.
    }
}
