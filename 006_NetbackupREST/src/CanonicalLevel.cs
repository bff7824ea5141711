/*
 * Fixed string names for backup levels, kept as constants so callers compare against one spelling.
 * Two values contain a space, so code that uses them as keys or tokens must not split on
 * whitespace.
 */
namespace NetbackupREST
{
    public static class CanonicalLevel
    {
        public const string Full = "Full";
        public const string Incremental = "Incremental";
        public const string Manual = "Manual";
        public const string Archival = "Archival";
        public const string Differential = "Differential";
        public const string Duplicate = "Duplicate";
        public const string Snapshot = "Snapshot";
        public const string Restore = "Restore";
        public const string Verify = "Verify";
        public const string ReplicationWrite = "Replication Write";
        public const string TransactionLog = "Transaction Log";
        public const string Other = "Other";
    }
}
