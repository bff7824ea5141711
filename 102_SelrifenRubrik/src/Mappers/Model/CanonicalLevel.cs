/*
 * Public string constants naming levels; being const, their values are compiled into each
 * referencing assembly.
 */
namespace Selrifen.Rubrik.Mappers.Model
{
    public static class CanonicalLevel
    {
        public const string Full = "Full";
        public const string Incremental = "Incremental";
        public const string Log = "Log";
        public const string Restore = "Restore";
        /// <summary>
        /// This label contains a space, as does TransactionLog.
        /// </summary>
        public const string ReplicationWrite = "Replication Write";
        public const string Archival = "Archival";
        public const string TransactionLog = "Transaction Log";
        public const string Other = "Other";
    }
}
