/*
 * Maps the raw backup level names reported by the server to Level entries that carry a numeric
 * code, one of a small set of canonical category names, and a display name. GetLevel lowercases
 * its input and looks it up among the table keys. When nothing matches, it falls back to the
 * "other" entry through GetOtherLevel, so any non-null input yields a Level rather than null. The
 * table is static and is built once at type initialization.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace Networker.RestApi.Models
{
  class CanonicalLevel
  {
    /// <summary>
    /// Canonical category names shared by many raw levels; for example incr1 through incr9, incr
    /// and trans all map to Incremental.
    /// </summary>
    public const string Full = "Full";
    public const string Incremental = "Incremental";
    public const string Differential = "Differential";
    public const string SyntheticFull = "Synthetic Full";
    public const string Restore = "Restore";
    public const string Replication = "Replication";
    public const string Other = "Other";

    /// <summary>
    /// Keyed by lowercase raw name so that lowercased input matches regardless of its original
    /// case. The last three entries have a capitalized LevelName but a lowercase key, so input
    /// "CONSOLIDATION" returns LevelName "Consolidation".
    /// </summary>
    static readonly Dictionary<string, Level> LevelDict = new Dictionary<string, Level>
    {
      { "full",new Level { LevelCode =0, CanonicalName = Full ,  LevelName = "full" } },
      { "incr1",new Level { LevelCode =1, CanonicalName = Incremental ,  LevelName = "incr1" } },
      { "incr2",new Level { LevelCode =2, CanonicalName = Incremental ,  LevelName = "incr2" } },
      { "incr3",new Level { LevelCode =3, CanonicalName = Incremental ,  LevelName = "incr3" } },
      { "incr4",new Level { LevelCode =4, CanonicalName = Incremental ,  LevelName = "incr4" } },
      { "incr5",new Level { LevelCode =5, CanonicalName = Incremental ,  LevelName = "incr5" } },
      { "incr6",new Level { LevelCode =6, CanonicalName = Incremental ,  LevelName = "incr6" } },
      { "incr7",new Level { LevelCode =7, CanonicalName = Incremental ,  LevelName = "incr7" } },
      { "incr8",new Level { LevelCode =8, CanonicalName = Incremental ,  LevelName = "incr8" } },
      { "incr9",new Level { LevelCode =9, CanonicalName = Incremental ,  LevelName = "incr9" } },
      { "incr", new Level { LevelCode =10, CanonicalName = Incremental ,  LevelName = "incr" } },
      { "diff", new Level { LevelCode =13, CanonicalName = Differential ,  LevelName = "diff" } },
      { "snapshot", new Level { LevelCode = 14, CanonicalName = Other ,  LevelName = "snapshot" } },
      { "disk_only",  new Level { LevelCode =15, CanonicalName = Other ,  LevelName = "disk_only" } },
      { "disk_only_copy",  new Level { LevelCode = 16, CanonicalName = Other ,  LevelName = "disk_only_copy" } },
      { "trans",  new Level { LevelCode =18, CanonicalName = Incremental ,  LevelName = "trans" } },
      { "mode1",  new Level { LevelCode =19, CanonicalName = Other ,  LevelName = "mode1" } },
      { "mode2",  new Level { LevelCode =20, CanonicalName = Other ,  LevelName = "mode2" } },
      { "mode3",  new Level { LevelCode =21, CanonicalName = Other ,  LevelName = "mode3" } },
      { "mode4",  new Level { LevelCode =22, CanonicalName = Other ,  LevelName = "mode4" } },
      { "mode5",  new Level { LevelCode =23, CanonicalName = Other ,  LevelName = "mode5" } },
      { "mode6",  new Level { LevelCode =24, CanonicalName = Other ,  LevelName = "mode6" } },
      { "mode7",  new Level { LevelCode =25, CanonicalName = Other ,  LevelName = "mode7" } },
      { "delta",  new Level { LevelCode =26, CanonicalName = Other ,  LevelName = "delta" } },
      { "copy",  new Level { LevelCode = 27, CanonicalName = Other ,  LevelName = "copy" } },
      { "max",  new Level { LevelCode = 28, CanonicalName = Other ,  LevelName = "max" } },
      { "1", new Level { LevelCode = 29, CanonicalName = Differential ,  LevelName = "1" } },
      { "other",  new Level { LevelCode = 100, CanonicalName = Other ,  LevelName = "other" } },
      { "consolidation",  new Level { LevelCode = 101, CanonicalName = SyntheticFull ,  LevelName = "Consolidation" } },
      { "restore",  new Level { LevelCode = 102, CanonicalName = Restore ,  LevelName = "Restore" } },
      { "replication",  new Level { LevelCode = 103, CanonicalName = Replication ,  LevelName = "Replication" } },
    };

    /// <summary>
    /// Example: "INCR3" becomes "incr3" and returns the entry with LevelCode 3 and CanonicalName
    /// Incremental; "weekly" matches no key and returns the "other" entry with LevelCode 100.
    /// </summary>
    internal static Level GetLevel(string strLevel)
    {
      var level = strLevel.ToLower();
      foreach (string levelString in LevelDict.Keys) {
        if (levelString.CompareTo(level) == 0)
          return LevelDict[levelString];
      }
      // Any unrecognized name, including an empty string, ends up here.
      return GetOtherLevel();
    }


    /// <summary>
    /// Lowercases the Other constant to "other" and indexes with it, so this depends on that key
    /// staying in the table; without it the indexer throws KeyNotFoundException.
    /// </summary>
    internal static Level GetOtherLevel()
    {
      return LevelDict[Other.ToLower()];
    }

  }
}
