/*
 * Holds fixed level names as string constants. The values are readable text rather than codes, and
 * three of them contain spaces, for example "Replication Read".
 */
namespace Cohesity
{
    public static class CanonicalLevel
    {
        public const string Full = "Full";
        public const string Incremental = "Incremental";
        public const string Log = "Log";
        public const string TransactionLog = "Transaction Log";
        public const string Restore = "Restore";
        public const string ReplicationRead = "Replication Read";
        public const string ReplicationWrite = "Replication Write";
        public const string Archival = "Archival";
        public const string Other = "Other";
    }
}
