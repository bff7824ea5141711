/*
 * String constants for levels such as Full or Incremental, plus Restore, Replication and Other;
 * each equals its constant's name except SyntheticFull, whose value contains a space.
 */
namespace DataProtector.BackupCollection
{
    public static class CanonicalLevel
    {
        public const string Full = "Full";
        public const string Incremental = "Incremental";
        public const string Differential = "Differential";
        public const string SyntheticFull = "Synthetic Full";
        public const string Restore = "Restore";
        public const string Replication = "Replication";
        public const string Other = "Other";
    }
}
