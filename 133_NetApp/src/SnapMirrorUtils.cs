/*
 * Maps SnapMirror relationship type names to Level records, returning the "unknown" entry, code
 * 100 with canonical name "Other", for names not in the table.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace NetApp
{
    internal static class SnapMirrorUtils
    {
        internal static Level GetBackupLevel(string proprietaryLevel)
        {
            if (LevelDict.ContainsKey(proprietaryLevel))
            {
                // The ContainsKey check uses the name as given while the returned entry is looked
                // up by its lowercase form.
                return LevelDict[proprietaryLevel.ToLower()];
            }
            else
            {
                return LevelDict["unknown"];
            }
        }

        /// <summary>
        /// Keys are lowercase; the three known types all map to canonical level "Full".
        /// </summary>
        internal static Dictionary<string,Level> LevelDict = new Dictionary<string, Level>
        {
            { "async-mirror", new Level { LevelCode = 0, CanonicalName = "Full", LevelName = "async-mirror" } },
            { "vault", new Level { LevelCode = 1, CanonicalName = "Full", LevelName = "vault" } },
            { "mirror-vault", new Level { LevelCode = 2, CanonicalName = "Full", LevelName = "mirror-vault" } },
            { "unknown", new Level { LevelCode = 100, CanonicalName = "Other", LevelName = "Other" } },
        };
    }
}
