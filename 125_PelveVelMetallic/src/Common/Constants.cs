using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace PelveVelMetallic.Common
{
    public class Constants
    {
        /// <summary>
        /// The report a CSV file holds, told by its name: "Backup..." or "Restore...".
        /// </summary>
        public enum FileType
        {
            Unknown,
            Backup,
            Restore
        }

        /// <summary>
        /// The level names the reports ("Backup Type") and the API (backupLevelName, or "Restore" for a restore job)
        /// give, with a code and a canonical level each; names not listed here are "Other" (BackupJobHelper.GetBackupLevel).
        /// </summary>
        public static readonly Dictionary<string, Level> LevelDict = new Dictionary<string, Level>(StringComparer.OrdinalIgnoreCase)
        {
            {ProprietaryLevel.Full, new Level { LevelCode = 0, CanonicalName = CanonicalLevel.Full, LevelName = ProprietaryLevel.Full } },
            {ProprietaryLevel.Incremental, new Level { LevelCode = 1, CanonicalName = CanonicalLevel.Incremental, LevelName = ProprietaryLevel.Incremental } },
            {ProprietaryLevel.Differential, new Level { LevelCode = 2, CanonicalName = CanonicalLevel.Differential, LevelName = ProprietaryLevel.Differential } },
            {ProprietaryLevel.SyntheticFull, new Level { LevelCode = 3, CanonicalName = CanonicalLevel.Full, LevelName = ProprietaryLevel.SyntheticFull } },
            {ProprietaryLevel.Restore, new Level { LevelCode = 4, CanonicalName = CanonicalLevel.Restore, LevelName = ProprietaryLevel.Restore } }
        };

        public static class ProprietaryLevel
        {
            public const string Full = "Full";
            public const string Incremental = "Incremental";
            public const string Differential = "Differential";
            public const string SyntheticFull = "Synthetic Full";
            public const string Restore = "Restore";
        }

        private static class CanonicalLevel
        {
            public const string Full = "Full";
            public const string Incremental = "Incremental";
            public const string Differential = "Differential";
            public const string Restore = "Restore";
        }
    }
}
