using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Netbackup
{
    /// <summary>
    /// Patterns that find the instance and database of database jobs in their file lists and try
    /// log lines, so the target becomes the database rather than the backup stream name.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// The instance of a file list entry: MS SQL "MSSQL7_HOST.INST01.db.Sales.~.7.001of001..."
        /// gives INST01; Oracle "ORACLE_SID=ORCL" gives ORCL.
        /// </summary>
        public static readonly Regex INSTANCEDBRegex = new Regex(@"(?:^MSSQL7_[^.]+\.|ORACLE_SID=)([^.\s]+)");

        /// <summary>
        /// The database of a file list entry: MS SQL "....db.Sales.~..." gives Sales; Oracle
        /// "DB_NAME=ORCL" gives ORCL.
        /// </summary>
        public static readonly Regex DATABASERegex = new Regex(@"(?:\.(?:db|inc|trx|fil)\.|DB_NAME=)([^.\s~]+)");

        /// <summary>
        /// The instance an MS SQL try log line names, e.g. "INF - SQL Server instance: INST01".
        /// </summary>
        public static readonly Regex SQLINSTANCERegexForMsg = new Regex(@"SQL Server instance:?\s*<?([^>\s]+)", RegexOptions.IgnoreCase);

        /// <summary>
        /// By policy type, the patterns whose first group is the database a try log line names; the
        /// last MS SQL one also splits an "instance\database" target into its two parts.
        /// </summary>
        public static readonly Dictionary<string, List<Regex>> DBPatterns = new Dictionary<string, List<Regex>>
        {
            {
                "MS-SQL-SERVER", new List<Regex>
                {
                    new Regex(@"BACKUP (?:DATABASE|LOG) \[?""?([^\]""\s]+)", RegexOptions.IgnoreCase),
                    new Regex(@"^([^\\\s]+)\\([^\\\s]+)$")
                }
            },
            {
                "ORACLE", new List<Regex>
                {
                    new Regex(@"connected to target database: ([^\s(]+)", RegexOptions.IgnoreCase)
                }
            }
        };
    }
}
