/*
 * Declares the backup levels as an enum nested in the partial BackupDataCollector class, each
 * pinned to an explicit integer from 0 to 6.
 */
using Selrifen.ManagedAPI;

namespace SpectrumProtectPlus
{
    partial class BackupDataCollector
    {
        public enum BackupLevel
        {
            LevelFull = 0,
            LevelBase = 1,
            LevelIncremental = 2,
            LevelReplication = 3,
            LevelDifferential = 4,
            LevelUnknown = 5,
            LevelRestore = 6,
        }
    }
}
