using System.Collections.Generic;

namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// Holds messages used the determine if backups are "TransactionLog"
    /// </summary>
    public static class TransactionLogMessages
    {
        /// <summary>
        /// Phrases are all lowercase, so the text they are matched against must be lowercased to
        /// match.
        /// </summary>
        public static readonly List<string> Message = new()
        {
            "started backup of the transaction log",
            "transaction log backup",
            "started replicating logs",
            "replicated logs for microsoft sql server",
        };
    }
}
