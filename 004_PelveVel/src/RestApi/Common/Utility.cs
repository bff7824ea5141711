/*
 * Static helpers that read a server version from a tabular response and resolve a backup level to
 * its canonical form, using the level tables held by PelveVelBackupDataCollector.
 */
using Selrifen.ManagedAPI;
using PelveVel.RestApi.Api.ResponseModels;
using System;
using System.Linq;

namespace PelveVel.RestApi.Common
{
    public class Utility
    {
        #region Methods

        /// <summary>
        /// Builds "version release" from the first record, using the positions of the Version and
        /// ReleaseName columns. Version "11.28" with ReleaseName "2022E" gives "11.28 2022E", and
        /// without a Version column the result starts with a space. Empty columns or records, or
        /// any exception, give an empty string.
        /// </summary>
        public static string ParseServerVersion(ServerVersionRsp serverVersionRsp)
        {
            try
            {
                if (serverVersionRsp == null || serverVersionRsp.Columns?.Any() == false || serverVersionRsp.Records?.Any() == false)
                    return string.Empty;
                var indexOfVersionAttribute = serverVersionRsp.Columns.FindIndex(x => x.Name.Equals("Version"));
                var indexOfReleaseName = serverVersionRsp.Columns.FindIndex(x => x.Name.Equals("ReleaseName"));
                var serverVersion = string.Empty;
                if (indexOfVersionAttribute != -1)
                {
                    serverVersion = serverVersionRsp.Records.FirstOrDefault().ElementAt(indexOfVersionAttribute) ?? string.Empty;
                }
                if(indexOfReleaseName != -1)
                {
                    serverVersion = serverVersion + " " +  (serverVersionRsp.Records.FirstOrDefault().ElementAt(indexOfReleaseName) ?? string.Empty);
                }
                return serverVersion;

            }
            catch (Exception ex)
            {
                Logger.LogWarn("Error Getting Server Version: " + ex.Message, ex);
                return string.Empty;
            }
        }

        private static Level GetCanonicalLevelName(int? levelCode, string levelName)
        {
            Level canonicalLevelName = null;
            // Matches the name exactly and case-sensitively against the known levels; an empty
            // name or one with no match gets the unknown canonical name.
            if (!string.IsNullOrEmpty(levelName) && PelveVelBackupDataCollector.BackupLevels.Exists(x => x.LevelName == levelName))
            {
                canonicalLevelName = PelveVelBackupDataCollector.BackupLevels.First(x => x.LevelName == levelName);
            }

            if (canonicalLevelName == null)
            {
                canonicalLevelName = new Level
                {
                    LevelCode = levelCode ?? -1,
                    LevelName = levelName,
                    CanonicalName = PelveVelBackupDataCollector.CanonicalLevels.Unknown()
                };
            }

            // Returns a new Level, so callers can change it without touching the shared entry in
            // BackupLevels; a null code becomes -1.
            return new Level
            {
                LevelCode = levelCode ?? -1,
                LevelName = canonicalLevelName.LevelName,
                CanonicalName = canonicalLevelName.CanonicalName
            };
        }

        /// <summary>
        /// backupType must not be null, since Equals is called on it.
        /// </summary>
        public static Level GetLevel(int? levelCode, string levelName, string backupType)
        {
            var level = GetCanonicalLevelName(levelCode, levelName);
            level.LevelCode = levelCode != null ? (long)levelCode : level.LevelCode;

            // Custom DR is a backup level for Disaster Recovery
            if (backupType.Equals(Constants.DisasterRecoveryBackupJobType))
            {
                // Any job of type "Disaster Recovery" gets this level name and the Full canonical
                // level, whatever the lookup found.
                level.LevelName = "Disaster Recovery Backup";
                level.CanonicalName = PelveVelBackupDataCollector.CanonicalLevels.Full();
            }

            return level;
        }
        #endregion
    }
}
