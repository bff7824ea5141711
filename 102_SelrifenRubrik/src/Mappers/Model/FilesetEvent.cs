using Selrifen.Rubrik.Api;

namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// Used to provide fileset details to BackupJobFactory
    /// Snapshot object is returned from all snapshot calls
    /// Events are accessible throughout the mapping process
    /// </summary>
    public class FilesetEvent : RubrikEventBase
    {
        /// <summary>
        /// The fileset information
        /// </summary>
        public FilesetSummary Fileset { get; set; }

        /// <summary>
        /// The snapshot details for the fileset
        /// </summary>
        public FilesetSnapshotDetail Snapshot { get; set; }
    }
}
