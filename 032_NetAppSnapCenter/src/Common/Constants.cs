namespace NetAppSnapCenter.Common
{
    public static class Constants
    {
        /// <summary>
        /// Определяет режимы поведения синхронизации
        /// с NetApp SnapCenter
        /// </summary>
        public enum NetAppSnapCenterBackupUpdateType
        {
            /// <summary>
            /// Загрузка бэкапов
            /// </summary>
            BackupLog = 0,
            /// <summary>
            /// Выполняющиеся задания
            /// </summary>
            InProgressJobs = 1,
            /// <summary>
            /// ОБНОВЛЕНИЕ МЕДИА ИНВЕНТАРЯ
            /// </summary>
            MediaInventory = 2,
        }

        /// <summary>
        /// NA comes first, so it is the default value of an uninitialized field.
        /// </summary>
        public enum ResourceType
        {
            NA,
            SqlServer,
            VM
        }

        /// <summary>
        /// Level names that group jobs into backup, restore and clone; anything else falls under
        /// OtherLevelName.
        /// </summary>
        public const string BackupLevelName = "Backup";
        public const string RestoreLevelName = "Restore";
        public const string CloneLevelName = "Clone";
        public const string OtherLevelName = "Other";
        /// <summary>
        /// Job type reported for every job from this source.
        /// </summary>
        public const string SnapCenterJobType = "Disk";
    }
}
