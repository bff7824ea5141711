using Selrifen.Rubrik.Api;

namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// Used to provide Mssql database details to BackupJobFactory
    /// Snapshot object is returned from all snapshot calls
    /// Events are accessible throughout the mapping process
    /// 
    /// EventSeriesSummary only available in a db log snapshot
    /// </summary>
    public class MsSqlDbEvent : RubrikEventBase
    {
        /// <summary>
        /// The database object information
        /// </summary>
        public MssqlDbSummary Database { get; set; }

        /// <summary>
        /// The snapshot details for the database
        /// </summary>
        public MssqlDbSnapshotDetail Snapshot { get; set; }
    }
}
