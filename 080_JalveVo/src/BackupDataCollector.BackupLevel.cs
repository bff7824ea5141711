
/*
 * Declares backup level values inside BackupDataCollector, numbered implicitly from zero in
 * declaration order.
 */
namespace JalveVo
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// Backup Levels
        /// </summary>
        public enum BackupLevel
        {
            /// <summary>
            /// Value 0, so a default BackupLevel is LevelFull.
            /// </summary>
            LevelFull,
            LevelBase,
            LevelIncremental,
            LevelReplication,
            LevelDifferential,
            /// <summary>
            /// Value 5; LevelRestore after it is 6.
            /// </summary>
            LevelUnknown,
            LevelRestore,
        }
    }
}
